/*
 * Stores a two-state field as a 16-bit integer in a 2-byte unmanaged buffer and maps it to and
 * from bool, text and variant values, with zero meaning false and any other value true. The pair
 * of texts in FTextValues, index 0 for false and 1 for true, drives both string reads and string
 * writes. The constructor fills the pair through LoadTextValues, and DisplayValues can replace it.
 * Each getter asks GetData to fill a fresh buffer and falls back to false, an empty string or a
 * variant Null when GetData reports no value. Every writer funnels into SetAsBoolean.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    
	/// <summary>
    /// TBooleanField represents a field that can only contain Boolean data.
	/// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TBooleanField : TField
    {
        /// <summary>
        /// Index 0 holds the text for false and index 1 the text for true; GetAsString,
        /// GetDefaultWidth and SetAsString all read this pair.
        /// </summary>
        internal string[] FTextValues = new string [2];
        /// <summary>
        /// Holds the last string given to DisplayValues, so the property can return it and an
        /// unchanged assignment can be skipped.
        /// </summary>
        internal string FDisplayValues;

        /// <summary>
        /// Restores both texts from the DBConsts resources; the constructor calls this, and
        /// SetDisplayValues does too when it is given an empty string.
        /// </summary>
        internal void LoadTextValues()
        {
            FTextValues[0] = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:STextFalse");
            FTextValues[1] = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:STextTrue");
        }

        internal void SetDisplayValues([In] string Value)
        {
            int P;
            // Only a changed value does any work, so assigning the same string again neither
            // splits it nor raises PropertyChanged.
            if (Borland.Delphi.Units.System.bpe( FDisplayValues , Value) != 0)
            {
                FDisplayValues = Value;
                if ( Borland.Delphi.Units.System.bpe(Value, "") == 0)
                    LoadTextValues();
                else
                {
                    // Pos gives the 1-based place of the first semicolon, or 0 if there is none;
                    // with "Yes;No" P is 4.
                    P = Borland.Delphi.Units.System.Pos(";", Value);
                    // Without a semicolon P becomes 256, so the true text is taken from position 1
                    // with count 255 and the false text starts at position 257.
                    if (P == 0)
                        P = 256;
                    // The part after the semicolon becomes the false text; with "Yes;No" this call
                    // starts at position 5, giving "No".
                    FTextValues[0] = Borland.Delphi.Units.System.bpk(Value, P + 1, 255);
                    // The part before the semicolon becomes the true text; with "Yes;No" this is
                    // positions 1 to 3, giving "Yes".
                    FTextValues[1] = Borland.Delphi.Units.System.bpk(Value, 1, P - 1);
                }
                // The change is reported only after both texts are updated.
                PropertyChanged(true);
            }
        }

        protected internal override bool GetAsBoolean()
        {
            bool result;
            // Two bytes match GetDataSize, and the finally block frees the buffer even if GetData
            // throws.
            IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(2);
            try
            {
                // GetData's result tells whether the record holds a value; a missing value reads
                // as false, so null and false look alike through this getter.
                if (GetData(temp, true))
                    result = System.Runtime.InteropServices.Marshal.ReadInt16(temp) != 0;
                else
                    result = false;
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
            return result;
        }

        protected internal override string GetAsString()
        {
            string result;
            IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(2);
            try
            {
                // A nonzero stored value picks the true text at index 1 and zero picks index 0; a
                // missing value yields an empty string rather than either text.
                if (GetData(temp, true))
                    result = FTextValues[System.Runtime.InteropServices.Marshal.ReadInt16(temp) != 0 ? 1 : 0];
                else
                    result = "";
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
            return result;
        }

        [return: Variant]
        protected internal override object GetAsVariant()
        {
            object result;
            IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(2);
            try
            {
                // Unlike GetAsBoolean, a missing value comes back as a variant Null, so callers
                // can tell null from false.
                if (GetData(temp, true))
                    result = (VariantHelper.op_Implicit(System.Runtime.InteropServices.Marshal.ReadInt16(temp) != 0));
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
            // Booleans are stored as a 16-bit integer, which is why every buffer in this class is
            // 2 bytes.
            Result = 2;
            return Result;
        }

        protected internal override int GetDefaultWidth()
        {
            int Result = 0;
            // The width is the longer text's length, with a null text counting as 0; with "Yes;No"
            // the lengths are 3 and 2, so the width is 3.
            if ((FTextValues[0] == null ? 0 : FTextValues[0].Length) > (FTextValues[1] == null ? 0 : FTextValues[1].Length))
                Result = FTextValues[0] == null ? 0 : FTextValues[0].Length;
            else
                Result = FTextValues[1] == null ? 0 : FTextValues[1].Length;
            return Result;
        }

        protected internal override void SetAsBoolean(bool Value)
        {
            IntPtr temp = System.Runtime.InteropServices.Marshal.AllocHGlobal(2);
            try
            {
                // True is stored as 1 and false as 0, while reads accept any nonzero value as
                // true.
                if (Value)
                    System.Runtime.InteropServices.Marshal.WriteInt16(temp, (short)1);
                else
                    System.Runtime.InteropServices.Marshal.WriteInt16(temp, (short)0);
                SetData(temp, true);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(temp);
            }
        }

        protected internal override void SetAsString([In] string Value)
        {
            // x is the input length, with null treated as empty; it also sets the count passed to
            // bpk for each text below.
            int x = Value == null ? 0 : Value.Length;
            bool B;
            string S;
            if (x == 0)
            {
                // Empty input means false if the false text is empty, otherwise true if the true
                // text is empty, and otherwise clears the field to null.
                if ((FTextValues[0] == null ? 0 : FTextValues[0].Length) == 0)
                    SetAsBoolean(false);
                else
                if ((FTextValues[1] == null ? 0 : FTextValues[1].Length) == 0)
                    SetAsBoolean(true);
                else
                    Clear();
            }
            else
            {
                // The false text is tested first with CompareText, a case-insensitive comparison,
                // against bpk(FTextValues[0], 1, x); with texts "Yes;No", an input of "n" or "NO"
                // sets false.
                S = Borland.Delphi.Units.System.bpk(FTextValues[0], 1, x);
                B = Borland.Vcl.Units.SysUtils.CompareText(Value, S) == 0;
                if (B)
                    SetAsBoolean(false);
                else
                {
                    // The true text is tried the same way only after the false text fails, so
                    // input that matches the start of both texts sets false.
                    S = Borland.Delphi.Units.System.bpk(FTextValues[1], 1, x);
                    B = Borland.Vcl.Units.SysUtils.CompareText(Value, S) == 0;
                    // Input that matches neither text is reported through DatabaseErrorFmt with
                    // the input and the field's DisplayName.
                    if (B)
                        SetAsBoolean(true);
                    else
                        Borland.Vcl.Units.Db.DatabaseErrorFmt((Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidBoolValue")), new object[] { Value, DisplayName }, null);
                }
            }
        }

        protected internal override void SetVarValue([In] [Variant]
        object Value)
        {
            // Converts the variant to bool through VariantHelper and stores it like any other
            // boolean write.
            SetAsBoolean(VariantHelper.op_Implicit(Value));
        }

        /// <summary>
        /// Marks the field as ftBoolean and loads the default texts, so string reads and writes
        /// work before DisplayValues is ever set.
        /// </summary>
        public TBooleanField(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            SetDataType(TFieldType.ftBoolean);
            LoadTextValues();
        }

        /// <summary>
        /// Hides the inherited Value with a bool-typed one that reads through GetAsBoolean, so a
        /// null field reads as false.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        new public bool Value
        {
            get
            {
                bool Result = false;
                Result = GetAsBoolean();
                return Result;
            }
            set
            {
                SetAsBoolean(value);
            }

        }

        /// <summary>
        /// Setting this splits the string at its first semicolon into the true and false texts; an
        /// empty string restores the default texts.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public string DisplayValues
        {
            get
            {
                string Result = "";
                Result = FDisplayValues;
                return Result;
            }
            [param: In]
            set
            {
                SetDisplayValues(value);
            }

        }

        /// <summary>
        /// Forces the class constructor of the Db unit type to run before this class is first used.
        /// </summary>
        static TBooleanField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }


        /// <summary>
        /// Class-reference object for TBooleanField: its single Instance records the instance type
        /// handle and the parent class object, and __Create builds a new field for an owner.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        new public class __ClassType : TField.__ClassType
        {
            new public static TBooleanField.__ClassType Instance = new TBooleanField.__ClassType();

            public __ClassType()
            {
                FInstanceTypeHandle = typeof(TBooleanField).TypeHandle;
                FClassParent = TField.__ClassType.Instance;
            }

            static __ClassType()
            {
                // Touching this object first runs TBooleanField's own static constructor, and
                // through it the Db unit's.
                RuntimeHelpers.RunClassConstructor(typeof(TBooleanField).TypeHandle);
            }

            public override System.Object __Create(System.ComponentModel.Component AOwner)
            {
                System.Object result = new TBooleanField(AOwner);
                return result;
            }

        }
    }

}
