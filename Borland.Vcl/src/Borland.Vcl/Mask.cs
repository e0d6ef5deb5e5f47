using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	/// <summary>
	/// Nested Type EDBEditError
	/// </summary>
	[TUnitName("Borland.Vcl.Mask")]
	public  class EDBEditError : System.Exception
	{
		#pragma warning disable 108

		#region Type Meta Data
		/// <summary>
		/// Type Information for EDBEditError.
		/// </summary>
		[CLSCompliant(false),ComVisible(false)]
		public class  yu : e
		{
			
			/// <summary>
			/// Represents the virtual class (Class of) EDBEditError.
			/// </summary>
			public static yu bmb;
			
			/// <summary>
			/// Constructor yu.
			/// </summary>
			public yu()
			{
				// Only the instance type is recorded here. No parent is assigned.
				this.FInstanceTypeHandle = typeof(EDBEditError).TypeHandle;
			}
			
			/// <summary>
			/// Class constructor.
			/// </summary>
			static yu()
			{
				// The shared instance exists before EDBEditError's own class constructor is forced
				// to run.
				bmb = new EDBEditError.yu();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EDBEditError).TypeHandle);
			}
			
			#region XInitMethods
			/* nested constructor EDBEditError.Create */

			/// <summary>
			/// Nested Constructor Create, replaces .ctor().
			/// </summary>
			public virtual object __n44d8890f883820620ec58307()
			{
				// Each factory overload matches one public constructor.
				var tmp = new EDBEditError(); 
				return tmp;
			}

			/// <summary>
			/// Nested Constructor Create, replaces .ctor(String).
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(string message)
			{
				var tmp = new EDBEditError(message); 
				return tmp;
			}

			/// <summary>
			/// Nested Constructor Create, replaces .ctor(String,Exception).
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(string message, Exception innerException)
			{
				var tmp = new EDBEditError(message, innerException); 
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
		public static Exception CreateFmt(yu Self, [In] string Msg, [In] params object[] Args)
		{
			// The static helpers take the type information as Self, so they work without an
			// existing exception instance.
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
		
		/// <summary>
		/// Nested Method CreateHelp.
		/// </summary>
		[TMethod(4)]
		public static Exception CreateHelp(yu Self, [In] string Msg, int AHelpContext)
		{
			return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
		}
		
		/// <summary>
		/// Nested Method CreateFmtHelp.
		/// </summary>
		[TMethod(4)]
		public static Exception CreateFmtHelp(yu Self, [In] string Msg, [In] object[] Args, int AHelpContext)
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
		public static string ClassName(yu Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		/// <summary>
		/// Nested Method ClassNameIs.
		/// </summary>
		[TMethod(4)]
		public static bool ClassNameIs(yu Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		/// <summary>
		/// Nested Method ClassParent.
		/// </summary>
		[TMethod(4)]
		[return: TAliasType(typeof(e))]
		public static e ClassParent(yu Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		/// <summary>
		/// Nested Method ClassInfo.
		/// </summary>
		[TMethod(4)]
		public static Type ClassInfo(yu Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		/// <summary>
		/// Nested Method InheritsFrom.
		/// </summary>
		[TMethod(4)]
		public static bool InheritsFrom(yu Self, e AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		
		/// <summary>
		/// Nested Method MethodAddress.
		/// </summary>
		[TMethod(4)]
		public static System.Reflection.MemberInfo MethodAddress(yu Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		/// <summary>
		/// Nested Method MethodName.
		/// </summary>
		[TMethod(4)]
		public static string MethodName(yu Self, System.Reflection.MemberInfo ACode)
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
		static EDBEditError()
		{
			// Touching this exception type first runs the Mask unit's class constructor.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Mask).TypeHandle);
		}
		/// <summary>
		/// Constructor EDBEditError.
		/// </summary>
		public EDBEditError() : base()
		{
		}
		/// <summary>
		/// Constructor EDBEditError.
		/// </summary>
		public EDBEditError(string message) : base(message)
		{
		}
		/// <summary>
		/// Constructor EDBEditError.
		/// </summary>
		public EDBEditError(string message, Exception innerException) : base(message, innerException)
		{
		}
		#endregion

		#pragma warning restore 108
	}
}
