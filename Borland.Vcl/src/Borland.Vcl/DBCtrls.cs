/*
 * Implements a navigator button that can repeat its click while it is held down. If the style
 * includes nsAllowTimer, pressing the mouse starts a timer at 400 ms. Each tick then cuts the
 * interval to 100 ms and clicks again, as long as the button is down and holds mouse capture.
 * Releasing the mouse only disables the timer, and Dispose frees it. Paint adds a focus rectangle
 * when the parent window has focus and this button is the navigator's focused one.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TUnitName("Borland.Vcl.DBCtrls")]
    public class TNavButton : TSpeedButton
    {
        /// <summary>
        /// Identifies this button within the navigator. Paint compares it with the parent's
        /// FocusedButton.
        /// </summary>
        internal TNavigateBtn FIndex;
        internal TNavButtonStyle FNavStyle;
        /// <summary>
        /// Created lazily on the first press that has nsAllowTimer. It is owned by this button and
        /// freed in Dispose.
        /// </summary>
        internal TTimer FRepeatTimer;

        static TNavButton()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Units.DBCtrls).TypeHandle);
        }

        public TNavButton(Component AOwner) : base(AOwner)
        {
        }

        public override void Dispose()
        {
            // Disposed_ makes a second Dispose call do nothing.
            if (!this.Disposed_)
            {
                if (this.FRepeatTimer != null)
                {
                    // FreeAndNil takes an object by ref, so the field is copied to a local and
                    // written back. The as cast leaves the field null after the timer is freed.
                    object FRepeatTimer = this.FRepeatTimer;
                    SysUtils.FreeAndNil(ref FRepeatTimer);
                    this.FRepeatTimer = FRepeatTimer as TTimer;
                }
                base.Dispose();
                this.Disposed_ = true;
            }
        }

        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            base.MouseDown(Button, Shift, X, Y);
            // Bitwise test, so other style flags may be set alongside nsAllowTimer.
            if ((this.FNavStyle & TNavButtonStyle.nsAllowTimer) != 0)
            {
                if (this.FRepeatTimer == null)
                {
                    this.FRepeatTimer = new TTimer(this);
                }
                // The handler and the 400 ms interval are set again on every press, because
                // TimerExpired left the interval at 100 after the previous hold.
                this.FRepeatTimer.set_OnTimer(new TNotifyEvent(this.TimerExpired));
                this.FRepeatTimer.Interval = 400;
                this.FRepeatTimer.Enabled = true;
            }
        }

        protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            base.MouseUp(Button, Shift, X, Y);
            if (this.FRepeatTimer != null)
            {
                // Only disables the timer; the same object is reused on the next press.
                this.FRepeatTimer.Enabled = false;
            }
        }

        protected internal override void Paint()
        {
            base.Paint();
            // The focus rectangle is drawn only when the parent window holds focus and this
            // button's FIndex equals the navigator's FocusedButton.
            if ((Windows.GetFocus() == this.Parent.Handle) && (this.FIndex == (this.Parent as TDBNavigator).FocusedButton))
            {
                TRect ARect = Types.Bounds(0, 0, this.Width, this.Height);
                // Shrinks the rectangle by 3 pixels on each side. For a 23x22 button this gives
                // (3,3) to (20,19), which moves to (4,4) to (21,20) while the button is pressed.
                Windows.InflateRect(ref ARect, -3, -3);
                if (this.FState == TButtonState.bsDown)
                {
                    Types.OffsetRect(ref ARect, 1, 1);
                }
                this.Canvas.Brush.Style = TBrushStyle.bsSolid;
                this.Font.Color = TColor.clBtnShadow;
                Windows.DrawFocusRect(this.Canvas.Handle, ref ARect);
            }
        }

        internal void TimerExpired(object Sender)
        {
            // The first tick comes after 400 ms. From here on, ticks come every 100 ms until
            // MouseDown sets the interval back.
            this.FRepeatTimer.Interval = 100;
            if (this.FState == TButtonState.bsDown)
            {
                // Clicks only while the button is down and still captures the mouse. Otherwise the
                // tick does nothing, and the timer keeps running until MouseUp.
                if (this.MouseCapture)
                {
                    try
                    {
                        this.Click();
                    }
                    catch (Exception exception)
                    {
                        // A non-Exception throw is unwrapped and assigned to System.bns. The timer
                        // is then stopped so that further ticks don't click again, and the
                        // exception is rethrown.
                        System.bns = !(exception is RuntimeWrappedException) ? exception : ((RuntimeWrappedException) exception).WrappedException;
                        this.FRepeatTimer.Enabled = false;
                        throw;
                    }
                }
            }
        }

        [BrowsableAttribute(false)]
        public TNavigateBtn Index
        {
            get
            {
                TNavigateBtn FIndex = this.FIndex;
                return FIndex;
            }
            set
            {
                this.FIndex = value;
            }
        }

        [BrowsableAttribute(false)]
        public TNavButtonStyle NavStyle
        {
            get
            {
                TNavButtonStyle FNavStyle = this.FNavStyle;
                return FNavStyle;
            }
            set
            {
                this.FNavStyle = value;
            }
        }

        [CLSCompliant(false), ComVisible(false)]
        public class zy : TSpeedButton.zv
        {
            public static TNavButton.zy bnf;

            static zy()
            {
                TNavButton.zy.bnf = new TNavButton.zy();
                RuntimeHelpers.RunClassConstructor(typeof(TNavButton).TypeHandle);
            }

            public zy()
            {
                this.FInstanceTypeHandle = typeof(TNavButton).TypeHandle;
                this.FClassParent = TSpeedButton.zv.bnc;
            }

            public override object __n44d8890f883820620ec58307(Component AOwner)
            {
                // Builds a TNavButton owned by AOwner.
                object obj2 = new TNavButton(AOwner);
                return obj2;
            }
        }
    }
}
