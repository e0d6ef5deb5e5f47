/*
 * Turns a grid's in-place text editor into one that can show a button beside the text: either a
 * drop-down pick list or an ellipsis button that raises an event. UpdateContents asks the grid for
 * the current cell's edit style, clears ActiveList and the loaded flag, and points ActiveList at
 * the pick list only for the pick-list style. Mouse clicks on the button and Alt+Up/Down call
 * DropDown, which fills the list through the items event, then sizes and places it on screen.
 * CloseUp hides the list and, when accepting, writes the chosen item to both the editor and the
 * grid. TrackButton and StopTracking keep the button's pressed state, which PaintWindow draws, and
 * BoundsChanged narrows the text area so it leaves room for the button.
 */
using System;

namespace Borland.Vcl
{
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Design;
    using System.Runtime.InteropServices;
}
namespace Borland.Vcl
{
    using Types = Borland.Vcl.Units.Types;
    using Messages = Borland.Vcl.Units.Messages;
    using Windows = Borland.Vcl.Units.Windows;
    using System.Drawing;
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Design;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using Themes = Borland.Vcl.Units.Themes;
    using Forms = Borland.Vcl.Units.Forms;
    using WinUtils = Borland.Vcl.Units.WinUtils;
    using SysUtils = Borland.Vcl.Units.SysUtils;
    using Grids = Borland.Vcl.Units.Grids;
    using Variants = Borland.Vcl.Units.Variants;

    [Borland.Delphi.TUnitName("Borland.Vcl.Grids")]
    public class TInplaceEditList : TInplaceEdit
    {
        /// <summary>
        /// Width of the button area in pixels. Set from the system scroll bar width at
        /// construction, and used by ButtonRect, BoundsChanged and the ellipsis dot size.
        /// </summary>
        internal int FButtonWidth;
        internal TCustomListBox FPickList;
        internal TWinControl FActiveList;
        internal TEditStyle FEditStyle;
        internal int FDropDownRows;
        /// <summary>
        /// FTracking is true from a button press until StopTracking. FPressed holds whether the
        /// pointer is currently inside the button while tracking. FPickListLoaded stops the items
        /// event from running again until UpdateContents clears it.
        /// </summary>
        internal bool FListVisible;
        internal bool FTracking;
        internal bool FPressed;
        internal bool FPickListLoaded;
        internal TOnGetPickListItems FOnGetPickListitems;
        internal TNotifyEvent FOnEditButtonClick;
        internal bool FMouseInControl;
        /// <summary>
        /// Creates the pick list on first use and returns the same instance afterwards. It starts
        /// hidden and is parented to this editor. Its mouse-up is routed to ListMouseUp, which
        /// decides whether the release accepts a choice.
        /// </summary>
        internal TCustomListBox GetPickList()
        {
            TCustomListBox result;
            if (FPickList == null)
            {
                TAccessPickList newList = new TAccessPickList(this);
                newList.Visible = false;
                newList.Parent = this;
                newList.set_OnMouseUp(new TMouseEvent(this.ListMouseUp));
                newList.IntegralHeight = true;
                newList.ItemHeight = 11;
                FPickList = newList;
            }
            result = FPickList;
            return result;
        }

        /// <summary>
        /// Closes the list without accepting when cancel mode comes from any other control. Cancel
        /// mode sent by this editor or its own list leaves the list open.
        /// </summary>
        [Borland.Delphi.MessageMethod(45316)]
        public virtual void CMCancelMode(ref TCMCancelMode Message)
        {
            if 
            (! 
        object.Equals(Message.Sender, this) && (! object.Equals(Message.Sender, this.ActiveList)))
                CloseUp(false);
        }

        /// <summary>
        /// Ends any button tracking, which releases mouse capture and redraws the button unpressed,
        /// before default handling.
        /// </summary>
        [Borland.Delphi.MessageMethod(Messages.WM_CANCELMODE)]
        public virtual void WMCancelMode(ref TWMNoParams Message)
        {
            StopTracking();
            base.WMCancelMode(ref Message);
        }

        /// <summary>
        /// WParam of WM_KILLFOCUS is the window that gains focus. On Far East locales the IME is
        /// reset here, and the default keyboard layout is restored only when focus goes somewhere
        /// other than the grid. On every locale the list is closed without accepting.
        /// </summary>
        [Borland.Delphi.MessageMethod(Messages.WM_KILLFOCUS)]
        public virtual void WMKillFocus(ref TWMKillFocus Message)
        {
            if (! SysUtils.SysLocale.FarEast)
                base.WMKillFocus(ref Message);
            else
            {
                ImeName = Borland.Vcl.Units.Forms.Screen.DefaultIme;
                ImeMode = TImeMode.imDontCare;
                base.WMKillFocus(ref Message);
                if (Message.OriginalMessage.WParam != (int)this.Grid.Handle)
                    Borland.Vcl.Units.Windows.ActivateKeyboardLayout(Forms.Screen.DefaultKbLayout, Windows.KLF_ACTIVATE);
            }
            CloseUp(false);
        }

        /// <summary>
        /// Double-clicks on the button are swallowed so they don't reach the edit control.
        /// Double-clicks elsewhere, or in simple style, get default handling.
        /// </summary>
        [Borland.Delphi.MessageMethod(Messages.WM_LBUTTONDBLCLK)]
        public virtual void WMLButtonDblClk(ref TWMMouse Message)
        {
            if (this.EditStyle == TEditStyle.esSimple || (! OverButton(Types.Point(Message.XPos, Message.YPos))))
                base.WMLButtonDblClk(ref Message);
        }

        /// <summary>
        /// Routes painting through PaintHandler so that PaintWindow can draw the button.
        /// </summary>
        [Borland.Delphi.MessageMethod(Messages.WM_PAINT)]
        public virtual void WMPaint(ref TWMPaint Message)
        {
            PaintHandler(ref Message);
        }

        /// <summary>
        /// Over the button, a stock system cursor is loaded so the edit control's text cursor isn't
        /// shown there. Elsewhere the inherited handling sets the cursor.
        /// </summary>
        [Borland.Delphi.MessageMethod(Messages.WM_SETCURSOR)]
        public virtual void WMSetCursor(ref TWMSetCursor Message)
        {
            TPoint P;
            Borland.Vcl.Units.Windows.GetCursorPos(out P);
            P = ScreenToClient(P);
            if (this.EditStyle != TEditStyle.esSimple && OverButton(P))
                Borland.Vcl.Units.Windows.SetCursor(Borland.Vcl.Units.Windows.LoadCursor(0, 32512));
            else
                base.WMSetCursor(ref Message);
        }

        /// <summary>
        /// FMouseInControl drives the hot look of the themed button in PaintWindow. It is only
        /// tracked when themes are enabled, and it repaints only on a change.
        /// </summary>
        [Borland.Delphi.MessageMethod(Borland.Vcl.Units.Controls.CM_MOUSEENTER)]
        public virtual void CMMouseEnter(ref TMessage Message)
        {
            base.CMMouseEnter(ref Message);
            if (Themes.ThemeServices().ThemesEnabled && (! this.FMouseInControl))
            {
                this.FMouseInControl = true;
                Invalidate();
            }
        }

        [Borland.Delphi.MessageMethod(Borland.Vcl.Units.Controls.CM_MOUSELEAVE)]
        public virtual void CMMouseLeave(ref TMessage Message)
        {
            base.CMMouseLeave(ref Message);
            if (Themes.ThemeServices().ThemesEnabled && FMouseInControl)
            {
                FMouseInControl = false;
                Invalidate();
            }
        }

        /// <summary>
        /// Starts in simple style, with no button and no list, until UpdateContents reads the real
        /// style from the grid.
        /// </summary>
        public TInplaceEditList(System.ComponentModel.Component Owner) : base(Owner)
        {
            FButtonWidth = Windows.GetSystemMetrics(Windows.SM_CXVSCROLL);
            FEditStyle = TEditStyle.esSimple;
        }

        /// <summary>
        /// Discards edits through Reset, then has the grid refresh the text it shows.
        /// </summary>
        public void RestoreContents()
        {
            Reset();
            Grid.UpdateText();
        }

        /// <summary>
        /// Sets the edit control's text formatting rectangle inset by 2 pixels, minus room for the
        /// button when there is one. Example: Width 100 and ButtonWidth 16 give Right = 98 - 16 =
        /// 82. In right-to-left layout Left moves to 2 + 16 - 2 = 16 instead.
        /// </summary>
        protected internal override void BoundsChanged()
        {
            TRect R;
            Windows.SetRect(out R, 2, 2, Width - 2, Height);
            if (this.EditStyle != TEditStyle.esSimple)
            {
                if (! Grid.UseRightToLeftAlignment())
                    R.Right = R.Right - ButtonWidth;
                else
                    R.Left = R.Left + ButtonWidth - 2;
            }
            // EM_SETRECTNP takes a pointer to a RECT in lParam, so the managed struct is copied to
            // unmanaged memory. The finally block frees that memory even if the send throws.
            System.IntPtr RectAsIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof (TRect)));
            Marshal.StructureToPtr(R, RectAsIntPtr, false);
            try {
                Windows.SendMessage(Handle, Messages.EM_SETRECTNP, 0, (int)RectAsIntPtr);
            }
            finally {
                Marshal.FreeHGlobal(RectAsIntPtr);
            }
            // Scrolls the caret back into view after the formatting rectangle changes.
            Windows.SendMessage(Handle, Messages.EM_SCROLLCARET, 0, 0);
            if (SysUtils.SysLocale.FarEast)
                SetImeCompositionWindow(Font, R.Left, R.Top);
        }

        /// <summary>
        /// The button fills the full height, ButtonWidth wide, on the right edge, or on the left
        /// edge when the grid uses right-to-left alignment. OverButton, TrackButton and PaintWindow
        /// all depend on this rectangle.
        /// </summary>
        protected internal TRect ButtonRect()
        {
            TRect result;
            if (! this.Grid.UseRightToLeftAlignment())
                result = Types.Rect(this.Width - this.ButtonWidth, 0, this.Width, this.Height);
            else
                result = Types.Rect(0, 0, this.ButtonWidth, this.Height);
            return result;
        }

        /// <summary>
        /// Acts only while the pick list is the active, visible list. Any mouse capture is
        /// cancelled first, and the list is hidden without activating another window. With Accept
        /// true, a selected item is written to the editor and to the grid's current cell only when
        /// it differs from the current text. Nothing is written when no item is selected.
        /// </summary>
        protected internal virtual void CloseUp(bool Accept)
        {
            if (ListVisible && object.Equals(this.ActiveList, this.FPickList))
            {
                if (Windows.GetCapture() != 0)
                    Windows.SendMessage(Windows.GetCapture(), Messages.WM_CANCELMODE, 0, 0);
                
                object NewValue;
                // The selection is read before the list is hidden. ItemIndex -1 yields Unassigned,
                // which the Accept branch ignores.
                if (PickList.ItemIndex != -1)
                    NewValue = this.PickList.Items[this.PickList.ItemIndex];
                else
                    NewValue = Variants.Unassigned();
                
                Windows.SetWindowPos(ActiveList.Handle, 0, 0, 0, 0, 0, Windows.SWP_NOZORDER | Windows.SWP_NOMOVE | Windows.SWP_NOSIZE | Windows.SWP_NOACTIVATE | Windows.SWP_HIDEWINDOW);
                this.FListVisible = false;
                Invalidate();
                
                if (Accept)
                {
                    if ((! Variants.VarIsEmpty(NewValue)) || Variants.VarIsNull(NewValue))
                    {
                        if (! (Variants.VarToStr(NewValue) == Text))
                        {
                            Perform(Messages.WM_SETTEXT, 0, Variants.VarToStr(NewValue));
                            
                            this.Modified = true;
                            TCustomGrid GridRef = Grid;
                            GridRef.SetEditText(GridRef.Col, GridRef.Row, Variants.VarToStr(NewValue));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With simple style, or when the grid has its own double-click handler, the default
        /// behaviour runs. Otherwise a pick list cycles to its next item and an ellipsis raises the
        /// button event.
        /// </summary>
        protected internal override void DblClick()
        {
            if (this.EditStyle == TEditStyle.esSimple || Grid.get_OnDblClick() != null)
                base.DblClick();
            else
            {
                if (this.EditStyle == TEditStyle.esPickList && object.Equals(this.ActiveList, this.PickList))
                {
                    DoGetPickListItems();
                    if (this.PickList.Items.Count > 0)
                    {
                        TCustomGrid GridRef;
                        // Cycles the selection forward and wraps around. With 3 items, index 2
                        // becomes 3 and wraps to 0, and index -1 (no selection) becomes 0.
                        int NewIndex = PickList.ItemIndex + 1;
                        if (NewIndex >= PickList.Items.Count)
                            NewIndex = 0;
                        PickList.ItemIndex = NewIndex;
                        string StrNewIndex = PickList.Items[PickList.ItemIndex];
                        Perform(Messages.WM_SETTEXT, 0, StrNewIndex);
                        
                        // Marks the editor modified and pushes the new text to the grid cell at
                        // once, as CloseUp does on accept, then selects all of it.
                        this.Modified = true;
                        GridRef = Grid;
                        GridRef.SetEditText(GridRef.Col, GridRef.Row, StrNewIndex);
                        SelectAll();
                    }
                }
                else
                    if (this.EditStyle == TEditStyle.esEllipsis)
                    DoEditButtonClick();
            }
        }

        /// <summary>
        /// Handles the drop-down keys and sets Key to 0 when it consumes one, which tells WndProc
        /// not to pass it on. Alt+Up or Alt+Down toggles the list, and closing this way accepts the
        /// selection.
        /// </summary>
        protected internal virtual void DoDropDownKeys(ref ushort Key, TShiftState Shift)
        {
            
            switch (Key)
            {
                case Windows.VK_UP:
                case Windows.VK_DOWN:
                    if ((Shift & TShiftState.ssAlt) != 0)
                    {
                        if (ListVisible)
                            CloseUp(true);
                        else
                            DropDown();
                        Key = 0;
                    }
                    break;
                 
                // Return and Escape act only while the list is open and Alt is up. Return accepts
                // the selection; Escape closes without accepting.
                case Windows.VK_RETURN:
                case Windows.VK_ESCAPE:
                    if (ListVisible && ((Shift & TShiftState.ssAlt) == 0))
                    {
                        CloseUp(Key == Windows.VK_RETURN);
                        Key = 0;
                    }
                    break;
            } // case
        }

        /// <summary>
        /// The handler receives the grid as sender, not this editor.
        /// </summary>
        protected internal virtual void DoEditButtonClick()
        {
            if (FOnEditButtonClick != null)
                this.FOnEditButtonClick(Grid);
        }

        /// <summary>
        /// Runs the items event at most once per cell, filling PickList.Items for the grid's
        /// current column and row. The flag is set only when items were added, so an empty result
        /// asks again on the next call.
        /// </summary>
        protected internal virtual void DoGetPickListItems()
        {
            if (! this.PickListLoaded)
            {
                if (get_OnGetPickListitems() != null)
                    get_OnGetPickListitems().Invoke(Grid.Col, Grid.Row, PickList.Items);
                this.PickListLoaded = PickList.Items.Count > 0;
            }
        }

        /// <summary>
        /// Does nothing if the list is already shown. The list starts at the editor's width. A pick
        /// list is filled, styled to match the editor, sized and given a selection before being
        /// shown under the cell.
        /// </summary>
        protected internal virtual void DropDown()
        {
            if (! ListVisible)
            {
                ActiveList.Width = Width;
                
                int MaxWidth;
                int ItemWidth;
                int I;
                int H;
                
                if (object.Equals(ActiveList, this.FPickList))
                {
                    DoGetPickListItems();
                    ((TAccessPickList)PickList).Color = Color;
                    ((TAccessPickList)PickList).Font = Font;
                    // Height is capped at DropDownRows rows when that is positive and enough items
                    // exist; otherwise it fits all items. The 4 adds room for the border. Example:
                    // 10 items with DropDownRows 8 give 8 rows; 3 items give 3 rows; 0 items give
                    // only the 4 pixels.
                    if (this.DropDownRows > 0 && this.PickList.Items.Count >= this.DropDownRows)
                        this.PickList.Height = this.DropDownRows * this.PickList.ItemHeight + 4;
                    else
                        this.PickList.Height = this.PickList.Items.Count * this.PickList.ItemHeight + 4;
                    
                    // Preselects the item matching the current text. Empty text, or text that
                    // isn't in the list (IndexOf returns -1), leaves nothing selected.
                    if (Text == "")
                        this.PickList.ItemIndex = -1;
                    else
                        this.PickList.ItemIndex = this.PickList.Items.IndexOf(Text);
                    
                    // Widens the list to its widest item text but never narrows it below its
                    // current client width.
                    MaxWidth = this.PickList.ClientWidth;
                    int tempVar = this.PickList.Items.Count - 1;
                    int tempVar2 = 0;
                    for (I = tempVar2; I <= tempVar; I++)
                    {
                        ItemWidth = this.PickList.Canvas.TextWidth(this.PickList.Items[I]);
                        if (ItemWidth > MaxWidth)
                            MaxWidth = ItemWidth;
                    }
                    this.PickList.ClientWidth = MaxWidth;
                } // object.Equals
                
                // Places the list just below the cell in screen coordinates. If it would run past
                // the bottom of the screen, it opens above the cell instead.
                TPoint P = Parent.ClientToScreen(Types.Point(Left, Top));
                H = P.Y + this.Height;
                if (H + ActiveList.Height > Forms.Screen.Height)
                    H = P.Y - ActiveList.Height;
                Windows.SetWindowPos(ActiveList.Handle, 0, P.X, H, 0, 0, Windows.SWP_NOSIZE | Windows.SWP_NOACTIVATE | Windows.SWP_SHOWWINDOW);
                this.FListVisible = true;
                Invalidate();
                // Focus stays in the editor, so later keys pass through WndProc and DoDropDownKeys
                // even while the list is open.
                Windows.SetFocus(this.Handle);
            }
        }

        /// <summary>
        /// In ellipsis style, Ctrl+Return with exactly Ctrl held raises the button event and calls
        /// KillMessage with WM_CHAR instead of running the default key handling.
        /// </summary>
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            if (this.EditStyle == TEditStyle.esEllipsis && Key == Windows.VK_RETURN && Shift == TShiftState.ssCtrl)
            {
                DoEditButtonClick();
                Grids.KillMessage(this.Handle, Messages.WM_CHAR);
            }
            else
                base.KeyDown(ref Key, Shift);
        }

        /// <summary>
        /// A left release inside the list's client area accepts the item under it. A release
        /// outside closes the list without accepting.
        /// </summary>
        protected internal void ListMouseUp(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (Button == TMouseButton.mbLeft)
                CloseUp(Types.PtInRect(this.ActiveList.ClientRect, Types.Point(X, Y)));
        }

        /// <summary>
        /// A left click on the button closes an open list, or else starts tracking with mouse
        /// capture so MouseMove and MouseUp follow the button state. It then drops down the list
        /// only when there is an active list; ellipsis style has none. The inherited MouseDown runs
        /// in every case.
        /// </summary>
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (Button == TMouseButton.mbLeft && this.EditStyle != TEditStyle.esSimple && OverButton(Types.Point(X, Y)))
            {
                if (ListVisible)
                    CloseUp(false);
                else
                {
                    MouseCapture = true;
                    this.FTracking = true;
                    TrackButton(X, Y);
                    if (ActiveList != null)
                        DropDown();
                } // if
            }
            base.MouseDown(Button, Shift, X, Y);
        }

        /// <summary>
        /// While the button is tracked with the list open, dragging into the list stops tracking
        /// and replays the press as WM_LBUTTONDOWN on the list at the converted point. The list
        /// then takes over the drag, and the early return skips default handling.
        /// </summary>
        protected internal override void MouseMove(TShiftState Shift, int X, int Y)
        {
            if (FTracking)
            {
                TrackButton(X, Y);
                if (ListVisible)
                {
                    TPoint P = ActiveList.ScreenToClient(ClientToScreen(Types.Point(X, Y)));
                    if (Types.PtInRect(ActiveList.ClientRect, P))
                    {
                        StopTracking();
                        Windows.SendMessage(ActiveList.Handle, Messages.WM_LBUTTONDOWN, 0, Borland.Vcl.Units.WinUtils.PointToLParam(P));
                        return;
                    }
                } // if
            }
            base.MouseMove(Shift, X, Y);
        }

        /// <summary>
        /// Pressed is read before StopTracking, because StopTracking clears it. The ellipsis event
        /// fires only when the release happens while the pointer is still on the button.
        /// </summary>
        protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            bool ButtonPressed = Pressed;
            StopTracking();
            if ((Button == TMouseButton.mbLeft) && (EditStyle == TEditStyle.esEllipsis))
            {
                if (ButtonPressed)
                    this.DoEditButtonClick();
            }
            base.MouseUp(Button, Shift, X, Y);
        }

        /// <summary>
        /// Hit test against ButtonRect in client coordinates.
        /// </summary>
        protected internal bool OverButton([System.Runtime.InteropServices.In] TPoint P)
        {
            bool result = Types.PtInRect(ButtonRect(), P);
            return result;
        }

        /// <summary>
        /// Draws the button for non-simple styles, then removes its area from the clip region so
        /// the inherited painting can't overdraw it.
        /// </summary>
        protected internal override void PaintWindow([HDC] uint DC)
        {
            if (this.EditStyle != TEditStyle.esSimple)
            {
                int Flags = 0;
                TRect R = ButtonRect();

                TThemedElementDetails Details;
                switch (EditStyle)
                {
                    case TEditStyle.esSimple:
                        break;

                    case TEditStyle.esEllipsis:
                        if (Themes.ThemeServices().ThemesEnabled)
                        {
                            if (Pressed)
                                Details = Themes.ThemeServices().GetElementDetails(TThemedButton.tbPushButtonPressed);
                            else if (FMouseInControl)
                                Details = Themes.ThemeServices().GetElementDetails(TThemedButton.tbPushButtonHot);
                            else
                                Details = Themes.ThemeServices().GetElementDetails(TThemedButton.tbPushButtonNormal);
                            Themes.ThemeServices().DrawElement(DC, Details, R);
                        }
                        else
                        {
                            if (Pressed)
                                Flags = Windows.BF_FLAT;
                            Windows.DrawEdge(DC, ref R, Windows.EDGE_RAISED, (uint)(Windows.BF_BOTTOMRIGHT | Windows.BF_TOPLEFT | Windows.BF_MIDDLE | Flags));
                        }
                        // Centre of the button, shifted one pixel right and down when pressed so
                        // the dots appear to sink with the button.
                        int XCoord = R.Left + ((R.Right - R.Left) >> 1) - 1 + (Pressed ? 1 : 0);
                        int YCoord = R.Top + ((R.Bottom - R.Top) >> 1) - 1 + (Pressed ? 1 : 0);

                        // Dot size is an eighth of the button width, at least 1. Example:
                        // ButtonWidth 16 gives Size 2, with dots at XCoord - 4, XCoord and XCoord
                        // + 4.
                        int Size = ButtonWidth >> 3;
                        if (Size == 0)
                            Size = 1;
                        Windows.PatBlt(DC, XCoord, YCoord, Size, Size, Windows.BLACKNESS);
                        Windows.PatBlt(DC, XCoord - (Size << 1), YCoord, Size, Size, Windows.BLACKNESS);
                        Windows.PatBlt(DC, XCoord + (Size << 1), YCoord, Size, Size, Windows.BLACKNESS);
                        break;

                    case TEditStyle.esPickList:
                        if (Themes.ThemeServices().ThemesEnabled)
                        {
                            // With no active list the drop-down button is drawn disabled.
                            // Otherwise it is drawn pressed, then hot, then normal, in that order
                            // of priority.
                            if (ActiveList == null)
                                Details = Themes.ThemeServices().GetElementDetails(TThemedComboBox.tcDropDownButtonDisabled);
                            else
                                if (Pressed)
                                Details = Themes.ThemeServices().GetElementDetails(TThemedComboBox.tcDropDownButtonPressed);
                            else
                                    if (FMouseInControl)
                                Details = Themes.ThemeServices().GetElementDetails(TThemedComboBox.tcDropDownButtonHot);
                            else
                                Details = Themes.ThemeServices().GetElementDetails(TThemedComboBox.tcDropDownButtonNormal);
                            Themes.ThemeServices().DrawElement(DC, Details, R);
                        }
                        else
                        {
                            if (ActiveList == null)
                                Flags = Windows.DFCS_INACTIVE;
                            else
                                if (Pressed)
                                Flags = (int)(Windows.DFCS_PUSHED | Windows.DFCS_FLAT);
                            Windows.DrawFrameControl(DC, ref R, Windows.DFC_SCROLL, (uint)(Windows.DFCS_SCROLLCOMBOBOX | Flags));
                        }
                        break;
                } // switch
            
                Windows.ExcludeClipRect(DC, R.Left, R.Top, R.Right, R.Bottom);
            }
            
            base.PaintWindow(DC);
        }

        /// <summary>
        /// Tracking at (-1, -1), which lies outside ButtonRect since its top is 0, clears Pressed
        /// and repaints the button before capture is released. Calls made while not tracking do
        /// nothing.
        /// </summary>
        protected internal void StopTracking()
        {
            if (FTracking)
            {
                TrackButton(-1, -1);
                this.FTracking = false;
                MouseCapture = false;
            }
        }

        /// <summary>
        /// Pressed follows whether the point is inside the button. Only the button rectangle is
        /// invalidated, and only when the state changes, which avoids repainting on every mouse
        /// move.
        /// </summary>
        protected internal void TrackButton(int X, int Y)
        {
            bool NewState;
            TRect R = ButtonRect();
            NewState = Types.PtInRect(R, Types.Point(X, Y));
            if (Pressed != NewState)
            {
                FPressed = NewState;
                Windows.InvalidateRect(Handle, ref R, false);
            }
        }

        /// <summary>
        /// Resets per-cell state before the inherited contents update. The style comes from the
        /// grid for its current cell, the pick list must be reloaded, and only the pick-list style
        /// gets an ActiveList.
        /// </summary>
        protected internal override void UpdateContents()
        {
            this.ActiveList = null;
            this.PickListLoaded = false;
            this.FEditStyle = Grid.GetEditStyle(Grid.Col, Grid.Row);
            if (this.EditStyle == TEditStyle.esPickList)
                ActiveList = PickList;
            base.UpdateContents();
        }

        /// <summary>
        /// In pick-list style, key messages first go through DoDropDownKeys. If the key wasn't
        /// consumed and the list is open, the original message is forwarded to the list so it can
        /// navigate. Otherwise the inherited handler gets it.
        /// </summary>
        protected internal override void WndProc(ref TMessage Message)
        {
            if ((Message.Msg == Messages.WM_CHAR) || (Message.Msg == Messages.WM_KEYDOWN) || (Message.Msg == Messages.WM_SYSKEYDOWN))
                if (this.EditStyle == TEditStyle.esPickList)
                {
                    TWMKey Msg = new TWMKey(Message);
                    ushort CharCode = (System.UInt16)Msg.CharCode;
                    DoDropDownKeys(ref CharCode, Forms.KeyDataToShiftState(Msg.KeyData));
                    Msg.CharCode = CharCode;
                    if ((Msg.CharCode != 0) && ListVisible)
                        Windows.SendMessage(ActiveList.Handle, (uint)Message.Msg, Message.WParam, Message.LParam);
                    else
                        base.WndProc(ref Message);
                } // if
                else
                    base.WndProc(ref Message);
            else
                base.WndProc(ref Message);
        }

        /// <summary>
        /// The list DropDown shows and CloseUp hides. It is null unless the cell uses the pick-list
        /// style, and a null value makes PaintWindow draw the drop-down button disabled.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TWinControl ActiveList
        {
            get
            {
                return FActiveList;
            }
            set
            {
                FActiveList = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int ButtonWidth
        {
            get
            {
                return FButtonWidth;
            }
            set
            {
                FButtonWidth = value;
            }
        }

        /// <summary>
        /// Maximum number of rows the dropped list shows before it scrolls. Zero or less means no
        /// cap.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int DropDownRows
        {
            get
            {
                return FDropDownRows;
            }
            set
            {
                FDropDownRows = value;
            }
        }

        /// <summary>
        /// Read-only; UpdateContents sets it from the grid for each cell.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TEditStyle EditStyle
        {
            get
            {
                return FEditStyle;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool ListVisible
        {
            get
            {
                return FListVisible;
            }
            set
            {
                FListVisible = value;
            }
        }

        /// <summary>
        /// Creates the list on first access through GetPickList.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TCustomListBox PickList
        {
            get
            {
                return GetPickList();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool PickListLoaded
        {
            get
            {
                return FPickListLoaded;
            }
            set
            {
                FPickListLoaded = value;
            }
        }

        /// <summary>
        /// Read-only; TrackButton and StopTracking set it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool Pressed
        {
            get
            {
                return FPressed;
            }
        }

        /// <summary>
        /// Holds a single handler. Adding replaces any existing handler, and removing clears it
        /// only when the given handler is the one stored.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public event TNotifyEvent OnEditButtonClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            { set_OnEditButtonClick(value); } [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (get_OnEditButtonClick() == value)
                    set_OnEditButtonClick(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnEditButtonClick()
        {
            return FOnEditButtonClick;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEditButtonClick(TNotifyEvent Value)
        {
            FOnEditButtonClick = Value;
        }

        /// <summary>
        /// Holds a single handler, like OnEditButtonClick. DoGetPickListItems invokes it with the
        /// column, the row and the list's item collection.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public event TOnGetPickListItems OnGetPickListitems
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            { set_OnGetPickListitems(value); } [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (get_OnGetPickListitems() == value)
                    set_OnGetPickListitems(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TOnGetPickListItems get_OnGetPickListitems()
        {
            return FOnGetPickListitems;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnGetPickListitems(TOnGetPickListItems Value)
        {
            FOnGetPickListitems = Value;
        }
    }
}
