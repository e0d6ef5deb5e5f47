/*
 * Stores a signed 32-bit integer in a 4-byte unmanaged buffer and converts it to and from floats,
 * strings, variants and display or edit text. Reads go through the virtual GetValue, which reports
 * whether the record holds a value. Writes go through SetAsInteger, which checks the value against
 * MinValue and MaxValue when either is nonzero and otherwise against the type limits FMinRange and
 * FMaxRange. Subclasses change the storage width by overriding GetValue, SetAsInteger and
 * GetDataSize and by setting the type limits.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;


namespace Borland.Vcl
{
    /// <summary>
    /// TIntegerField represents a signed 32-bit integer field (Integer).
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public partial class TIntegerField : TNumericField
    {
        /// <summary>
        /// FMinRange and FMaxRange are the limits of the stored type, and the bound setters check
        /// user bounds against them.
        /// </summary>
        internal int FMinRange;
        internal int FMaxRange;
        /// <summary>
        /// User bounds; when both are zero there is no user range, and the type limits apply
        /// instead.
        /// </summary>
        internal int FMinValue;
        internal int FMaxValue;

        /// <summary>
        /// Bounds are inclusive: with Min 1 and Max 10, both 1 and 10 pass, while 0 or 11 go to
        /// RangeError.
        /// </summary>
        internal void CheckRange(int Value, int Min, int Max)
        {
            if (Value < Min || Value > Max)
                RangeError(Value, Min, Max);
        }

        internal void SetMaxValue(int Value)
        {
            // A new bound is checked against the type limits before it is stored.
            CheckRange(Value, FMinRange, FMaxRange);
            FMaxValue = Value;
        }

        internal void SetMinValue(int Value)
        {
            CheckRange(Value, FMinRange, FMaxRange);
            FMinValue = Value;
        }

        protected internal override double GetAsFloat()
        {
            double result;
            // Goes through GetAsInteger, so a missing value reads as 0.0.
            result = GetAsInteger();
            return result;
        }

        protected internal override int GetAsInteger()
        {
            int result = 0;
            // GetValue leaves its argument untouched when there is no value, and the explicit
            // reset keeps the null result at 0.
            if (!GetValue(ref result))
                result = 0;
            return result;
        }

        protected internal override string GetAsString()
        {
            string result;
            int x = 0;
            if (GetValue(ref x))
            {
                int Val = x;
                // Convert.ToString gives plain decimal digits with no grouping, and a missing
                // value yields an empty string.
                result = (Convert.ToString(Val));
            }
            else
                result = "";
            return result;
        }

        [return: Variant]
        protected internal override object GetAsVariant()
        {
            object result;
            int x = 0;
            // A missing value becomes a variant Null rather than 0.
            if (GetValue(ref x))
                result = (VariantHelper.op_Implicit(x));
            else
                result = (Borland.Vcl.Units.Variants.Null());
            return result;
        }

        protected internal override int GetDataSize()
        {
            int Result = 0;
            Result = 4;
            return Result;
        }

        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            int Val;
            string FormatString;
            int x = 0;
            if (GetValue(ref x))
            {
                // Makes the same choice as TFloatField: display text, or editing without an edit
                // format, uses the display format.
                if (DisplayText || Borland.Delphi.Units.System.bpe(FEditFormat, "") == 0)
                    FormatString = FDisplayFormat;
                else
                    FormatString = FEditFormat;
                // With no format string the value is printed in plain decimal; otherwise
                // FormatFloat formats it, with the integer widened to double.
                if (Borland.Delphi.Units.System.bpe(FormatString , "") == 0)
                {
                    Val = x;
                    Text = (Convert.ToString(Val));
                }
                else
                    Text = (Borland.Vcl.Units.SysUtils.FormatFloat(FormatString, x));
            }
            else
                Text = "";
        }

        /// <summary>
        /// Virtual so that narrower subclasses can read their own width; it returns GetData's
        /// answer and writes Value only when that answer is true.
        /// </summary>
        protected internal virtual bool GetValue(ref int Value)
        {
            bool result;
            // sizeof(int) is 4 bytes, the same as GetDataSize.
            IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int));
            try
            {
                result = GetData(temp, true);
                if (result)
                {
                    Value = System.Runtime.InteropServices.Marshal.ReadInt32(temp);
                }
            }

            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
            return result;
        }

        protected internal override void SetAsFloat(double Value)
        {
            // Math.Round rounds halves to even, so 2.5 gives 2; the checked cast throws
            // OverflowException for values outside the int range before any range check.
            SetAsInteger(checked((int)Math.Round(Value)));
        }

        protected internal override void SetAsInteger(int Value)
        {
            // Nonzero user bounds take priority; for example, MinValue 0 and MaxValue 50 make 60
            // fail even though the type allows it.
            if (FMinValue != 0 || FMaxValue != 0)
                CheckRange(Value, FMinValue, FMaxValue);
            else
                CheckRange(Value, FMinRange, FMaxRange);
            IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
            try
            {
                System.Runtime.InteropServices.Marshal.WriteInt32(temp, Value);
                SetData(temp, true);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
        }

        protected internal override void SetAsString([In] string Value)
        {
            int TempInt = 0;
            // Empty text clears the field to null instead of storing 0.
            if (Borland.Delphi.Units.System.bpe(Value, "") == 0)
                Clear();
            else
            {
                // Text that TryStrToInt rejects goes to DatabaseErrorFmt along with DisplayName.
                if (Borland.Vcl.Units.SysUtils.TryStrToInt(Value, out TempInt) == false)
                    Borland.Vcl.Units.Db.DatabaseErrorFmt((Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidIntegerValue")), new object[] { Value, DisplayName }, null);
                SetAsInteger(TempInt);
            }
        }

        protected internal override void SetVarValue([In] [Variant]
        object Value)
        {
            // Converts the variant to int through VariantHelper and stores it with the usual range
            // check.
            SetAsInteger(VariantHelper.op_Implicit(Value));
        }

        /// <summary>
        /// Hides the inherited Value with an int-typed one; a null field reads as 0.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        new public int Value
        {
            get
            {
                int Result = 0;
                Result = GetAsInteger();
                return Result;
            }
            set
            {
                SetAsInteger(value);
            }

        }

        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Browsable(true)]
        new public int MaxValue
        {
            get
            {
                int Result = 0;
                Result = FMaxValue;
                return Result;
            }
            set
            {
                SetMaxValue(value);
            }

        }

        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Browsable(true)]
        new public int MinValue
        {
            get
            {
                int Result = 0;
                Result = FMinValue;
                return Result;
            }
            set
            {
                SetMinValue(value);
            }

        }

        static TIntegerField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }


        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        new public class __ClassType : TNumericField.__ClassType
        {
            /// <summary>
            /// Single class-reference object whose __Create returns a new TIntegerField, with
            /// TNumericField's class object as its parent.
            /// </summary>
            new public static TIntegerField.__ClassType Instance = new TIntegerField.__ClassType();

            public __ClassType()
            {
                FInstanceTypeHandle = typeof(TIntegerField).TypeHandle;
                FClassParent = TNumericField.__ClassType.Instance;
            }

            static __ClassType()
            {
                RuntimeHelpers.RunClassConstructor(typeof(TIntegerField).TypeHandle);
            }

            public override System.Object __Create(System.ComponentModel.Component AOwner)
            {
                System.Object result = new TIntegerField(AOwner);
                return result;
            }

        }
    }

}
