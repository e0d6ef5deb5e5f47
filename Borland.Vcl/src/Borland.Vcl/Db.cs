/*
 * Defines dataset field classes that each keep one column value in an unmanaged buffer and convert
 * it to and from date-times, 64-bit integers, UTF-16 strings, byte arrays, GUID text and nested
 * field groups. Most reads follow one path: a typed getter allocates an unmanaged block, asks
 * GetData to fill it, decodes the bytes and frees the block in a finally. Writes encode into such
 * a block and pass it to SetData. The string, float, variant and Value accessors all go through
 * these typed getters and setters. Each field class has a nested class whose static constructor
 * publishes a singleton Instance and then forces the field type's static constructor, which in
 * turn forces the static constructor of the Borland.Vcl.Units.Db type.
 */
using Borland;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	//TDateTimeField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TDateTimeField : TField
	{
		/// <summary>
		/// Format used only for display text; while it is empty, GetText falls back to the format
		/// chosen by DataType.
		/// </summary>
		internal string FDisplayFormat;

		/// <summary>
		/// Reads the stored date-time into Value and returns whether GetData found data; on false,
		/// Value keeps whatever the caller passed in. The buffer is freed in the finally even if
		/// GetData throws.
		/// </summary>
		unsafe internal bool GetValue(ref Borland.Delphi.TDateTime Value)
		{
			bool result;
			IntPtr Tmp = Marshal.AllocHGlobal(sizeof(Borland.Delphi.TDateTime));
			try
			{
				result = GetData(Tmp, false);
				if (result)
				{
					// The eight stored bytes hold the bit pattern of a double, so they are read as
					// Int64 and reinterpreted, not numerically converted.
					Value = (Borland.Delphi.TDateTime)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Tmp));
				}
			}
			finally
			{
				Marshal.FreeHGlobal(Tmp);
			}
			return result;
		}

		internal void SetDisplayFormat([In]string Value)
		{
			// The field is updated and PropertyChanged raised only when bpe gives a nonzero result
			// for the old and new formats.
			if (Borland.Delphi.Units.System.bpe(FDisplayFormat, Value) != 0)
			{
				FDisplayFormat = Value;
				PropertyChanged(false);
			}
		}

		protected internal override void CopyData(IntPtr Source, IntPtr Dest)
		{
			// Copies exactly eight bytes, matching the Int64 reads and writes in GetValue and
			// SetAsDateTime.
			Marshal.WriteInt64(Dest, Marshal.ReadInt64(Source));
		}

		protected internal override Borland.Delphi.TDateTime GetAsDateTime()
		{
			Borland.Delphi.TDateTime Result = new Borland.Delphi.TDateTime();

			// A null field yields the zero TDateTime rather than an error, so null and a stored
			// zero look the same here; GetAsVariant keeps them apart.
			if (!GetValue(ref Result))
			{
				Result = (Borland.Delphi.TDateTime)0;
			}

			return Result;
		}

		protected internal override double GetAsFloat()
		{
			double Result = (double)GetAsDateTime();

			return Result;
		}

		protected internal override string GetAsString()
		{
			string Result = new string('\0', 0);

			// DisplayText is false, so DisplayFormat is ignored and the format comes from
			// DataType; a null field gives an empty string.
			GetText(ref Result, false);

			return Result;
		}

		[return: Variant]
		protected internal override object GetAsVariant()
		{
			object Result;
			Borland.Delphi.TDateTime Value = new Borland.Delphi.TDateTime();

			// Unlike GetAsDateTime, a missing value maps to the Null variant instead of zero.
			if (GetValue(ref Value))
			{
				Result = VariantHelper.op_Implicit(Value);
			}
			else
			{
				Result = Borland.Vcl.Units.Variants.Null();
			}

			return Result;
		}

		protected internal override unsafe int GetDataSize()
		{
			int Result = sizeof(Borland.Delphi.TDateTime);

			return Result;
		}

		protected internal override int GetDefaultWidth()
		{
			// Twice the data size plus two; for example, a DataSize of 8 gives 16 + 2 = 18.
			int Result = (DataSize << 1) + 2;

			return Result;
		}

		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			string Format = new string('\0', 0);
			Borland.Delphi.TDateTime Value = new Borland.Delphi.TDateTime();

			// A field with no data produces an empty Text.
			if (GetValue(ref Value))
			{
				// DisplayFormat wins only for display text, and only when bpe shows it is not the
				// empty string; edit text always takes the type-based choice below.
				if (DisplayText && Borland.Delphi.Units.System.bpe(FDisplayFormat, "") != 0)
				{
					Format = FDisplayFormat;
				}
				else
				{
					// ftDate uses the short date format and ftTime the long time format. For
					// ftDateTime the short date format is chosen only when the time part is
					// exactly zero, such as midnight. Otherwise, and for any other type, Format
					// stays the empty string and is passed to DateTimeToString as is.
					switch (DataType)
					{
						case TFieldType.ftDate:
							Format = Borland.Vcl.Units.SysUtils.ShortDateFormat;
							break;
						case TFieldType.ftTime:
							Format = Borland.Vcl.Units.SysUtils.LongTimeFormat;
							break;
						case TFieldType.ftDateTime:
							if (Value.Time() == (Borland.Delphi.TDateTime)0)
							{
								Format = Borland.Vcl.Units.SysUtils.ShortDateFormat;
							}
							break;
					}
				}
				Borland.Vcl.Units.SysUtils.DateTimeToString(ref Text, Format, Value);
			}
			else
			{
				Text = "";
			}
		}

		protected internal override unsafe void SetAsDateTime(Borland.Delphi.TDateTime Value)
		{
			// Encodes Value as the bit pattern of its double in an eight-byte block for SetData;
			// the block is freed whether or not SetData throws.
			IntPtr Tmp = Marshal.AllocHGlobal(sizeof(Borland.Delphi.TDateTime));
			try
			{
				Marshal.WriteInt64(Tmp, BitConverter.DoubleToInt64Bits((double)Value));
				SetData(Tmp, false);
			}
			finally
			{
				Marshal.FreeHGlobal(Tmp);
			}
		}

		protected internal override void SetAsFloat(double Value)
		{
			// A float is taken as a TDateTime directly, so a value returned by GetAsFloat can be
			// written back unchanged.
			SetAsDateTime((Borland.Delphi.TDateTime)Value);
		}

		protected internal override void SetAsString([In]string Value)
		{
			// The bpe test against the empty string decides between clearing the field to null and
			// parsing the text.
			if (Borland.Delphi.Units.System.bpe(Value, "") == 0)
			{
				Clear();
			}
			else
			{
				Borland.Delphi.TDateTime Result;
				// The parser follows DataType: date-only text for ftDate, time-only text for
				// ftTime, and full date-time text for ftDateTime and any other type. If parsing
				// throws, SetAsDateTime is never reached and the stored value is left as it was.
				switch (DataType)
				{
					case TFieldType.ftDate:
						Result = Borland.Vcl.Units.SysUtils.StrToDate(Value);
						break;
					case TFieldType.ftTime:
						Result = Borland.Vcl.Units.SysUtils.StrToTime(Value);
						break;
					default:
						Result = Borland.Vcl.Units.SysUtils.StrToDateTime(Value);
						break;
				}
				SetAsDateTime(Result);
			}
		}

		protected internal override void SetVarValue([In]
		[Variant]
		object Value)
		{
			SetAsDateTime(VariantHelper.op_Implicit(Value));
		}

		public TDateTimeField(Component AOwner)
			: base(AOwner)
		{
			// The base constructor runs first; the type is then set to ftDateTime, which subclass
			// constructors overwrite afterwards.
			SetDataType(TFieldType.ftDateTime);
		}

		//Value	[Borland.Delphi.TDateTime]
		[Browsable(false)]
		public Borland.Delphi.TDateTime Value
		{
			get
			{
				Borland.Delphi.TDateTime Result = GetAsDateTime();
				return Result;
			}
			set
			{
				SetAsDateTime(value);
			}
		}

		//DisplayFormat	[string]
		[Browsable(true)]
		public string DisplayFormat
		{
			get
			{
				string Result = FDisplayFormat;
				return Result;
			}
			[param: In]
			set
			{
				SetDisplayFormat(value);
			}
		}

		//EditMask	[TEditMask]
		[Browsable(true)]
		[TEditMask]
		public new string EditMask
		{
			[return: TEditMask]
			get
			{
				string Result = base.EditMask;
				return Result;
			}
			[param: In]
			[param: TEditMask]
			set
			{
				base.EditMask = value;
			}
		}

		/// <summary>
		/// Forces the static constructor of the Borland.Vcl.Units.Db type to run before this class
		/// is first used.
		/// </summary>
		static TDateTimeField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		/// <summary>
		/// Class object for TDateTimeField: it records the instance type, links to a parent class
		/// object and creates new fields for an owner.
		/// </summary>
		[ComVisible(false), CLSCompliant(false)]
		public class DateTimeFieldClass : TField.to
		{

			public static TDateTimeField.DateTimeFieldClass Instance;

			public DateTimeFieldClass()
			{
				FInstanceTypeHandle = typeof(TDateTimeField).TypeHandle;
				FClassParent = TField.to.bgv;
			}

			/// <summary>
			/// Returns a new TDateTimeField owned by AOwner, typed as object.
			/// </summary>
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TDateTimeField(AOwner);
				return Result;
			}

			static DateTimeFieldClass()
			{
				// Instance is assigned before TDateTimeField's static constructor is forced to
				// run.
				TDateTimeField.DateTimeFieldClass.Instance = new TDateTimeField.DateTimeFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TDateTimeField).TypeHandle);
			}
		}
	}

	//TTimeField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TTimeField : TDateTimeField
	{
		/// <summary>
		/// Reports four bytes instead of the size of TDateTime used by the parent.
		/// </summary>
		protected internal override int GetDataSize()
		{
			int Result = 4;
			return Result;
		}

		public TTimeField(Component AOwner)
			: base(AOwner)
		{
			// Replaces the ftDateTime set by the base constructor, so GetText and SetAsString take
			// their ftTime branches.
			SetDataType(TFieldType.ftTime);
		}

		static TTimeField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class TimeFieldClass : TDateTimeField.DateTimeFieldClass
		{

			/// <summary>
			/// Hides the parent's Instance, so each of the two class objects has its own static
			/// slot.
			/// </summary>
			new public static TTimeField.TimeFieldClass Instance;

			public TimeFieldClass()
			{
				FInstanceTypeHandle = typeof(TTimeField).TypeHandle;
				// Reading the parent's Instance here triggers the date-time class object's static
				// constructor if it has not run yet.
				FClassParent = TDateTimeField.DateTimeFieldClass.Instance;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TTimeField(AOwner);
				return Result;
			}

			static TimeFieldClass()
			{
				TTimeField.TimeFieldClass.Instance = new TTimeField.TimeFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TTimeField).TypeHandle);
			}
		}
	}

	//TAutoIncField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TAutoIncField : TIntegerField
	{
		public TAutoIncField(Component AOwner)
			: base(AOwner)
		{
			// Only the data type differs from TIntegerField; storage and conversion are inherited.
			SetDataType(TFieldType.ftAutoInc);
		}

		static TAutoIncField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class AutoIncFieldClass : TIntegerField.ve
		{

			public static TAutoIncField.AutoIncFieldClass Instance;

			public AutoIncFieldClass()
			{
				FInstanceTypeHandle = typeof(TAutoIncField).TypeHandle;
				FClassParent = TIntegerField.ve.bil;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TAutoIncField(AOwner);
				return Result;
			}

			static AutoIncFieldClass()
			{
				TAutoIncField.AutoIncFieldClass.Instance = new TAutoIncField.AutoIncFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TAutoIncField).TypeHandle);
			}
		}
	}

	//TMemoField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TMemoField : TBlobField
	{
		public TMemoField(Component AOwner)
			: base(AOwner)
		{
			SetDataType(TFieldType.ftMemo);
			// Memo fields start with Transliterate set to true.
			Transliterate = true;
		}

		public override bool IsValidChar(char InputChar)
		{
			bool Result = base.IsValidChar(InputChar);
			// Anything the base accepts is kept. On a Far East locale, any character above 255 is
			// also accepted; for example, code 0x3042 passes even when the base rejects it.
			if (!Result && Borland.Vcl.Units.SysUtils.SysLocale.FarEast)
			{
				Result = InputChar > 255;
			}
			return Result;
		}

		[Browsable(true), DefaultValue((short)(-1))]
		new public bool Transliterate
		{
			get
			{
				bool Result = base.Transliterate;
				return Result;
			}
			set
			{
				base.Transliterate = value;
			}
		}

		static TMemoField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class MemoFieldClass : TBlobField.vc
		{

			public static TMemoField.MemoFieldClass Instance;

			public MemoFieldClass()
			{
				FInstanceTypeHandle = typeof(TMemoField).TypeHandle;
				FClassParent = TBlobField.vc.bij;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TMemoField(AOwner);
				return Result;
			}

			static MemoFieldClass()
			{
				TMemoField.MemoFieldClass.Instance = new TMemoField.MemoFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TMemoField).TypeHandle);
			}
		}
	}

	//TGraphicField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TGraphicField : TBlobField
	{
		public TGraphicField(Component AOwner)
			: base(AOwner)
		{
			// Only the data type changes; storage and conversion come from TBlobField.
			SetDataType(TFieldType.ftGraphic);
		}

		static TGraphicField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class GraphicFieldClass : TBlobField.vc
		{

			public static TGraphicField.GraphicFieldClass Instance;

			public GraphicFieldClass()
			{
				FInstanceTypeHandle = typeof(TGraphicField).TypeHandle;
				FClassParent = TBlobField.vc.bij;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TGraphicField(AOwner);
				return Result;
			}

			static GraphicFieldClass()
			{
				TGraphicField.GraphicFieldClass.Instance = new TGraphicField.GraphicFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TGraphicField).TypeHandle);
			}
		}
	}

	//TWideStringField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TWideStringField : TStringField
	{

		protected internal override void CopyData(IntPtr Source, IntPtr Dest)
		{
			// Copies Size 16-bit units one by one; for example, Size 5 copies bytes 0 to 9. With
			// Size zero or less the loop is skipped.
			int i = 0;
			int h;
			int num = Size - 1;
			h = i;
			if (num >= h)
			{
				num++;
				do
				{
					Marshal.WriteInt16(Dest, 2 * h, Marshal.ReadInt16(Source, 2 * h));
					h++;
				}
				while (h != num);
			}
		}

		protected internal override string GetAsString()
		{
			// String access is routed through the UTF-16 path instead of the TStringField
			// implementation.
			string Result = GetAsWideString();
			return Result;
		}

		[return: Variant]
		protected internal override object GetAsVariant()
		{
			object Result;
			// Room for Size UTF-16 characters plus a two-byte terminator; + binds tighter than <<,
			// so Size 20 gives 42 bytes.
			IntPtr Tmp = Marshal.AllocHGlobal(Size + 1 << 1);
			try
			{
				if (GetData(Tmp, false))
				{
					// PtrToStringUni reads up to the first zero character, so the terminator
					// written by SetAsWideString ends the text.
					Result = VariantHelper.op_Implicit(Marshal.PtrToStringUni(Tmp));
				}
				else
				{
					Result = Borland.Vcl.Units.Variants.Null();
				}
			}
			finally
			{
				Marshal.FreeHGlobal(Tmp);
			}
			return Result;
		}

		/// <summary>
		/// Same decoding as GetAsVariant, but a missing value gives the empty string instead of
		/// Null.
		/// </summary>
		protected internal string GetAsWideString()
		{
			string Result;
			IntPtr Tmp = Marshal.AllocHGlobal(Size + 1 << 1);
			try
			{
				if (GetData(Tmp, false))
				{
					Result = Marshal.PtrToStringUni(Tmp);
				}
				else
				{
					Result = "";
				}
			}
			finally
			{
				Marshal.FreeHGlobal(Tmp);
			}
			return Result;
		}

		protected internal override int GetDataSize()
		{
			// Two bytes per character plus one extra character for the terminator; Size 10 gives
			// 22.
			int Result = Size + 1 << 1;
			return Result;
		}

		protected internal override void SetAsString([In]string Value)
		{
			SetAsWideString(Value);
		}

		protected internal override void SetVarValue([In]
		[Variant]
		object Value)
		{
			SetAsWideString(VariantHelper.op_Implicit(Value));
		}

		public TWideStringField(Component AOwner)
			: base(AOwner)
		{
			SetDataType(TFieldType.ftWideString);
		}

		//Value	[string]
		[Browsable(false)]
		public string Value
		{
			get
			{
				string Result = GetAsWideString();
				return Result;
			}
			[param: In]
			set
			{
				SetAsWideString(value);
			}
		}

		/// <summary>
		/// Encodes Value as a zero-terminated byte block and stores it with SetData.
		/// </summary>
		protected internal void SetAsWideString([In]string Value)
		{
			string S = default(string);
			byte[] Buffer = { };
			// A null Value counts as length zero. Text longer than Size characters is first passed
			// through bpk with 1 and Size, and only that result is encoded.
			if ((Value != null ? Value.Length : 0) > Size)
			{
				S = Borland.Delphi.Units.System.bpk(Value, 1, Size);
				Buffer = Borland.Delphi.Units.System.WideBytesOf(S);
			}
			else
			{
				Buffer = Borland.Delphi.Units.System.WideBytesOf(Value);
			}
			byte[] tmpNamedArrayConstant;
			// The new array is two bytes longer than the encoded text and its tail stays zero,
			// forming the terminator that readers stop at; for example, a 6-byte encoding becomes
			// an 8-byte block.
			tmpNamedArrayConstant = new byte[(Buffer != null ? Buffer.Length : 0) + 2];
			// If WideBytesOf returned null, the block is just the two zero bytes, which reads back
			// as an empty string.
			if (Buffer != null)
			{
				Buffer.CopyTo(tmpNamedArrayConstant, 0);
			}
			Buffer = tmpNamedArrayConstant;
			IntPtr Tmp = Marshal.AllocHGlobal(Buffer.Length);
			try
			{
				Marshal.Copy(Buffer, 0, Tmp, Buffer.Length);
				SetData(Tmp, false);
			}
			finally
			{
				Marshal.FreeHGlobal(Tmp);
			}
		}

		static TWideStringField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class WideStringFieldClass : TStringField.uc
		{
			public static TWideStringField.WideStringFieldClass Instance;

			public WideStringFieldClass()
			{
				FInstanceTypeHandle = typeof(TWideStringField).TypeHandle;
				FClassParent = TStringField.uc.bhj;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TWideStringField(AOwner);
				return Result;
			}

			protected internal override void CheckTypeSize(int Value)
			{
				// Only negative sizes are rejected; zero and any positive size pass.
				if (Value < 0)
				{
					Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
				}
			}

			static WideStringFieldClass()
			{
				TWideStringField.WideStringFieldClass.Instance = new TWideStringField.WideStringFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TWideStringField).TypeHandle);
			}
		}


	}

	//TLargeintField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TLargeintField : TNumericField
	{
		/// <summary>
		/// Inclusive bounds enforced by SetAsLargeint; while both are zero, no range check is made.
		/// </summary>
		internal long FMinValue;
		internal long FMaxValue;

		/// <summary>
		/// Calls RangeError when Value lies outside Min..Max, both ends inclusive. The values are
		/// converted to double for that call, so magnitudes above 2^53 may be reported rounded.
		/// </summary>
		internal void CheckRange(long Value, long Min, long Max)
		{
			double tmpRefparam2812 = (double)Value;
			double tmpRefparam2813 = (double)Min;
			double tmpRefparam2814 = (double)Max;
			if (Value < Min || Value > Max)
			{
				RangeError(tmpRefparam2812, tmpRefparam2813, tmpRefparam2814);
			}
		}

		protected internal override double GetAsFloat()
		{
			double Result = checked((double)GetAsLargeint());
			return Result;
		}

		protected internal override int GetAsInteger()
		{
			int Result;
			long Value = 0L;
			// The cast is not inside a checked block, so under the default unchecked context a
			// value beyond the int range keeps only its low 32 bits; 4294967297 becomes 1. Null
			// gives 0.
			if (GetValue(ref Value))
			{
				Result = (int)Value;
			}
			else
			{
				Result = 0;
			}
			return Result;
		}

		protected internal long GetAsLargeint()
		{
			long Result = 0L;
			// A null field returns 0, so null and a stored zero look alike here; GetAsVariant
			// tests IsNull to tell them apart.
			if (!GetValue(ref Result))
			{
				Result = 0L;
			}
			return Result;
		}

		protected internal override string GetAsString()
		{
			string Result;
			long Value = 0L;
			if (GetValue(ref Value))
			{
				Result = Convert.ToString(Value);
			}
			else
			{
				Result = "";
			}
			return Result;
		}

		[return: Variant]
		protected internal override object GetAsVariant()
		{
			object Result;
			// IsNull is checked first, so a null field becomes the Null variant rather than zero.
			if (IsNull)
			{
				Result = Borland.Vcl.Units.Variants.Null();
			}
			else
			{
				Result = VariantHelper.op_Implicit(GetAsLargeint());
			}
			return Result;
		}

		protected internal override int GetDataSize()
		{
			int Result = 8;
			return Result;
		}

		protected internal override int GetDefaultWidth()
		{
			// Fixed default width of 15 characters, independent of the eight-byte data size.
			int Result = 15;
			return Result;
		}

		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			long Value = 0L;
			if (GetValue(ref Value))
			{
				string Format;
				// FEditFormat is used only for edit text, and only when it is set; for example,
				// DisplayText false with an empty edit format still uses FDisplayFormat.
				if (DisplayText || Borland.Delphi.Units.System.bpe(FEditFormat, "") == 0)
				{
					Format = FDisplayFormat;
				}
				else
				{
					Format = FEditFormat;
				}
				// With no format the value is printed as plain decimal text. Otherwise it is
				// converted to double for FormatFloat, which can lose the lowest digits above
				// 2^53.
				if (Borland.Delphi.Units.System.bpe(Format, "") == 0)
				{
					Text = Convert.ToString(Value);
				}
				else
				{
					double tmpVariable2815 = checked((double)Value);
					Text = Borland.Vcl.Units.SysUtils.FormatFloat(Format, tmpVariable2815);
				}
			}
			else
			{
				Text = "";
			}
		}

		/// <summary>
		/// Reads the eight stored bytes into Value and reports whether data was present; on false,
		/// Value is left untouched.
		/// </summary>
		protected internal bool GetValue(ref long Value)
		{
			bool Result;
			IntPtr Tmp = Marshal.AllocHGlobal(8);
			try
			{
				Result = GetData(Tmp, true);
				if (Result)
				{
					Value = Marshal.ReadInt64(Tmp);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(Tmp);
			}
			return Result;
		}

		protected internal override void SetAsFloat(double Value)
		{
			// Math.Round rounds halves to even, so 2.5 is stored as 2 and 3.5 as 4. The checked
			// cast throws OverflowException for NaN and for results outside the long range.
			SetAsLargeint(checked((long)Math.Round(Value)));
		}

		protected internal override void SetAsInteger(int Value)
		{
			SetAsLargeint((long)Value);
		}

		protected internal void SetAsLargeint(long Value)
		{
			// Both bounds zero means unbounded; any other pair is enforced, so setting only
			// MaxValue to 100 also fixes the lower bound at 0 and rejects -1.
			if (FMinValue != 0L || FMaxValue != 0L)
			{
				CheckRange(Value, FMinValue, FMaxValue);
			}
			IntPtr Tmp = Marshal.AllocHGlobal(8);
			try
			{
				Marshal.WriteInt64(Tmp, Value);
				SetData(Tmp, true);
			}
			finally
			{
				Marshal.FreeHGlobal(Tmp);
			}
		}

		protected internal override void SetAsString([In]string Value)
		{
			// The bpe test against the empty string decides between clearing the field and
			// parsing.
			if (Borland.Delphi.Units.System.bpe(Value, "") == 0)
			{
				Clear();
			}
			else
			{
				// The try covers both Convert.ToInt64 and SetAsLargeint, so format and overflow
				// errors and anything raised by the range check all end up in DatabaseErrorFmt
				// with the text and DisplayName.
				try
				{
					SetAsLargeint(Convert.ToInt64(Value));
				}
				catch (Exception E)
				{
					// A RuntimeWrappedException is unwrapped, so bns receives the inner object
					// while the database error is raised.
					object E2 = (E is RuntimeWrappedException) ? ((RuntimeWrappedException)E).WrappedException : E;
					Borland.Delphi.Units.System.bns = E2;
					Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidIntegerValue"), new object[]
					{
						Value,
						DisplayName
					}, null);
					Borland.Delphi.Units.System.bns = null;
				}
			}
		}

		protected internal override void SetVarValue([In]
		[Variant]
		object Value)
		{
			SetAsLargeint(VariantHelper.op_Implicit(Value));
		}

		//AsLargeInt	[Int64]
		[Browsable(false)]
		public long AsLargeInt
		{
			get
			{
				long Result = GetAsLargeint();
				return Result;
			}
			set
			{
				SetAsLargeint(value);
			}
		}

		//Value	[Int64]
		[Browsable(false)]
		public long Value
		{
			get
			{
				long Result = GetAsLargeint();
				return Result;
			}
			set
			{
				SetAsLargeint(value);
			}
		}

		//MaxValue	[Int64]
		[Browsable(true), DefaultValue(0L)]
		public long MaxValue
		{
			get
			{
				long Result = FMaxValue;
				return Result;
			}
			// New bounds apply only to later writes; values already stored are not rechecked.
			set
			{
				FMaxValue = value;
			}
		}

		//MinValue	[Int64]
		[Browsable(true), DefaultValue(0L)]
		public long MinValue
		{
			get
			{
				long Result = FMinValue;
				return Result;
			}
			set
			{
				FMinValue = value;
			}
		}

		static TLargeintField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class LargeintFieldClass : TNumericField.uy
		{

			public static TLargeintField.LargeintFieldClass Instance;

			public LargeintFieldClass()
			{
				FInstanceTypeHandle = typeof(TLargeintField).TypeHandle;
				FClassParent = TNumericField.uy.bif;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TLargeintField(AOwner);
				return Result;
			}

			static LargeintFieldClass()
			{
				TLargeintField.LargeintFieldClass.Instance = new TLargeintField.LargeintFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TLargeintField).TypeHandle);
			}
		}
	}

	//TADTField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TADTField : TObjectField
	{
		internal void FieldsChanged(Object Sender)
		{
			// Zero marks the cached total as stale, so the next GetSize recounts.
			FTotalSize = 0;
		}

		/// <summary>
		/// Size is the total number of fields in this group, nested ADT levels included, computed
		/// lazily. A group whose count is zero is recounted on every call.
		/// </summary>
		protected internal override int GetSize()
		{
			if (FTotalSize == 0)
			{
				CountFields(FFields, ref FTotalSize);
			}
			int Result = FTotalSize;
			return Result;
		}

		public TADTField(Component AOwner)
			: base(AOwner)
		{
			// Hooks the child list's change event, so any edit to the children invalidates the
			// cached size.
			FFields.set_OnChange(new TNotifyEvent(FieldsChanged));
			SetDataType(TFieldType.ftADT);
		}

		static TADTField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		/// <summary>
		/// Adds this level's count, then recurses into each child whose DataType is ftADT. For
		/// example, three children, one of them an ADT holding two, gives 3 + 2 = 5. A child
		/// reporting ftADT must be a TADTField, or the cast throws.
		/// </summary>
		private static void CountFields(TFields Fields, ref int TotalSize)
		{
			TotalSize += Fields.Count;
			int start = 0;
			int num = Fields.Count - 1;
			int i = start;
			if (num >= i)
			{
				num++;
				do
				{
					if (Fields[i].DataType == TFieldType.ftADT)
					{
						CountFields(((TADTField)Fields[i]).Fields, ref TotalSize);
					}
					i++;
				}
				while (i != num);
			}
		}

		[ComVisible(false), CLSCompliant(false)]
		public class ADTFieldClass : TObjectField.ty
		{

			public static TADTField.ADTFieldClass Instance;

			public ADTFieldClass()
			{
				FInstanceTypeHandle = typeof(TADTField).TypeHandle;
				FClassParent = TObjectField.ty.bhf;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TADTField(AOwner);
				return Result;
			}

			static ADTFieldClass()
			{
				TADTField.ADTFieldClass.Instance = new TADTField.ADTFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TADTField).TypeHandle);
			}
		}
	}

	//TArrayField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TArrayField : TObjectField
	{
		protected internal override void Bind(bool Binding)
		{
			base.Bind(Binding);
			// After the base binding, datasets with sparse arrays get FSize copied into the child
			// list's FSparseFields.
			if (DataSet.SparseArrays)
			{
				FFields.FSparseFields = FSize;
			}
		}

		protected internal override void SetSize(int Value)
		{
			// CheckInactive runs before FSize is written; if it throws, the size stays as it was.
			// No other check is applied to Value.
			CheckInactive();
			FSize = Value;
		}

		public TArrayField(Component AOwner)
			: base(AOwner)
		{
			SetDataType(TFieldType.ftArray);
			// Array fields default to a size of 10.
			Size = 10;
		}

		[Browsable(false)]
		new public int Size
		{
			get
			{
				int Result = base.Size;
				return Result;
			}
			set
			{
				base.Size = value;
			}
		}

		static TArrayField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class ArrayFieldClass : TObjectField.ty
		{

			public static TArrayField.ArrayFieldClass Instance;

			public ArrayFieldClass()
			{
				FInstanceTypeHandle = typeof(TArrayField).TypeHandle;
				FClassParent = TObjectField.ty.bhf;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TArrayField(AOwner);
				return Result;
			}

			static ArrayFieldClass()
			{
				TArrayField.ArrayFieldClass.Instance = new TArrayField.ArrayFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TArrayField).TypeHandle);
			}
		}
	}

	//TReferenceField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TReferenceField : TDataSetField
	{
		internal string FReferenceTableName;

		[return: Variant]
		protected internal override object GetAsVariant()
		{
			// This override has a single path: the stored bytes are always returned as a
			// byte-array variant.
			object Result = VariantHelper.op_Implicit(GetAsByteArray());
			return Result;
		}

		protected internal override int GetDataSize()
		{
			// Two bytes more than Size; for example, Size 16 gives 18.
			int Result = (int)FSize + 2;
			return Result;
		}

		protected internal override void SetVarValue([In]
		[Variant]
		object Value)
		{
			// Only a byte[] is accepted; any other value, including a null reference, raises
			// SInvalidVarByteArray naming DisplayName.
			if (Value is byte[])
			{
				SetAsByteArray(Value as byte[]);
			}
			else
			{
				Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidVarByteArray"), new object[]
				{
					DisplayName
				}, null);
			}
		}

		public TReferenceField(Component AOwner)
			: base(AOwner)
		{
			SetDataType(TFieldType.ftReference);
		}

		public override void Assign(MarshalByRefObject Source)
		{
			// Assigning a dataset copies from its first field, Fields[0], rather than from the
			// dataset itself.
			if (Source is TDataSet)
			{
				base.Assign(((Source as TDataSet).Fields)[0]);
			}
			else
			{
				base.Assign(Source);
			}
		}

		//ReferenceTableName	[string]
		[Browsable(true)]
		public string ReferenceTableName
		{
			get
			{
				string Result = FReferenceTableName;
				return Result;
			}
			set
			{
				FReferenceTableName = value;
			}
		}

		//Size	[int]
		[Browsable(true), DefaultValue(0)]
		new public int Size
		{
			get
			{
				int Result = base.Size;
				return Result;
			}
			set
			{
				base.Size = value;
			}
		}

		static TReferenceField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class ReferenceFieldClass : TDataSetField.um
		{
			public static TReferenceField.ReferenceFieldClass Instance;

			public ReferenceFieldClass()
			{
				FInstanceTypeHandle = typeof(TReferenceField).TypeHandle;
				FClassParent = TDataSetField.um.bht;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TReferenceField(AOwner);
				return Result;
			}

			static ReferenceFieldClass()
			{
				TReferenceField.ReferenceFieldClass.Instance = new TReferenceField.ReferenceFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TReferenceField).TypeHandle);
			}
		}
	}

	//TGuidField
	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public class TGuidField : TStringField
	{
		/// <summary>
		/// Parses the inherited string value; text the Guid constructor cannot parse throws
		/// FormatException. Empty text is not parsed, and the fixed value below is returned
		/// instead.
		/// </summary>
		protected internal Guid GetAsGuid()
		{
			Guid result;
			string S = base.GetAsString();
			if (Borland.Delphi.Units.System.bpe(S, "") != 0)
			{
				Guid v = new Guid(S);
				result = v;
			}
			else
			{
				Guid v = new Guid("00000000-0000-0000-0000-000000000000");
				result = v;
			}
			return result;
		}

		protected internal override int GetDefaultWidth()
		{
			// 38 characters fits the braced text written by SetAsGuid: 32 hex digits, 4 hyphens
			// and 2 braces.
			int Result = 38;
			return Result;
		}

		protected internal void SetAsGuid([In]Guid Value)
		{
			// Format "B" gives the braced, hyphenated form, exactly 38 characters long, matching
			// Size.
			string S = Value.ToString("B");
			base.SetAsString(S);
		}

		//AsGuid	[Guid]
		[Browsable(false)]
		public Guid AsGuid
		{
			get
			{
				Guid Result = GetAsGuid();
				return Result;
			}
			[param: In]
			set
			{
				SetAsGuid(value);
			}
		}

		public TGuidField(Component AOwner)
			: base(AOwner)
		{
			// Size is set before the data type, to the length of the braced GUID text.
			Size = 38;

			SetDataType(TFieldType.ftGuid);
		}

		static TGuidField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class GuidFieldClass : TStringField.uc
		{

			public static TGuidField.GuidFieldClass Instance;

			public GuidFieldClass()
			{
				FInstanceTypeHandle = typeof(TGuidField).TypeHandle;
				FClassParent = TStringField.uc.bhj;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object Result = new TGuidField(AOwner);
				return Result;
			}

			protected internal override void CheckTypeSize(int Value)
			{
				// Any size other than 38 is rejected, keeping the field in step with the braced
				// text length.
				if (Value != 38)
				{
					Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
				}
			}

			static GuidFieldClass()
			{
				TGuidField.GuidFieldClass.Instance = new TGuidField.GuidFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(TGuidField).TypeHandle);
			}
		}
	}
}
