using Borland.Delphi;
using Borland.Delphi.Units;
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	/// <summary>
	/// Record TSelection
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public  struct TSelection
	{
		#region Fields
		/// <summary>
		/// Field StartPos.
		/// </summary>
		public int StartPos;
		/// <summary>
		/// Field EndPos.
		/// </summary>
		public int EndPos;
		#endregion

		#region Type Information
		/// <summary>
		/// Class Constructor.
		/// </summary>
		static TSelection()
		{
			// Forces the StdCtrls unit's class constructor to run before this record is first
			// used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
		}		
		#endregion
	}
}
