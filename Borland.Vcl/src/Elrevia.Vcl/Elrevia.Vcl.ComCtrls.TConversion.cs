/*
 * Pairs a converter class reference with a file extension, and defines TConversion, whose two
 * virtual stream methods move up to BufSize bytes between a TStream and a caller's buffer and
 * return the count the stream reports. The nested wa type is the class-reference object for
 * TConversion: its shared instance bjh is built when wa loads, records TConversion's type handle,
 * and its factory method returns a new TConversion. TConversionClass maps back to wa through
 * GetOriginalType. The static constructors chain so that the ComCtrls unit's type initializer has
 * run before any of these types is used.
 */
namespace Elrevia.Vcl
{
	#pragma warning disable 108, 114
	using System;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Elrevia.Delphi;
	using Elrevia.Delphi.Units;
	using Elrevia.Vcl.Units;
	using VarType=System.Int32;
	/// <summary>
	/// <para>TConversionFormat</para>
	/// </summary>
	/// <remarks>
	/// <para>Module: Elrevia.Vcl.ComCtrls</para>
	/// </remarks>
	[StructLayout(LayoutKind.Auto)]
	public struct TConversionFormat
	{
		/// <summary>
		/// Holds a class-reference object rather than an instance, so a converter can be created
		/// from it through its factory method.
		/// </summary>
		public TConversion.wa ConversionClass;
		public string Extension;
		static TConversionFormat()
		{
			// Forces the ComCtrls unit's type initializer to run the first time this struct is
			// touched.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.ComCtrls).TypeHandle);
		}
	}

	/// <summary>
	/// <para>TConversion</para>
	/// </summary>
	/// <remarks>
	/// <para>Module: Elrevia.Vcl.ComCtrls</para>
	/// </remarks>
	[TUnitName("Elrevia.Vcl.ComCtrls")]
	public class TConversion
	{
		#region wa (Nested type)
		
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class wa : Elrevia.Delphi.e
		{
			
			static wa()
			{
				// Chains to TConversion's static constructor, which in turn triggers the ComCtrls
				// unit initializer.
				RuntimeHelpers.RunClassConstructor(typeof(TConversion).TypeHandle);
			}
			
			public wa()
			{
				// Records which class this reference stands for; here, TConversion.
				this.FInstanceTypeHandle = typeof(TConversion).TypeHandle;
			}
			
			/// <summary>
			/// Shared reference created once when wa is loaded; ConversionClass fields can point at
			/// it.
			/// </summary>
			public static TConversion.wa bjh = new TConversion.wa();
			/// <summary>
			/// Factory that returns a fresh TConversion as Object; being virtual, a derived
			/// reference can return its own class.
			/// </summary>
			public virtual Object __n44d8890f883820620ec58307()
			{
				Object Result = new TConversion();
				return Result;
			}
		}
		#endregion
		public TConversion()
		{
		}
		
		/// <summary>
		/// Count is BufSize unchanged, and the result is whatever count Stream.Read reports; Buffer
		/// is passed by ref because Stream.Read takes it that way.
		/// </summary>
		public virtual int ConvertReadStream(TStream Stream, byte[] Buffer, int BufSize)
		{
			int Result;
			Int32 Count = BufSize;
			Result = Stream.Read(ref Buffer, Count);
			return Result;
		}
		
		/// <summary>
		/// Writes BufSize bytes from Buffer and returns the count Stream.Write reports, with no
		/// transformation here.
		/// </summary>
		public virtual int ConvertWriteStream(TStream Stream, byte[] Buffer, int BufSize)
		{
			int Result;
			Int32 Count = BufSize;
			Result = Stream.Write(Buffer, Count);
			return Result;
		}
		
		/// <summary>
		/// This and the members below forward to TObjectHelper; the static ones take the class
		/// reference Self instead of an instance.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasType(typeof(Elrevia.Delphi.e))]
		public Elrevia.Delphi.e ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		[TMethodAttribute(4u)]
		public static string ClassName(TConversion.wa Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		[TMethodAttribute(4u)]
		public static bool ClassNameIs(TConversion.wa Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[return: TAliasType(typeof(Elrevia.Delphi.e))]
		[TMethodAttribute(4u)]
		public static Elrevia.Delphi.e ClassParent(TConversion.wa Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		[TMethodAttribute(4u)]
		public static Type ClassInfo(TConversion.wa Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		[TMethodAttribute(4u)]
		public static bool InheritsFrom(TConversion.wa Self, Elrevia.Delphi.e AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[TMethodAttribute(4u)]
		public static MemberInfo MethodAddress(TConversion.wa Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[TMethodAttribute(4u)]
		public static string MethodName(TConversion.wa Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public Object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref Object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		static TConversion()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.ComCtrls).TypeHandle);
		}
	}

	[TAlias(typeof(TConversion.wa))]
	[TClassRef(typeof(TConversion))]
	public class TConversionClass : TAliasTypeBase
	{
		public TConversionClass()
		{
		}
		
		/// <summary>
		/// Returns the wa type, linking this alias back to the class-reference type named in its
		/// TAlias attribute.
		/// </summary>
		public Type GetOriginalType()
		{
			Type Result;
			Result = typeof(TConversion.wa);
			return Result;
		}
	}

}
