/*
 * Implements a data-aware lookup list box: it shows rows of a list dataset through ListLink and
 * highlights the record whose key field equals FKeyValue. ListLinkDataChanged copies the link's
 * buffer position and size into FRecordIndex and FRecordCount. Paint, GetKeyIndex and the
 * keyboard, mouse and scroll handlers use those two values to turn screen rows and keys into
 * relative MoveBy calls. SelectCurrent then pushes the current record's key back as the selection.
 * SetBounds ties the window height to FRowCount and sizes the link buffer to match. While the
 * mouse is dragged, a timer keeps scrolling as long as the pointer stays above or below the client
 * area.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Vcl.Design.Units;

namespace Borland.Vcl
{
    using TList = System.Collections.ArrayList;

    /// <summary>
    /// The list shows one text line per buffered record of ListLink, with columns for each of
    /// ListFields. Most public members further down republish base properties and events unchanged.
    /// </summary>
    [TUnitName(@"Borland.Vcl.DBCtrls")]
    public class TDBLookupListBox : TDBLookupControl
    {
        /// <summary>
        /// Position of the dataset's active record inside the link buffer, which is also the screen
        /// row it is drawn on; 0 when the list is inactive.
        /// </summary>
        internal int FRecordIndex;
        /// <summary>
        /// Number of records currently held in the link buffer; rows at or past this index are
        /// painted empty.
        /// </summary>
        internal int FRecordCount;
        /// <summary>
        /// Number of whole text lines that fit in the client area, derived in SetBounds and never
        /// below 1; the link's BufferCount is kept equal to it.
        /// </summary>
        internal int FRowCount;
        /// <summary>
        /// Backing field for BorderStyle; CreateParams reads it to pick the window border style.
        /// </summary>
        internal TBorderStyle FBorderStyle;
        /// <summary>
        /// When set, MouseDown does not take focus and Paint draws the focus rectangle even without
        /// focus.
        /// </summary>
        internal bool FPopup;
        /// <summary>
        /// False only when no key is selected and the list dataset sits at Bof; Paint then marks
        /// row 0 with the focus rectangle.
        /// </summary>
        internal bool FKeySelected;
        /// <summary>
        /// True between a left-button press and its release or a cancel-mode message; while set,
        /// mouse moves select rows and may start auto-scrolling.
        /// </summary>
        internal bool FTracking;
        /// <summary>
        /// Records whether the auto-scroll timer (ID 1) is running, so StopTimer kills it only
        /// once.
        /// </summary>
        internal bool FTimerActive;
        /// <summary>
        /// While true, KeyValueChanged does not relocate the list, because the new key came from
        /// the record already current.
        /// </summary>
        internal bool FLockPosition;
        /// <summary>
        /// Last vertical mouse position during tracking, in client coordinates; it may be negative
        /// or past ClientHeight, and that is what triggers auto-scrolling.
        /// </summary>
        internal int FMousePos;
        /// <summary>
        /// Display text of the list field for the selected key, exposed through SelectedItem; empty
        /// when there is no list field.
        /// </summary>
        internal string FSelectedItem;

        /// <summary>
        /// Returns the buffer row whose key field equals FKeyValue, or -1 when the key is null or
        /// not among the buffered records. Each probe moves ListLink.ActiveRecord and puts it back
        /// to FRecordIndex before comparing, so the link's current record is left as it was on
        /// every return path.
        /// </summary>
        internal int GetKeyIndex()
        {
            if (!Borland.Vcl.Units.Variants.VarIsNull(FKeyValue))
            {
                for (int I = 0; I <= FRecordCount - 1; I++)
                {
                    ListLink.ActiveRecord = I;
                    object RecordKeyValue = this.FKeyField.Value;
                    ListLink.ActiveRecord = FRecordIndex;
                    if (Borland.Vcl.Units.DBCtrls.VarEquals(RecordKeyValue, FKeyValue))
                        return I;
                }
            }
            return -1;
        }

        /// <summary>
        /// Makes the dataset's current record the selected key. The flag is cleared in finally, so
        /// an exception from SelectKeyValue cannot leave relocation switched off for good.
        /// </summary>
        internal void SelectCurrent()
        {
            FLockPosition = true;
            try
            {
                SelectKeyValue(this.FKeyField.Value);
            }
            finally
            {
                FLockPosition = false;
            }
        }

        /// <summary>
        /// Moves the dataset to the row under the given point. Y is clamped into the client area,
        /// so a pointer above or below still picks the first or last row.
        /// </summary>
        internal void SelectItemAt(int X, int Y)
        {
            // The counter is raised for the whole move and lowered in finally, even if MoveBy
            // throws.
            FListDataChanging++;
            try
            {
                if (Y < 0)
                    Y = 0;
                if (Y >= ClientHeight)
                    Y = ClientHeight - 1;
                int Line;
                // Turns the pixel row into a distance from the current record. For example, with a
                // text height of 16, Y = 40 and FRecordIndex = 1, Line = 2 - 1 = 1, so the dataset
                // moves one record forward.
                Line = Y / GetTextHeight() - FRecordIndex;
                ListLink.DataSet.MoveBy(Line);
                SelectCurrent();
            }
            finally
            {
                FListDataChanging--;
            }
        }

        /// <summary>
        /// Changing the border needs a new window so that CreateParams can apply the new style.
        /// </summary>
        internal void SetBorderStyle(TBorderStyle Value)
        {
            if (FBorderStyle != Value)
            {
                FBorderStyle = Value;
                RecreateWnd();
                // Reassigning RowCount recomputes the height with the new border size, so the same
                // number of rows stays visible.
                RowCount = RowCount;
            }
        }

        /// <summary>
        /// Clamps the requested rows to 1..100 and sets the height to fit them exactly. For
        /// example, 7 rows with a text height of 16 and a border of 4 give 116. FRowCount itself is
        /// set in SetBounds from that height.
        /// </summary>
        internal void SetRowCount(int Value)
        {
            if (Value < 1)
                Value = 1;
            if (Value > 100)
                Value = 100;
            Height = Value * GetTextHeight() + GetBorderSize();
        }

        /// <summary>
        /// Kills timer ID 1, the one TimerScroll creates; it does nothing if no timer is running.
        /// </summary>
        internal void StopTimer()
        {
            if (FTimerActive)
            {
                Windows.KillTimer(Handle, 1);
                FTimerActive = false;
            }
        }

        /// <summary>
        /// Ends a mouse drag by stopping auto-scroll, clearing the flag and releasing mouse
        /// capture.
        /// </summary>
        internal void StopTracking()
        {
            if (FTracking)
            {
                StopTimer();
                FTracking = false;
                MouseCapture = false;
            }
        }

        /// <summary>
        /// Scrolls one record toward the pointer while it is above or below the client area, and
        /// re-arms the timer so the speed grows with the distance. When the pointer is back inside,
        /// Distance stays 0 and the timer is stopped.
        /// </summary>
        internal void TimerScroll()
        {
            int Distance;
            int Interval;

            Distance = 0;
            Interval = 0;
            if (FMousePos < 0)
            {
                Distance = -1;
                Interval = -FMousePos;
            }
            if (FMousePos >= ClientHeight)
            {
                Distance = 1;
                Interval = FMousePos - ClientHeight + 1;
            }
            if (Distance == 0)
                StopTimer();
            else
            {
                FListDataChanging++;
                try
                {
                    // SelectCurrent runs only if MoveBy actually moved, so nothing is reselected
                    // once Bof or Eof is reached.
                    if (ListLink.DataSet.MoveBy(Distance) != 0)
                        SelectCurrent();
                    // Delay in milliseconds shrinks 15 per pixel outside the client area. For
                    // example, 5 pixels below gives 200 - 75 = 125 ms; from 14 pixels on the
                    // result is negative and is clamped to 0.
                    Interval = 200 - Interval * 15;
                    if (Interval < 0)
                        Interval = 0;
                    // Setting timer ID 1 again replaces the running timer's interval, so each tick
                    // can adjust the speed.
                    Windows.SetTimer(Handle, 1, (uint)Interval, null);
                    FTimerActive = true;
                }
                finally
                {
                    FListDataChanging--;
                }
            }
        }

        /// <summary>
        /// Uses a coarse three-state scroll bar instead of record positions: range 0..4 with the
        /// thumb at 0 at Bof, 4 at Eof and 2 in between. When the buffer holds fewer records than
        /// there are rows, everything fits and range and position stay 0.
        /// </summary>
        internal void UpdateScrollBar()
        {
            int Max;
            int Position;
            tagSCROLLINFO ScrollInfo;

            Max = 0;
            Position = 0;
            if (FRecordCount == FRowCount)
            {
                Max = 4;
                if (!ListLink.DataSet.Bof)
                {
                    if (!ListLink.DataSet.Eof)
                        Position = 2;
                    else Position = 4;
                }
            }
            ScrollInfo = new tagSCROLLINFO();
            ScrollInfo.cbSize = (uint)Marshal.SizeOf(typeof(tagSCROLLINFO));
            ScrollInfo.fMask = 5; // SIF_RANGE | SIF_POS
            // The bar is written only when reading it fails or its range or position differ, which
            // avoids redundant updates on every data change.
            if ((int)Windows.GetScrollInfo(Handle, 1, ref ScrollInfo) == 0 || ScrollInfo.nPos != Position || ScrollInfo.nMax != Max)
            {
                ScrollInfo.nMin = 0;
                ScrollInfo.nMax = Max;
                ScrollInfo.nPos = Position;
                Windows.SetScrollInfo(Handle, 1, ref ScrollInfo, (LongBool)(-1));
            }
        }

        /// <summary>
        /// A 3D change matters only for a single border, since CreateParams picks the client edge
        /// or a plain border from Ctl3D. The window is recreated and the height reapplied for the
        /// new border size.
        /// </summary>
        [MessageMethod(45072)]
        public virtual void CMCtl3DChanged(ref TMessage Message)
        {
            if (Borland.Vcl.Units.Controls.NewStyleControls && (FBorderStyle == TBorderStyle.bsSingle))
            {
                RecreateWnd();
                RowCount = RowCount;
            }
            base.CMCtl3DChanged(ref Message);
        }

        /// <summary>
        /// After the font changes, reassigning Height goes through SetBounds again, which
        /// recomputes FRowCount and the buffer size for the new text height.
        /// </summary>
        [MessageMethod(45070)]
        public virtual void CMFontChanged(ref TMessage Message)
        {
            base.CMFontChanged(ref Message);
            Height = Height;
        }

        /// <summary>
        /// Ends any drag in progress so that mouse capture and the scroll timer are released.
        /// </summary>
        [MessageMethod(31)]
        public virtual void WMCancelMode(ref TWMNoParams Message)
        {
            StopTracking();
            base.WMCancelMode(ref Message);
        }

        /// <summary>
        /// Each tick scrolls one step and re-arms the timer using the last stored FMousePos.
        /// </summary>
        [MessageMethod(275)]
        public virtual void WMTimer(ref TWMTimer Message)
        {
            TimerScroll();
        }

        /// <summary>
        /// Maps scroll-bar actions to dataset moves relative to the visible window. The distances
        /// are based on FRecordIndex (the current row) and FRecordCount (rows shown).
        /// </summary>
        [MessageMethod(277)]
        public virtual void WMVScroll(ref TWMScroll Message)
        {
            // Any scroll discards the incremental search typed so far.
            SearchText = "";
            if (ListLink.DataSet != null)
            {
                FListDataChanging++;
                try
                {
                    {
                        TDataSet ListDataSet = ListLink.DataSet;
                        switch (Message.ScrollCode)
                        {
                            case 0:
                                // Goes to the record just above the first visible row:
                                // -FRecordIndex reaches the top row and -1 one more.
                                ListDataSet.MoveBy(-FRecordIndex - 1);
                                break;
                            case 1:
                                // Goes to the record just below the last visible row. For example,
                                // with 7 rows and FRecordIndex 2, MoveBy(5).
                                ListDataSet.MoveBy(FRecordCount - FRecordIndex);
                                break;
                            case 2:
                                // Goes back from the top row by FRecordCount - 1 more records.
                                // With 7 rows and FRecordIndex 2 this is MoveBy(-8).
                                ListDataSet.MoveBy(-FRecordIndex - FRecordCount + 1);
                                break;
                            case 3:
                                // Goes past the bottom row by FRecordCount - 2 more records. With
                                // 7 rows and FRecordIndex 2 this is MoveBy(10).
                                ListDataSet.MoveBy(FRecordCount - FRecordIndex + FRecordCount - 2);
                                break;
                            case 4:
                                // Thumb positions follow UpdateScrollBar's 0..4 scheme: the ends
                                // jump to the first or last record, 1 and 3 page like the cases
                                // above, and the middle does nothing.
                                switch (Message.Pos)
                                {
                                    case 0:
                                        ListDataSet.First();
                                        break;
                                    case 1:
                                        ListDataSet.MoveBy(-FRecordIndex - FRecordCount + 1);
                                        break;
                                    case 2:
                                        // Leaving here still runs the finally block, so the
                                        // counter stays balanced.
                                        return ;
                                    case 3:
                                        ListDataSet.MoveBy(FRecordCount - FRecordIndex + FRecordCount - 2);
                                        break;
                                    case 4:
                                        ListDataSet.Last();
                                        break;
                                }
                                break;
                            case 7:
                                ListDataSet.Last();
                                break;
                            case 6:
                                ListDataSet.First();
                                break;
                        }
                    }
                }
                finally
                {
                    FListDataChanging--;
                }
            }
        }

        /// <summary>
        /// For a single border, uses the sunken client edge when new-style controls and Ctl3D are
        /// on, and a plain border otherwise.
        /// </summary>
        protected internal override void CreateParams(ref TCreateParams Params)
        {
            base.CreateParams(ref Params);
            if (FBorderStyle == TBorderStyle.bsSingle)
            {
                if (Borland.Vcl.Units.Controls.NewStyleControls && Ctl3D)
                    Params.ExStyle = Params.ExStyle | WinConsts.WS_EX_CLIENTEDGE;
                else
                    Params.Style = Params.Style | WinConsts.WS_BORDER;
            }
        }

        /// <summary>
        /// Scroll-bar state belongs to the window, so each newly created window has to receive it
        /// again.
        /// </summary>
        protected internal override void CreateWnd()
        {
            base.CreateWnd();
            UpdateScrollBar();
        }

        /// <summary>
        /// Keys are acted on only when CanModify allows it. Arrows move one record, Page keys move
        /// FRowCount - 1 so one row stays in view, and Home and End use int.MaxValue as markers for
        /// First and Last.
        /// </summary>
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            int Distance;

            base.KeyDown(ref Key, Shift);
            if (CanModify())
            {
                Distance = 0;
                switch (Key)
                {
                    case VKConsts.VK_LEFT:
                    case VKConsts.VK_UP:
                        Distance = -1;
                        break;
                    case VKConsts.VK_RIGHT:
                    case VKConsts.VK_DOWN:
                        Distance = 1;
                        break;
                    case VKConsts.VK_PRIOR:
                        Distance = 1 - FRowCount;
                        break;
                    case VKConsts.VK_NEXT:
                        Distance = FRowCount - 1;
                        break;
                    case VKConsts.VK_HOME:
                        Distance = -int.MaxValue;
                        break;
                    case VKConsts.VK_END:
                        Distance = int.MaxValue;
                        break;
                }
                if (Distance != 0)
                {
                    SearchText = "";
                    if (Distance == -int.MaxValue)
                    {
                        ListLink.DataSet.First();
                    }
                    else     if (Distance == int.MaxValue)
                    {
                        ListLink.DataSet.Last();
                    }
                    else
                    {
                        int Index;

                        Index = GetKeyIndex();
                        // When the selected key is on screen, the dataset first moves onto it so
                        // that Distance counts from the selection rather than from the cursor. For
                        // example, key at row 4, FRecordIndex 2, Down gives MoveBy(2) and then
                        // MoveBy(1).
                        if (Index >= 0)
                        {
                            ListLink.DataSet.MoveBy(Index - FRecordIndex);
                        }
                        else
                        {
                            // When the selected key is not on screen, the first press only brings
                            // it back into view (or goes to the first record) and does not move
                            // further.
                            KeyValueChanged();
                            Distance = 0;
                        }
                        ListLink.DataSet.MoveBy(Distance);
                    }
                    SelectCurrent();
                }
            }
        }

        /// <summary>
        /// Typed characters feed the incremental search that the other handlers reset through
        /// SearchText.
        /// </summary>
        protected internal override void KeyPress(ref char Key)
        {
            base.KeyPress(ref Key);
            ProcessSearchKey(Key);
        }

        /// <summary>
        /// Repositions the list onto the new key unless SelectCurrent has locked the position. If
        /// the key cannot be located, it falls back to the first record. The caption is then read
        /// from whatever record is current.
        /// </summary>
        protected internal override void KeyValueChanged()
        {
            if (ListActive && !FLockPosition && !LocateKey())
                ListLink.DataSet.First();
            if (FListField != null)
                FSelectedItem = FListField.DisplayText;
            else
                FSelectedItem = "";
        }

        /// <summary>
        /// Mirrors the link buffer into the row fields whenever list data changes; inactive lists
        /// are treated as empty. The repaint and scroll-bar update happen only when a window
        /// exists, so this is safe to call before the handle is created.
        /// </summary>
        protected internal override void ListLinkDataChanged()
        {
            if (ListActive)
            {
                FRecordIndex = ListLink.ActiveRecord;
                FRecordCount = ListLink.RecordCount;
                FKeySelected = !(Borland.Vcl.Units.Variants.VarIsNull(FKeyValue) && ListLink.DataSet.Bof);
            }
            else
            {
                FRecordIndex = 0;
                FRecordCount = 0;
                FKeySelected = false;
            }
            if (HandleAllocated())
            {
                UpdateScrollBar();
                Invalidate();
            }
        }

        /// <summary>
        /// A left press clears the search and, when not a popup, takes focus and stops if focus did
        /// not arrive. A double-click fires DblClick only on the current row. A single press starts
        /// tracking with capture. The base handler runs on every path except that early return.
        /// </summary>
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (Button == TMouseButton.mbLeft)
            {
                SearchText = "";
                if (!FPopup)
                {
                    SetFocus();
                    if (!HasFocus)
                        return;
                }
                if (CanModify())
                {
                    if ((Shift & TShiftState.ssDouble) != 0)
                    {
                        // Y / GetTextHeight() is the clicked row; comparing it with FRecordIndex
                        // ignores double-clicks on other rows.
                        if (FRecordIndex == Y / GetTextHeight())
                            DblClick();
                    }
                    else
                    {
                        MouseCapture = true;
                        FTracking = true;
                        SelectItemAt(X, Y);
                    }
                }
            }
            base.MouseDown(Button, Shift, X, Y);
        }

        /// <summary>
        /// During a drag, selects the row under the pointer and then lets TimerScroll decide from Y
        /// whether auto-scrolling starts, continues or stops.
        /// </summary>
        protected internal override void MouseMove(TShiftState Shift, int X, int Y)
        {
            if (FTracking)
            {
                SelectItemAt(X, Y);
                FMousePos = Y;
                TimerScroll();
            }
            base.MouseMove(Shift, X, Y);
        }

        /// <summary>
        /// Tracking is stopped before the final selection, so the timer cannot scroll once more
        /// after the button is released.
        /// </summary>
        protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (FTracking)
            {
                StopTracking();
                SelectItemAt(X, Y);
            }
            base.MouseUp(Button, Shift, X, Y);
        }

        /// <summary>
        /// Draws one line per row. Rows with data are split into columns, one per list field, each
        /// with a separator line, and rows past FRecordCount are filled with the background.
        /// Setting ActiveRecord for each row moves the link's current record, which is restored
        /// after the loop.
        /// </summary>
        protected internal override void Paint()
        {
            int Line;
            int I;
            int CharWidth;
            int CharHeight;
            int LastField;
            TField Field;
            TRect R = new TRect();
            int Width;
            int SpaceRight;
            string Text;
            bool Highlight;
            TAlignment Alignment;

            Canvas.Font = Font;
            CharWidth = Canvas.TextWidth("0");
            CharHeight = Canvas.TextHeight("0");
            LastField = ListFields.Count - 1;
            // Separator lines use the button face colour unless the background already is that
            // colour, in which case the shadow colour keeps them visible.
            if (Borland.Vcl.Units.Graphics.ColorToRGB(Color) != Borland.Vcl.Units.Graphics.ColorToRGB(Borland.Vcl.Units.Graphics.clBtnFace))
                Canvas.Pen.Color = Borland.Vcl.Units.Graphics.clBtnFace;
            else
                Canvas.Pen.Color = Borland.Vcl.Units.Graphics.clBtnShadow;
            for (Line = 0; Line <= FRowCount - 1; Line++)
            {
                if (Enabled)
                    Canvas.Font.Color = Font.Color;
                else Canvas.Font.Color = Borland.Vcl.Units.Graphics.clGrayText;
                Canvas.Brush.Color = Color;
                // Row 0 gets the focus rectangle when no key is selected at Bof, even though
                // nothing is drawn in highlight colours.
                Highlight = !FKeySelected && Line == 0;
                R.Top = Line * CharHeight;
                R.Bottom = R.Top + CharHeight;
                if (Line < FRecordCount)
                {
                    ListLink.ActiveRecord = Line;
                    if (!Borland.Vcl.Units.Variants.VarIsNull(FKeyValue) && Borland.Vcl.Units.DBCtrls.VarEquals(FKeyField.Value, FKeyValue))
                    {
                        Canvas.Font.Color = Borland.Vcl.Units.Graphics.clHighlightText;
                        Canvas.Brush.Color = Borland.Vcl.Units.Graphics.clHighlight;
                        Highlight = true;
                    }
                    R.Right = 0;
                    for (I = 0; I <= LastField; I++)
                    {
                        Field = ListFields[I] as TField;
                        // Every column but the last is as wide as its field's DisplayWidth in '0'
                        // characters plus 4 pixels; the last column takes all the remaining width.
                        if ((I < LastField))
                            Width = Field.DisplayWidth * CharWidth + 4;
                        else Width = ClientWidth - R.Right;
                        Text = Field.DisplayText;
                        SpaceRight = 2;
                        Alignment = Field.Alignment;
                        if (UseRightToLeftAlignment())
                            Borland.Vcl.Units.Controls.ChangeBiDiModeAlignment(ref Alignment);
                        // SpaceRight is the text offset from the column's left edge. With a width
                        // of 80 and text 50 wide, right justification gives 80 - 50 - 3 = 27 and
                        // centering gives 15; left alignment keeps 2.
                        switch (Alignment)
                        {
                            case TAlignment.taRightJustify:
                                SpaceRight = Width - Canvas.TextWidth(Text) - 3;
                                break;
                            case TAlignment.taCenter:
                                SpaceRight = (Width - Canvas.TextWidth(Text)) / 2;
                                break;
                        }
                        R.Left = R.Right;
                        R.Right = R.Right + Width;
                        if (Borland.Vcl.Units.SysUtils.SysLocale.MiddleEast)
                            ((TControlCanvas)Canvas).UpdateTextFlags();
                        Canvas.TextRect(R, R.Left + SpaceRight, R.Top, Text);
                        if ((I < LastField))
                        {
                            Canvas.MoveTo(R.Right, R.Top);
                            Canvas.LineTo(R.Right, R.Bottom);
                            // Skips the 1-pixel separator. The column loop stops once the next
                            // column would start at or past the right edge.
                            R.Right = R.Right + 1;
                            if (R.Right >= ClientWidth)
                                break;
                        }
                    }
                }
                R.Left = 0;
                R.Right = ClientWidth;
                if (Line >= FRecordCount)
                    Canvas.FillRect(R);
                if (Highlight)
                {
                    if (HasFocus || FPopup)
                        Canvas.DrawFocusRect(R);
                }
            }
            // Puts the link back on the current record that Paint moved away from; with no records
            // nothing was moved.
            if (FRecordCount != 0)
                ListLink.ActiveRecord = FRecordIndex;
        }

        /// <summary>
        /// State is refreshed in finally, so the display follows the new list fields even if the
        /// base update throws.
        /// </summary>
        protected internal override void UpdateListFields()
        {
            try
            {
                base.UpdateListFields();
            }
            finally
            {
                if (ListActive)
                    KeyValueChanged();
                else ListLinkDataChanged();
            }
        }

        /// <summary>
        /// Double clicks are enabled for MouseDown. RowCount = 7 sets the initial height through
        /// SetRowCount and SetBounds, which also sizes the link buffer.
        /// </summary>
        public TDBLookupListBox(Component AOwner)
            : base(AOwner)
        {
            ControlStyle = ControlStyle | TControlStyle.csDoubleClicks;
            Width = 121;
            FBorderStyle = TBorderStyle.bsSingle;
            RowCount = 7;
        }

        /// <summary>
        /// Actions not handled by the base class are offered to the data link for the DataField
        /// binding.
        /// </summary>
        public override bool ExecuteAction(TBasicAction Action)
        {
            return base.ExecuteAction(Action) || ((FDataLink != null) && FDataLink.ExecuteAction(Action));
        }
        public override bool UpdateAction(TBasicAction Action)
        {
            return base.UpdateAction(Action) || ((FDataLink != null) && FDataLink.UpdateAction(Action));
        }

        /// <summary>
        /// Right-to-left alignment is decided from the bound Field, and Paint uses it to mirror
        /// column alignment.
        /// </summary>
        public override bool UseRightToLeftAlignment()
        {
            return Borland.Vcl.Units.DBCtrls.DBUseRightToLeftAlignment(this, Field);
        }

        /// <summary>
        /// Hidden from the designer; reading and writing go straight to the base key value.
        /// </summary>
        [Browsable(false)]
        public object KeyValue
        {
            [return: Variant()]
            get
            {
                return base.KeyValue;
            }
            [param: In()]
            [param: Variant()]
            set
            {
                base.KeyValue = value;
            }
        }

        /// <summary>
        /// Read-only; the text is refreshed in KeyValueChanged.
        /// </summary>
        [Browsable(false)]
        public string SelectedItem
        {
            get
            {
                return FSelectedItem;
            }
        }

        public override void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            int BorderSize;
            int LineHeight;
            int Value;

            BorderSize = GetBorderSize();
            LineHeight = GetTextHeight();
            Value = (AHeight - BorderSize) / LineHeight;
            if (Value < 1)
                Value = 1;
            FRowCount = Value;
            if (ListLink.BufferCount != Value)
            {
                ListLink.BufferCount = Value;
                ListLinkDataChanged();
            }
            base.SetBounds(ALeft, ATop, AWidth, Value * LineHeight + BorderSize);
        }

        /// <summary>
        /// The published properties from here on forward to the base class. Only BorderStyle and
        /// RowCount use this class's own setters.
        /// </summary>
        [DefaultValue(TAlign.alNone)]
        [Browsable(true)]
        public TAlign Align
        {
            get
            {
                return base.Align;
            }
            set
            {
                base.Align = value;
            }
        }

        [Browsable(true)]
        public TAnchors Anchors
        {
            get
            {
                return base.Anchors;
            }
            set
            {
                base.Anchors = value;
            }
        }

        public bool stored_Anchors()
        {
            return base.stored_Anchors();
        }

        [DefaultValue((TBevelEdges)((Byte)TBevelEdge.beLeft | (Byte)TBevelEdge.beTop | (Byte)TBevelEdge.beRight | (Byte)TBevelEdge.beBottom))]
        [Browsable(true)]
        public TBevelEdges BevelEdges
        {
            get
            {
                return base.BevelEdges;
            }
            [param: In()]
            set
            {
                base.BevelEdges = value;
            }
        }

        [DefaultValue(TBevelCut.bvRaised)]
        [Browsable(true)]
        public TBevelCut BevelInner
        {
            get
            {
                return base.BevelInner;
            }
            [param: In()]
            set
            {
                base.BevelInner = value;
            }
        }

        [DefaultValue(TBevelCut.bvLowered)]
        [Browsable(true)]
        public TBevelCut BevelOuter
        {
            get
            {
                return base.BevelOuter;
            }
            [param: In()]
            set
            {
                base.BevelOuter = value;
            }
        }

        [DefaultValue(TBevelKind.bkNone)]
        [Browsable(true)]
        public TBevelKind BevelKind
        {
            get
            {
                return base.BevelKind;
            }
            [param: In()]
            set
            {
                base.BevelKind = value;
            }
        }

        [DefaultValue((Int32)1)]
        [Browsable(true)]
        public TBevelWidth BevelWidth
        {
            get
            {
                return base.BevelWidth;
            }
            [param: In()]
            set
            {
                base.BevelWidth = value;
            }
        }

        [Browsable(true)]
        public TBiDiMode BiDiMode
        {
            get
            {
                return base.BiDiMode;
            }
            set
            {
                base.BiDiMode = value;
            }
        }

        public bool stored_BiDiMode()
        {
            return base.stored_BiDiMode();
        }

        /// <summary>
        /// Setting a new style recreates the window and keeps the row count.
        /// </summary>
        [DefaultValue(TBorderStyle.bsSingle)]
        [Browsable(true)]
        public TBorderStyle BorderStyle
        {
            get
            {
                return FBorderStyle;
            }
            set
            {
                SetBorderStyle(value);
            }
        }

        public TColor Color
        {
            get
            {
                return base.Color;
            }
            set
            {
                base.Color = value;
            }
        }

        public bool stored_Color()
        {
            return base.stored_Color();
        }

        [Browsable(true)]
        public TSizeConstraints Constraints
        {
            get
            {
                return base.Constraints;
            }
            [param: In()]
            set
            {
                base.Constraints = value;
            }
        }

        [Browsable(true)]
        public bool Ctl3D
        {
            get
            {
                return base.Ctl3D;
            }
            set
            {
                base.Ctl3D = value;
            }
        }

        public bool stored_Ctl3D()
        {
            return base.stored_Ctl3D();
        }

        [Browsable(true)]
        public string DataField
        {
            get
            {
                return base.DataField;
            }
            [param: In()]
            set
            {
                base.DataField = value;
            }
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        [DefaultValue(Cursors.crDrag)]
        [Browsable(true)]
        public TCursor DragCursor
        {
            get
            {
                return base.DragCursor;
            }
            set
            {
                base.DragCursor = value;
            }
        }

        [DefaultValue(TDragKind.dkDrag)]
        [Browsable(true)]
        public TDragKind DragKind
        {
            get
            {
                return base.DragKind;
            }
            set
            {
                base.DragKind = value;
            }
        }

        [DefaultValue(TDragMode.dmManual)]
        [Browsable(true)]
        public TDragMode DragMode
        {
            get
            {
                return base.DragMode;
            }
            set
            {
                base.DragMode = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        public bool stored_Enabled()
        {
            return base.stored_Enabled();
        }

        public TFont Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        public bool stored_Font()
        {
            return base.stored_Font();
        }

        [DefaultValue(TImeMode.imDontCare)]
        [Browsable(true)]
        public TImeMode ImeMode
        {
            get
            {
                return base.ImeMode;
            }
            set
            {
                base.ImeMode = value;
            }
        }

        [TImeName()]
        [Browsable(true)]
        public string ImeName
        {
            [return: TImeName()]
            get
            {
                return base.ImeName;
            }
            [param: TImeName()]
            set
            {
                base.ImeName = value;
            }
        }

        [Browsable(true)]
        public string KeyField
        {
            get
            {
                return base.KeyField;
            }
            [param: In()]
            set
            {
                base.KeyField = value;
            }
        }

        [Browsable(true)]
        public string ListField
        {
            get
            {
                return base.ListField;
            }
            [param: In()]
            set
            {
                base.ListField = value;
            }
        }

        [DefaultValue((Int32)0)]
        [Browsable(true)]
        public int ListFieldIndex
        {
            get
            {
                return base.ListFieldIndex;
            }
            set
            {
                base.ListFieldIndex = value;
            }
        }

        [Browsable(true)]
        public TDataSource ListSource
        {
            get
            {
                return base.ListSource;
            }
            set
            {
                base.ListSource = value;
            }
        }

        [DefaultValue((Int32)0)]
        [Browsable(true)]
        public TShortCut NullValueKey
        {
            get
            {
                return base.NullValueKey;
            }
            set
            {
                base.NullValueKey = value;
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        public bool ParentBiDiMode
        {
            get
            {
                return base.ParentBiDiMode;
            }
            set
            {
                base.ParentBiDiMode = value;
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public bool ParentColor
        {
            get
            {
                return base.ParentColor;
            }
            set
            {
                base.ParentColor = value;
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        public bool ParentCtl3D
        {
            get
            {
                return base.ParentCtl3D;
            }
            set
            {
                base.ParentCtl3D = value;
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        public bool ParentFont
        {
            get
            {
                return base.ParentFont;
            }
            set
            {
                base.ParentFont = value;
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        public bool ParentShowHint
        {
            get
            {
                return base.ParentShowHint;
            }
            set
            {
                base.ParentShowHint = value;
            }
        }

        [Browsable(true)]
        public TPopupMenu PopupMenu
        {
            get
            {
                return base.PopupMenu;
            }
            set
            {
                base.PopupMenu = value;
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }

        /// <summary>
        /// Reads the count that SetBounds derived; writes are clamped and turned into a height
        /// change.
        /// </summary>
        [Browsable(true)]
        public int RowCount
        {
            get
            {
                return FRowCount;
            }
            set
            {
                SetRowCount(value);
            }
        }

        /// <summary>
        /// RowCount is reported as not stored because the stored height already fixes it through
        /// SetBounds.
        /// </summary>
        public bool stored_RowCount()
        {
            return false;
        }

        public bool ShowHint
        {
            get
            {
                return base.ShowHint;
            }
            set
            {
                base.ShowHint = value;
            }
        }

        public bool stored_ShowHint()
        {
            return base.stored_ShowHint();
        }

        [DefaultValue((Int32)(-1))]
        [Browsable(true)]
        public TTabOrder TabOrder
        {
            get
            {
                return base.TabOrder;
            }
            set
            {
                base.TabOrder = value;
            }
        }

        [DefaultValue(true)]
        [Browsable(true)]
        public bool TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }

        public bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        public bool stored_Visible()
        {
            return base.stored_Visible();
        }

        /// <summary>
        /// Events and their accessor methods below only forward to the base class; the accessors
        /// are synchronized on this instance.
        /// </summary>
        public event TNotifyEvent OnClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnClick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnClick -= value;
            }
        }

        /// <summary>
        /// Returns the handler held by the base class.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnClick()
        {
            return base.get_OnClick();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnClick(TNotifyEvent Value)
        {
            base.set_OnClick(Value);
        }

        /// <summary>
        /// Storage of OnClick is decided by the base class.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool stored_OnClick()
        {
            return base.stored_OnClick();
        }

        public event TContextPopupEvent OnContextPopup
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnContextPopup += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnContextPopup -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TContextPopupEvent get_OnContextPopup()
        {
            return base.get_OnContextPopup();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnContextPopup(TContextPopupEvent Value)
        {
            base.set_OnContextPopup(Value);
        }

        public event TNotifyEvent OnDblClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnDblClick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnDblClick -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnDblClick()
        {
            return base.get_OnDblClick();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDblClick(TNotifyEvent Value)
        {
            base.set_OnDblClick(Value);
        }

        public event TDragDropEvent OnDragDrop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnDragDrop += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnDragDrop -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TDragDropEvent get_OnDragDrop()
        {
            return base.get_OnDragDrop();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragDrop(TDragDropEvent Value)
        {
            base.set_OnDragDrop(Value);
        }

        public event TDragOverEvent OnDragOver
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnDragOver += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnDragOver -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TDragOverEvent get_OnDragOver()
        {
            return base.get_OnDragOver();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragOver(TDragOverEvent Value)
        {
            base.set_OnDragOver(Value);
        }

        public event TEndDragEvent OnEndDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnEndDock += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnEndDock -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TEndDragEvent get_OnEndDock()
        {
            return base.get_OnEndDock();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDock(TEndDragEvent Value)
        {
            base.set_OnEndDock(Value);
        }

        public event TEndDragEvent OnEndDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnEndDrag += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnEndDrag -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TEndDragEvent get_OnEndDrag()
        {
            return base.get_OnEndDrag();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDrag(TEndDragEvent Value)
        {
            base.set_OnEndDrag(Value);
        }

        /// <summary>
        /// OnEnter and OnExit forward the focus notifications of the base control.
        /// </summary>
        public event TNotifyEvent OnEnter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnEnter += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnEnter -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnEnter()
        {
            return base.get_OnEnter();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEnter(TNotifyEvent Value)
        {
            base.set_OnEnter(Value);
        }

        public event TNotifyEvent OnExit
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnExit += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnExit -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnExit()
        {
            return base.get_OnExit();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnExit(TNotifyEvent Value)
        {
            base.set_OnExit(Value);
        }

        /// <summary>
        /// The key events reach handlers through the base class; KeyDown and KeyPress above still
        /// run their own navigation and search.
        /// </summary>
        public event TKeyEvent OnKeyDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnKeyDown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnKeyDown -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TKeyEvent get_OnKeyDown()
        {
            return base.get_OnKeyDown();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyDown(TKeyEvent Value)
        {
            base.set_OnKeyDown(Value);
        }

        public event TKeyPressEvent OnKeyPress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnKeyPress += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnKeyPress -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TKeyPressEvent get_OnKeyPress()
        {
            return base.get_OnKeyPress();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyPress(TKeyPressEvent Value)
        {
            base.set_OnKeyPress(Value);
        }

        public event TKeyEvent OnKeyUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnKeyUp += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnKeyUp -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TKeyEvent get_OnKeyUp()
        {
            return base.get_OnKeyUp();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyUp(TKeyEvent Value)
        {
            base.set_OnKeyUp(Value);
        }

        public event TMouseActivateEvent OnMouseActivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseActivate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseActivate -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseActivateEvent get_OnMouseActivate()
        {
            return base.get_OnMouseActivate();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseActivate(TMouseActivateEvent Value)
        {
            base.set_OnMouseActivate(Value);
        }

        /// <summary>
        /// The mouse events forward to the base; this class's own overrides call the base handlers,
        /// which report them.
        /// </summary>
        public event TMouseEvent OnMouseDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseDown += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseDown -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseEvent get_OnMouseDown()
        {
            return base.get_OnMouseDown();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseDown(TMouseEvent Value)
        {
            base.set_OnMouseDown(Value);
        }

        public event TMouseMoveEvent OnMouseMove
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseMove += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseMove -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseMoveEvent get_OnMouseMove()
        {
            return base.get_OnMouseMove();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseMove(TMouseMoveEvent Value)
        {
            base.set_OnMouseMove(Value);
        }

        public event TMouseEvent OnMouseUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnMouseUp += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnMouseUp -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseEvent get_OnMouseUp()
        {
            return base.get_OnMouseUp();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseUp(TMouseEvent Value)
        {
            base.set_OnMouseUp(Value);
        }

        public event TStartDockEvent OnStartDock
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnStartDock += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnStartDock -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TStartDockEvent get_OnStartDock()
        {
            return base.get_OnStartDock();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDock(TStartDockEvent Value)
        {
            base.set_OnStartDock(Value);
        }

        /// <summary>
        /// The last republished event, forwarded like the others.
        /// </summary>
        public event TStartDragEvent OnStartDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnStartDrag += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnStartDrag -= value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TStartDragEvent get_OnStartDrag()
        {
            return base.get_OnStartDrag();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDrag(TStartDragEvent Value)
        {
            base.set_OnStartDrag(Value);
        }
    }
}
