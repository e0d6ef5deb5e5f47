/*
 * Supplies a data link whose DetailDataSet property reads the dataset through the virtual
 * GetDetailDataSet. That method returns null here, so a derived link overrides it to supply its
 * detail dataset. The nested vb type holds one static instance, linked to TDataLink's counterpart,
 * that can construct new links.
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
    public class TDetailDataLink : TDataLink {
        
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public class vb : TDataLink.uk {
            
            public static TDetailDataLink.vb bii;
            
            public vb() {
                this.FInstanceTypeHandle = typeof(TDetailDataLink).TypeHandle;
                this.FClassParent = TDataLink.uk.bhr;
            }
            
            static vb() {
                TDetailDataLink.vb.bii = new TDetailDataLink.vb();
                RuntimeHelpers.RunClassConstructor(typeof(TDetailDataLink).TypeHandle);
            }
            
            public override object __n44d8890f883820620ec58307() {
                object Result = new TDetailDataLink();
                return Result;
            }
        }
        
        public TDetailDataLink() {
        }
        
        /// <summary>
        /// The base result is always null; DetailDataSet exposes whatever an override returns.
        /// </summary>
        protected internal virtual TDataSet GetDetailDataSet() {
            TDataSet Result = null;
            return Result;
        }
        
        [BrowsableAttribute(false)]
        public TDataSet DetailDataSet {
            get {
                TDataSet Result = this.GetDetailDataSet();
                return Result;
            }
        }
        
        /// <summary>
        /// Forces the Db unit type's static constructor to run before this class is used.
        /// </summary>
        static TDetailDataLink() {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
    }
}
