/*
 * A window-less control that draws through a canvas: a WM_PAINT message carrying a device context
 * lends that context to the canvas for one call to the overridable Paint. The canvas is created in
 * the constructor, bound to this control, and freed on the first Dispose, which also clears the
 * capture control if it is this control. A nested class creates instances from an owner component.
 */
namespace Borland.Vcl {
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    
    
    [TUnitName("Borland.Vcl.Controls")]
    public class TGraphicControl : TControl {
        
        private const int WM_PAINT = 0x000F;
        
        internal TCanvas FCanvas;
        
        internal TCanvas GetCanvas() {
            TCanvas Result = default(TCanvas);
            Result = FCanvas;
            return Result;
        }
        
        [MessageMethod(WM_PAINT)]
        public virtual void WMPaint(ref TWMPaint Message) {
            // A zero DC means no context was supplied, so nothing is painted.
            if ((Message.DC != 0u)) {
                // The lock covers both the handle assignment and Paint, and the inner finally
                // clears the handle before unlocking, so the canvas never keeps the message's DC,
                // even if Paint throws.
                Canvas.Lock();
                try {
                    Canvas.Handle = Message.DC;
                    try {
                        Paint();
                    }
                    finally {
                        Canvas.Handle = 0u;
                    }
                }
                finally {
                    Canvas.Unlock();
                }
            }
        }
        
        /// <summary>
        /// Empty by default; overrides draw on Canvas, which holds a handle only during WMPaint.
        /// </summary>
        protected internal virtual void Paint() {
        }
        
        protected internal TCanvas Canvas {
            get {
                return GetCanvas();
            }
        }
        
        public TGraphicControl(System.ComponentModel.Component AOwner)
                : base(AOwner) {
            FCanvas = new TControlCanvas();
            ((TControlCanvas)(FCanvas)).Control = this;
        }
        
        public override void Dispose() {
            // The Disposed_ guard makes repeated Dispose calls no-ops, so the canvas is freed
            // once.
            if ((!Disposed_)) {
                if (object.Equals(Borland.Vcl.Units.Controls.CaptureControl, this)) {
                    Borland.Vcl.Units.Controls.SetCaptureControl(null);
                }
                FCanvas.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }
        
        [ComVisible(false)]
        [CLSCompliant(false)]
        public new class wc : mw {
            
	    public static TGraphicControl.wc bjj = new TGraphicControl.wc();

            public wc() : base() {
                FInstanceTypeHandle = typeof(TGraphicControl).TypeHandle;
                FClassParent = mw.bai;
            }
            
            static wc() {
                // Forces the control type's static constructor to run before this class is used.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TGraphicControl).TypeHandle);
            }
            
            /// <summary>
            /// Returns a new TGraphicControl built with the given owner.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                object Result = default(object);
                Result = new TGraphicControl(AOwner);
                return Result;
            }
        }

	static TGraphicControl() {
            // Ensures the Controls unit's static state is set up before this type is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
        }
    }
}
