/*
 * Links a data source to a TDBNavigator: editing, dataset-change and active-state notifications
 * are passed to the navigator the link was built for, and dropped once that reference is cleared.
 * A nested class-reference type keeps one shared Instance, records TNavDataLink's type handle and
 * creates new links for a given navigator. Static constructors run the DBCtrls unit's class
 * constructor first.
 */
namespace Elrevia.Vcl {
    using System;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    [Elrevia.Delphi.TUnitName("Elrevia.Vcl.DBCtrls")]
    public class TNavDataLink : Elrevia.Vcl.TDataLink {
        
        internal Elrevia.Vcl.TDBNavigator FNavigator;
        
        public TNavDataLink(Elrevia.Vcl.TDBNavigator ANav) : 
                base() {
            this.FNavigator = ANav;
            this.VisualControl = true;
        }
        
        public override void Dispose() {
            // Disposed_ makes repeat calls do nothing; FNavigator is cleared before base disposal
            // so later notifications skip the navigator.
            if (!this.Disposed_) {
                this.FNavigator = null;
                base.Dispose();
                this.Disposed_ = true;
            }
        }
        
        static TNavDataLink() {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Units.DBCtrls).TypeHandle);
        }
        
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public new class TNavDataLinkClass : Elrevia.Vcl.TDataLink.uk {
            
            public new static Elrevia.Vcl.TNavDataLink.TNavDataLinkClass Instance;
            
            public TNavDataLinkClass() : 
                    base() {
                this.FInstanceTypeHandle = typeof(Elrevia.Vcl.TNavDataLink).TypeHandle;
                this.FClassParent = Elrevia.Vcl.TDataLink.uk.bhr;
            }
            
            static TNavDataLinkClass() {
                // Instance is set before TNavDataLink's class constructor is forced to run, so it
                // already exists while that constructor runs.
                Elrevia.Vcl.TNavDataLink.TNavDataLinkClass.Instance = new Elrevia.Vcl.TNavDataLink.TNavDataLinkClass();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TNavDataLink).TypeHandle);
            }
            
            public override object __n44d8890f883820620ec58307(Elrevia.Vcl.TDBNavigator ANav) {
                Elrevia.Vcl.TNavDataLink result = new Elrevia.Vcl.TNavDataLink(ANav);
                return result;
            }
        }
        
        protected internal override void EditingChanged() {
            // The null check covers notifications that arrive after Dispose has cleared
            // FNavigator; the same guard appears in each override below.
            if (this.FNavigator != null) {
                this.FNavigator.EditingChanged();
            }
        }
        
        protected internal override void DataSetChanged() {
            if (this.FNavigator != null) {
                this.FNavigator.DataChanged();
            }
        }
        
        protected internal override void ActiveChanged() {
            if (this.FNavigator != null) {
                this.FNavigator.ActiveChanged();
            }
        }
    }
}
