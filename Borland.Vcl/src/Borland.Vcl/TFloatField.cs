/*
 * Stores a double as its 64-bit pattern in an 8-byte unmanaged buffer and converts it to and from
 * integers, strings, variants and display or edit text. Reads ask GetData to fill a fresh buffer
 * and fall back to 0, an empty string or a variant Null when the record holds no value. Writes all
 * pass through SetAsFloat, which enforces MinValue and MaxValue whenever FCheckRange is set.
 * UpdateCheckRange keeps FCheckRange in step each time either bound changes, and FCurrency and
 * FPrecision steer how GetText formats the number when no format string applies.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    /// <summary>
	/// TFloatField represents a floating point data field and is a double-precision float.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public partial class TFloatField : TNumericField
    {
        /// <summary>
        /// When set, GetText falls back to currency or fixed formatting instead of the general
        /// format.
        /// </summary>
        internal bool FCurrency;
        /// <summary>
        /// Derived flag that is true unless both bounds are zero; only UpdateCheckRange writes it.
        /// </summary>
        internal bool FCheckRange;
        /// <summary>
        /// Significant digits that GetText passes to FloatToStrF, held between 2 and 15 by
        /// SetPrecision.
        /// </summary>
        internal int FPrecision;
        internal double FMinValue;
        internal double FMaxValue;

        internal void SetCurrency(bool Value)
        {
            if (FCurrency != Value)
            {
                FCurrency = Value;
                PropertyChanged(false);
            }
        }

        /// <summary>
        /// Stores the bound, then recomputes FCheckRange so that SetAsFloat sees the change at
        /// once.
        /// </summary>
        internal void SetMaxValue(double Value)
        {
            FMaxValue = Value;
            UpdateCheckRange();
        }

        internal void SetMinValue(double Value)
        {
            FMinValue = Value;
            UpdateCheckRange();
        }

        internal void SetPrecision(int Value)
        {
            // Clamps to the range 2 through 15, so 1 becomes 2 and 20 becomes 15; PropertyChanged
            // fires only if the clamped value differs.
            if (Value < 2)
                Value = 2;
            if (Value > 15)
                Value = 15;
            if (FPrecision != Value)
            {
                FPrecision = Value;
                PropertyChanged(false);
            }
        }

        internal void UpdateCheckRange()
        {
            // Zero for both bounds means no range, and any other pair turns checking on; for
            // example, MinValue 0 with MaxValue 100 limits writes to 0 through 100.
            FCheckRange = !((FMinValue == 0.000000) && (FMaxValue == 0.000000));
        }

        protected internal override double GetAsFloat()
        {
            double Result;
			// Eight bytes hold the double's bit pattern, which is read as an Int64 and
			// reinterpreted with BitConverter rather than converted numerically.
			IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
            double x;
            try
            {
                // A missing value reads as 0, so null and zero look alike through this getter.
                if (GetData(temp, true))
                {
                    x = BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(temp));
                    Result = x;
                }
                else
                    Result = 0;
            }
            finally
            {
				System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
            return Result;
        }

        protected internal override int GetAsInteger()
        {
            int Result = 0;
            // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4; the checked
            // conversion to long throws OverflowException for NaN or for values beyond the long
            // range.
            Result = (int)checked((long)Math.Round(GetAsFloat()));
            return Result;
        }

        protected internal override string GetAsString()
        {
            string Result;
			IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
            double x;
            try
            {
                if (GetData(temp, true))
                {
                    x = BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(temp));
                    // Uses 15 significant digits in the general format regardless of Precision,
                    // which only GetText applies.
                    Result = Borland.Vcl.Units.SysUtils.FloatToStrF(x, TFloatFormat.ffGeneral, 15, 0);
                }
                else
                    Result = "";
            }
            finally
            {
				System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
            return Result;
        }

        [return: Variant]
        protected internal override object GetAsVariant()
        {
            object result;
			IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
            try
            {
                // A missing value becomes a variant Null rather than 0.
                if (GetData(temp, true))
                    result = (VariantHelper.op_Implicit(BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(temp))));
                else
                    result = (Borland.Vcl.Units.Variants.Null());
            }
            finally
            {
				System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
            return result;
        }

        protected internal override int GetDataSize()
        {
            int Result = 0;
            // Matches the 8-byte buffers that every method here allocates.
            Result = 8;
            return Result;
        }

        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            double val;
			IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);

			TFloatFormat F;
            int D;
            string FormatString;
            try
            {
                if (GetData(temp, true))
                {
                    val = BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(temp));
                    // Display text, or any request when no edit format is set, uses the display
                    // format; only editing with an edit format present uses FEditFormat, and a
                    // non-empty format goes to FormatFloat.
                    if (DisplayText || Borland.Delphi.Units.System.bpe(FEditFormat, "") == 0)
                        FormatString = FDisplayFormat;
                    else
                        FormatString = FEditFormat;
                    // An empty format string falls back to FloatToStrF, with Precision as the
                    // digit count.
                    if (Borland.Delphi.Units.System.bpe(FormatString, "") == 0)
                    {
                        if (FCurrency)
                        {
                            // For a currency field, display uses the currency format and editing
                            // uses plain fixed notation, both with CurrencyDecimals decimals.
                            if (DisplayText)
                                F = TFloatFormat.ffCurrency;
                            else
                                F = TFloatFormat.ffFixed;
                            D = Borland.Vcl.Units.SysUtils.CurrencyDecimals;
                        }
                        else
                        {
                            // Non-currency fields use the general format with no fixed decimals.
                            F = TFloatFormat.ffGeneral;
                            D = 0;
                        }
                        Text = Borland.Vcl.Units.SysUtils.FloatToStrF(val, F, FPrecision, D);
                    }
                    else
                        Text = Borland.Vcl.Units.SysUtils.FormatFloat(FormatString, val);
                }
                else
                    Text = "";
            }
            finally
            {
				System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
        }

        protected internal override void SetAsFloat(double Value)
        {
            // The check runs before the buffer is written and only while FCheckRange is set; the
            // bounds are inclusive, so with 0 and 100 both 0 and 100 pass.
            if (FCheckRange)
            {
                if (Value < FMinValue || Value > FMaxValue)
                    RangeError(Value, FMinValue, FMaxValue);
            }
			IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
            try
            {
				// The double's bits are stored as an Int64, mirroring the reads.
				System.Runtime.InteropServices.Marshal.WriteInt64(temp, BitConverter.DoubleToInt64Bits(Value));
                SetData(temp, true);
            }
            finally
            {
				System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
        }

        protected internal override void SetAsInteger(int Value)
        {
            // Widens to double so that integer writes go through the same range check.
            SetAsFloat(Value);
        }

        protected internal override void SetAsString([In] string Value)
        {
            double x = 0;
            // Empty text clears the field to null instead of storing 0.
            if (Borland.Delphi.Units.System.bpe(Value, "") == 0)
                Clear();
            else
            {
                // Text that TryStrToFloat rejects goes to DatabaseErrorFmt along with DisplayName.
                if (Borland.Vcl.Units.SysUtils.TryStrToFloat(Value, out x) == false)
                    Borland.Vcl.Units.Db.DatabaseErrorFmt((Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidFloatValue")), new object[] { Value, DisplayName }, null);
                SetAsFloat(x);
            }
        }

        protected internal override void SetVarValue([In] [Variant]
        object Value)
        {
            // Converts the variant to double through VariantHelper and stores it through
            // SetAsFloat, range check included.
            SetAsFloat(VariantHelper.op_Implicit(Value));
        }

        public override bool IsValidChar(char InputChar)
        {
			bool result = false;
            result = base.IsValidChar(InputChar);
            // Adds the locale's DecimalSeparator to the characters the base class accepts.
            if (result == false)
                result = Borland.Delphi.Units.System.bpe( Borland.Delphi.Units.System.bps(InputChar) , Borland.Vcl.Units.SysUtils.DecimalSeparator) == 0;
            return result;
        }

        /// <summary>
        /// Hides the inherited Value with a double-typed one; a null field reads as 0.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        new public double Value
        {
            get
            {
                double Result = 0;
                Result = GetAsFloat();
                return Result;
            }
            set
            {
                SetAsFloat(value);
            }

        }

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        new public bool currency
        {
            get
            {
                bool Result = false;
                Result = FCurrency;
                return Result;
            }
            set
            {
                SetCurrency(value);
            }

        }

        [System.ComponentModel.Browsable(true)]
        new public double MaxValue
        {
            get
            {
                double Result = 0;
                Result = FMaxValue;
                return Result;
            }
            set
            {
                SetMaxValue(value);
            }

        }

        [System.ComponentModel.Browsable(true)]
        new public double MinValue
        {
            get
            {
                double Result = 0;
                Result = FMinValue;
                return Result;
            }
            set
            {
                SetMinValue(value);
            }

        }

        /// <summary>
        /// Writes are clamped to the range 2 through 15 by SetPrecision.
        /// </summary>
        [System.ComponentModel.DefaultValue(15)]
        [System.ComponentModel.Browsable(true)]
        public int Precision
        {
            get
            {
                int Result = 0;
                Result = FPrecision;
                return Result;
            }
            set
            {
                SetPrecision(value);
            }

        }

        /// <summary>
        /// Forces the Db unit type's class constructor to run before this class is first used.
        /// </summary>
        static TFloatField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }


        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        new public class __ClassType : TNumericField.__ClassType
        {
            /// <summary>
            /// Single class-reference object whose __Create returns a new TFloatField, with
            /// TNumericField's class object as its parent.
            /// </summary>
            new public static TFloatField.__ClassType Instance = new TFloatField.__ClassType();

            public __ClassType()
            {
                FInstanceTypeHandle = typeof(TFloatField).TypeHandle;
                FClassParent = TNumericField.__ClassType.Instance;
            }

            static __ClassType()
            {
                RuntimeHelpers.RunClassConstructor(typeof(TFloatField).TypeHandle);
            }

            public override System.Object __Create(System.ComponentModel.Component AOwner)
            {
                System.Object result = new TFloatField(AOwner);
                return result;
            }

        }
    }

}
