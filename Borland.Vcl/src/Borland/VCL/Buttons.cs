/*
 * Implements a speed button, a windowless graphic control that draws a glyph and a caption. It
 * works as a plain push button, or, when GroupIndex is nonzero, as a toggle that stays down and
 * releases the other buttons in its group. While the left mouse button is held, the mouse handlers
 * move FState between up, down and exclusive. MouseUp commits the result through SetDown, which
 * calls UpdateExclusive so that every TSpeedButton on the same Parent runs ButtonPressed. Paint
 * first brings FState in line with Enabled, then draws either through the theme services or
 * through classic frame and edge calls. Both drawing paths pass the layout of glyph and text to
 * the TButtonGlyph held in FGlyph.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Borland.Delphi.TUnitName("Borland.Vcl.Buttons")]
    public class TSpeedButton : TGraphicControl
    {
        /// <summary>
        /// Zero means the button is not grouped, and SetDown then forces Down to false. Buttons
        /// that share a nonzero value and the same Parent act as one group through UpdateExclusive
        /// and ButtonPressed.
        /// </summary>
        internal int FGroupIndex;
        /// <summary>
        /// Typed as object and cast to TButtonGlyph at every use. The constructor creates it and
        /// Dispose frees it, so it is never null between those two calls.
        /// </summary>
        internal object FGlyph;
        /// <summary>
        /// The committed toggle state. Only SetDown sets it to true; ButtonPressed clears it when
        /// another button in the group goes down.
        /// </summary>
        internal bool FDown;
        /// <summary>
        /// True from a left-button MouseDown on an enabled button until MouseUp. While it is set,
        /// MouseMove tracks the pressed look and CMMouseLeave does not repaint. Paint clears it
        /// when the control is disabled.
        /// </summary>
        internal bool FDragging;
        /// <summary>
        /// Shared across a group: ButtonPressed copies the pressing button's value into each
        /// sibling. When this is false, a down button cannot be released by SetDown(false).
        /// </summary>
        internal bool FAllowAllUp;
        internal Borland.Vcl.TButtonLayout FLayout;
        internal int FSpacing;
        internal bool FTransparent;
        /// <summary>
        /// Defaults to -1 in the constructor; SetMargin rejects anything below -1.
        /// </summary>
        internal int FMargin;
        internal bool FFlat;
        /// <summary>
        /// Hover flag that drives the hot and flat-edge drawing in Paint. CMMouseEnter and
        /// CMMouseLeave set and clear it; UpdateTracking recomputes it from the cursor position.
        /// </summary>
        internal bool FMouseInControl;
        /// <summary>
        /// The visual state used by Paint. It can differ from FDown, for example bsDown while the
        /// mouse is held over a button that is still up.
        /// </summary>
        protected internal Borland.Vcl.TButtonState FState;
        /// <summary>
        /// Wired to the glyph's OnChange in the constructor, so any change made inside the glyph
        /// object repaints the button.
        /// </summary>
        internal void GlyphChanged(object Sender)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Does nothing for ungrouped or unparented buttons. Otherwise it calls
        /// ButtonPressed(FGroupIndex, this) on every TSpeedButton child of Parent, this one
        /// included; ButtonPressed ignores calls where the button is itself.
        /// </summary>
        internal void UpdateExclusive()
        {
            if (((this.FGroupIndex != 0) && (this.Parent != null)))
            {
                {
                    int I = 0;
                    int stop = (this.Parent.ControlCount - 1);
                    // The check guards the do-while loop, which would otherwise run once with I =
                    // 0 even when Parent has no controls (stop = -1).
                    if ((I <= stop))
                    {
                        do
                        {
                            if ((this.Parent.get_Controls(I) is Borland.Vcl.TSpeedButton))
                            {
                                (this.Parent.get_Controls(I) as Borland.Vcl.TSpeedButton).ButtonPressed(this.FGroupIndex, this);
                            }
                            I++;
                        }
                        while (I != stop + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the glyph object; the Glyph property goes through here.
        /// </summary>
        internal Borland.Vcl.TBitmap GetGlyph()
        {
            Borland.Vcl.TBitmap Result;
            Result = (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).Glyph;
            return Result;
        }

        /// <summary>
        /// Assigns the bitmap inside TButtonGlyph and then invalidates, so the new picture shows
        /// even if the glyph's own change notification does not fire.
        /// </summary>
        internal void SetGlyph(Borland.Vcl.TBitmap Value)
        {
            (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).Glyph = Value;
            this.Invalidate();
        }

        internal Borland.Vcl.TNumGlyphs GetNumGlyphs()
        {
            Borland.Vcl.TNumGlyphs Result;
            Result = (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).NumGlyphs;
            return Result;
        }

        /// <summary>
        /// Clamps the value into the TNumGlyphs range. It writes to the glyph only when the value
        /// actually differs, which avoids a needless invalidate.
        /// </summary>
        internal void SetNumGlyphs(Borland.Vcl.TNumGlyphs Value)
        {
            if (((byte)(Value) < 0))
            {
                Value = Borland.Vcl.TNumGlyphs.MinValue;
            }
            else
            {
                if (((byte)(Value) > 4))
                {
                    Value = Borland.Vcl.TNumGlyphs.MaxValue;
                }
            }
            if ((Value != (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).NumGlyphs))
            {
                (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).NumGlyphs = Value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Keeps the group rules. Ungrouped buttons can never be down. A down button can only be
        /// raised when FAllowAllUp is set. For example, with GroupIndex 1, Down true and AllowAllUp
        /// false, SetDown(false) passes the first check but fails the second and leaves everything
        /// unchanged.
        /// </summary>
        internal void SetDown(bool Value)
        {
            if ((this.FGroupIndex == 0))
            {
                Value = false;
            }
            if ((Value != this.FDown))
            {
                if ((this.FDown == false || this.FAllowAllUp))
                {
                    this.FDown = Value;
                    if (Value)
                    {
                        // An invalidate is needed only when the button was drawn up. If the state
                        // is already bsDown from a mouse press, the calling MouseUp repaints
                        // afterwards.
                        if ((this.FState == Borland.Vcl.TButtonState.bsUp))
                        {
                            this.Invalidate();
                        }
                        this.FState = Borland.Vcl.TButtonState.bsExclusive;
                    }
                    else
                    {
                        // Going up paints at once through Repaint rather than waiting for a queued
                        // paint.
                        this.FState = Borland.Vcl.TButtonState.bsUp;
                        this.Repaint();
                    }
                    // UpdateExclusive runs only after FDown and FState are stored, because
                    // ButtonPressed in the siblings reads this button's Down to decide whether to
                    // release themselves.
                    if (Value)
                    {
                        this.UpdateExclusive();
                    }
                }
            }
        }

        internal void SetFlat(bool Value)
        {
            if ((Value != this.FFlat))
            {
                this.FFlat = Value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Changing AllowAllUp also calls UpdateExclusive, which makes ButtonPressed copy the new
        /// value into every sibling in the group, even if this button is up.
        /// </summary>
        internal void SetAllowAllUp(bool Value)
        {
            if ((this.FAllowAllUp != Value))
            {
                this.FAllowAllUp = Value;
                this.UpdateExclusive();
            }
        }

        /// <summary>
        /// A new group index immediately releases any down sibling in the new group if this button
        /// is down, and passes this button's AllowAllUp to the group.
        /// </summary>
        internal void SetGroupIndex(int Value)
        {
            if ((this.FGroupIndex != Value))
            {
                this.FGroupIndex = Value;
                this.UpdateExclusive();
            }
        }

        internal void SetLayout(Borland.Vcl.TButtonLayout Value)
        {
            if ((this.FLayout != Value))
            {
                this.FLayout = Value;
                this.Invalidate();
            }
        }

        internal void SetSpacing(int Value)
        {
            if ((Value != this.FSpacing))
            {
                this.FSpacing = Value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Keeps csOpaque in ControlStyle opposite to Transparent. The constructor leaves csOpaque
        /// out to match its default FTransparent = true.
        /// </summary>
        internal void SetTransparent(bool Value)
        {
            if ((Value != this.FTransparent))
            {
                this.FTransparent = Value;
                if (Value)
                {
                    this.ControlStyle &= ~Borland.Vcl.TControlStyle.csOpaque;
                }
                else
                {
                    this.ControlStyle |= Borland.Vcl.TControlStyle.csOpaque;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Values below -1 are ignored silently, so the stored margin is always -1 or more.
        /// </summary>
        internal void SetMargin(int Value)
        {
            if (((Value != this.FMargin) && (Value >= -1)))
            {
                this.FMargin = Value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Runs only for flat, enabled buttons. It sets FMouseInControl from the control found
        /// under the current cursor position, then performs one of the two messages that this class
        /// handles as CMMouseLeave (45076) and CMMouseEnter (45075).
        /// </summary>
        internal void UpdateTracking()
        {
            if (this.FFlat && Enabled)
            {
                Borland.Vcl.TPoint P;
                Borland.Vcl.Units.Windows.GetCursorPos(out P);
                this.FMouseInControl = (object.Equals(Borland.Vcl.Units.Controls.FindDragTarget(P, true), this) == false);
                if (this.FMouseInControl)
                {
                    this.Perform(45076, 0, 0);
                }
                else
                {
                    this.Perform(45075, 0, 0);
                }
            }
        }

        /// <summary>
        /// After the inherited handling, DblClick is raised only while the button is down, so
        /// double-clicking an up button does not fire it from here.
        /// </summary>
        [Borland.Delphi.MessageMethod(515)]
        public virtual void WMLButtonDblClk(ref Borland.Vcl.TWMMouse Message)
        {
            base.WMLButtonDblClk(ref Message);
            if (this.FDown)
            {
                this.DblClick();
            }
        }

        /// <summary>
        /// Called on every speed button in the group by the pressing button's UpdateExclusive. It
        /// releases this button if both it and the pressing button are down, and clears a linked
        /// TCustomAction's Checked flag to match. For example, pressing B in group 2 while A is
        /// down leaves A with FDown false and FState bsUp.
        /// </summary>
        internal void ButtonPressed(int Group, Borland.Vcl.TSpeedButton Button)
        {
            if (((Group == this.FGroupIndex) && (object.Equals(Button, this) == false)))
            {
                if ((Button.Down && this.FDown))
                {
                    this.FDown = false;
                    this.FState = Borland.Vcl.TButtonState.bsUp;
                    if ((this.Action is Borland.Vcl.TCustomAction))
                    {
                        (this.Action as Borland.Vcl.TCustomAction).Checked = false;
                    }
                    this.Invalidate();
                }
                // Runs for every other member of the group, down or not, which is how the
                // AllowAllUp setting spreads across the group.
                this.FAllowAllUp = Button.AllowAllUp;
            }
        }

        /// <summary>
        /// Rebuilds the cached glyph image for the new Enabled value, using the shared NewState
        /// table indexed by 1 when enabled and 0 when not. It then refreshes hover tracking and
        /// repaints.
        /// </summary>
        [Borland.Delphi.MessageMethod(45068)]
        public virtual void CMEnabledChanged(ref Borland.Vcl.TMessage Message)
        {
            (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).CreateButtonGlyph(Borland.Vcl.Units.Buttons.TButtonGlyph.NewState[(this.Enabled ? 1 : 0)]);
            this.UpdateTracking();
            this.Repaint();
        }

        /// <summary>
        /// Handles an accelerator only when the character matches the caption and the button is
        /// enabled, visible and on a showing parent. Result = 1 marks the message as handled after
        /// Click.
        /// </summary>
        [Borland.Delphi.MessageMethod(45062)]
        public virtual void CMDialogChar(ref Borland.Vcl.TWMKey Message)
        {
            if ((Borland.Vcl.Units.Forms.IsAccel(Message.CharCode, this.Caption) && this.Enabled && this.Visible && this.Parent != null && this.Parent.Showing))
            {
                this.Click();
                Message.Result = 1;
            }
            else
            {
                {
                    // DefaultHandler takes the message by ref as object, so it is boxed here and
                    // cast back into Message afterwards to keep any changes the handler made.
                    Borland.Vcl.TSpeedButton _ref = this;
                    object tmp = Message;
                    _ref.DefaultHandler(ref tmp);
                    Message = tmp as Borland.Vcl.TWMKey;
                }
            }
        }

        [Borland.Delphi.MessageMethod(45070)]
        public virtual void CMFontChanged(ref Borland.Vcl.TMessage Message)
        {
            this.Invalidate();
        }

        [Borland.Delphi.MessageMethod(45074)]
        public virtual void CMTextChanged(ref Borland.Vcl.TMessage Message)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Drops the cached glyph images and rebuilds them for the current state, so system color
        /// changes show up in the glyph.
        /// </summary>
        [Borland.Delphi.MessageMethod(45092)]
        public virtual void CMSysColorChange(ref Borland.Vcl.TMessage Message)
        {
            Borland.Vcl.Units.Buttons.TButtonGlyph _gref = this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph;
            _gref.Invalidate();
            _gref.CreateButtonGlyph(this.FState);
        }

        [Borland.Delphi.MessageMethod(45075)]
        public virtual void CMMouseEnter(ref Borland.Vcl.TMessage Message)
        {
            base.CMMouseEnter(ref Message);
            // Without themes, a repaint is only wanted for a flat, enabled button not already
            // marked hot, not in automatic drag mode, and when no window holds mouse capture.
            bool ShouldRepaint = (this.FFlat && !this.FMouseInControl && this.Enabled && this.DragMode != Borland.Vcl.TDragMode.dmAutomatic && Borland.Vcl.Units.Windows.GetCapture() == 0);
            // With themes enabled, hover is always tracked, because Paint picks the hot theme
            // element from MouseInControl for flat and non-flat buttons alike.
            if ((ShouldRepaint || Borland.Vcl.Units.Themes.ThemeServices().ThemesEnabled))
            {
                // At design time the hover flag is left alone, so the designer's view does not
                // flicker on mouse movement.
                if (((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) == 0))
                {
                    this.FMouseInControl = true;
                    if (this.Enabled)
                    {
                        this.Repaint();
                    }
                }
            }
        }

        [Borland.Delphi.MessageMethod(45076)]
        public virtual void CMMouseLeave(ref Borland.Vcl.TMessage Message)
        {
            base.CMMouseLeave(ref Message);
            // Leaving during a drag does not count here, so the pressed look stays while the mouse
            // button is held; MouseUp calls UpdateTracking when the drag ends.
            bool ShouldRepaint = (this.FFlat && this.FMouseInControl && this.Enabled && !this.FDragging);
            if ((ShouldRepaint || Borland.Vcl.Units.Themes.ThemeServices().ThemesEnabled))
            {
                this.FMouseInControl = false;
                if (this.Enabled)
                {
                    this.Repaint();
                }
            }
        }

        /// <summary>
        /// After the base class copies common properties, this takes GroupIndex from a
        /// TCustomAction when defaults are being checked or when the button has no group yet.
        /// </summary>
        protected internal override void ActionChange(object Sender, bool CheckDefaults)
        {
            base.ActionChange(Sender, CheckDefaults);
            if ((Sender is Borland.Vcl.TCustomAction))
            {
                Borland.Vcl.TCustomAction TheAction = Sender as Borland.Vcl.TCustomAction;
                if ((CheckDefaults || this.GroupIndex == 0))
                {
                    this.GroupIndex = TheAction.GroupIndex;
                }
                // The action's image is copied only into an empty glyph and only when the image
                // list exists and ImageIndex is within 0..Count-1, so an explicit glyph is never
                // overwritten.
                if (((this.Glyph.Empty && TheAction.ActionList != null && TheAction.ActionList.Images != null) && TheAction.ImageIndex >= 0 && TheAction.ImageIndex < TheAction.ActionList.Images.Count))
                {
                    CopyImage(this, TheAction.ActionList.Images, TheAction.ImageIndex);
                }
            }
        }

        /// <summary>
        /// Makes actions link to this button through TSpeedButtonActionLink instead of the generic
        /// control link.
        /// </summary>
        [return: Borland.Delphi.TAliasType(typeof(Borland.Vcl.TControlActionLink.MetaTControlActionLink))]
        protected internal override Borland.Vcl.TControlActionLink.MetaTControlActionLink GetActionLinkClass()
        {
            Borland.Vcl.TControlActionLink.MetaTControlActionLink Result;
            Result = Borland.Vcl.TSpeedButtonActionLink.MetaTSpeedButtonActionLink.Instance;
            return Result;
        }

        /// <summary>
        /// The palette comes from the glyph bitmap, so the control realises the glyph's colors.
        /// </summary>
        [return: Borland.Vcl.HPALETTE()]
        protected internal override uint GetPalette()
        {
            uint Result;
            Result = this.Glyph.Palette;
            return Result;
        }

        /// <summary>
        /// After streaming finishes, builds the glyph image for the up or disabled state, because
        /// property values set during loading may not have created it.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
            Borland.Vcl.TButtonState NewState;
            if (this.Enabled)
            {
                NewState = Borland.Vcl.TButtonState.bsUp;
            }
            else
            {
                NewState = Borland.Vcl.TButtonState.bsDisabled;
            }
            (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).CreateButtonGlyph(NewState);
        }

        /// <summary>
        /// Only the left button on an enabled control starts a press. A button that is already down
        /// keeps its exclusive state, and only FDragging is set.
        /// </summary>
        protected internal override void MouseDown(Borland.Vcl.TMouseButton Button, Borland.Vcl.TShiftState Shift, int X, int Y)
        {
            base.MouseDown(Button, Shift, X, Y);
            if (((Button == Borland.Vcl.TMouseButton.mbLeft) && this.Enabled))
            {
                if ((this.FDown == false))
                {
                    this.FState = Borland.Vcl.TButtonState.bsDown;
                    Invalidate();
                }
                // FDragging is set even for a down button so that MouseMove and MouseUp still
                // track this press.
                this.FDragging = true;
            }
        }

        /// <summary>
        /// While dragging, the state follows the cursor: inside the client area it is bsDown (or
        /// bsExclusive if already down), outside it falls back to bsUp (or bsExclusive).
        /// Invalidating only on a change avoids a redraw for every mouse move.
        /// </summary>
        protected internal override void MouseMove(Borland.Vcl.TShiftState Shift, int X, int Y)
        {
            base.MouseMove(Shift, X, Y);
            if (this.FDragging)
            {
                Borland.Vcl.TButtonState NewState;
                if ((this.FDown == false))
                {
                    NewState = Borland.Vcl.TButtonState.bsUp;
                }
                else
                {
                    NewState = Borland.Vcl.TButtonState.bsExclusive;
                }
                // For example, on a 23 by 22 button, X = 30 lies outside, so an up button shows
                // bsUp again until the cursor returns.
                if ((X >= 0 && X < this.ClientWidth && Y >= 0 && Y <= this.ClientHeight))
                {
                    if (this.FDown)
                    {
                        NewState = Borland.Vcl.TButtonState.bsExclusive;
                    }
                    else
                    {
                        NewState = Borland.Vcl.TButtonState.bsDown;
                    }
                }
                if ((NewState != this.FState))
                {
                    this.FState = NewState;
                    this.Invalidate();
                }
            }
            else
            {
                // Without a drag, a move over a button not yet marked hot refreshes hover
                // tracking.
                if (this.FMouseInControl == false)
                {
                    this.UpdateTracking();
                }
            }
        }

        /// <summary>
        /// Ends a press that MouseDown started. DoClick is true only when the release point is
        /// inside the client area, and only then does Click fire.
        /// </summary>
        protected internal override void MouseUp(Borland.Vcl.TMouseButton Button, Borland.Vcl.TShiftState Shift, int X, int Y)
        {
            base.MouseUp(Button, Shift, X, Y);
            if (this.FDragging)
            {
                this.FDragging = false;
                bool DoClick = (X >= 0 && X < this.ClientWidth && Y >= 0 && Y <= this.ClientHeight);
                // Ungrouped buttons always go back to up after a press.
                if ((this.FGroupIndex == 0))
                {
                    this.FState = Borland.Vcl.TButtonState.bsUp;
                    this.FMouseInControl = false;
                    if (DoClick)
                    {
                        Borland.Vcl.TButtonState CurrentState = this.FState;
                        if ((CurrentState != Borland.Vcl.TButtonState.bsDown && CurrentState != Borland.Vcl.TButtonState.bsExclusive))
                        {
                            this.Invalidate();
                        }
                    }
                }
                else
                {
                    if (DoClick)
                    {
                        // Grouped buttons toggle. For example, releasing inside an up button in
                        // group 1 calls SetDown(true), which marks it exclusive and releases any
                        // down sibling. Releasing inside a down button calls SetDown(false), which
                        // only works when AllowAllUp is set.
                        this.SetDown((this.FDown == false));
                        if (this.FDown)
                        {
                            this.Repaint();
                        }
                    }
                    else
                    {
                        // Releasing outside cancels the press. A down button gets its exclusive
                        // look back, since MouseMove may have left it at another state.
                        if (this.FDown)
                        {
                            this.FState = Borland.Vcl.TButtonState.bsExclusive;
                        }
                        this.Repaint();
                    }
                }
                // Click fires after the Down and group updates, so handlers see the new state.
                if (DoClick)
                {
                    this.Click();
                }
                // Hover tracking is refreshed last, because FDragging is now false and the cursor
                // may have left during the press.
                this.UpdateTracking();
            }
        }

        /// <summary>
        /// Draws the button and also corrects FState for the Enabled value, so state changes can
        /// happen during painting.
        /// </summary>
        protected internal override void Paint()
        {
            // A disabled button is always drawn disabled and drops any drag in progress. On
            // re-enable, a bsDisabled state becomes bsExclusive for a down, grouped button and
            // bsUp otherwise.
            if ((this.Enabled == false))
            {
                this.FState = Borland.Vcl.TButtonState.bsDisabled;
                this.FDragging = false;
            }
            else
            {
                if ((this.FState == Borland.Vcl.TButtonState.bsDisabled))
                {
                    if ((this.FDown && this.GroupIndex != 0))
                    {
                        this.FState = Borland.Vcl.TButtonState.bsExclusive;
                    }
                    else
                    {
                        this.FState = Borland.Vcl.TButtonState.bsUp;
                    }
                }
            }
            this.Canvas.Font = this.Font;
            if (Borland.Vcl.Units.Themes.ThemeServices().ThemesEnabled)
            {
                // The background is painted first so that the theme element is drawn over the
                // parent's background.
                Borland.Vcl.Units.Controls.PerformEraseBackground(this, this.Canvas.Handle);

                Borland.Vcl.TThemedToolBar ToolBar = default(Borland.Vcl.TThemedToolBar);
                Borland.Vcl.TThemedButton Button;
                if (this.Enabled == false)
                {
                    Button = Borland.Vcl.TThemedButton.tbPushButtonDisabled;
                }
                else
                {
                    Borland.Vcl.TButtonState CurrentState = this.FState;
                    if ((CurrentState == Borland.Vcl.TButtonState.bsDown || CurrentState == Borland.Vcl.TButtonState.bsExclusive))
                    {
                        Button = Borland.Vcl.TThemedButton.tbPushButtonPressed;
                    }
                    else
                    {
                        if (this.MouseInControl)
                        {
                            Button = Borland.Vcl.TThemedButton.tbPushButtonHot;
                        }
                        else
                        {
                            Button = Borland.Vcl.TThemedButton.tbPushButtonNormal;
                        }
                    }
                }
                ToolBar = Borland.Vcl.TThemedToolBar.ttbToolBarDontCare;
                // Flat buttons map each push-button element to the toolbar button element of the
                // same kind. Non-flat buttons keep ttbToolBarDontCare and are drawn as push
                // buttons.
                if (this.FFlat)
                {
                    switch (Button)
                    {
                        case Borland.Vcl.TThemedButton.tbPushButtonPressed:
                            ToolBar = Borland.Vcl.TThemedToolBar.ttbButtonPressed;
                            break;
                        case Borland.Vcl.TThemedButton.tbPushButtonHot:
                            ToolBar = Borland.Vcl.TThemedToolBar.ttbButtonHot;
                            break;
                        case Borland.Vcl.TThemedButton.tbPushButtonNormal:
                            ToolBar = Borland.Vcl.TThemedToolBar.ttbButtonNormal;
                            break;
                        case Borland.Vcl.TThemedButton.tbPushButtonDisabled:
                            ToolBar = Borland.Vcl.TThemedToolBar.ttbButtonDisabled;
                            break;
                    }
                }
                Borland.Vcl.TRect R = this.ClientRect;
                Borland.Vcl.TThemedElementDetails Details = default(Borland.Vcl.TThemedElementDetails);
                // Both branches draw the chosen element over the full client rectangle and then
                // shrink R to the element's content area, so the glyph and caption stay inside its
                // border.
                if ((ToolBar == Borland.Vcl.TThemedToolBar.ttbToolBarDontCare))
                {
                    Details = Borland.Vcl.Units.Themes.ThemeServices().GetElementDetails(Button);
                    Borland.Vcl.Units.Themes.ThemeServices().DrawElement(this.Canvas.Handle, Details, R);
                    R = Borland.Vcl.Units.Themes.ThemeServices().ContentRect(this.Canvas.Handle, Details, R);
                }
                else
                {
                    Details = Borland.Vcl.Units.Themes.ThemeServices().GetElementDetails(ToolBar);
                    Borland.Vcl.Units.Themes.ThemeServices().DrawElement(this.Canvas.Handle, Details, R);
                    R = Borland.Vcl.Units.Themes.ThemeServices().ContentRect(this.Canvas.Handle, Details, R);
                }
                Borland.Vcl.TPoint GlyphPos;
                // Pressed themed buttons move the glyph one pixel to the right only. A flat
                // pressed button also switches the font color to clHighlightText.
                if ((Button == Borland.Vcl.TThemedButton.tbPushButtonPressed))
                {
                    if ((ToolBar != Borland.Vcl.TThemedToolBar.ttbToolBarDontCare))
                    {
                        this.Canvas.Font.Color = Borland.Vcl.TColor.clHighlightText;
                    }
                    GlyphPos = Borland.Vcl.Units.Types.Point(1, 0);
                }
                else
                {
                    GlyphPos = Borland.Vcl.Units.Types.Point(0, 0);
                }
                (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).Draw(this.Canvas, R, GlyphPos, this.Caption, this.FLayout, this.FMargin, this.FSpacing, this.FState, this.Transparent, this.DrawTextBiDiModeFlags(0));
            }
            else
            {
                // The classic path draws over the full Width by Height rectangle, without a theme
                // background.
                Borland.Vcl.TRect R = Borland.Vcl.Units.Types.Rect(0, 0, this.Width, this.Height);
                bool IsPressed = (this.FState == Borland.Vcl.TButtonState.bsDown || this.FState == Borland.Vcl.TButtonState.bsExclusive);
                // A non-flat button always gets a frame. Flag 512 is added to the base flags only
                // when the state is bsDown or bsExclusive.
                if ((this.FFlat == false))
                {
                    int flags = 8208;
                    if (IsPressed)
                    {
                        flags |= 512;
                    }
                    Borland.Vcl.Units.Windows.DrawFrameControl(this.Canvas.Handle, ref R, 4, (uint)flags);
                }
                else
                {
                    // A flat button shows an edge only when pressed, hovered while not disabled,
                    // or at design time. DownStyles and FillStyles are shared tables indexed by 0
                    // or 1 from IsPressed and Transparent.
                    if ((IsPressed || (this.FMouseInControl && this.FState != Borland.Vcl.TButtonState.bsDisabled) || (Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) != 0))
                    {
                        Borland.Vcl.Units.Windows.DrawEdge(this.Canvas.Handle, ref R, (uint)Borland.Vcl.Units.Buttons.DownStyles[(IsPressed ? 1 : 0)], (uint)(Borland.Vcl.Units.Buttons.FillStyles[(this.Transparent ? 1 : 0)] | 15));
                    }
                    else
                    {
                        // An idle flat button without an edge is filled with Color unless it is
                        // transparent.
                        if ((!this.Transparent))
                        {
                            this.Canvas.Brush.Color = this.Color;
                            this.Canvas.FillRect(R);
                        }
                    }
                    // Flat buttons pull the content rectangle in by one pixel on each side, so the
                    // glyph does not overlap the edge just drawn.
                    Borland.Vcl.Units.Windows.InflateRect(ref R, -1, -1);
                }
                Borland.Vcl.TPoint GlyphPos = default(Borland.Vcl.TPoint);
                if ((this.FState == Borland.Vcl.TButtonState.bsDown || this.FState == Borland.Vcl.TButtonState.bsExclusive))
                {
                    if ((this.FState == Borland.Vcl.TButtonState.bsExclusive))
                    {
                        // The exclusive look fills the content area with a clBtnFace and
                        // clBtnHighlight pattern. A hovered flat button skips the pattern so its
                        // hover edge reads clearly.
                        if ((this.FFlat == false || this.FMouseInControl == false))
                        {
                            this.Canvas.Brush.Bitmap = Borland.Vcl.Units.Graphics.AllocPatternBitmap(Borland.Vcl.TColor.clBtnFace, Borland.Vcl.TColor.clBtnHighlight);
                            this.Canvas.FillRect(R);
                        }
                    }
                    // Pressed classic buttons move the glyph one pixel right and one pixel down.
                    GlyphPos.X = 1;
                    GlyphPos.Y = 1;
                }
                else
                {
                    GlyphPos.X = 0;
                    GlyphPos.Y = 0;
                }
                (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).Draw(this.Canvas, R, GlyphPos, this.Caption, this.FLayout, this.FMargin, this.FSpacing, this.FState, this.Transparent, this.DrawTextBiDiModeFlags(0));
            }
        }

        /// <summary>
        /// Read-only view of the hover flag, which Paint uses to choose the hot theme element.
        /// </summary>
        protected internal bool MouseInControl
        {
            get
            {
                bool Result;
                Result = this.FMouseInControl;
                return Result;
            }
        }

        /// <summary>
        /// Sets the defaults that the DefaultValue attributes below expect: 23 by 22 size, spacing
        /// 4, margin -1, glyph on the left, transparent. It also counts the button in the shared
        /// ButtonCount, which Dispose decrements.
        /// </summary>
        public TSpeedButton(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            this.FGlyph = new Borland.Vcl.Units.Buttons.TButtonGlyph();
            (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).OnChange = new Borland.Vcl.TNotifyEvent(this.GlyphChanged);
            this.SetBounds(0, 0, 23, 22);
            // csOpaque is left out on purpose, which matches FTransparent = true.
            this.ControlStyle = Borland.Vcl.TControlStyle.csCaptureMouse | Borland.Vcl.TControlStyle.csDoubleClicks;
            this.ParentFont = true;
            this.Color = Borland.Vcl.TColor.clBtnFace;
            this.FSpacing = 4;
            this.FMargin = -1;
            this.FLayout = Borland.Vcl.TButtonLayout.blGlyphLeft;
            this.FTransparent = true;
            Borland.Vcl.Units.Buttons.ButtonCount++;
        }

        /// <summary>
        /// The Disposed_ guard makes repeat calls do nothing, so ButtonCount is decremented and the
        /// glyph freed exactly once. The glyph is freed after base disposal.
        /// </summary>
        public override void Dispose()
        {
            if ((this.Disposed_ == false))
            {
                Borland.Vcl.Units.Buttons.ButtonCount--;
                base.Dispose();
                (this.FGlyph as Borland.Vcl.Units.Buttons.TButtonGlyph).Free();
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Re-exposes the inherited Action so it shows in the property browser; setting it leads
        /// the base class to call ActionChange above.
        /// </summary>
        [BrowsableAttribute(true)]
        public Borland.Vcl.TBasicAction Action
        {
            get
            {
                Borland.Vcl.TBasicAction Result;
                Result = base.Action;
                return Result;
            }
            set
            {
                base.Action = value;
            }
        }

        protected internal override void Click()
        {
            base.Click();
        }

        /// <summary>
        /// Routed through SetAllowAllUp so a change spreads to the rest of the group.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(0)))]
        public bool AllowAllUp
        {
            get
            {
                bool Result;
                Result = this.FAllowAllUp;
                return Result;
            }
            set
            {
                this.SetAllowAllUp(value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Borland.Vcl.TAnchors get_Anchors()
        {
            Borland.Vcl.TAnchors Result;
            Result = base.Anchors;
            return Result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_Anchors(Borland.Vcl.TAnchors Value)
        {
            base.Anchors = Value;
        }

        public bool stored_Anchors()
        {
            bool Result;
            Result = base.stored_Anchors();
            return Result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Borland.Vcl.TBiDiMode get_BiDiMode()
        {
            Borland.Vcl.TBiDiMode Result;
            Result = base.BiDiMode;
            return Result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_BiDiMode(Borland.Vcl.TBiDiMode Value)
        {
            base.BiDiMode = Value;
        }

        public bool stored_BiDiMode()
        {
            bool Result;
            Result = base.stored_BiDiMode();
            return Result;
        }

        [BrowsableAttribute(true)]
        public Borland.Vcl.TSizeConstraints Constraints
        {
            get
            {
                Borland.Vcl.TSizeConstraints Result;
                Result = base.Constraints;
                return Result;
            }
            [param: In]
            set
            {
                base.Constraints = value;
            }
        }

        /// <summary>
        /// Routed through SetGroupIndex, so assigning it can release down siblings in the new
        /// group.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(0)]
        public int GroupIndex
        {
            get
            {
                int Result;
                Result = this.FGroupIndex;
                return Result;
            }
            set
            {
                this.SetGroupIndex(value);
            }
        }

        /// <summary>
        /// Routed through SetDown, so assignments obey the group and AllowAllUp rules rather than
        /// storing the value directly.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(0)))]
        public bool Down
        {
            get
            {
                bool Result;
                Result = this.FDown;
                return Result;
            }
            set
            {
                this.SetDown(value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        [return: Borland.Vcl.TCaption()]
        public string get_Caption()
        {
            string Result;
            Result = base.Caption;
            return Result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_Caption([In] [Borland.Vcl.TCaption()] string Value)
        {
            base.Caption = Value;
        }

        public bool stored_Caption()
        {
            bool Result;
            Result = base.stored_Caption();
            return Result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool get_Enabled()
        {
            bool Result;
            Result = base.Enabled;
            return Result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_Enabled(bool Value)
        {
            base.Enabled = Value;
        }

        public bool stored_Enabled()
        {
            bool Result;
            Result = base.stored_Enabled();
            return Result;
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(0)))]
        public bool Flat
        {
            get
            {
                bool Result;
                Result = this.FFlat;
                return Result;
            }
            set
            {
                this.SetFlat(value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Borland.Vcl.TFont get_Font()
        {
            Borland.Vcl.TFont Result;
            Result = base.Font;
            return Result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_Font(Borland.Vcl.TFont Value)
        {
            base.Font = Value;
        }

        public bool stored_Font()
        {
            bool Result;
            Result = base.stored_Font();
            return Result;
        }

        [BrowsableAttribute(true)]
        public Borland.Vcl.TBitmap Glyph
        {
            get
            {
                Borland.Vcl.TBitmap Result;
                Result = this.GetGlyph();
                return Result;
            }
            set
            {
                this.SetGlyph(value);
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(0)))]
        public Borland.Vcl.TButtonLayout Layout
        {
            get
            {
                Borland.Vcl.TButtonLayout Result;
                Result = this.FLayout;
                return Result;
            }
            set
            {
                this.SetLayout(value);
            }
        }

        /// <summary>
        /// Routed through SetMargin, which ignores values below -1.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(-1)]
        public int Margin
        {
            get
            {
                int Result;
                Result = this.FMargin;
                return Result;
            }
            set
            {
                this.SetMargin(value);
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(1)))]
        public Borland.Vcl.TNumGlyphs NumGlyphs
        {
            get
            {
                Borland.Vcl.TNumGlyphs Result;
                Result = this.GetNumGlyphs();
                return Result;
            }
            set
            {
                this.SetNumGlyphs(value);
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(-1)))]
        public bool ParentFont
        {
            get
            {
                bool Result;
                Result = base.ParentFont;
                return Result;
            }
            set
            {
                base.ParentFont = value;
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(-1)))]
        public bool ParentShowHint
        {
            get
            {
                bool Result;
                Result = base.ParentShowHint;
                return Result;
            }
            set
            {
                base.ParentShowHint = value;
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(-1)))]
        public bool ParentBiDiMode
        {
            get
            {
                bool Result;
                Result = base.ParentBiDiMode;
                return Result;
            }
            set
            {
                base.ParentBiDiMode = value;
            }
        }

        [BrowsableAttribute(true)]
        public Borland.Vcl.TPopupMenu PopupMenu
        {
            get
            {
                Borland.Vcl.TPopupMenu Result;
                Result = base.PopupMenu;
                return Result;
            }
            set
            {
                base.PopupMenu = value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool get_ShowHint()
        {
            bool Result;
            Result = base.ShowHint;
            return Result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_ShowHint(bool Value)
        {
            base.ShowHint = Value;
        }

        public bool stored_ShowHint()
        {
            bool Result;
            Result = base.stored_ShowHint();
            return Result;
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(4)]
        public int Spacing
        {
            get
            {
                int Result;
                Result = this.FSpacing;
                return Result;
            }
            set
            {
                this.SetSpacing(value);
            }
        }

        /// <summary>
        /// Routed through SetTransparent, which keeps csOpaque in step.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(-1)))]
        public bool Transparent
        {
            get
            {
                bool Result;
                Result = this.FTransparent;
                return Result;
            }
            set
            {
                this.SetTransparent(value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool get_Visible()
        {
            bool Result;
            Result = base.Visible;
            return Result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void set_Visible(bool Value)
        {
            base.Visible = Value;
        }

        public bool stored_Visible()
        {
            bool Result;
            Result = base.stored_Visible();
            return Result;
        }

        /// <summary>
        /// The event accessors below are marked Synchronized, so each call holds a lock on this
        /// instance while it forwards to the base class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Borland.Vcl.TNotifyEvent get_OnClick()
        {
            Borland.Vcl.TNotifyEvent Result;
            Result = base.get_OnClick();
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnClick(Borland.Vcl.TNotifyEvent Value)
        {
            base.set_OnClick(Value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public bool stored_OnClick()
        {
            bool Result;
            Result = base.stored_OnClick();
            return Result;
        }

        public event Borland.Vcl.TNotifyEvent OnClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnClick += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnClick -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Borland.Vcl.TNotifyEvent get_OnDblClick()
        {
            Borland.Vcl.TNotifyEvent Result;
            Result = base.get_OnDblClick();
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnDblClick(Borland.Vcl.TNotifyEvent Value)
        {
            base.set_OnDblClick(Value);
        }

        public event Borland.Vcl.TNotifyEvent OnDblClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnDblClick += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnDblClick -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Borland.Vcl.TMouseActivateEvent get_OnMouseActivate()
        {
            Borland.Vcl.TMouseActivateEvent Result;
            Result = base.get_OnMouseActivate();
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnMouseActivate(Borland.Vcl.TMouseActivateEvent Value)
        {
            base.set_OnMouseActivate(Value);
        }

        public event Borland.Vcl.TMouseActivateEvent OnMouseActivate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseActivate += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseActivate -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Borland.Vcl.TMouseEvent get_OnMouseDown()
        {
            Borland.Vcl.TMouseEvent Result;
            Result = base.get_OnMouseDown();
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnMouseDown(Borland.Vcl.TMouseEvent Value)
        {
            base.set_OnMouseDown(Value);
        }

        public event Borland.Vcl.TMouseEvent OnMouseDown
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseDown += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseDown -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Borland.Vcl.TMouseMoveEvent get_OnMouseMove()
        {
            Borland.Vcl.TMouseMoveEvent Result;
            Result = base.get_OnMouseMove();
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnMouseMove(Borland.Vcl.TMouseMoveEvent Value)
        {
            base.set_OnMouseMove(Value);
        }

        public event Borland.Vcl.TMouseMoveEvent OnMouseMove
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseMove += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseMove -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Borland.Vcl.TMouseEvent get_OnMouseUp()
        {
            Borland.Vcl.TMouseEvent Result;
            Result = base.get_OnMouseUp();
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnMouseUp(Borland.Vcl.TMouseEvent Value)
        {
            base.set_OnMouseUp(Value);
        }

        public event Borland.Vcl.TMouseEvent OnMouseUp
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseUp += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseUp -= value;
            }
        }

        /// <summary>
        /// Forces the Buttons unit's class constructor to run, so shared state such as ButtonCount
        /// and the NewState, DownStyles and FillStyles tables is set up before any button uses it.
        /// </summary>
        static TSpeedButton()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
        }

        /// <summary>
        /// Resizes the glyph bitmap to the image list's cell size, fills it with clFuchsia, and
        /// draws image Index at the origin. Called only by ActionChange, after its range checks.
        /// </summary>
        private static void CopyImage([In] Borland.Vcl.TSpeedButton Self, TCustomImageList ImageList, int Index)
        {
            Borland.Vcl.TBitmap G = Self.Glyph;
            G.Width = ImageList.Width;
            G.Height = ImageList.Height;
            G.Canvas.Brush.Color = Borland.Vcl.TColor.clFuchsia;
            G.Canvas.FillRect(Borland.Vcl.Units.Types.Rect(0, 0, G.Width, G.Height));
            ImageList.Draw(G.Canvas, 0, 0, Index, true);
        }

        /// <summary>
        /// Metaclass for TSpeedButton. It records the instance type and links to the
        /// TGraphicControl metaclass as its parent, so code holding a metaclass can create buttons
        /// by owner.
        /// </summary>
        [ComVisibleAttribute(false)]
        [CLSCompliantAttribute(false)]
        public class MetaTSpeedButton : Borland.Vcl.TGraphicControl.MetaTGraphicControl
        {

            public static Borland.Vcl.TSpeedButton.MetaTSpeedButton Instance;
            public MetaTSpeedButton()
            {
                this.FInstanceTypeHandle = typeof(Borland.Vcl.TSpeedButton).TypeHandle;
                this.FClassParent = Borland.Vcl.TGraphicControl.MetaTGraphicControl.Instance;
            }

            /// <summary>
            /// Creates the single Instance, then makes sure TSpeedButton's own class constructor,
            /// and through it the Buttons unit's, has run.
            /// </summary>
            static MetaTSpeedButton()
            {
                Borland.Vcl.TSpeedButton.MetaTSpeedButton.Instance = new Borland.Vcl.TSpeedButton.MetaTSpeedButton();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TSpeedButton).TypeHandle);
            }

            /// <summary>
            /// Creates a new TSpeedButton with the given owner and returns it as object.
            /// </summary>
            public override object Create(System.ComponentModel.Component AOwner)
            {
                object Result;
                Result = new Borland.Vcl.TSpeedButton(AOwner);
                return Result;
            }

        }

    }
}
