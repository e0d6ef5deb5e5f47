/*
 * Base for numeric fields: it stores display and edit format strings, right-justifies values by
 * default, and raises range errors as formatted database errors. The format setters call
 * PropertyChanged only when the string really changes. The nested uy type holds one static
 * instance, linked to TField's counterpart, that can construct new numeric fields for a given
 * owner.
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
    public class TNumericField : TField {
        
        /// <summary>
        /// TFMTBCDField.GetText reads this and EditFormat; when the one it chooses is empty, it
        /// falls back to a built-in format.
        /// </summary>
        internal string FDisplayFormat;
        
        internal string FEditFormat;
        
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public class uy : TField.to {
            
            public static TNumericField.uy bif;
            
            public uy() {
                this.FInstanceTypeHandle = typeof(TNumericField).TypeHandle;
                this.FClassParent = TField.to.bgv;
            }
            
            static uy() {
                TNumericField.uy.bif = new TNumericField.uy();
                RuntimeHelpers.RunClassConstructor(typeof(TNumericField).TypeHandle);
            }
            
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                object Result = new TNumericField(AOwner);
                return Result;
            }
        }
        
        /// <summary>
        /// Passes the arguments in the order value, DisplayName, Min, Max into the SFieldRangeError
        /// message.
        /// </summary>
        protected internal void RangeError([Borland.Delphi.ExtendedAttribute()] double Value, [Borland.Delphi.ExtendedAttribute()] double Min, [Borland.Delphi.ExtendedAttribute()] double Max) {
            Db.DatabaseErrorFmt(Str.Substitute(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldRangeError"), new object[] {
                        Value, 
                        this.DisplayName, 
                        Min, 
                        Max}, null);
        }
        
        /// <summary>
        /// Compares first, so assigning the same string again does not raise PropertyChanged;
        /// SetEditFormat follows the same rule.
        /// </summary>
        protected internal void SetDisplayFormat([InAttribute()] string Value) {
            if ((StrHelper.opEquality(this.FDisplayFormat, Value) == false)) {
                this.FDisplayFormat = Value;
                this.PropertyChanged(false);
            }
        }
        
        protected internal void SetEditFormat([InAttribute()] string Value) {
            if ((StrHelper.opEquality(this.FEditFormat, Value) == false)) {
                this.FEditFormat = Value;
                this.PropertyChanged(false);
            }
        }
        
        /// <summary>
        /// Sets the alignment after the base constructor has run, so every numeric field starts
        /// right-justified.
        /// </summary>
        public TNumericField(System.ComponentModel.Component AOwner) : 
                base(AOwner) {
            this.Alignment = TAlignment.taRightJustify;
        }
        
        [DefaultValueAttribute(((short)(1)))]
        [BrowsableAttribute(true)]
        public TAlignment Alignment {
            get {
                TAlignment Result = base.Alignment;
                return Result;
            }
            set {
                base.Alignment = value;
            }
        }
        
        [BrowsableAttribute(true)]
        public string DisplayFormat {
            get {
                string Result = this.FDisplayFormat;
                return Result;
            }
            [param: InAttribute()]
            set {
                this.SetDisplayFormat(value);
            }
        }
        
        [BrowsableAttribute(true)]
        public string EditFormat {
            get {
                string Result = this.FEditFormat;
                return Result;
            }
            [param: InAttribute()]
            set {
                this.SetEditFormat(value);
            }
        }
        
        /// <summary>
        /// Forces the Db unit type's static constructor to run before this class is used.
        /// </summary>
        static TNumericField() {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
    }
}
