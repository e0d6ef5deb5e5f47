/*
 * Stores a BCD number in a 34-byte record buffer and converts it to and from currency, floating
 * point, integer, string and variant. Every read goes through GetValue into a TBcd, and a null
 * value maps to an empty or zero result. Every write funnels into SetAsBCD, which applies the
 * optional MinValue/MaxValue check and copies the encoded bytes into the record with SetData.
 * Precision is clamped and passes through the dataset's CheckInactive before it changes. GetText
 * chooses between the display or edit format string and a built-in format picked by the currency
 * flag.
 */
namespace Borland.Vcl {
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [Borland.Delphi.TUnitName("Borland.Vcl.Db")]
    public partial class TFMTBCDField : TNumericField {
        
        /// <summary>
        /// When true and no format string applies, GetText uses currency formatting for display and
        /// fixed formatting for editing, with CurrencyDecimals places.
        /// </summary>
        internal bool FCurrency;
        
        /// <summary>
        /// Derived by UpdateCheckRange; it is true when either bound string is non-empty, and only
        /// then does SetAsBCD compare against the bounds.
        /// </summary>
        internal bool FCheckRange;
        
        /// <summary>
        /// The bounds are kept as strings and parsed with TBcd.Parse on every checked write.
        /// </summary>
        internal string FMinValue;
        
        internal string FMaxValue;
        
        /// <summary>
        /// SetPrecision keeps this between 0 and 64. At 0, GetDefaultWidth falls back to the
        /// inherited width.
        /// </summary>
        internal int FPrecision;
        
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public class uz : TNumericField.uy {
            
            public static TFMTBCDField.uz big;
            
            public uz() {
                this.FInstanceTypeHandle = typeof(TFMTBCDField).TypeHandle;
                this.FClassParent = TNumericField.uy.bif;
            }
            
            static uz() {
                TFMTBCDField.uz.big = new TFMTBCDField.uz();
                RuntimeHelpers.RunClassConstructor(typeof(TFMTBCDField).TypeHandle);
            }
            
            /// <summary>
            /// Rejects any requested size above 64 with a database error; every other value passes.
            /// </summary>
            protected internal override void CheckTypeSize(int Value) {
                if ((Value > 64)) {
                    Db.DatabaseError(Str.Substitute(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
                }
            }
            
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                object Result = new TFMTBCDField(AOwner);
                return Result;
            }
        }
        
        /// <summary>
        /// Both overloads raise a formatted SBcdFieldRangeError naming the field; this one puts the
        /// variant value into the message as it is.
        /// </summary>
        internal void BcdRangeError([Variant] object Value, string Max, string Min) {
            Db.DatabaseErrorFmt(Str.Substitute(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdFieldRangeError"), new object[] {
                        Value, 
                        this.FieldName, 
                        Max, 
                        Min}, null);
        }
        
        /// <summary>
        /// Normalizes the value before turning it into text, so the message shows the normalized
        /// form.
        /// </summary>
        internal void BcdRangeError(TBcd Value, string Max, string Min) {
            Value.Normalize();
            Db.DatabaseErrorFmt(Str.Substitute(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdFieldRangeError"), new object[] {
                        Value.ToString(), 
                        this.FieldName, 
                        Max, 
                        Min}, null);
        }
        
        /// <summary>
        /// PropertyChanged is raised only when the flag actually changes.
        /// </summary>
        internal void SetCurrency(bool Value) {
            if ((this.FCurrency != Value)) {
                this.FCurrency = Value;
                this.PropertyChanged(false);
            }
        }
        
        /// <summary>
        /// Both bound setters store the string unchanged and then recompute FCheckRange, so
        /// clearing both bounds turns range checking off.
        /// </summary>
        internal void SetMaxValue(string Value) {
            this.FMaxValue = Value;
            this.UpdateCheckRange();
        }
        
        internal void SetMinValue(string Value) {
            this.FMinValue = Value;
            this.UpdateCheckRange();
        }
        
        /// <summary>
        /// The dataset state check comes first, then the clamp, and PropertyChanged fires only on a
        /// real change. Example: 100 is stored as 64 and -3 as 0.
        /// </summary>
        internal void SetPrecision(int Value) {
            if (this.DataSet != null) {
                this.DataSet.CheckInactive();
            }
            if ((Value < 0)) {
                Value = 0;
            }
            if ((Value > 64)) {
                Value = 64;
            }
            if ((this.FPrecision != Value)) {
                this.FPrecision = Value;
                this.PropertyChanged(false);
            }
        }
        
        internal void UpdateCheckRange() {
            int hasRange = 0;
            if (((StrHelper.opEquality(this.FMinValue, "") == true) 
                        && StrHelper.opEquality(this.FMaxValue, ""))) {
                hasRange = 0;
            }
            else {
                hasRange = 1;
            }
            this.FCheckRange = (hasRange != 0);
        }
        
        /// <summary>
        /// Copies exactly 34 bytes, the same size GetDataSize reports and SetAsBCD allocates; these
        /// three sizes must stay equal.
        /// </summary>
        protected internal override void CopyData(IntPtr Source, IntPtr Dest) {
            int i = 0;
            do {
                Marshal.WriteByte(Dest, i, Marshal.ReadByte(Source, i));
                i = (i + 1);
            }
            while ((i != 34));
        }
        
        /// <summary>
        /// Goes through GetAsFloat, so the value passes through a double before it becomes
        /// Currency, and a null field gives 0.
        /// </summary>
        protected internal override Currency GetAsCurrency() {
            Currency Result = ((Currency)(this.GetAsFloat()));
            return Result;
        }
        
        /// <summary>
        /// A null field yields TBcd.Empty in normalized form rather than failing.
        /// </summary>
        protected internal override TBcd GetAsBCD() {
            TBcd Result = default(TBcd);
            Result.__Initialize__();
            if ((this.GetValue(ref Result) == false)) {
                Result = TBcd.Empty();
                Result.Normalize();
            }
            return Result;
        }
        
        protected internal override double GetAsFloat() {
            double Result;
            TBcd Temp = default(TBcd);
            Temp.__Initialize__();
            if ((this.GetValue(ref Temp) == false)) {
                Result = 0;
            }
            else {
                Result = ((double)(Temp));
            }
            return Result;
        }
        
        /// <summary>
        /// Math.Round sends halves to the even neighbour, so 2.5 gives 2 and 3.5 gives 4. The
        /// conversion to long is checked and throws on overflow; a null field gives 0.
        /// </summary>
        protected internal override int GetAsInteger() {
            int Result = ((int)(checked(((long)(Math.Round(this.GetAsFloat()))))));
            return Result;
        }
        
        protected internal override string GetAsString() {
            string Result;
            TBcd Val = default(TBcd);
            Val.__Initialize__();
            if (this.GetValue(ref Val)) {
                Result = Val.ToString();
            }
            else {
                Result = "";
            }
            return Result;
        }
        
        /// <summary>
        /// A null field returns a variant Null; otherwise the TBcd is wrapped with VarFMTBcdCreate.
        /// </summary>
        [return: Variant]
        protected internal override object GetAsVariant() {
            object Result;
            TBcd Bcd = default(TBcd);
            Bcd.__Initialize__();
            if (this.GetValue(ref Bcd)) {
                Result = FMTBcd.VarFMTBcdCreate(Bcd);
            }
            else {
                Result = Variants.Null();
            }
            return Result;
        }
        
        protected internal override int GetDataSize() {
            int Result = 34;
            return Result;
        }
        
        /// <summary>
        /// Example: Precision 10 gives a default width of 11.
        /// </summary>
        protected internal override int GetDefaultWidth() {
            int Result;
            if ((this.FPrecision > 0)) {
                Result = (this.FPrecision + 1);
            }
            else {
                Result = base.GetDefaultWidth();
            }
            return Result;
        }
        
        /// <summary>
        /// Display text, or edit text when EditFormat is empty, uses DisplayFormat; otherwise
        /// EditFormat is used. If the chosen string is empty, a currency field uses ffCurrency for
        /// display and ffFixed for editing with CurrencyDecimals places, and any other field uses
        /// ffGeneral with 0 decimals. FPrecision is passed along in both cases, and a null field
        /// gives empty text.
        /// </summary>
        protected internal override void GetText(ref string Text, bool DisplayText) {
            TFloatFormat format;
            int decimals;
            string formatString;
            TBcd val = default(TBcd);
            val.__Initialize__();
            try {
                if (this.GetValue(ref val)) {
                    if (((DisplayText == true) 
                                || StrHelper.opEquality(this.EditFormat, "") == true)) {
                        formatString = this.DisplayFormat;
                    }
                    else {
                        formatString = this.EditFormat;
                    }
                    if ((StrHelper.opEquality(formatString, "") == true)) {
                        if ((this.FCurrency == true)) {
                            if ((DisplayText == true)) {
                                format = TFloatFormat.ffCurrency;
                            }
                            else {
                                format = TFloatFormat.ffFixed;
                            }
                            decimals = SysUtils.CurrencyDecimals;
                        }
                        else {
                            format = TFloatFormat.ffGeneral;
                            decimals = 0;
                        }
                        Text = val.ToString(format, this.FPrecision, decimals);
                    }
                    else {
                        Text = val.Format(formatString);
                    }
                }
                else {
                    Text = "";
                }
            }
            catch (Exception E) {
                SysUtils.ExceptObject = E;
                Text = Str.Substitute(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow");
                SysUtils.ExceptObject = null;
            }
        }
        
        /// <summary>
        /// Converts with the fixed arguments 18 and 4 and normalizes, then shares the range check
        /// and storage path of SetAsBCD.
        /// </summary>
        protected internal override void SetAsCurrency(Currency Value) {
            TBcd bcd = default(TBcd);
            bcd.__Initialize__();
            bcd = new TBcd(Value, 18, 4);
            bcd.Normalize();
            this.SetAsBCD(bcd);
        }
        
        /// <summary>
        /// When checking is on, both bound strings are parsed on every call. A value above MaxValue
        /// or below MinValue raises a range error before anything is stored.
        /// </summary>
        protected internal override void SetAsBCD([InAttribute()] TBcd Value) {
            if ((this.FCheckRange == true)) {
                if (((TBcd.Compare(Value, TBcd.Parse(this.FMaxValue)) > 0) 
                            || (TBcd.Compare(Value, TBcd.Parse(this.FMinValue)) < 0))) {
                    this.BcdRangeError(Value, this.FMinValue, this.FMaxValue);
                }
            }
            // The temporary buffer is freed in the finally block whether SetData succeeds or
            // throws, so SetData must be done with the pointer by the time it returns.
            IntPtr Buffer = Marshal.AllocHGlobal(34);
            try {
                byte[] bytes = TBcd.ToBytes(Value);
                Marshal.Copy(bytes, 0, Buffer, ((bytes != null) 
                            ? bytes.Length
                            : 0));
                this.SetData(Buffer, true);
            }
            finally {
                Marshal.FreeHGlobal(Buffer);
            }
        }
        
        /// <summary>
        /// Float and integer writes both pass through Currency and SetAsCurrency, so they share its
        /// conversion and the range check.
        /// </summary>
        protected internal override void SetAsFloat(double Value) {
            this.SetAsCurrency(((Currency)(Value)));
        }
        
        protected internal override void SetAsInteger(int Value) {
            this.SetAsCurrency(((Currency)(Value)));
        }
        
        /// <summary>
        /// An empty string clears the field instead of being parsed.
        /// </summary>
        protected internal override void SetAsString([InAttribute()] string Value) {
            if ((StrHelper.opEquality(Value, "") == true)) {
                this.Clear();
            }
            else {
                this.SetAsBCD(TBcd.Parse(Value));
            }
        }
        
        protected internal override void SetVarValue([InAttribute()] [Variant] object Value) {
            this.SetAsBCD(TBcd.op_Implicit(Value));
        }
        
        /// <summary>
        /// Accepts everything the inherited check accepts, plus the current DecimalSeparator
        /// character.
        /// </summary>
        public override bool IsValidChar(char InputChar) {
            bool Result;
            Result = base.IsValidChar(InputChar);
            if ((Result == false)) {
                Result = (StrHelper.opEquality(SysUtils.DecimalSeparator, InputChar.ToString()) == true);
            }
            return Result;
        }
        
        /// <summary>
        /// The getter normalizes the value returned by GetAsBCD; the setter is SetAsBCD.
        /// </summary>
        [BrowsableAttribute(false)]
        public TBcd Value {
            get {
                TBcd Result = default(TBcd);
                Result.__Initialize__();
                Result = this.GetAsBCD();
                Result.Normalize();
                return Result;
            }
            [param: InAttribute()]
            set {
                this.SetAsBCD(value);
            }
        }
        
        [DefaultValueAttribute(((short)(0)))]
        [BrowsableAttribute(true)]
        public bool currency {
            get {
                bool Result = this.FCurrency;
                return Result;
            }
            set {
                this.SetCurrency(value);
            }
        }
        
        [BrowsableAttribute(true)]
        public string MaxValue {
            get {
                string Result = this.FMaxValue;
                return Result;
            }
            set {
                this.SetMaxValue(value);
            }
        }
        
        [BrowsableAttribute(true)]
        public string MinValue {
            get {
                string Result = this.FMinValue;
                return Result;
            }
            set {
                this.SetMinValue(value);
            }
        }
        
        [DefaultValueAttribute(0)]
        [BrowsableAttribute(true)]
        public int Precision {
            get {
                int Result = this.FPrecision;
                return Result;
            }
            set {
                this.SetPrecision(value);
            }
        }
        
        [DefaultValueAttribute(8)]
        [BrowsableAttribute(true)]
        public int Size {
            get {
                int Result = base.Size;
                return Result;
            }
            set {
                base.Size = value;
            }
        }
        
        /// <summary>
        /// Forces the Db unit type's static constructor to run before this class is used.
        /// </summary>
        static TFMTBCDField() {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
    }
}
