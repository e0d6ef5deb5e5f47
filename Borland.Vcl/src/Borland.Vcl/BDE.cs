/*
 * Declares a byte-packed, sequentially laid out table-description structure for passing to native
 * code: fixed-length inline name, type, error-table, user and password strings, two flags, then
 * several ushort counts each followed by pointer fields.
 */
namespace Borland.Vcl
{
	using Borland.Delphi.System;
	using Borland.Delphi.Old;
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Pack=1 removes all padding, so reordering fields or changing any field type changes the
	/// native layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct CRTblDesc
	{
		/// <summary>
		/// ByValTStr stores the string as a fixed 261-character inline buffer, and longer values
		/// are truncated when marshalled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=261)]
		public string szTblName;
		
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string szTblType;
		
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=261)]
		public string szErrTblName;
		
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string szUserName;
		
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string szPassword;
		
		public Borland.Delphi.WordBool bProtected;
		
		public Borland.Delphi.WordBool bPack;
		
		public ushort iFldCount;
		
		public System.IntPtr pecrFldOp;
		
		public System.IntPtr pfldDesc;
		
		public ushort iIdxCount;
		
		public System.IntPtr pecrIdxOp;
		
		public System.IntPtr pidxDesc;
		
		public ushort iSecRecCount;
		
		public System.IntPtr pecrSecOp;
		
		public System.IntPtr psecDesc;
		
		public ushort iValChkCount;
		
		public System.IntPtr pecrValChkOp;
		
		public System.IntPtr pvchkDesc;
		
		public ushort iRintCount;
		
		public System.IntPtr pecrRintOp;
		
		public System.IntPtr printDesc;
		
		public ushort iOptParams;
		
		public System.IntPtr pfldOptParams;
		
		public System.IntPtr pOptData;
		static CRTblDesc()
		{
			{
				// Running the BDE unit's class constructor first means its static setup is done
				// before this struct is used.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.BDE).TypeHandle);
			}
		}
	}
}
