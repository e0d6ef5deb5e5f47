/*
 * Draws a group frame with a caption, and keeps child controls inside that frame. With themes
 * enabled, Paint measures the caption, clips it out and lets the theme draw the frame and the
 * text. Otherwise it draws the frame with system colors, adds an offset highlight copy for 3D, and
 * paints the caption over the frame line on the control's own background. AdjustClientRect
 * reserves room for the caption and border, and caption, 3D and size changes invalidate and
 * realign so drawing and layout stay in step.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Borland.Delphi.TUnitName("Borland.Vcl.StdCtrls")]
    public class TCustomGroupBox : TCustomControl
    {
        /// <summary>
        /// System color values used only by the unthemed frame drawing in Paint.
        /// </summary>
        private static readonly TColor BtnHighlightColor = (TColor)(-16777196);
        private static readonly TColor BtnShadowColor = (TColor)(-16777200);
        private static readonly TColor WindowFrameColor = (TColor)(-16777210);

        /// <summary>
        /// When the key matches the caption's accelerator and the box can take focus, focus moves
        /// to the first child and Result 1 marks the key handled; otherwise the inherited handler
        /// runs.
        /// </summary>
        [Borland.Delphi.MessageMethod(45062)]
        public virtual void CMDialogChar(ref TWMKey Message)
        {
            if (Forms.IsAccel(Message.CharCode, this.Caption) && this.CanFocus())
            {
                this.SelectFirst();
                Message.Result = 1;
            }
            else
            {
                base.CMDialogChar(ref Message);
            }
        }

        [Borland.Delphi.MessageMethod(45074)]
        public virtual void CMTextChanged(ref TMessage Message)
        {
            this.Invalidate();
            this.Realign();
        }

        [Borland.Delphi.MessageMethod(45072)]
        public virtual void CMCtl3DChanged(ref TMessage Message)
        {
            base.CMCtl3DChanged(ref Message);
            this.Invalidate();
            this.Realign();
        }

        /// <summary>
        /// Repaints the whole control because the frame is drawn relative to Width and Height.
        /// </summary>
        [Borland.Delphi.MessageMethod(5)]
        public virtual void WMSize(ref TWMSize Message)
        {
            base.WMSize(ref Message);
            this.Invalidate();
        }

        /// <summary>
        /// Shrinks the area given to child controls. Example: base (0,0,185,105) with a text height
        /// of 13 becomes (1,14,184,104), and (2,15,183,103) with Ctl3D. The font is assigned first
        /// so TextHeight measures with the control's own font.
        /// </summary>
        protected internal override void AdjustClientRect(ref TRect Rect)
        {
            base.AdjustClientRect(ref Rect);
            this.Canvas.Font = this.Font;
            Rect.Top = Rect.Top + this.Canvas.TextHeight(@"0");
            Windows.InflateRect(ref Rect, -1, -1);
            if (this.Ctl3D)
            {
                Windows.InflateRect(ref Rect, -1, -1);
            }
        }

        protected internal override unsafe void CreateParams(ref TCreateParams Params)
        {
            base.CreateParams(ref Params);
            fixed (TWndClassInfo* windowClass = &Params.WindowClass)
            {
                (*windowClass).style = (*windowClass).style & ~3u;
            }
        }

        protected internal override void Paint()
        {
            TCanvas canvas = this.Canvas;
            canvas.Font = this.Font;
            // Themed path: the caption sits 8 pixels from the leading edge. Example: a 40x13
            // caption gives captionRect (8,0,48,13) and frame top 6, so the frame line runs
            // through the caption's middle.
            if (Themes.ThemeServices().ThemesEnabled)
            {
                TRect captionRect;
                if (!string.IsNullOrEmpty(this.Text))
                {
                    string caption = this.Text;
                    TSize textSize;
                    Windows.GetTextExtentPoint32(canvas.Handle, caption, caption == null ? 0 : caption.Length, out textSize);
                    captionRect = Types.Rect(0, 0, textSize.cx, textSize.cy);
                    if (!UseRightToLeftAlignment())
                    {
                        Types.OffsetRect(ref captionRect, 8, 0);
                    }
                    else
                    {
                        Types.OffsetRect(ref captionRect, this.Width - 8 - captionRect.Right, 0);
                    }
                }
                else
                {
                    captionRect = Types.Rect(0, 0, 0, 0);
                }

                TRect frameRect = this.ClientRect;
                frameRect.Top = (captionRect.Bottom - captionRect.Top) / 2;
                // Clipping out the caption rectangle keeps the theme frame from being drawn under
                // the text; SelectClipRgn with 0 removes that clip before the caption itself is
                // drawn.
                Windows.ExcludeClipRect(canvas.Handle, captionRect.Left, captionRect.Top, captionRect.Right, captionRect.Bottom);
                TThemedButton box;
                if (this.Enabled)
                {
                    box = TThemedButton.tbGroupBoxNormal;
                }
                else
                {
                    box = TThemedButton.tbGroupBoxDisabled;
                }

                TThemedElementDetails details = Themes.ThemeServices().GetElementDetails(box);
                Themes.ThemeServices().DrawElement(canvas.Handle, details, frameRect);
                Windows.SelectClipRgn(canvas.Handle, 0);
                if (!string.IsNullOrEmpty(this.Text))
                {
                    Themes.ThemeServices().DrawText(canvas.Handle, details, this.Text, captionRect, 0, 0);
                }
            }
            else
            {
                // Unthemed path: the frame top sits at half the text height minus one, so a text
                // height of 13 puts it at 5.
                int textHeight;
                textHeight = canvas.TextHeight(@"0");
                TRect rect;
                rect = Types.Rect(0, textHeight / 2 - 1, this.Width, this.Height);
                // For 3D, the highlight frame is drawn one pixel down and right, then the
                // rectangle moves back and is drawn again in the shadow color, which gives a
                // two-tone etched line.
                if (this.Ctl3D)
                {
                    rect.Left = rect.Left + 1;
                    rect.Top = rect.Top + 1;
                    canvas.Brush.Color = BtnHighlightColor;
                    canvas.FrameRect(rect);
                    Types.OffsetRect(ref rect, -1, -1);
                    canvas.Brush.Color = BtnShadowColor;
                }
                else
                {
                    canvas.Brush.Color = WindowFrameColor;
                }

                canvas.FrameRect(rect);
                if (!string.IsNullOrEmpty(this.Text))
                {
                    if (!UseRightToLeftAlignment())
                    {
                        rect = Types.Rect(8, 0, 0, textHeight);
                    }
                    else
                    {
                        // For right-to-left reading, rect.Right still holds the frame's right
                        // edge, so the caption starts its text width plus 8 pixels in from there.
                        rect = Types.Rect(rect.Right - this.Canvas.TextWidth(this.Text) - 8, 0, 0, textHeight);
                    }

                    int flags;
                    flags = DrawTextBiDiModeFlags(32);
                    uint measureHandle;
                    measureHandle = canvas.Handle;
                    string measureText;
                    measureText = this.Text;
                    string measureLength;
                    measureLength = this.Text;
                    // This first DrawText call adds an extra flag bit and updates rect by
                    // reference before the brush is set. The second call then draws with the
                    // control's Color as background, covering the frame line behind the caption.
                    Windows.DrawText(measureHandle, measureText, measureLength == null ? 0 : measureLength.Length, ref rect, (uint)(flags | 0x00000400));
                    canvas.Brush.Color = this.Color;
                    uint drawHandle;
                    drawHandle = canvas.Handle;
                    string drawText;
                    drawText = this.Text;
                    string drawLength;
                    drawLength = this.Text;
                    Windows.DrawText(drawHandle, drawText, drawLength == null ? 0 : drawLength.Length, ref rect, (uint)flags);
                }
            }
        }

        public TCustomGroupBox(Component AOwner)
            : base(AOwner)
        {
            // csAcceptsControls lets other controls be placed inside the box, and the default size
            // is 185 by 105.
            this.ControlStyle = TControlStyle.csAcceptsControls | TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csReplicatable | TControlStyle.csParentBackground;
            this.Width = 185;
            this.Height = 105;
        }

        /// <summary>
        /// Forces the StdCtrls unit's static initialization before the class is used.
        /// </summary>
        static TCustomGroupBox()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public new class Create : TCustomControl.Create
        {
            public new static Borland.Vcl.TCustomGroupBox.Create Instance;

            public Create()
            {
                this.FInstanceTypeHandle = typeof(Borland.Vcl.TCustomGroupBox).TypeHandle;
                this.FClassParent = Borland.Vcl.TCustomControl.Create.Instance;
            }

            static Create()
            {
                Borland.Vcl.TCustomGroupBox.Create.Instance = new Borland.Vcl.TCustomGroupBox.Create();
                RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TCustomGroupBox).TypeHandle);
            }

            /// <summary>
            /// Builds a new group box owned by AOwner.
            /// </summary>
            public override object __n44d8890f883820620ec58307(Component AOwner)
            {
                object Result;
                Result = new Borland.Vcl.TCustomGroupBox(AOwner);
                return Result;
            }
        }
    }
}
