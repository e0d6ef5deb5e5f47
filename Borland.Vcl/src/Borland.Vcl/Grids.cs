using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	/// <summary>
	/// Record TGridDrawInfo
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public  struct TGridDrawInfo
	{
		#region Fields
		/// <summary>
		/// Field Horz.
		/// </summary>
		public TGridAxisDrawInfo Horz;
		/// <summary>
		/// Field Vert.
		/// </summary>
		public TGridAxisDrawInfo Vert;
		#endregion

		#region Type Information
		/// <summary>
		/// Class Constructor.
		/// </summary>
		static TGridDrawInfo()
		{
			// Forces the Grids unit's class constructor to run before this record is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Grids).TypeHandle);
		}		
		#endregion
	}
	/// <summary>
	/// Record TGridAxisDrawInfo
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public  struct TGridAxisDrawInfo
	{
		#region Fields
		/// <summary>
		/// Field EffectiveLineWidth.
		/// </summary>
		public int EffectiveLineWidth;
		/// <summary>
		/// Field FixedBoundary.
		/// </summary>
		public int FixedBoundary;
		/// <summary>
		/// Field GridBoundary.
		/// </summary>
		public int GridBoundary;
		/// <summary>
		/// Field GridExtent.
		/// </summary>
		public int GridExtent;
		/// <summary>
		/// Field LastFullVisibleCell.
		/// </summary>
		public int LastFullVisibleCell;
		/// <summary>
		/// Field FullVisBoundary.
		/// </summary>
		public int FullVisBoundary;
		/// <summary>
		/// Field FixedCellCount.
		/// </summary>
		public int FixedCellCount;
		/// <summary>
		/// Field FirstGridCell.
		/// </summary>
		public int FirstGridCell;
		/// <summary>
		/// Field GridCellCount.
		/// </summary>
		public int GridCellCount;
		/// <summary>
		/// Field GetExtent.
		/// </summary>
		public TGetExtentsFunc GetExtent;
		#endregion

		#region Type Information
		/// <summary>
		/// Class Constructor.
		/// </summary>
		static TGridAxisDrawInfo()
		{
			// Forces the Grids unit's class constructor to run before this record is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Grids).TypeHandle);
		}		
		#endregion
	}
	/// <summary>
	/// Nested Type EInvalidGridOperation
	/// </summary>
	[TUnitName("Borland.Vcl.Grids")]
	public  class EInvalidGridOperation : System.Exception
	{
		#pragma warning disable 108

		#region Type Meta Data
		/// <summary>
		/// Type Information for EInvalidGridOperation.
		/// </summary>
		[CLSCompliant(false),ComVisible(false)]
		public class  yv : e
		{
			
			/// <summary>
			/// Represents the virtual class (Class of) EInvalidGridOperation.
			/// </summary>
			public static yv bmc;
			
			/// <summary>
			/// Constructor yv.
			/// </summary>
			public yv()
			{
				// Only the instance type is recorded here. Unlike the data-link type information,
				// no parent is assigned.
				this.FInstanceTypeHandle = typeof(EInvalidGridOperation).TypeHandle;
			}
			
			/// <summary>
			/// Class constructor.
			/// </summary>
			static yv()
			{
				// The shared instance exists before EInvalidGridOperation's own class constructor
				// is forced to run.
				bmc = new EInvalidGridOperation.yv();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EInvalidGridOperation).TypeHandle);
			}
			
			#region XInitMethods
			/* nested constructor EInvalidGridOperation.Create */

			/// <summary>
			/// Nested Constructor Create, replaces .ctor().
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
				// Each factory overload matches one public constructor, so creation through type
				// information maps one-to-one onto the constructors.
				var tmp = new EInvalidGridOperation(); 
				return tmp;
			}

			/// <summary>
			/// Nested Constructor Create, replaces .ctor(String).
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(string message)
			{
				var tmp = new EInvalidGridOperation(message); 
				return tmp;
			}

			/// <summary>
			/// Nested Constructor Create, replaces .ctor(String,Exception).
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(string message, Exception innerException)
			{
				var tmp = new EInvalidGridOperation(message, innerException); 
				return tmp;
			}
			#endregion
		}
		#endregion

		#region Methods
		/// <summary>
		/// Nested Method CreateFmt.
		/// </summary>
		[TMethod(4)]
		public static Exception CreateFmt(yv Self, [In] string Msg, [In] params object[] Args)
		{
			// The static helpers take the type information as Self instead of an instance, so they
			// can build or inspect the exception before one exists.
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
		
		/// <summary>
		/// Nested Method CreateHelp.
		/// </summary>
		[TMethod(4)]
		public static Exception CreateHelp(yv Self, [In] string Msg, int AHelpContext)
		{
			return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
		}
		
		/// <summary>
		/// Nested Method CreateFmtHelp.
		/// </summary>
		[TMethod(4)]
		public static Exception CreateFmtHelp(yv Self, [In] string Msg, [In] object[] Args, int AHelpContext)
		{
			return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
		}
		/// <summary>
		/// Nested Method HResult.
		/// </summary>
		public int HResult()
		{
			// Instance members forward to the shared helpers with this exception as the target.
			return ExceptionHelper.HResult(this);
		}
		/// <summary>
		/// Nested Method Free.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		/// <summary>
		/// Nested Method ClassType.
		/// </summary>
		[return: TAliasType(typeof(e))]
		public e ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		/// <summary>
		/// Nested Method ClassName.
		/// </summary>
		[TMethod(4)]
		public static string ClassName(yv Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		/// <summary>
		/// Nested Method ClassNameIs.
		/// </summary>
		[TMethod(4)]
		public static bool ClassNameIs(yv Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		/// <summary>
		/// Nested Method ClassParent.
		/// </summary>
		[TMethod(4)]
		[return: TAliasType(typeof(e))]
		public static e ClassParent(yv Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		/// <summary>
		/// Nested Method ClassInfo.
		/// </summary>
		[TMethod(4)]
		public static Type ClassInfo(yv Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		/// <summary>
		/// Nested Method InheritsFrom.
		/// </summary>
		[TMethod(4)]
		public static bool InheritsFrom(yv Self, e AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		
		/// <summary>
		/// Nested Method MethodAddress.
		/// </summary>
		[TMethod(4)]
		public static System.Reflection.MemberInfo MethodAddress(yv Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		/// <summary>
		/// Nested Method MethodName.
		/// </summary>
		[TMethod(4)]
		public static string MethodName(yv Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		/// <summary>
		/// Nested Method FieldAddress.
		/// </summary>
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		/// <summary>
		/// Nested Method Dispatch.
		/// </summary>
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Class constructor.
		/// </summary>
		static EInvalidGridOperation()
		{
			// Touching this exception type first runs the Grids unit's class constructor.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Grids).TypeHandle);
		}
		/// <summary>
		/// Constructor EInvalidGridOperation.
		/// </summary>
		public EInvalidGridOperation() : base()
		{
		}
		/// <summary>
		/// Constructor EInvalidGridOperation.
		/// </summary>
		public EInvalidGridOperation(string message) : base(message)
		{
		}
		/// <summary>
		/// Constructor EInvalidGridOperation.
		/// </summary>
		public EInvalidGridOperation(string message, Exception innerException) : base(message, innerException)
		{
		}
		#endregion

		#pragma warning restore 108
	}
}
