namespace Borland.Vcl {
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ToolboxItemAttribute(false)]
    [Borland.Delphi.TUnitName("Borland.Vcl.Controls")]
    [System.ComponentModel.Design.Serialization.RootDesignerSerializerAttribute("", "", false)]
    public partial class TControl : System.ComponentModel.Component, IControl, IDisposable, INonPersistent, IPersistentData {
        // Nested Types
        [CLSCompliant(false), ComVisible(false)]
        public class TControlClass : Borland.Delphi.TClass {
            // Fields
            public static TControlClass Instance;
            // Methods
            public TControlClass() {
                // Binds this class reference to the TControl runtime type through the type-handle
                // field inherited from TClass.
                this.FInstanceTypeHandle = typeof(TControl).TypeHandle;
            }
            
            /// <summary>
            /// Creates the single shared Instance first and then forces TControl's own type
            /// initializer to run, so TControl's static setup (which in turn runs the Controls unit
            /// initializer) is complete whenever the class reference is first used.
            /// </summary>
            static TControlClass() {
                TControlClass.Instance = new TControlClass();
                RuntimeHelpers.RunClassConstructor(typeof(TControl).TypeHandle);
            }

            /// <summary>
            /// Factory reached through the class reference: constructs a TControl owned by AOwner.
            /// Being virtual, a subclass's class reference can override it to construct its own
            /// type.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) {
                return new TControl(AOwner);
            }

            /// <summary>
            /// Forwards registry registration or unregistration to TComponentHelper, passing this
            /// class reference together with the class and program identifiers.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [In()] string ClassID, [In()] string ProgID) {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }        
        }
        
        // Fields
        internal TWinControl FParent;
        /// <summary>
        /// Delegate that every Perform call invokes; the constructor points it at WndProc,
        /// set_WindowProc or the WindowProc event can replace it, and RestoreWndProc reinstalls
        /// WndProc.
        /// </summary>
        internal TWndMethod FWindowProc;
        /// <summary>
        /// Bounds in the parent's client coordinates (GetClientOrigin adds FLeft/FTop to the
        /// parent's origin). SetBounds writes them after validation; UpdateBoundsRect writes them
        /// with no checks, invalidation or events.
        /// </summary>
        internal int FLeft;
        internal int FTop;
        internal int FWidth;
        internal int FHeight;
        /// <summary>
        /// Style flags tested throughout: csNoStdEvents suppresses mouse events, csOpaque changes
        /// erase and repaint behaviour, csCaptureMouse and csClickEvents drive double-click
        /// handling, csSetCaption links Text to Name. The constructor starts with capture, click,
        /// set-caption and double-click styles.
        /// </summary>
        internal TControlStyle FControlStyle;
        /// <summary>
        /// Runtime state flags: ReadState sets csReadingState around streaming, BeginDrag checks
        /// csLButtonDown, and WMWindowPosChanged checks csDocking before recording dock sizes.
        /// </summary>
        internal TControlState FControlState;
        /// <summary>
        /// When true, CMSysFontChanged copies Screen.IconFont into Font; it also keeps Font out of
        /// the stream (IsFontStored).
        /// </summary>
        internal bool FDesktopFont;
        internal bool FVisible;
        internal bool FEnabled;
        /// <summary>
        /// ParentFont, ParentColor (with ParentShowHint and ParentBiDiMode below) mark values taken
        /// from FParent. The CM*Changed handlers copy from the parent only while the matching flag
        /// is true; SetColor, SetShowHint and SetBiDiMode clear their flag when a value is assigned
        /// explicitly.
        /// </summary>
        internal bool FParentFont;
        internal bool FParentColor;
        /// <summary>
        /// Alignment inside the parent; SetAlign also resets Anchors to the AnchorAlign entry for
        /// the new value.
        /// </summary>
        internal TAlign FAlign;
        internal bool FAutoSize;
        internal TDragMode FDragMode;
        /// <summary>
        /// Streamed through the custom IsControl property registered in DefineProperties rather
        /// than as a published property.
        /// </summary>
        internal bool FIsControl;
        internal TBiDiMode FBiDiMode;
        internal bool FParentBiDiMode;
        internal TAnchors FAnchors;        
        /// <summary>
        /// While true, UpdateAnchorRules returns at once, so bounds can change without the stored
        /// anchor reference values being recomputed.
        /// </summary>
        internal bool FAnchorMove;
        /// <summary>
        /// Backing text for Text, Caption and WindowText. It may be null, which GetTextLen and
        /// DefaultHandler treat as length zero.
        /// </summary>
        internal string FText;
        internal TFont FFont;
        /// <summary>
        /// Link to the assigned action; Dispose frees it. Its presence switches Click, the
        /// Is*Stored predicates and CMHintShow to action-aware behaviour.
        /// </summary>
        internal TControlActionLink FActionLink;
        internal TColor FColor;
        /// <summary>
        /// Size limits, created in the constructor with an OnChange that calls AdjustSize; a limit
        /// of zero means unlimited, and Dispose frees the object.
        /// </summary>
        internal TSizeConstraints FConstraints;
        internal TCursor FCursor;
        internal TCursor FDragCursor;
        internal TPopupMenu FPopupMenu;
        internal string FHint;
        internal int FFontHeight;
        /// <summary>
        /// Per-axis reference computed by UpdateAnchorRules: the size when anchored on both sides,
        /// the near edge when anchored only on the far side, otherwise the centre.
        /// </summary>
        internal TPoint FAnchorRules;
        /// <summary>
        /// Parent size captured when the anchor rules were last computed; zeroed for the default
        /// left/top anchors and rescaled in ChangeScale.
        /// </summary>
        internal TPoint FOriginalParentSize;
        /// <summary>
        /// Records which of Left, Top, Width and Height were set individually; ChangeScale honours
        /// these only while loading and then clears them.
        /// </summary>
        internal TScalingFlags FScalingFlags;
        internal bool FShowHint;
        internal bool FParentShowHint;
        internal TDragKind FDragKind;
        internal TDockOrientation FDockOrientation;
        /// <summary>
        /// Site this control is docked into; Notification clears it when that component is removed
        /// and Dispose undocks from it.
        /// </summary>
        internal TWinControl FHostDockSite;
        /// <summary>
        /// Carries leftover wheel movement smaller than one 120-unit step between DoMouseWheel
        /// calls, keeping its sign.
        /// </summary>
        internal int FWheelAccumulator;
        /// <summary>
        /// Remembered sizes for undocking and docking. A value of zero or less means nothing is
        /// recorded and the getters fall back: LRDockWidth to UndockWidth to Width, TBDockHeight to
        /// UndockHeight to Height.
        /// </summary>
        internal int FUndockWidth;
        internal int FUndockHeight;
        internal int FLRDockWidth;
        internal int FTBDockHeight;
        
        /// <summary>
        /// Class used to build a floating host in CreateFloatingDockSite; defaults to
        /// TCustomDockForm's class reference and GetFloating tests the current host against it.
        /// </summary>
        internal TWinControl.TWinControlClass FFloatingDockSiteClass;
        /// <summary>
        /// Handler fields behind the On* events declared further down; each holds at most one
        /// delegate because the event add accessors replace the stored value instead of combining.
        /// </summary>
        internal TCanResizeEvent FOnCanResize;
        internal TConstrainedResizeEvent FOnConstrainedResize;
        internal TMouseEvent FOnMouseDown;
        internal TMouseMoveEvent FOnMouseMove;
        internal TMouseEvent FOnMouseUp;
        internal TDragDropEvent FOnDragDrop;
        internal TDragOverEvent FOnDragOver;
        internal TNotifyEvent FOnResize;
        internal TStartDockEvent FOnStartDock;
        internal TEndDragEvent FOnEndDock;
        internal TStartDragEvent FOnStartDrag;
        internal TEndDragEvent FOnEndDrag;
        internal TNotifyEvent FOnClick;
        internal TNotifyEvent FOnDblClick;
        internal TContextPopupEvent FOnContextPopup;
        internal TMouseActivateEvent FOnMouseActivate;
        internal TMouseWheelEvent FOnMouseWheel;
        internal TMouseWheelUpDownEvent FOnMouseWheelDown;
        internal TMouseWheelUpDownEvent FOnMouseWheelUp;
        /// <summary>
        /// Which help reference applies; SetHelpContext and SetHelpKeyword switch it, except while
        /// loading.
        /// </summary>
        internal THelpType FHelpType;
        internal string FHelpKeyword;
        internal THelpContext FHelpContext;
        /// <summary>
        /// Guards Dispose so its teardown sequence runs at most once.
        /// </summary>
        protected internal bool Disposed_;
        
        // Methods
        internal void CalcDockSizes() {
            // Snapshots the current size into the slot that matches how the control sits: floating
            // stores both undock dimensions; docked with vertical orientation or inside a
            // top/bottom aligned site stores the height as TBDockHeight; docked horizontally or
            // inside a left/right site stores the width as LRDockWidth. BeginDrag, ManualDock and
            // WMWindowPosChanged call it so a later undock or redock can reuse these sizes.
            if (this.Floating) {
                this.UndockHeight = this.Height;
                this.UndockWidth = this.Width;
                return;
            }
            if (this.HostDockSite != null) {
                if ((this.DockOrientation == TDockOrientation.doVertical) || (this.HostDockSite.Align == TAlign.alTop) || (this.HostDockSite.Align == TAlign.alBottom)) {
                    this.TBDockHeight = this.Height;
                }
                else {
                    // Reached only when the vertical or top/bottom test failed; any other docked
                    // case (for example a client-aligned site with no horizontal orientation)
                    // records nothing.
                    if ((this.DockOrientation != TDockOrientation.doHorizontal) && (this.HostDockSite.Align != TAlign.alLeft) && (this.HostDockSite.Align != TAlign.alRight)) {
                        return;
                    }
                    this.LRDockWidth = this.Width;
                }
            }
        }
        
        /// <summary>
        /// Decides whether a proposed size may be applied and what it becomes. DoCanResize
        /// (OnCanResize, then constraints) runs first on copies; a veto returns false and leaves
        /// the caller's values untouched. Without AutoSize the constrained size is accepted. With
        /// AutoSize, DoCanAutoSize may change it; an unchanged result is accepted, otherwise the
        /// new size is checked again through DoCanResize. Example: a request for width 300 with
        /// MaxWidth 200 and no AutoSize returns true with NewWidth 200.
        /// </summary>
        internal bool CheckNewSize(ref int NewWidth, ref int NewHeight) {
            bool result = false;
            // Copies keep a vetoed request from modifying the ref arguments SetBounds passes in.
            int TempWidth = NewWidth;
            int TempHeight = NewHeight;
            if (this.DoCanResize(ref TempWidth, ref TempHeight)) {
                int AutoWidth = TempWidth;
                int AutoHeight = TempHeight;
                // Evaluation order matters: the second DoCanResize runs only with AutoSize on and
                // when auto-sizing changed the size or returned false. DoCanAutoSize writes its
                // adjusted dimensions even when it returns false, so that second check sees the
                // adjusted size.
                if ((!this.AutoSize || (this.DoCanAutoSize(ref AutoWidth, ref AutoHeight) && ((AutoWidth == TempWidth) && (AutoHeight == TempHeight)))) || this.DoCanResize(ref AutoWidth, ref AutoHeight)) {
                    result = true;
                    NewWidth = AutoWidth;
                    NewHeight = AutoHeight;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Builds the floating host from FloatingDockSiteClass, owned by Application, placed at
        /// Bounds' top-left with a client area of Bounds' width and height. Returns null when no
        /// class is set or when the class equals this control's own class.
        /// </summary>
        internal TWinControl CreateFloatingDockSite(TRect Bounds) {
            TWinControl result = null;
            if ((this.FloatingDockSiteClass != null) && !(object.Equals((object)this.FloatingDockSiteClass, (object)((object)this.ClassType() as TWinControl.TWinControlClass)))) {
                result = this.FloatingDockSiteClass.__n44d8890f883820620ec58307((System.ComponentModel.Component)Borland.Vcl.Units.Forms.Application) as TWinControl;
                result.Top = Bounds.Top;
                result.Left = Bounds.Left;
                // Client sizes rather than Width/Height are set, so SetClientSize adds any
                // non-client part of the site around the requested rectangle.
                result.ClientWidth = Bounds.Right - Bounds.Left;
                result.ClientHeight = Bounds.Bottom - Bounds.Top;
            }
            return result;
        }
        
        /// <summary>
        /// Change callback for the action link: reacts only when the sender is the currently linked
        /// action and passes CheckDefaults false, so every linked property is overwritten.
        /// </summary>
        internal void DoActionChange(object Sender) {
            if (object.Equals(Sender,this.Action)) {
                this.ActionChange(Sender, false);
            }
        }
        
        /// <summary>
        /// Lets CanAutoSize propose a size but copies back only the dimensions the alignment leaves
        /// free: alNone takes both, alLeft/alRight only the width, alTop/alBottom only the height,
        /// any other value such as alCustom neither (yet its verdict is still returned). alClient
        /// skips CanAutoSize and reports true with the size unchanged.
        /// </summary>
        internal bool DoCanAutoSize(ref int NewWidth, ref int NewHeight) {
            bool result;
            if (this.Align != TAlign.alClient) {
                int TempWidth = NewWidth;
                int TempHeight = NewHeight;
                result = this.CanAutoSize(ref TempWidth, ref TempHeight);
                if ((this.Align == TAlign.alNone) || (this.Align == TAlign.alLeft) || (this.Align == TAlign.alRight)) {
                    NewWidth = TempWidth;
                }
                if ((this.Align == TAlign.alNone) || (this.Align == TAlign.alTop) || (this.Align == TAlign.alBottom)) {
                    NewHeight = TempHeight;
                }
            }
            else {
                result = true;
            }
            return result;
        }
        
        internal bool DoCanResize(ref int NewWidth, ref int NewHeight) {
            // CanResize (and OnCanResize) may veto or change the size first; constraints are
            // applied only when it allowed the change, so a handler's proposal is still clamped by
            // the limits.
            bool result = this.CanResize(ref NewWidth, ref NewHeight);
            if (result) {
                this.DoConstrainedResize(ref NewWidth, ref NewHeight);
            }
            return result;
        }
        
        internal void DoConstraintsChange(object Sender) {
            // Re-applies the current bounds so new limits take effect immediately; AdjustSize does
            // nothing while loading.
            this.AdjustSize();
        }
        
        /// <summary>
        /// Clamps a proposed size to Constraints after ConstrainedResize (OnConstrainedResize) has
        /// had the chance to change the limits for this call. A limit of zero means none. Per axis
        /// the maximum is tested before the minimum, so with MinWidth 50 and MaxWidth 200 a width
        /// of 300 becomes 200, 20 becomes 50 and 120 stays.
        /// </summary>
        internal void DoConstrainedResize(ref int NewWidth, ref int NewHeight) {
            int NewMinWidth;
            int NewMinHeight;
            int NewMaxWidth;
            int NewMaxHeight;            
            // The limits are copied into locals so the handler only edits these copies; the stored
            // Constraints are not changed by it.
            if ((uint)this.Constraints.MinWidth > 0U) {
                NewMinWidth = (int)(uint)this.Constraints.MinWidth;
            }
            else {
                NewMinWidth = 0;
            }
            if ((uint)this.Constraints.MinHeight > 0U) {
                NewMinHeight = (int)(uint)this.Constraints.MinHeight;
            }
            else {
                NewMinHeight = 0;
            }
            if ((uint)this.Constraints.MaxWidth > 0U) {
                NewMaxWidth = (int)(uint)this.Constraints.MaxWidth;
            }
            else {
                NewMaxWidth = 0;
            }
            if ((uint)this.Constraints.MaxHeight > 0U) {
                NewMaxHeight = (int)(uint)this.Constraints.MaxHeight;
            }
            else {
                NewMaxHeight = 0;
            }
            this.ConstrainedResize(ref NewMinWidth, ref NewMinHeight, ref NewMaxWidth, ref NewMaxHeight);
            if ((NewMaxWidth > 0) && (NewWidth > NewMaxWidth)) {
                NewWidth = NewMaxWidth;
            }
            else {
                if ((NewMinWidth > 0) && (NewWidth < NewMinWidth)) {
                    NewWidth = NewMinWidth;
                }
            }
            // The return after clamping to the maximum height skips the minimum test, matching the
            // else used for the width.
            if ((NewMaxHeight > 0) && (NewHeight > NewMaxHeight)) {
                NewHeight = NewMaxHeight;
                return;
            }
            if ((NewMinHeight > 0) && (NewHeight < NewMinHeight)) {
                NewHeight = NewMinHeight;
            }
        }
        
        internal void DoDragMsg(ref TCMDrag DragMsg) {
            // Turns a drag message into calls on this control. Dock drags go to the target
            // TWinControl's DockOver or DockDrop, other drags to DragOver or DragDrop. With
            // DragInternalObject set and a non-dock source, handlers receive the dragged control
            // taken from the TDragControlObject instead of the drag object itself.
            object Source = DragMsg.DragRec.Source;
            bool IsDockObject = Source is TDragDockObject;
            if (Borland.Vcl.Units.Controls.DragInternalObject && !IsDockObject) {
                Source = ((TDragControlObject)Source).Control;
            }
            // The drag position arrives in screen coordinates and is converted to this control's
            // client coordinates before any handler sees it.
            TPoint Pos = this.ScreenToClient(DragMsg.DragRec.Pos);
            switch (DragMsg.DragMessage) {
                case TDragMessage.dmDragLeave:
                case TDragMessage.dmDragMove:
                case TDragMessage.dmDragEnter:
                    // Accept starts true and DragOver or DockOver may clear it; the message result
                    // becomes 1 for accept and 0 for refuse.
                    bool Accept = true;
                    if (IsDockObject) {
                        (DragMsg.DragRec.Target as TWinControl).DockOver((Source as TDragDockObject), Pos.X, Pos.Y, ((TDragState)(DragMsg.DragMessage)), ref Accept);
                    }
                    else {
                        this.DragOver(Source, Pos.X, Pos.Y, ((TDragState)(DragMsg.DragMessage)), ref Accept);
                    }
                    DragMsg.Result = (sbyte)(Accept ? 1 : 0);
                    break;
                case TDragMessage.dmDragDrop:
                    if (IsDockObject) {
                        (DragMsg.DragRec.Target as TWinControl).DockDrop((Source as TDragDockObject), Pos.X, Pos.Y);
                    }
                    else {
                        this.DragDrop(Source, Pos.X, Pos.Y);
                    }
                    break;
            }
        }
        
        internal void DoMouseActivate(ref TCMMouseActivate Message) {
            // Asks MouseActivate (and OnMouseActivate) for a decision and stores the numeric value
            // of the returned enum as the message result; CMMouseActivate falls back to
            // DefaultHandler when that result is 0.
            Message.Result = ((sbyte)(this.MouseActivate(Message.MouseActivateRec.Button, Message.MouseActivateRec.ShiftState, Message.MouseActivateRec.MousePos.X, Message.MouseActivateRec.MousePos.Y, Message.MouseActivateRec.HitTest)));
        }
        
        internal void DoMouseDown(ref TWMMouse Message, TMouseButton Button, TShiftState Shift) {
            // Reports a button press to MouseDown unless the style includes csNoStdEvents. The
            // shift state merges the key flags from the message with extra flags such as ssDouble
            // from the double-click handlers.
            if ((this.ControlStyle & TControlStyle.csNoStdEvents) == 0) {
                // For a control wider or taller than 32768 the coordinates carried in the message
                // are not used; the cursor position is read and converted to client coordinates
                // instead.
                if (this.Width > 32768 || this.Height > 32768) {
                    TPoint CursorPos = this.CalcCursorPos();
                    this.MouseDown(Button, (Borland.Vcl.Units.Forms.KeysToShiftState((ushort)Message.Keys) | Shift), CursorPos.X, CursorPos.Y);
                    return;
                }
                this.MouseDown(Button, (Borland.Vcl.Units.Forms.KeysToShiftState((ushort)Message.Keys) | Shift), Message.XPos, Message.YPos);
            }
        }
        
        internal void DoMouseUp(ref TWMMouse Message, TMouseButton Button) {
            // Unlike DoMouseDown, always uses the message's coordinates and the key flags alone,
            // with no extra shift flags or large-size path.
            if ((this.ControlStyle & TControlStyle.csNoStdEvents) == 0) {
                this.MouseUp(Button, Borland.Vcl.Units.Forms.KeysToShiftState((ushort)Message.Keys), Message.XPos, Message.YPos);
            }
        }
        
        internal TRect GetBoundsRect() {
            TRect result;
            // Right is Left + Width and Bottom is Top + Height, e.g. Left 10 with Width 50 gives
            // Right 60.
            result.Left = this.Left;
            result.Top = this.Top;
            result.Right = this.Left + this.Width;
            result.Bottom = this.Top + this.Height;
            return result;
        }
        
        internal int GetClientHeight() {
            // Read from ClientRect, so a subclass overriding GetClientRect changes this; for the
            // base GetClientRect it equals Height (and Width in GetClientWidth).
            int result = this.ClientRect.Bottom;
            return result;
        }
        
        internal int GetClientWidth() {
            int result = this.ClientRect.Right;
            return result;
        }
        
        internal int GetLRDockWidth() {
            int result;
            // Fallback chain: a recorded LR dock width wins, else UndockWidth, which itself falls
            // back to Width when nothing is recorded, e.g. all zero with Width 80 gives 80.
            if (this.FLRDockWidth > 0) {
                result = this.FLRDockWidth;
            }
            else {
                result = this.UndockWidth;
            }
            return result;
        }
        
        internal bool GetMouseCapture() {
            // True only when the capture control kept by the Controls unit is this very instance.
            bool result = object.Equals(Borland.Vcl.Units.Controls.GetCaptureControl(),this);
            return result;
        }
        
        /// <summary>
        /// IControl members are implemented explicitly and forward to the internal methods, so
        /// callers holding only the interface reach the same logic.
        /// </summary>
        bool IControl.GetMouseCapture() {
            return  this.GetMouseCapture();
        }

        internal TWinControl GetParent() {
            return this.FParent;
        }
        
        internal int GetTBDockHeight() {
            int result;
            // Same fallback scheme as GetLRDockWidth, for heights: recorded TB height, else
            // UndockHeight, else Height.
            if (this.FTBDockHeight > 0) {
                result = this.FTBDockHeight;
            }
            else {
                result = this.UndockHeight;
            }
            return result;
        }
        
        internal int GetUndockWidth() {
            int result;
            // Zero or negative means no undock width was recorded, so the current width is
            // reported.
            if (this.FUndockWidth > 0) {
                result = this.FUndockWidth;
            }
            else {
                result = this.Width;
            }
            return result;
        }
        
        internal int GetUndockHeight() {
            int result;
            if (this.FUndockHeight > 0) {
                result = this.FUndockHeight;
            }
            else {
                result = this.Height;
            }
            return result;
        }
        
        internal TFont GetFont() {
            return this.FFont;
        }
        
        TFont IControl.GetFont()
        {
           return this.GetFont(); 
        }
        
        internal void InvalidateControl(bool IsVisible, bool IsOpaque) {
            // Marks this control's rectangle in the parent window for repaint. It acts when
            // IsVisible is true, or at design time unless csNoDesignVisible is set, and only once
            // the parent's handle exists. Erasing is turned off when IsOpaque is true, the parent
            // is opaque, or a visible opaque sibling earlier in the parent's list covers the whole
            // rectangle (BackgroundClipped).
            if (IsVisible || ((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && ((this.ControlStyle & TControlStyle.csNoDesignVisible) == 0)))) {
                if ((this.Parent != null) && this.Parent.HandleAllocated()) {
                    InvalidateControlFrame Frame;
                    Frame.Rect = this.BoundsRect;
                    // The LongBool is 0 (no erase) when any covering condition holds and -1
                    // (erase) otherwise; the rectangle is the control's BoundsRect in the parent's
                    // client coordinates.
                    Borland.Vcl.Units.Windows.InvalidateRect(this.Parent.Handle, ref Frame.Rect, (Borland.Delphi.LongBool)((IsOpaque || ((this.Parent.ControlStyle & TControlStyle.csOpaque) != 0) || TControl.BackgroundClipped(ref Frame, this)) ? 0 : -1));
                }
            }
        }
        
        internal bool IsAnchorsStored() {
            // Anchors are streamed only when they differ from the default that the current Align
            // implies, since SetAlign assigns that default itself.
            bool Result = !(this.Anchors == Borland.Vcl.Units.Controls.AnchorAlign[(int)(byte)this.Align]);
            return Result;
        }
        
        internal bool IsBiDiModeStored() {
            // The Is*Stored predicates back the stored_* methods: values inherited from the parent
            // or the desktop font, or supplied by a linked action, are not written because
            // ReadState and Loaded set them again.
            return !this.ParentBiDiMode;
        }
        
        internal bool IsCaptionStored() {
            // Caption is stored unless an action link exists and reports the caption as linked;
            // the same test pattern covers Enabled, Hint, HelpContext, OnClick and Visible below.
            bool Result = ((this.ActionLink == null) || !this.ActionLink.IsCaptionLinked());
            return Result;
        }
        
        internal bool IsColorStored() {
            return !this.ParentColor;
        }
        
        internal bool IsEnabledStored() {
            bool Result = ((this.ActionLink == null) || !this.ActionLink.IsEnabledLinked());
            return Result;
        }
        
        internal bool IsFontStored() {
            // Font is skipped when it comes from the parent or from the desktop icon font.
            bool Result = !(this.ParentFont || this.DesktopFont);
            return Result;
        }
        
        internal bool IsHintStored() {
            bool Result = ((this.ActionLink == null) || !this.ActionLink.IsHintLinked());
            return Result;
        }
        
        internal bool IsHelpContextStored() {
            bool Result = ((this.ActionLink == null) || !this.ActionLink.IsHelpContextLinked());
            return Result;
        }
        
        internal bool IsOnClickStored() {
            bool Result = ((this.ActionLink == null) || !this.ActionLink.IsOnExecuteLinked());
            return Result;
        }
        
        internal bool IsShowHintStored() {
            return !this.ParentShowHint;
        }
        
        internal bool IsVisibleStored() {
            bool Result = ((this.ActionLink == null) || !this.ActionLink.IsVisibleLinked());
            return Result;
        }
        
        internal void ReadIsControl(TReader Reader) {
            // Reader half of the IsControl property registered in DefineProperties; WriteIsControl
            // is the writer half.
            this.FIsControl = Reader.ReadBoolean();
        }
        
        internal void SetAnchors(TAnchors Value) {
            // A real change recomputes anchor reference values from the current bounds.
            if (!object.Equals(this.FAnchors,Value)) {
                this.FAnchors = Value;
                this.UpdateAnchorRules();
            }
        }
        
        internal void SetAlign(TAlign Value) {
            // Changes the alignment, resets Anchors to the alignment's default, then resizes:
            // switching between a top/bottom and a left/right alignment swaps Width and Height,
            // any other change re-applies the bounds through AdjustSize. Resizing is skipped while
            // loading, at design time without a parent, and when either side is alCustom.
            if (this.FAlign != Value) {
                TAlign OldAlign = this.FAlign;
                this.FAlign = Value;
                // Assigning through the Anchors property runs SetAnchors, which recomputes anchor
                // rules when the anchors actually change.
                this.Anchors = Borland.Vcl.Units.Controls.AnchorAlign[(int)(byte)Value];
                if (((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)) {
                    if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) || (this.Parent != null)) {
                        if (((Value != TAlign.alCustom) && (OldAlign != TAlign.alCustom))) {
                            bool OldTopBottom = (OldAlign == TAlign.alTop) || (OldAlign == TAlign.alBottom);
                            bool NewLeftRight = (Value == TAlign.alLeft) || (Value == TAlign.alRight);
                            // The swap applies only for a change of orientation between two edge
                            // alignments: an alTop bar of 300x30 moved to alLeft becomes 30x300,
                            // while alTop to alBottom or alLeft to alRight only re-checks the
                            // size; alNone and alClient never swap.
                            if ((OldTopBottom == NewLeftRight) && (OldAlign != TAlign.alNone) && (OldAlign != TAlign.alClient) && (Value != TAlign.alNone) && (Value != TAlign.alClient)) {
                                this.SetBounds(this.Left, this.Top, this.Height, this.Width);
                            }
                            else {
                                this.AdjustSize();
                            }
                        }
                    }
                }
            }
            // Runs even when the value did not change, so assigning the same alignment still asks
            // the parent to realign this control.
            this.RequestAlign();
        }
        
        internal void SetBoundsRect([In()] TRect Rect) {
            // Converts the rectangle into position plus size, so Right 60 with Left 10 becomes
            // Width 50.
            this.SetBounds(Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top);
        }
        
        internal void SetClientHeight(int Value) {
            this.SetClientSize(Borland.Vcl.Units.Types.Point(this.ClientWidth, Value));
        }
        
        internal void SetClientSize(TPoint Value) {
            // Keeps the difference between outer and client size: Width 120 with client width 100
            // and a requested client width 200 sets Width 220. For the base GetClientRect the
            // difference is zero.
            TRect CliRect = this.GetClientRect();
            this.SetBounds(this.FLeft, this.FTop, (this.Width - CliRect.Right) + Value.X, (this.Height - CliRect.Bottom) + Value.Y);
        }
        
        internal void SetClientWidth(int Value) {
            this.SetClientSize(Borland.Vcl.Units.Types.Point(Value, this.ClientHeight));
        }
        
        internal void SetColor(TColor Value) {
            // An explicit color stops color inheritance; the message sent is the one
            // CMColorChanged handles, which repaints.
            if (this.FColor != Value) {
                this.FColor = Value;
                this.FParentColor = false;
                this.Perform(45069U, 0, 0);
            }
        }
        
        internal void SetCursor(TCursor Value) {
            // Notifies through message 45071 after the cursor changes; no handler for it appears
            // in this class.
            if (this.FCursor != Value) {
                this.FCursor = Value;
                this.Perform(45071U, 0, 0);
            }
        }
        
        internal void SetDesktopFont(bool Value) {
            // Sends the message CMSysFontChanged handles, which copies the desktop icon font while
            // DesktopFont is true.
            if (this.FDesktopFont != Value) {
                this.FDesktopFont = Value;
                this.Perform(45109U, 0, 0);
            }
        }
        
        internal void SetFont(TFont Value) {
            // FFont itself is never replaced: Value is handed to its Assign, and the field keeps
            // pointing at the font created in the constructor.
            this.FFont.Assign(Value);
        }
        
        internal void SetHeight(int Value) {
            // Goes through SetBounds so constraints and events apply, then marks the height as set
            // individually for ChangeScale.
            this.SetBounds(this.FLeft, this.FTop, this.FWidth, Value);
            this.FScalingFlags = this.FScalingFlags | TScalingFlags.sfHeight;
        }
        
        internal void SetHelpContext([In()] THelpContext Value) {
            // Outside loading, setting a context switches HelpType to htContext; while loading the
            // streamed HelpType is left as it is, whatever order the properties arrive in.
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)) {
                this.FHelpType = THelpType.htContext;
            }
            this.FHelpContext = Value;
        }
        
        internal void SetHelpKeyword([In()] string Value) {
            // Same rule as SetHelpContext, switching HelpType to htKeyword only outside loading.
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)) {
                this.FHelpType = THelpType.htKeyword;
            }
            this.FHelpKeyword = Value;
        }
        
        internal void SetHostDockSite(TWinControl Value) {
            // Assigning a host dock site docks into it at the current bounds.
            this.Dock(Value, this.BoundsRect);
        }
        
        internal void SetLeft(int Value) {
            this.SetBounds(Value, this.FTop, this.FWidth, this.FHeight);
            this.FScalingFlags = this.FScalingFlags | TScalingFlags.sfLeft;
        }
        
        internal void SetMouseCapture(bool Value) {
            // Acts only on a real change: taking capture registers this control with the Controls
            // unit, releasing sets the capture control to null.
            if (this.MouseCapture != Value) {
                if (Value) {
                    Borland.Vcl.Units.Controls.SetCaptureControl(this);
                    return;
                }
                Borland.Vcl.Units.Controls.SetCaptureControl(null);
            }
        }

        void IControl.SetMouseCapture(bool Value)
        {
            this.SetMouseCapture(Value);
        }
        
        internal void SetParentColor(bool Value) {
            // Sends the message CMParentColorChanged handles with WParam 0, which makes it copy
            // FParent's color when the flag is now true. Skipped without a parent or while
            // reading; ReadState sends it afterwards.
            if (this.FParentColor != Value) {
                this.FParentColor = Value;
                if (((this.FParent != null) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0))) {
                    this.Perform(45065U, 0, 0);
                }
            }
        }
        
        internal void SetParentFont(bool Value) {
            // Same scheme as SetParentColor, using the message CMParentFontChanged handles.
            if (this.FParentFont != Value) {
                this.FParentFont = Value;
                if (((this.FParent != null) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0))) {
                    this.Perform(45320U, 0, 0);
                }
            }
        }
        
        internal void SetShowHint(bool Value) {
            // An explicit value stops inheriting the parent's setting; the notification uses
            // message 45090, which this class does not handle itself.
            if (this.FShowHint != Value) {
                this.FShowHint = Value;
                this.FParentShowHint = false;
                this.Perform(45090U, 0, 0);
            }
        }
        
        internal void SetParentShowHint(bool Value) {
            // Same scheme as SetParentColor, using the message CMParentShowHintChanged handles.
            if (this.FParentShowHint != Value) {
                this.FParentShowHint = Value;
                if (((this.FParent != null) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0))) {
                    this.Perform(45091U, 0, 0);
                }
            }
        }
        
        internal void SetPopupMenu(TPopupMenu Value) {
            // Registering for free notification lets Notification clear PopupMenu when the menu is
            // removed; the menu's ParentBiDiModeChanged is also called with this control.
            this.FPopupMenu = Value;
            if ((Value != null)) {
                Value.ParentBiDiModeChanged(this);
                Value.FreeNotification(this);
            }
        }

        void IControl.SetPopupMenu(TPopupMenu Value)
        {
            this.SetPopupMenu(Value);
        }
        
        internal void SetTop(int Value) {
            // Goes through SetBounds, then marks the top as set individually for ChangeScale.
            this.SetBounds(this.FLeft, Value, this.FWidth, this.FHeight);
            this.FScalingFlags = this.FScalingFlags | TScalingFlags.sfTop;
        }
        
        internal void SetVisible(bool Value) {
            // VisibleChanging runs before the field changes so an override still sees the old
            // state. CMVisibleChanged receives the new value in WParam, then the parent is asked
            // to realign.
            if (this.FVisible != Value) {
                this.VisibleChanging();
                this.FVisible = Value;
                this.Perform(45067U, Value ? 1 : 0, 0);
                this.RequestAlign();
            }
        }
        
        internal void SetWidth(int Value) {
            // Goes through SetBounds, then marks the width as set individually for ChangeScale.
            this.SetBounds(this.FLeft, this.FTop, Value, this.FHeight);
            this.FScalingFlags = this.FScalingFlags | TScalingFlags.sfWidth;
        }
        
        internal void SetZOrderPosition(int Position) {
            // Moves this control inside the parent's FControls list, whose order BringToFront and
            // SendToBack control (last index and index 0). Position is clamped to the list, e.g.
            // with 3 controls 7 becomes 2 and -1 becomes 0. After a move the control's area is
            // invalidated without erasing, and the parent form's palette is updated when it has
            // csPalette set.
            if ((this.FParent != null)) {
                int ControlIndex = this.FParent.FControls.IndexOf(this);
                // A control not found in its parent's list (index -1) is left alone.
                if (ControlIndex >= 0) {
                    int ControlCount = this.FParent.FControls.Count;
                    if (Position < 0) {
                        Position = 0;
                    }
                    if (Position >= ControlCount) {
                        Position = ControlCount - 1;
                    }
                    if (Position != ControlIndex) {
                        this.FParent.FControls.Delete(ControlIndex);
                        this.FParent.FControls.Insert(Position, this);
                        this.InvalidateControl(this.Visible, true);
                        TCustomForm Form = Borland.Vcl.Units.Forms.ValidParentForm(this, true);
                        if ((Form.ControlState & TControlState.csPalette) != 0) {
                            Form.PaletteChanged(true);
                        }
                    }
                }
            }
        }
        
        internal void UpdateAnchorRules() {
            // Recomputes FAnchorRules and FOriginalParentSize from the current bounds; skipped
            // while FAnchorMove is set or while loading, after which Loaded calls it.
            if ((!this.FAnchorMove && ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0))) {
                TAnchors TempAnchors = this.FAnchors;
                // The default left/top anchoring needs no reference values; the original parent
                // size is zeroed and the rules are left as they are.
                if (TempAnchors == (TAnchors.akLeft | TAnchors.akTop)) {
                    this.FOriginalParentSize.X = 0;
                    this.FOriginalParentSize.Y = 0;
                    return;
                }
                // X axis: anchored left and right records Width, right only records Left,
                // otherwise the horizontal centre, e.g. Left 10 and Width 40 give 30.
                if ((TempAnchors & TAnchors.akRight) != 0) {
                    if ((TempAnchors & TAnchors.akLeft) != 0) {
                        this.FAnchorRules.X = this.Width;
                    }
                    else {
                        this.FAnchorRules.X = this.Left;
                    }
                }
                else {
                    this.FAnchorRules.X = this.Left + (this.Width / 2);
                }
                // Y axis follows the same scheme with Top and Height, e.g. Top 20 and Height 10
                // without a bottom anchor give 25.
                if ((TempAnchors & TAnchors.akBottom) != 0) {
                    if ((TempAnchors & TAnchors.akTop) != 0) {
                        this.FAnchorRules.Y = this.Height;
                    }
                    else {
                        this.FAnchorRules.Y = this.Top;
                    }
                }
                else {
                    this.FAnchorRules.Y = this.Top + (this.Height / 2);
                }
                if ((this.Parent != null)) {
                    // While the parent is being streamed, its design size is used at run time and
                    // nothing is recorded at design time. Otherwise the parent's client size is
                    // taken when its handle exists, else its full Width and Height.
                    if ((TComponentHelper.get_ComponentState(this.Parent) & TComponentState.csReading) != 0) {
                        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) {
                            this.FOriginalParentSize = this.Parent.FDesignSize;
                        }
                    }
                    else {
                        if (this.Parent.HandleAllocated()) {
                            this.FOriginalParentSize = this.Parent.ClientRect.BottomRight;
                            return;
                        }
                        this.FOriginalParentSize.X = this.Parent.Width;
                        this.FOriginalParentSize.Y = this.Parent.Height;
                    }
                }
            }
        }
        
        internal void WriteIsControl(TWriter Writer) {
            // Writes the IsControl flag; DefineProperties decides through ShouldWriteIsControl
            // whether this runs.
            Writer.WriteBoolean(this.FIsControl);
        }
        
        internal void HookDelegate(string EventName, MulticastDelegate Handler) {
            // Looks up a public event by name on the runtime type and invokes its add accessor,
            // non-public accessors included; an unknown name is silently ignored. With the
            // accessors in this class, adding replaces any earlier handler.
            EventInfo ControlEventInfo = this.GetType().GetEvent(EventName);
            if (ControlEventInfo != null) {
                object[] Args = new object[] {Handler};
                ControlEventInfo.GetAddMethod(true).Invoke(this, Args);
            }
        }
        
        void IControl.HookDelegate(string EventName, MulticastDelegate Handler) {
            this.HookDelegate(EventName, Handler);
        }
        
        internal void UnhookDelegate(string EventName, MulticastDelegate Handler) {
            // Counterpart of HookDelegate through the remove accessor; in this class that clears
            // the handler only when it is the very delegate passed.
            EventInfo ControlEventInfo = this.GetType().GetEvent(EventName);
            if (ControlEventInfo != null) {
                object[] Args = new object[] {Handler};
                ControlEventInfo.GetRemoveMethod(true).Invoke(this, Args);
            }
        }
        
        void IControl.UnhookDelegate(string EventName, MulticastDelegate Handler) {
            this.UnhookDelegate(EventName, Handler);
        }

        internal void RestoreWndProc() {
            // Reinstalls WndProc as the message target after a replacement through set_WindowProc
            // or the WindowProc event.
            this.set_WindowProc(new TWndMethod(this.WndProc));
        }

        void IControl.RestoreWndProc() {
            this.RestoreWndProc();
        }

        [Borland.Delphi.MessageMethod(161)]
        public virtual void WMNCLButtonDown(ref TWMNCHitMessage Message) {
            // Cancels modes in every enclosing form before default processing of the non-client
            // press.
            this.SendCancelMode(this);
            // Messages are boxed for DefaultHandler and cast back, so the ref parameter ends up
            // holding whatever object DefaultHandler left in MessageObject.
            object MessageObject = Message;
            this.DefaultHandler(ref MessageObject);
            Message = MessageObject as TWMNCHitMessage;
        }
        
        [Borland.Delphi.MessageMethod(516)]
        public virtual void WMRButtonDown(ref TWMMouse Message) {
            // Default processing first, then MouseDown with mbRight and no extra shift flags.
            object MessageObject = Message;
            this.DefaultHandler(ref MessageObject);
            Message = MessageObject as TWMMouse;
            this.DoMouseDown(ref Message, TMouseButton.mbRight, 0);
        }
        
        [Borland.Delphi.MessageMethod(519)]
        public virtual void WMMButtonDown(ref TWMMouse Message) {
            object MessageObject = Message;
            this.DefaultHandler(ref MessageObject);
            Message = MessageObject as TWMMouse;
            this.DoMouseDown(ref Message, TMouseButton.mbMiddle, 0);
        }
        
        [Borland.Delphi.MessageMethod(515)]
        public virtual void WMLButtonDblClk(ref TWMMouse Message) {
            // Order: cancel modes, default processing, capture the mouse if csCaptureMouse, fire
            // DblClick if csClickEvents, then report a left press with ssDouble, so OnDblClick
            // runs before the OnMouseDown of the second click.
            this.SendCancelMode(this);
            object MessageObject = Message;
            this.DefaultHandler(ref MessageObject);
            Message = MessageObject as TWMMouse;
            if ((this.ControlStyle & TControlStyle.csCaptureMouse) != 0) {
                this.MouseCapture = true;
            }
            if ((this.ControlStyle & TControlStyle.csClickEvents) != 0) {
                this.DblClick();
            }
            this.DoMouseDown(ref Message, TMouseButton.mbLeft, TShiftState.ssDouble);
        }
        
        [Borland.Delphi.MessageMethod(518)]
        public virtual void WMRButtonDblClk(ref TWMMouse Message) {
            object MessageObject = Message;
            // As with the right press but adds ssDouble; no DblClick is fired for right or middle
            // double clicks.
            this.DefaultHandler(ref MessageObject);
            Message = MessageObject as TWMMouse;
            this.DoMouseDown(ref Message, TMouseButton.mbRight, TShiftState.ssDouble);
        }
        
        [Borland.Delphi.MessageMethod(521)]
        public virtual void WMMButtonDblClk(ref TWMMouse Message) {
            object MessageObject = Message;
            this.DefaultHandler(ref MessageObject);
            Message = MessageObject as TWMMouse;
            this.DoMouseDown(ref Message, TMouseButton.mbMiddle, TShiftState.ssDouble);
        }
        
        [Borland.Delphi.MessageMethod(512)]
        public virtual void WMMouseMove(ref TWMMouse Message) {
            // After default processing, reports the move to MouseMove unless csNoStdEvents is set,
            // with the same large-size cursor fallback as DoMouseDown.
            object MessageObject = Message;
            this.DefaultHandler(ref MessageObject);
            Message = MessageObject as TWMMouse;
            if ((this.ControlStyle & TControlStyle.csNoStdEvents) == 0) {
                if (this.Width > 32768 || this.Height > 32768) {
                    TPoint CursorPos = this.CalcCursorPos();
                    this.MouseMove(Borland.Vcl.Units.Forms.KeysToShiftState((ushort)Message.Keys), CursorPos.X, CursorPos.Y);
                    return;
                }
                this.MouseMove(Borland.Vcl.Units.Forms.KeysToShiftState((ushort)Message.Keys), Message.XPos, Message.YPos);
            }
        }
        
        [Borland.Delphi.MessageMethod(517)]
        public virtual void WMRButtonUp(ref TWMMouse Message) {
            object MessageObject = Message;
            // Default processing, then MouseUp with mbRight and the message's own coordinates.
            this.DefaultHandler(ref MessageObject);
            Message = MessageObject as TWMMouse;
            this.DoMouseUp(ref Message, TMouseButton.mbRight);
        }
        
        [Borland.Delphi.MessageMethod(520)]
        public virtual void WMMButtonUp(ref TWMMouse Message) {
            object MessageObject = Message;
            this.DefaultHandler(ref MessageObject);
            Message = MessageObject as TWMMouse;
            this.DoMouseUp(ref Message, TMouseButton.mbMiddle);
        }
        
        [Borland.Delphi.MessageMethod(522)]
        public virtual void WMMouseWheel(ref TWMMouseWheel Message) {
            // The first wheel message marks the mouse wheel as present and tells Mouse to refresh
            // its settings (SettingChanged with 104).
            if (!Borland.Vcl.Units.Controls.Mouse.WheelPresent) {
                Borland.Vcl.Units.Controls.Mouse.FWheelPresent = true;
                Borland.Vcl.Units.Controls.Mouse.SettingChanged(104);
            }
            // Only the shift state is set on this wrapper; the original message is what
            // MouseWheelHandler receives.
            TCMMouseWheel MsgMouseWheel = new TCMMouseWheel(Message.OriginalMessage);
            MsgMouseWheel.ShiftState = Borland.Vcl.Units.Forms.KeysToShiftState((ushort)Message.Keys);
            TMessage tmpMessage =  Message.OriginalMessage;
            // MouseWheelHandler forwards to the parent form or performs CMMouseWheel; default
            // processing follows only when Message.Result is still 0.
            this.MouseWheelHandler(ref tmpMessage);
            if (Message.Result == 0) {
                object MessageObject = Message;
                this.DefaultHandler(ref MessageObject);
                Message = MessageObject as TWMMouseWheel;
            }
        }
        
        [Borland.Delphi.MessageMethod(71)]
        public virtual void WMWindowPosChanged(ref TWMWindowPosMsg Message) {
            // Default processing first; then, outside loading and reading, constraints are widened
            // to fit the actual size and dock sizes may be recorded.
            object MessageObject = Message;
            this.DefaultHandler(ref MessageObject);
            Message = MessageObject as TWMWindowPosMsg;
            if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csReading)) == 0) {
                TSizeConstraints Sizing = this.Constraints;
                // A size outside the limits (reachable for example through UpdateBoundsRect, which
                // skips CheckNewSize) moves the violated limit to the actual size: Width 250 with
                // MaxWidth 200 makes MaxWidth 250. The fields are written directly rather than
                // through the properties.
                if ((uint)Sizing.MaxWidth > 0U && this.Width > (int)(uint)Sizing.MaxWidth) {
                    Sizing.FMaxWidth = (TConstraintSize)(uint)this.Width;
                }
                else {
                    if (((uint)Sizing.MinWidth > 0U) && (this.Width < (int)(uint)Sizing.MinWidth)) {
                        Sizing.FMinWidth = (TConstraintSize)(uint)this.Width;
                    }
                }
                if ((uint)Sizing.MaxHeight > 0U && this.Height > (int)(uint)Sizing.MaxHeight) {
                    Sizing.FMaxHeight = (TConstraintSize)(uint)this.Height;
                }
                else {
                    if (((uint)Sizing.MinHeight > 0U) && (this.Height < (int)(uint)Sizing.MinHeight)) {
                        Sizing.FMinHeight = (TConstraintSize)(uint)this.Height;
                    }
                }
                if (!Message.WindowPosIsNil) {
                    tagWINDOWPOS WindowPos = Message.WindowPos;
                    // Dock sizes are recorded only while docked and not in the middle of docking,
                    // when the change has nonzero cx and cy and bit 0 of the flags is clear.
                    if (this.FHostDockSite != null && ((this.ControlState & TControlState.csDocking) == 0) && ((WindowPos.flags & 1U) == 0U) && (WindowPos.cx != 0) && (WindowPos.cy != 0)) {
                        this.CalcDockSizes();
                    }
                }
            }
        }
        
        [Borland.Delphi.MessageMethod(45067)]
        public virtual void CMVisibleChanged(ref TMessage Message) {
            // At run time, or for controls hidden at design time, repaints the control's area.
            // IsVisible is passed as true so the area is invalidated even when the control just
            // became hidden; erasing is skipped only when it is now visible and opaque.
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) || ((this.ControlStyle & TControlStyle.csNoDesignVisible) != 0)) {
                this.InvalidateControl(true, this.FVisible && ((this.ControlStyle & TControlStyle.csOpaque) != 0));
            }
        }
        
        [Borland.Delphi.MessageMethod(45068)]
        public virtual void CMEnabledChanged(ref TMessage Message) {
            // Enabled, font and color changes below all just repaint the control's area through
            // Invalidate.
            this.Invalidate();
        }
        
        [Borland.Delphi.MessageMethod(45070)]
        public virtual void CMFontChanged(ref TMessage Message) {
            this.Invalidate();
        }
        
        [Borland.Delphi.MessageMethod(45069)]
        public virtual void CMColorChanged(ref TMessage Message) {
            this.Invalidate();
        }
        
        [Borland.Delphi.MessageMethod(45131)]
        public virtual void CMMouseActivate(ref TCMMouseActivate Message) {
            // DoMouseActivate stores the activation decision; a zero result falls through to
            // default processing.
            this.DoMouseActivate(ref Message);
            if (Message.Result == 0) {
                object MessageObject = Message;
                this.DefaultHandler(ref MessageObject);
                Message = MessageObject as TCMMouseActivate;
            }
        }
        
        [Borland.Delphi.MessageMethod(45320)]
        public virtual void CMParentFontChanged(ref TCMParentFontChanged Message) {
            // Only acts while ParentFont is true. A nonzero WParam means the message carries the
            // font to use; WParam 0, as SetParentFont and ReadState send it, copies FParent's
            // font. The flag is set back afterwards so the control keeps inheriting.
            if (this.FParentFont) {
                if (Message.WParam != 0) {
                    this.SetFont(Message.Font);
                }
                else {
                    this.SetFont(this.FParent.FFont);
                }
                this.FParentFont = true;
            }
        }
        
        [Borland.Delphi.MessageMethod(45109)]
        public virtual void CMSysFontChanged(ref TMessage Message) {
            // While DesktopFont is true, copies the screen's icon font and sets the flag back
            // afterwards so the desktop link stays on.
            if (this.FDesktopFont) {
                this.SetFont(Borland.Vcl.Units.Forms.Screen.IconFont);
                this.FDesktopFont = true;
            }
        }
        
        [Borland.Delphi.MessageMethod(45065)]
        public virtual void CMParentColorChanged(ref TMessage Message) {
            // Only acts while ParentColor is true. A nonzero WParam carries the color in LParam, 0
            // means copy FParent's color. SetColor clears FParentColor, so it is restored to true
            // afterwards.
            if (this.FParentColor) {
                if (Message.WParam != 0) {
                    this.SetColor(((TColor)(Message.LParam)));
                }
                else {
                    this.SetColor(this.FParent.FColor);
                }
                this.FParentColor = true;
            }
        }
        
        [Borland.Delphi.MessageMethod(45091)]
        public virtual void CMParentShowHintChanged(ref TMessage Message) {
            // Copies the parent's ShowHint only while inheriting and only when this control and
            // its parent are both in or both out of design mode; SetShowHint clears the flag, so
            // it is set back.
            if (this.FParentShowHint && (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) == ((TComponentHelper.get_ComponentState(this.FParent) & TComponentState.csDesigning) != 0))) {
                this.SetShowHint(this.FParent.FShowHint);
                this.FParentShowHint = true;
            }
        }
        
        [Borland.Delphi.MessageMethod(45360)]
        public virtual void CMHintShow(ref TCMHintInfo Message) {
            // With an action link, DoShowHint may edit the hint string; when it returns false the
            // result becomes 1, and the edited HintInfo is written back either way.
            if (this.ActionLink != null) {
                THintInfo HintInfo = Message.HintInfo;
                if (!this.ActionLink.DoShowHint(ref HintInfo.HintStr)) {
                    Message.Result = 1;
                }
                Message.HintInfo = HintInfo;
            }
        }
        
        [Borland.Delphi.MessageMethod(45066)]
        public virtual void CMHitTest(ref TWMPosition Message) {
            // Every point within the control counts as a hit for the base class; subclasses may
            // override.
            Message.Result = 1;
        }
        
        [Borland.Delphi.MessageMethod(45075)]
        public virtual void CMMouseEnter(ref TMessage Message) {
            // Reports the enter to the parent: WParam 0 with the index in FWinControls for
            // windowed controls, WParam 1 with the index in FControls for others.
            if (this.FParent != null) {
                if (this is TWinControl) {
                    this.FParent.Perform(45075U, 0, this.FParent.FWinControls.IndexOf(this));
                    return;
                }
                this.FParent.Perform(45075U, 1, this.FParent.FControls.IndexOf(this));
            }
        }
        
        [Borland.Delphi.MessageMethod(45076)]
        public virtual void CMMouseLeave(ref TMessage Message) {
            // Same parent notification as CMMouseEnter, using the leave message.
            if (this.FParent != null) {
                if (this is TWinControl) {
                    this.FParent.Perform(45076U, 0, this.FParent.FWinControls.IndexOf(this));
                    return;
                }
                this.FParent.Perform(45076U, 1, this.FParent.FControls.IndexOf(this));
            }
        }
        
        [Borland.Delphi.MessageMethod(45084)]
        public virtual void CMDesignHitTest(ref TWMMouse Message) {
            // Answers 0 for design-time mouse hit tests in the base class; subclasses may
            // override.
            Message.Result = 0;
        }
        
        [Borland.Delphi.MessageMethod(45116)]
        public virtual void CMBiDiModeChanged(ref TMessage Message) {
            // Repaints only under a Middle East locale and only when WParam is 0.
            if ((Borland.Vcl.Units.SysUtils.SysLocale.MiddleEast && (Message.WParam == 0))) {
                this.Invalidate();
            }
        }
        
        [Borland.Delphi.MessageMethod(45117)]
        public virtual void CMParentBiDiModeChanged(ref TMessage Message) {
            // Copies the parent's BiDiMode while inheriting, through the property setter, which
            // clears FParentBiDiMode, so the flag is set back; without a parent only the flag is
            // kept.
            if (this.FParentBiDiMode) {
                if (this.FParent != null) {
                    this.BiDiMode = this.FParent.BiDiMode;
                }
                this.FParentBiDiMode = true;
            }
        }
        
        [Borland.Delphi.MessageMethod(45123)]
        public virtual void CMMouseWheel(ref TCMMouseWheel Message) {
            // DoMouseWheel (OnMouseWheel, then the per-step events) gets the first chance; a
            // handled wheel sets Result 1. Otherwise, with a parent, the same wheel parameters are
            // performed on the parent, so unhandled wheel input climbs the parent chain.
            Message.Result = 0;
            // The packed small point is widened into a TPoint before being handed to DoMouseWheel.
            TSmallPoint SmallPos = Message.Pos;
            TPoint MousePos;
            MousePos.X = SmallPos.X;
            MousePos.Y = SmallPos.Y;
            if (this.DoMouseWheel(Message.ShiftState, Message.WheelDelta, MousePos)) {
                Message.Result = 1;
            }
            else if (this.Parent != null) {
                TMessage MsgDef = Borland.Vcl.Units.Messages.UnwrapMessage(Message);
                MsgDef.Result = this.Parent.Perform(45123U, MsgDef.WParam, MsgDef.LParam);
            }
        }
        
        [Borland.Delphi.MessageMethod(123)]
        public virtual void WMContextMenu(ref TWMContextMenu Message) {
            // Only processes the message when nothing earlier set a result.
            if ((Message.Result == 0)) {
                object MessageObject;
                // At design time context menus are left entirely to default processing.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) {
                    MessageObject = Message;
                    this.DefaultHandler(ref MessageObject);
                    Message = MessageObject as TWMContextMenu;
                    return;
                }
                TSmallPoint SmallPos = Message.Pos;
                TPoint ScreenPoint;
                ScreenPoint.X = SmallPos.X;
                ScreenPoint.Y = SmallPos.Y;
                TPoint MousePos;
                // An invalid point is passed on unchanged; a valid one is converted to client
                // coordinates, and a click outside the client area goes to default processing.
                if (Borland.Vcl.Units.Types.InvalidPoint(ScreenPoint)) {
                    MousePos = ScreenPoint;
                }
                else {
                    MousePos = this.ScreenToClient(ScreenPoint);
                    if (!Borland.Vcl.Units.Types.PtInRect(this.ClientRect, MousePos)) {
                        MessageObject = Message;
                        this.DefaultHandler(ref MessageObject);
                        Message = MessageObject as TWMContextMenu;
                        return;
                    }
                }
                bool Handled = false;
                // OnContextPopup may mark the request handled, which becomes the result and stops
                // further processing.
                this.DoContextPopup(MousePos, ref Handled);
                Message.Result = (sbyte)(Handled ? 1 : 0);
                if (!Handled) {
                    TPopupMenu PopupMenu = this.GetPopupMenu();
                    // An auto-popup menu cancels modes, records this control as its PopupComponent
                    // and opens at the click point, or at the client origin in screen coordinates
                    // when the point was invalid; the result is then 1.
                    if (((PopupMenu != null) && PopupMenu.AutoPopup)) {
                        this.SendCancelMode(this);
                        PopupMenu.PopupComponent = this;
                        if (Borland.Vcl.Units.Types.InvalidPoint(ScreenPoint)) {
                            ScreenPoint = this.ClientToScreen(Borland.Vcl.Units.Types.Point(0, 0));
                        }
                        PopupMenu.Popup(ScreenPoint.X, ScreenPoint.Y);
                        Message.Result = 1;
                    }
                    // Still unhandled after both chances, so default processing runs.
                    if (Message.Result == 0) {
                        MessageObject = Message;
                        this.DefaultHandler(ref MessageObject);
                        Message = MessageObject as TWMContextMenu;
                        return;
                    }
                }
            }
        }
        
        internal void SetConstraints([In()] TSizeConstraints Value) {
            // Assign copies into the owned constraints object; the field keeps the object created
            // in the constructor.
            this.FConstraints.Assign(Value);
        }       
        
        [return: TCaption()]
        public string GetText() {
            // Built on the virtual GetTextLen and GetTextPiece, so a subclass that keeps its text
            // elsewhere overrides those two and Text, Caption and SetText follow.
            string Result = this.GetTextPiece(this.GetTextLen());
            return Result;
        }
        
        [return: TCaption()]
        public virtual string GetTextPiece(int Size) {
            // Copy is 1-based, taking the first Size characters of FText.
            string Result = Borland.Delphi.Units.System.Copy(this.FText, 1, Size);
            return Result;
        }
        
        public virtual int GetTextLen() {
            int Result;
            string tmpFText = this.FText;
            Result = tmpFText == null ? 0 : tmpFText.Length;
            return Result;
        }
        
        public virtual void SetText([In(), TCaption()] string Value) {
            // Only a real change, compared case-sensitively, stores the text and sends
            // notification 45074, which this class does not handle itself.
            if (Borland.Delphi.Units.System.CompareStr(this.GetText(), Value) != 0) {
                this.FText = Value;
                this.Perform(45074U, 0, 0);
            }
        }
        
        protected internal virtual void FloatControl(TDragDockObject DockSource) {
            // Floats the control for a dock drag. When already floating inside a parent, that
            // parent is moved and resized to follow the drag rectangle; otherwise a floating site
            // is built at the drag rectangle and made the drag target and handle. If no site is
            // built, the drag object is left unchanged.
            FloatControlFrame Frame;
            Frame.DockSource = DockSource;
            if (this.Floating && (this.Parent != null)) {
                TControl.MoveFloatingParent(ref Frame, this);
                return;
            }
            TWinControl FloatingSite = this.CreateFloatingDockSite(Frame.DockSource.DockRect);
            if ((FloatingSite != null)) {
                Frame.DockSource.DragTarget = FloatingSite;
                Frame.DockSource.DragHandle = FloatingSite.Handle;
            }
        }
        
        protected internal virtual void ActionChange(object Sender, bool CheckDefaults) {
            // Copies caption, enabled state, hint, visibility and click handler from a
            // TCustomAction. With CheckDefaults (as Loaded uses it) only values still at their
            // defaults are overwritten: an empty caption or one equal to Name, Enabled true, an
            // empty hint, Visible true and no OnClick.
            bool Value = true;
            if ((Sender is TCustomAction)) {
                TCustomAction TempAction = (Sender as TCustomAction);
                if (!CheckDefaults || (Borland.Delphi.Units.System.CompareStr(this.Caption,"") == 0) || (Borland.Delphi.Units.System.CompareStr(this.Caption, this.Name) == 0)) {
                    this.Caption = TempAction.Caption;
                }
                if (!CheckDefaults || (this.Enabled == Value)) {
                    this.Enabled = TempAction.Enabled;
                }
                if (!CheckDefaults || (Borland.Delphi.Units.System.CompareStr(this.Hint,"") == 0)) {
                    this.Hint = TempAction.Hint;
                }
                if (!CheckDefaults || (this.Visible == Value)) {
                    this.Visible = TempAction.Visible;
                }
                if (!CheckDefaults || (this.get_OnClick() == null)) {
                    this.set_OnClick(TempAction.get_OnExecute());
                }
            }
        }
        
        protected internal virtual void AdjustSize() {
            // Re-applies the current bounds through SetBounds so CheckNewSize can auto-size or
            // constrain them; skipped while loading.
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)) {
                this.SetBounds(this.Left, this.Top, this.Width, this.Height);
            }
        }
        
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest) {
            // Mirror of ActionChange: copies the five linked properties into a TCustomAction; any
            // other destination goes to TPersistentHelper.
            if ((Dest is TCustomAction)) {
                TCustomAction TempAction = (Dest as TCustomAction);
                TempAction.Enabled = this.Enabled;
                TempAction.Hint = this.Hint;
                TempAction.Caption = this.Caption;
                TempAction.Visible = this.Visible;
                TempAction.set_OnExecute(this.get_OnClick());
            } else {
                TPersistentHelper.AssignTo(this, Dest); 
            }
        }
        
        void IPersistentData.AssignTo(System.MarshalByRefObject Dest) {
            this.AssignTo(Dest);
        }
        
        protected internal virtual void BeginAutoDrag() {
            // Starts a drag using the Mouse object's immediate-drag setting and drag threshold.
            this.BeginDrag(Borland.Vcl.Units.Controls.Mouse.DragImmediate, Borland.Vcl.Units.Controls.Mouse.DragThreshold);
        }
        
        protected internal virtual bool CanResize(ref int NewWidth, ref int NewHeight) {
            // Allowed by default; OnCanResize may change the proposed size or set the result to
            // false to veto.
            bool Result = true;
            if (this.FOnCanResize != null) {
                this.FOnCanResize(this, ref NewWidth, ref NewHeight, ref Result);
            }
            return Result;
        }
        
        protected internal virtual bool CanAutoSize(ref int NewWidth, ref int NewHeight) {
            // Base implementation accepts and leaves the proposal unchanged; subclasses override
            // to compute their natural size.
            bool Result = true;
            return Result;
        }
        
        protected internal void Changed() {
            // Sends message 45111 with this instance's hash code as LParam.
            this.Perform(45111U, 0, this.GetHashCode());
        }
        
        protected internal virtual void ChangeScale(int M, int D) {
            // Rescales position and size by M/D. While loading only the dimensions flagged in
            // ScalingFlags are scaled, otherwise all of them plus the font. When the left edge is
            // scaled, the width is the scaled right edge minus the scaled left: with M 3 and D 2,
            // Left 10 and Width 100 become Left 15 and Width 150. csFixedWidth and csFixedHeight
            // keep a dimension unchanged.
            if (M != D) {
                TScalingFlags Flags;
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0) {
                    Flags = this.ScalingFlags;
                }
                else {
                    Flags = (TScalingFlags.sfLeft | TScalingFlags.sfTop | TScalingFlags.sfWidth | TScalingFlags.sfHeight | TScalingFlags.sfFont);
                }
                int TempLeft;
                if ((Flags & TScalingFlags.sfLeft) != 0) {
                    TempLeft = Borland.Vcl.Units.Windows.MulDiv(this.FLeft, M, D);
                }
                else {
                    TempLeft = this.FLeft;
                }
                int TempTop;
                if ((Flags & TScalingFlags.sfTop) != 0) {
                    TempTop = Borland.Vcl.Units.Windows.MulDiv(this.FTop, M, D);
                }
                else {
                    TempTop = this.FTop;
                }
                int TempWidth;
                if (((Flags & TScalingFlags.sfWidth) != 0) && ((this.ControlStyle & TControlStyle.csFixedWidth) == 0)) {
                    if ((Flags & TScalingFlags.sfLeft) != 0) {
                        TempWidth = (Borland.Vcl.Units.Windows.MulDiv((this.FLeft + this.FWidth), M, D) - TempLeft);
                    }
                    else {
                        TempWidth = Borland.Vcl.Units.Windows.MulDiv(this.FWidth, M, D);
                    }
                }
                else {
                    TempWidth = this.FWidth;
                }
                int TempHeight;
                if (((Flags & TScalingFlags.sfHeight) != 0) && ((this.ControlStyle & TControlStyle.csFixedHeight) == 0)) {
                    if ((Flags & TScalingFlags.sfTop) != 0) {
                        TempHeight = (Borland.Vcl.Units.Windows.MulDiv((this.FTop + this.FHeight), M, D) - TempTop);
                    }
                    else {
                        TempHeight = Borland.Vcl.Units.Windows.MulDiv(this.FHeight, M, D);
                    }
                }
                else {
                    TempHeight = this.FHeight;
                }
                this.SetBounds(TempLeft, TempTop, TempWidth, TempHeight);
                // The remembered parent width and height are rescaled according to bits 5 and 10
                // of the set MakeSet builds from Flags.
                if ((5 & (byte)Borland.Delphi.Units.System.MakeSet((byte)Flags, 1, 0, 1, 0)) != 0) {
                    this.FOriginalParentSize.X = Borland.Vcl.Units.Windows.MulDiv(this.FOriginalParentSize.X, M, D);
                }
                if ((10 & (byte)Borland.Delphi.Units.System.MakeSet((byte)Flags, 1, 0, 1, 0)) != 0) {
                    this.FOriginalParentSize.Y = Borland.Vcl.Units.Windows.MulDiv(this.FOriginalParentSize.Y, M, D);
                }
                // Only a font that is not inherited from the parent is scaled here.
                if (!this.ParentFont) {
                    if ((Flags & TScalingFlags.sfFont) != 0) {
                        this.Font.Size = Borland.Vcl.Units.Windows.MulDiv(this.Font.Size, M, D);
                    }
                }
            }
            // Cleared even when M equals D, so flags gathered during loading never carry over to a
            // later scaling.
            this.FScalingFlags = 0;
        }
        
        protected internal virtual void Click() {
            // With both OnClick and an action assigned, OnClick runs only when it differs from the
            // action's OnExecute. Otherwise, at run time, the action link executes; failing both,
            // a plain OnClick runs.
            if ((this.FOnClick != null) && (this.Action != null) && !Borland.Vcl.Units.Classes.DelegatesEqual(this.FOnClick as Delegate, this.Action.get_OnExecute() as Delegate)) {
                this.FOnClick(this);
            }
            else if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) && (this.ActionLink != null)) {
                this.ActionLink.Execute(this);
            }
            else if ((this.FOnClick != null)) {
                this.FOnClick(this);
            }
        }
        
        protected internal virtual void ConstrainedResize(ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight) {
            // Passes the limits to OnConstrainedResize by reference so it can tighten or loosen
            // them for the current resize.
            if ((this.FOnConstrainedResize != null)) {
                this.FOnConstrainedResize(this, ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
            }
        }
        
        protected internal TPoint CalcCursorPos() {
            // Reads the cursor in screen coordinates and converts it to this control's client
            // coordinates.
            TPoint Result;
            Borland.Vcl.Units.Windows.GetCursorPos(out Result);
            Result = this.ScreenToClient(Result);
            return Result;
        }
        
        protected internal virtual void DblClick() {
            if ((this.FOnDblClick != null)) {
                this.FOnDblClick(this);
            }
        }
        
        protected internal virtual void DefaultDockImage(TDragDockObject DragDockObject, bool Erase) {
            // Draws a frame of FrameWidth thickness on the desktop window's DC with the drag
            // object's brush, using FEraseDockRect when erasing and FDockRect when drawing. The
            // four bars do not overlap: top runs from Left+FrameWidth to Right, right from
            // Top+FrameWidth to Bottom, bottom from Left to Right-FrameWidth, left from Top to
            // Bottom-FrameWidth.
            int FrameWidth = DragDockObject.FrameWidth;
            TRect R;
            if (Erase) {
                R = DragDockObject.FEraseDockRect;
            }
            else {
                R = DragDockObject.FDockRect;
            }
            uint ParentWindow = Borland.Vcl.Units.Windows.GetDesktopWindow();
            uint ParentDC = Borland.Vcl.Units.Windows.GetDCEx(ParentWindow, 0U, 1026U);
            try {
                uint SavedBrush = Borland.Vcl.Units.Windows.SelectObject(ParentDC, DragDockObject.Brush.Handle);
                Borland.Vcl.Units.Windows.PatBlt(ParentDC, (R.Left + FrameWidth), R.Top, ((R.Right - R.Left) - FrameWidth), FrameWidth, 5898313U);
                Borland.Vcl.Units.Windows.PatBlt(ParentDC, (R.Right - FrameWidth), (R.Top + FrameWidth), FrameWidth, ((R.Bottom - R.Top) - FrameWidth), 5898313U);
                Borland.Vcl.Units.Windows.PatBlt(ParentDC, R.Left, (R.Bottom - FrameWidth), ((R.Right - R.Left) - FrameWidth), FrameWidth, 5898313U);
                Borland.Vcl.Units.Windows.PatBlt(ParentDC, R.Left, R.Top, FrameWidth, ((R.Bottom - R.Top) - FrameWidth), 5898313U);
                // The previous brush is reselected before the DC is released, and the finally
                // block releases the DC even if a drawing call throws.
                Borland.Vcl.Units.Windows.SelectObject(ParentDC, SavedBrush);
            }
            finally {
                Borland.Vcl.Units.Windows.ReleaseDC(ParentWindow, ParentDC);
            }
        }
        
        protected internal virtual void DefineProperties(TFiler Filer) {
            // Registers the custom IsControl property with its reader and writer;
            // ShouldWriteIsControl decides whether it is written.
            DefinePropertiesFrame Frame;
            Frame.Filer = Filer;
            Frame.Filer.DefineProperty("IsControl", new TReaderProc(this.ReadIsControl), new TWriterProc(this.WriteIsControl), TControl.ShouldWriteIsControl(this, ref Frame));
        }
        
        void IPersistentData.DefineProperties(TFiler Filer) {
            this.DefineProperties(Filer);
        }

        protected internal virtual void DockTrackNoTarget(TDragDockObject Source, int X, int Y) {
            // Without a target under the cursor the drag rectangle is repositioned through
            // PositionDockRect.
            this.PositionDockRect(Source);
        }
        
        protected internal virtual void DoContextPopup(TPoint MousePos, ref bool Handled) {
            if ((this.FOnContextPopup != null)) {
                this.FOnContextPopup(this, MousePos, ref Handled);
            }
        }
        
        protected internal virtual void DoEndDock(Object Target, int X, int Y) {
            if ((this.FOnEndDock != null)) {
                this.FOnEndDock(this, Target, X, Y);
            }
        }
        
        protected internal virtual void DoDock(TWinControl NewDockSite, ref TRect ARect) {
            // A non-windowed control first invalidates its old area. For a different site only the
            // stored bounds change (UpdateBoundsRect, no events); within the same parent
            // BoundsRect goes through SetBounds. A null or NullDockSite target removes the parent.
            if (!(this is TWinControl)) {
                this.InvalidateControl(this.Visible, false);
            }
            if (!object.Equals(this.Parent,NewDockSite)) {
                this.UpdateBoundsRect(ARect);
            }
            else {
                this.BoundsRect = ARect;
            }
            if (((NewDockSite == null) || object.Equals(NewDockSite, Borland.Vcl.Units.Controls.NullDockSite))) {
                this.Parent = null;
            }
        }
        
        protected internal virtual void DoStartDock(ref TDragObject DragObject) {
            // The handler works on a TDragDockObject copy of the reference (null when the object
            // is another kind); whatever it assigns is written back to DragObject.
            if ((this.FOnStartDock != null)) {
                TDragDockObject DockObject = (DragObject as TDragDockObject);
                this.FOnStartDock(this, ref DockObject);
                DragObject = DockObject;
            }
        }
        
        protected internal virtual bool DoMouseWheel(TShiftState Shift, int WheelDelta, TPoint MousePos) {
            // OnMouseWheel gets the raw delta first. If unhandled, the delta is added to the
            // accumulator and each full 120 units fires one WheelDown (negative) or WheelUp
            // (positive) step, keeping the remainder with its sign. Example: -180 fires one down
            // step and leaves -60; then +240 makes 180, fires one up step and leaves 60. The
            // returned value is that of the last step.
            bool TempBool;
            bool Result = false;
            if ((this.FOnMouseWheel != null)) {
                this.FOnMouseWheel(this, Shift, WheelDelta, MousePos, ref Result);
            }
            if (!Result) {
                this.FWheelAccumulator = this.FWheelAccumulator + WheelDelta;
                while (Math.Abs(FWheelAccumulator) >= 120) {
                    if ((this.FWheelAccumulator < 0)) {
                        TempBool = true;
                    } 
                    else { 
                        TempBool = false;
                    }
                    // The magnitude is reduced by one step and the sign restored below for
                    // negative totals, so -250 becomes 130 and then -130.
                    this.FWheelAccumulator = Math.Abs(FWheelAccumulator) - 120;
                    if (TempBool) {
                        if (this.FWheelAccumulator != 0) {
                            this.FWheelAccumulator = -(this.FWheelAccumulator);
                        }
                        Result = this.DoMouseWheelDown(Shift, MousePos);
                    }
                    else {
                        Result = this.DoMouseWheelUp(Shift, MousePos);
                    }
                }
            }
            return Result;
        }
        
        protected internal virtual bool DoMouseWheelDown(TShiftState Shift, TPoint MousePos) {
            bool Result = false;
            if ((this.FOnMouseWheelDown != null)) {
                this.FOnMouseWheelDown(this, Shift, MousePos, ref Result);
            }
            return Result;
        }
        
        protected internal virtual bool DoMouseWheelUp(TShiftState Shift, TPoint MousePos) {
            bool Result = false;
            if ((this.FOnMouseWheelUp != null)) {
                this.FOnMouseWheelUp(this, Shift, MousePos, ref Result);
            }
            return Result;
        }
        
        protected internal virtual void DragCanceled() {
        }
        
        protected internal virtual void DragOver(Object Source, int X, int Y, TDragState State, ref bool Accept) {
            // Without an OnDragOver handler nothing is accepted; with one, Accept starts true and
            // the handler may clear it.
            Accept = false;
            if ((this.FOnDragOver != null)) {
                Accept = true;
                this.FOnDragOver(this, Source, X, Y, State, ref Accept);
            }
        }
        
        protected internal virtual void DoEndDrag(Object Target, int X, int Y) {
            if ((this.FOnEndDrag != null)) {
                this.FOnEndDrag(this, Target, X, Y);
            }
        }
        
        protected internal virtual void DoStartDrag(ref TDragObject DragObject) {
            if ((this.FOnStartDrag != null)) {
                this.FOnStartDrag(this, ref DragObject);
            }
        }
        
        protected internal virtual void DrawDragDockImage(TDragDockObject DragDockObject) {
            this.DefaultDockImage(DragDockObject, false);
        }
        
        protected internal virtual void EraseDragDockImage(TDragDockObject DragDockObject) {
            this.DefaultDockImage(DragDockObject, true);
        }
        
        protected internal virtual TBasicAction GetAction() {
            // The action comes from the link; without a link there is no action, even if one was
            // assigned earlier and its link freed.
            TBasicAction result;
            if (((this.ActionLink != null))) {
                result = this.ActionLink.Action;
            }
            else {
                result = null;
            }
            return result;
        }
        
        [return: Borland.Delphi.TAliasType(typeof(TControlActionLink.TControlActionLinkClass))]
        protected internal virtual TControlActionLink.TControlActionLinkClass GetActionLinkClass() {
            return TControlActionLink.TControlActionLinkClass.Instance;
        }
        
        protected internal virtual TPoint GetClientOrigin() {
            // Recurses through the parents' ClientOrigin, adding this control's Left and Top at
            // each level; throws EInvalidOperation with SParentRequired when there is no parent.
            TPoint Result;
            if (((this.Parent == null))) {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SParentRequired"), new Object[] {this.Name});
            }
            Result = this.Parent.ClientOrigin;
            Result.X = Result.X + this.FLeft;
            Result.Y = Result.Y + this.FTop;
            return Result;
        }
        
        protected internal virtual TRect GetClientRect() {
            // Spans the whole control from (0,0), so client and outer size are the same for the
            // base class.
            TRect Result;
            Result.Left = 0;
            Result.Top = 0;
            Result.Right = this.Width;
            Result.Bottom = this.Height;
            return Result;
        }
        
        [return: HDC()]
        protected internal virtual uint GetDeviceContext([HWND()] ref uint WindowHandle) {
            uint Result;
            if ((this.Parent == null)) {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SParentRequired"), new Object[] {this.Name});
            }
            Result = this.Parent.GetDeviceContext(ref WindowHandle);
            Borland.Vcl.Units.Windows.SetViewportOrgEx(Result, this.Left, this.Top, System.IntPtr.Zero);
            Borland.Vcl.Units.Windows.IntersectClipRect(Result, 0, 0, this.Width, this.Height);
            return Result;
        }
        
        [return: HDC()]
        protected internal virtual uint GetDeviceContext(ref THwndWrapper WindowHandle) {
            uint Result;
            if ((this.Parent == null)) {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SParentRequired"), new Object[] {this.Name});
            }
            // Same as the uint overload, for callers holding the window handle in a THwndWrapper.
            Result = this.Parent.GetDeviceContext(ref WindowHandle);
            Borland.Vcl.Units.Windows.SetViewportOrgEx(Result, this.Left, this.Top, System.IntPtr.Zero);
            Borland.Vcl.Units.Windows.IntersectClipRect(Result, 0, 0, this.Width, this.Height);
            return Result;
        }
        
        protected internal virtual TAlign GetDockEdge(TPoint MousePos) {
            // A position on or beyond an edge picks that edge directly. Inside, the nearest edge
            // wins; ties go to the earlier of left, right, top, bottom. Example: Width 100, Height
            // 50, mouse (10,20) gives distances 10, 90, 20, 30, so alLeft.
            TAlign Result = TAlign.alNone;
            int CX = this.Width;
            int CY = this.Height;
            if ((MousePos.X <= 0)) {
                Result = TAlign.alLeft;
            } 
            else if ((MousePos.X >= CX)) {
                Result = TAlign.alRight;
            } 
            else if ((MousePos.Y <= 0)) {
                Result = TAlign.alTop;
            }
            else if ((MousePos.Y >= CY)) {
                Result = TAlign.alBottom;
            }
            else {
                int TopDistance = MousePos.Y;
                CY = CY - MousePos.Y;
                int LeftDistance = MousePos.X;
                CX = CX - MousePos.X;
                switch (TControl.MinIndex(new double[] {LeftDistance, CX, TopDistance, CY})) {
                    case 0:
                        Result = TAlign.alLeft;
                        break;
                    case 1:
                        Result = TAlign.alRight;
                        break;
                    case 2:
                        Result = TAlign.alTop;
                        break;
                    case 3:
                        Result = TAlign.alBottom;
                        break;
                }
            }
            return Result;
        }
        
        protected internal virtual bool GetEnabled() {
            return this.FEnabled;
        }
        
        protected internal virtual bool GetFloating() {
            // Floating means the current host is an instance of FloatingDockSiteClass, so a
            // control docked in a site of that class counts as floating.
            return  ((this.HostDockSite != null) && (this.FloatingDockSiteClass.InstanceType().IsInstanceOfType(this.HostDockSite))); 
        }
        
        [return: Borland.Delphi.TAliasType(typeof(TWinControl.TWinControlClass))]
        protected internal virtual TWinControl.TWinControlClass GetFloatingDockSiteClass() {
            return this.FFloatingDockSiteClass;
        }
        
        [return: HPALETTE()]
        protected internal virtual uint GetPalette() {
            uint Result = 0;
            return Result;
        }
        
        protected internal virtual TPopupMenu GetPopupMenu() {
            return this.FPopupMenu;
        }
        
        TPopupMenu IControl.GetPopupMenu() {
            return this.GetPopupMenu(); 
        }
        
        protected internal TDragMode GetDragMode() {
            return this.FDragMode;
        }

        TDragMode IControl.GetDragMode() {
           return  this.GetDragMode(); 
        }

        protected internal virtual void Loaded() {
            // After the base loading steps, re-applies the linked action with CheckDefaults true
            // and computes the anchor rules that were skipped while loading.
            TComponentHelper.Loaded(this);
            if (this.Action != null) {
                this.ActionChange(this.Action, true);
            }
            this.UpdateAnchorRules();
        }
        
        void INonPersistent.Loaded() {
            this.Loaded();
        }
        
        protected internal virtual TMouseActivate MouseActivate(TMouseButton Button, TShiftState Shift, int X, int Y, int HitTest) {
            // maDefault unless OnMouseActivate changes the result.
            TMouseActivate Result = TMouseActivate.maDefault;
            if (this.FOnMouseActivate != null) {
                this.FOnMouseActivate(this, Button, Shift, X, Y, HitTest, ref Result);
            }
            return Result;
        }
        
        protected internal virtual void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y) {
            if (this.FOnMouseDown != null) {
                this.FOnMouseDown(this, Button, Shift, X, Y);
            }
        }
        
        protected internal virtual void MouseMove(TShiftState Shift, int X, int Y) {
            if (this.FOnMouseMove != null) {
                this.FOnMouseMove(this, Shift, X, Y);
            }
        }
        
        protected internal virtual void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y) {
            if (this.FOnMouseUp != null) {
                this.FOnMouseUp(this, Button, Shift, X, Y);
            }
        }

        protected internal virtual void Notification(System.ComponentModel.Component AComponent, TOperation Operation) {
            // Base handling first; on removal, clears whichever of PopupMenu, Action or host dock
            // site referenced the removed component, checking them in that order and clearing at
            // most one.
            TComponentHelper.Notification(this, AComponent, Operation);
            if (Operation == TOperation.opRemove) {
                if (object.Equals(AComponent, this.PopupMenu)) {
                    this.PopupMenu = null;
                }
                else if (object.Equals(AComponent, this.Action)) {
                    this.Action = null;
                }
                else if (object.Equals(AComponent, this.FHostDockSite)) {
                    this.FHostDockSite = null;
                }
            }
        }

        void INonPersistent.Notification(System.ComponentModel.Component AComponent, TOperation Operation) {
           this.Notification(AComponent, Operation); 
        }

        protected internal virtual bool PaletteChanged(bool Foreground) {
            // Returns true when a visible control has a palette; it is selected into a DC, in the
            // background when Foreground is false, and the control repaints when realizing changes
            // entries. The old palette is restored and the DC released. The base GetPalette
            // returns 0, so the base result is false.
            bool Result = false;
            uint NewPalette;
            uint ghDC;
            uint tmpWindowHandle = 0;
            if (this.Visible) {
                NewPalette = this.GetPalette();
                if ((NewPalette != 0)) {
                    ghDC = this.GetDeviceContext(ref tmpWindowHandle);
                    uint OldPalette = Borland.Vcl.Units.Windows.SelectPalette(ghDC, NewPalette, (Borland.Delphi.LongBool)(!Foreground ? -1 : 0));
                    if ((Borland.Vcl.Units.Windows.RealizePalette(ghDC) != 0)) {
                        this.Invalidate();
                    }
                    Borland.Vcl.Units.Windows.SelectPalette(ghDC, OldPalette, (Borland.Delphi.LongBool)(-1));
                    Borland.Vcl.Units.Windows.ReleaseDC(tmpWindowHandle, ghDC);
                    Result = true;
                }
            }
            return Result;
        }
        
        protected internal virtual void ReadState(TReader Reader) {
            // csReadingState is set only for the duration of streaming; the parent comes from the
            // reader when it is a TWinControl.
            this.FControlState = this.FControlState | TControlState.csReadingState;
            if (((Reader.Parent is TWinControl))) {
                this.Parent = (Reader.Parent as TWinControl);
            }
            TComponentHelper.ReadState(this, Reader);
            this.FControlState = this.FControlState & ~TControlState.csReadingState;
            // After streaming, the messages CMParentColorChanged, CMParentFontChanged,
            // CMParentShowHintChanged, CMSysFontChanged and CMParentBiDiModeChanged handle are
            // sent, so inherited values are pulled now that the parent is known; the setters skip
            // these sends while reading.
            if (this.Parent != null) {
                this.Perform(45065U, 0, 0);
                this.Perform(45320U, 0, 0);
                this.Perform(45091U, 0, 0);
                this.Perform(45109U, 0, 0);
                this.Perform(45117U, 0, 0);
            }
        }
        
        void INonPersistent.ReadState(TReader Reader) {
            this.ReadState(Reader);
        }
        
        protected internal virtual void RequestAlign() {
            // Parentless controls do nothing; otherwise the parent realigns this control.
            if ((this.Parent != null)) {
                this.Parent.AlignControl(this);
            }
        }
        
        protected internal virtual void Resize() {
            if ((this.FOnResize != null)) {
                this.FOnResize(this);
            }
        }
        
        protected internal void SendCancelMode(TControl Sender) {
            // Walks from this control up through its parents, calling SendCancelMode on each
            // TCustomForm met, this control included when it is a form.
            TControl i = this;
            if ((i != null)) {
                do {
                    if ((i is TCustomForm)) {
                        (i as TCustomForm).SendCancelMode(Sender);
                    }
                    i = i.Parent;
                }
                while (i != null);
            }
        }
        
        protected internal void SendDockNotification(uint Msg, int WParam, int LParam) {
            // Forwards a message notice to the host dock site, but only while docked, with no drag
            // in progress, and outside loading or destroying; the message number and parameters
            // travel in a TDockNotifyRec.
            if ((this.FHostDockSite != null) && (Borland.Vcl.Units.Controls.DragObject == null) && ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDestroying)) == 0)) {
                TCMDockNotification MsgDockNotification;
                TDockNotifyRec NotifyRec;
                NotifyRec.ClientMsg = Msg;
                NotifyRec.MsgWParam = WParam;
                NotifyRec.MsgLParam = LParam;
                MsgDockNotification = new TCMDockNotification();
                MsgDockNotification.Client = this;
                MsgDockNotification.NotifyRec = NotifyRec;
                this.FHostDockSite.Perform(45378U, MsgDockNotification.OriginalMessage.WParam, MsgDockNotification.OriginalMessage.LParam);
            }
        }
        
        protected internal virtual void SetAutoSize(bool Value) {
            // Only turning AutoSize on triggers an immediate resize; turning it off keeps the
            // current size.
            if (this.FAutoSize != Value) {
                this.FAutoSize = Value;
                if (Value) {
                    this.AdjustSize();
                }
            }
        }
        
        protected internal virtual void SetDragMode(TDragMode Value) {
            this.FDragMode = Value;
        }
        
        void IControl.SetDragMode(TDragMode Value) {
           this.SetDragMode(Value); 
        }

        protected internal virtual void SetEnabled(bool Value) {
            // A real change sends the message CMEnabledChanged handles, which repaints.
            if (this.FEnabled != Value) {
                this.FEnabled = Value;
                this.Perform(45068U, 0, 0);
            }           
        }
        
        protected internal virtual void SetName([In(), TComponentName()] string Value) {
            // Text follows the name only when csSetCaption is set, the control is not loading,
            // Text currently equals Name, and the owner is not a loading control. Example: Name
            // and Text both Button1, renamed to OkButton, gives Text OkButton.
            bool UseText = ((this.ControlStyle & TControlStyle.csSetCaption) != 0) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) && (Borland.Delphi.Units.System.CompareStr(this.Name, this.Text) == 0) && ((TComponentHelper.get_Owner(this) == null) || !(TComponentHelper.get_Owner(this) is TControl) || ((TComponentHelper.get_ComponentState(TComponentHelper.get_Owner(this) as TControl) & TComponentState.csLoading) == 0));
            TComponentHelper.SetName(this, Value);
            // UseText was computed before the rename, because the comparison needs the old name.
            if (UseText) {
                this.Text = Value;
            }
        }

        void INonPersistent.SetName(string Value) {
            this.SetName(Value);
        }

        protected internal virtual void SetParent(TWinControl AParent) {
            // Assigning itself as parent throws. Otherwise the control leaves the old parent's
            // list, joins the new one and recomputes anchor rules against it; setting null only
            // removes it.
            if (!object.Equals(this.FParent,AParent)) {
                if (object.Equals(AParent, this)) {
                    throw new EInvalidOperation(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SControlParentSetToSelf"));
                }
                if ((this.FParent != null)) {
                    this.FParent.RemoveControl(this);
                }
                if ((AParent != null)) {
                    AParent.InsertControl(this);
                    this.UpdateAnchorRules();
                }
            }
        }
        
        protected internal virtual void SetParentBiDiMode(bool Value) {
            // Same scheme as SetParentColor, using the message CMParentBiDiModeChanged handles.
            if (this.FParentBiDiMode != Value) {
                this.FParentBiDiMode = Value;
                if ((this.FParent != null) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)) {
                    this.Perform(45117U, 0, 0);
                }
            }
        }
        
        protected internal virtual void SetBiDiMode(TBiDiMode Value) {
            // An explicit mode stops inheriting it; the message sent is the one CMBiDiModeChanged
            // handles.
            if (this.FBiDiMode != Value) {
                this.FBiDiMode = Value;
                this.FParentBiDiMode = false;
                this.Perform(45116U, 0, 0);
            }
        }
        
        protected internal virtual void SetZOrder(bool TopMost) {
            // Top-most moves to the last index of the parent's list, bottom-most to index 0;
            // parentless controls are ignored.
            if ((this.FParent != null)) {
                if (TopMost) {
                    this.SetZOrderPosition(this.FParent.FControls.Count - 1);
                }
                else {
                    this.SetZOrderPosition(0);
                }
            }
        }
        protected internal void UpdateBoundsRect([In()] TRect R) {
            // Stores the rectangle directly, bypassing CheckNewSize, invalidation and Resize; only
            // the anchor rules are refreshed. DoDock uses it when moving to a different site.
            this.FLeft = R.Left; 
            this.FTop = R.Top; 
            this.FWidth = R.Right - R.Left; 
            this.FHeight = R.Bottom - R.Top;         
            this.UpdateAnchorRules();
        }
        
        protected internal virtual void VisibleChanging() {
        }

        // Properties
        protected internal TControlActionLink ActionLink {
            get {
                // Plain access to the link; assigning here does not free a previous link.
                return (FActionLink);
            }
            set {
                this.FActionLink = value;
            }
        }

        protected internal bool AutoSize {
            get {
                return (FAutoSize);
            }
            set {
                this.SetAutoSize(value);
            }
        }

        protected internal string Caption {
            [return: TCaption()]
            get {
                // Caption and Text are the same value, both routed through GetText and SetText.
                return this.GetText();
            }
            [param: In(), TCaption()]
            set {
                this.SetText(value);
            }
        }
        
        protected internal bool stored_Caption() {
            // Caption is streamed unless a linked action supplies it.
            bool Result = this.IsCaptionStored();
            return Result;
        }       

        protected internal bool DesktopFont {
            get {
                return (FDesktopFont);
            }
            set {
                this.SetDesktopFont(value);
            }
        }

        protected internal TDragKind DragKind {
            get {
                return (FDragKind);
            }
            set {
                this.FDragKind = value;
            }
        }

        protected internal TCursor DragCursor {
            get {
                return (FDragCursor);
            }
            set {
                this.FDragCursor = value;
            }
        }

        protected internal TDragMode DragMode {
            get {
                return this.GetDragMode();
            }
            set {
                this.SetDragMode(value);
            }
        }
        
        protected internal bool IsControl {
            get {
                return (FIsControl);
            }
            set {
                this.FIsControl = value;
            }
        }
        
        protected internal bool MouseCapture {
            get {
                // True only while this control is the capture control; assigning calls
                // SetMouseCapture.
                bool Result = this.GetMouseCapture();
                return Result;
            }
            set {
                this.SetMouseCapture(value);
            }
        }

        protected internal bool ParentBiDiMode {
            get {
                return (FParentBiDiMode);
            }
            set {
                this.SetParentBiDiMode(value);
            }
        }

        protected internal bool ParentColor {
            get {
                return FParentColor;
            }
            set {
                this.SetParentColor(value);
            }
        }
        
        protected internal bool ParentFont {
            get {
                return FParentFont;
            }
            set {
                this.SetParentFont(value);
            }
        }

        protected internal bool ParentShowHint {
            get {
                return FParentShowHint;
            }
            set {
                this.SetParentShowHint(value);
            }
        }
        
        protected internal TPopupMenu PopupMenu {
            get {
                return FPopupMenu;
            }
            set {
                this.SetPopupMenu(value);
            }
        }
        
        protected internal TScalingFlags ScalingFlags {
            get {
                return FScalingFlags;
            }
            set {
                this.FScalingFlags = value;
            }
        }
        
        protected internal string Text {
            [return: TCaption()]
            get {
                return this.GetText();
            }
            [param: In(), TCaption()] 
            set {
                this.SetText(value);
            }
        }
        
        protected internal int WheelAccumulator {
            get {
                return FWheelAccumulator;
            }
            set {
                this.FWheelAccumulator = value;
            }
        }
        
        protected internal string WindowText {
            get {
                // Raw access to FText that skips the comparison and change notification done by
                // SetText.
                return this.FText;
            }
            set {
                this.FText = value;
            }            
        }        
        
        /// <summary>
        /// Handler accessors are marked Synchronized, so each call holds the lock on this instance
        /// while it reads or writes the field.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TCanResizeEvent get_OnCanResize()
        {
           TCanResizeEvent tmpFOnCanResize = this.FOnCanResize;
           return tmpFOnCanResize;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnCanResize(TCanResizeEvent Value)
        {
           this.FOnCanResize = Value;
        }

        /// <summary>
        /// Add replaces rather than combines: attaching a second handler discards the first. Remove
        /// clears the field only when the given delegate is the one stored, compared by reference,
        /// so removing a different handler does nothing.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TCanResizeEvent OnCanResize
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnCanResize(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnCanResize() == (object)value)
                    {
                        this.set_OnCanResize(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnClick()
        {
           TNotifyEvent tmpFOnClick = this.FOnClick;
           return tmpFOnClick;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnClick(TNotifyEvent Value)
        {
           this.FOnClick = Value;
        }

        /// <summary>
        /// OnClick is streamed unless a linked action supplies it through OnExecute.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal bool stored_OnClick() {
            bool Result = this.IsOnClickStored();
            return Result;
        }        

        /// <summary>
        /// Raised by Click, subject to the action-link rules described there.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TNotifyEvent OnClick
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnClick(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnClick() == (object)value)
                    {
                        this.set_OnClick(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TConstrainedResizeEvent get_OnConstrainedResize()
        {
           TConstrainedResizeEvent tmpFOnConstrainedResize = this.FOnConstrainedResize;
           return tmpFOnConstrainedResize;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnConstrainedResize(TConstrainedResizeEvent Value)
        {
           this.FOnConstrainedResize = Value;
        }

        /// <summary>
        /// Raised from DoConstrainedResize for each size check, with the limits passed by
        /// reference.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TConstrainedResizeEvent OnConstrainedResize
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnConstrainedResize(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnConstrainedResize() == (object)value)
                    {
                        this.set_OnConstrainedResize(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TContextPopupEvent get_OnContextPopup()
        {
           TContextPopupEvent tmpFOnContextPopup = this.FOnContextPopup;
           return tmpFOnContextPopup;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnContextPopup(TContextPopupEvent Value)
        {
           this.FOnContextPopup = Value;
        }

        /// <summary>
        /// Raised from WMContextMenu before any popup menu is considered.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TContextPopupEvent OnContextPopup
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnContextPopup(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnContextPopup() == (object)value)
                    {
                        this.set_OnContextPopup(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnDblClick()
        {
           TNotifyEvent tmpFOnDblClick = this.FOnDblClick;
           return tmpFOnDblClick;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDblClick(TNotifyEvent Value)
        {
           this.FOnDblClick = Value;
        }

        /// <summary>
        /// Raised from WMLButtonDblClk when the style includes csClickEvents.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TNotifyEvent OnDblClick
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnDblClick(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnDblClick() == (object)value)
                    {
                        this.set_OnDblClick(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TDragDropEvent get_OnDragDrop()
        {
           TDragDropEvent tmpFOnDragDrop = this.FOnDragDrop;
           return tmpFOnDragDrop;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDragDrop(TDragDropEvent Value)
        {
           this.FOnDragDrop = Value;
        }

        /// <summary>
        /// Raised by DragDrop for a non-dock drop.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TDragDropEvent OnDragDrop
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnDragDrop(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnDragDrop() == (object)value)
                    {
                        this.set_OnDragDrop(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TDragOverEvent get_OnDragOver()
        {
           TDragOverEvent tmpFOnDragOver = this.FOnDragOver;
           return tmpFOnDragOver;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnDragOver(TDragOverEvent Value)
        {
           this.FOnDragOver = Value;
        }

        /// <summary>
        /// Raised by DragOver; its presence is what lets the control accept drags.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TDragOverEvent OnDragOver
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnDragOver(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnDragOver() == (object)value)
                    {
                        this.set_OnDragOver(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TEndDragEvent get_OnEndDock()
        {
           TEndDragEvent tmpFOnEndDock = this.FOnEndDock;
           return tmpFOnEndDock;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnEndDock(TEndDragEvent Value)
        {
           this.FOnEndDock = Value;
        }

        /// <summary>
        /// Raised by DoEndDock with the target and coordinates.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TEndDragEvent OnEndDock
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnEndDock(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnEndDock() == (object)value)
                    {
                        this.set_OnEndDock(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TEndDragEvent get_OnEndDrag()
        {
           TEndDragEvent tmpFOnEndDrag = this.FOnEndDrag;
           return tmpFOnEndDrag;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnEndDrag(TEndDragEvent Value)
        {
           this.FOnEndDrag = Value;
        }

        /// <summary>
        /// Raised by DoEndDrag with the target and coordinates.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TEndDragEvent OnEndDrag
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnEndDrag(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnEndDrag() == (object)value)
                    {
                        this.set_OnEndDrag(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseActivateEvent get_OnMouseActivate()
        {
           TMouseActivateEvent tmpFOnMouseActivate = this.FOnMouseActivate;
           return tmpFOnMouseActivate;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseActivate(TMouseActivateEvent Value)
        {
           this.FOnMouseActivate = Value;
        }

        /// <summary>
        /// Raised by MouseActivate, which CMMouseActivate reaches through DoMouseActivate.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TMouseActivateEvent OnMouseActivate
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnMouseActivate(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnMouseActivate() == (object)value)
                    {
                        this.set_OnMouseActivate(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseEvent get_OnMouseDown()
        {
           TMouseEvent tmpFOnMouseDown = this.FOnMouseDown;
           return tmpFOnMouseDown;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseDown(TMouseEvent Value)
        {
           this.FOnMouseDown = Value;
        }

        /// <summary>
        /// Raised by MouseDown, which the button-down and double-click handlers reach through
        /// DoMouseDown.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TMouseEvent OnMouseDown
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnMouseDown(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnMouseDown() == (object)value)
                    {
                        this.set_OnMouseDown(null);
                    }
                }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseMoveEvent get_OnMouseMove()
        {
           TMouseMoveEvent tmpFOnMouseMove = this.FOnMouseMove;
           return tmpFOnMouseMove;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseMove(TMouseMoveEvent Value)
        {
           this.FOnMouseMove = Value;
        }

        /// <summary>
        /// Raised by MouseMove from WMMouseMove.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TMouseMoveEvent OnMouseMove
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnMouseMove(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnMouseMove() == (object)value)
                    {
                        this.set_OnMouseMove(null);
                    }
                }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseEvent get_OnMouseUp()
        {
           TMouseEvent tmpFOnMouseUp = this.FOnMouseUp;
           return tmpFOnMouseUp;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseUp(TMouseEvent Value)
        {
           this.FOnMouseUp = Value;
        }

        /// <summary>
        /// Raised by MouseUp from DoMouseUp.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TMouseEvent OnMouseUp
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnMouseUp(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnMouseUp() == (object)value)
                    {
                        this.set_OnMouseUp(null);
                    }
                }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseWheelEvent get_OnMouseWheel()
        {
           TMouseWheelEvent tmpFOnMouseWheel = this.FOnMouseWheel;
           return tmpFOnMouseWheel;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseWheel(TMouseWheelEvent Value)
        {
           this.FOnMouseWheel = Value;
        }

        /// <summary>
        /// Raised by DoMouseWheel with the raw delta before the per-step events.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TMouseWheelEvent OnMouseWheel
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnMouseWheel(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnMouseWheel() == (object)value)
                    {
                        this.set_OnMouseWheel(null);
                    }
                }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseWheelUpDownEvent get_OnMouseWheelDown()
        {
           TMouseWheelUpDownEvent tmpFOnMouseWheelDown = this.FOnMouseWheelDown;
           return tmpFOnMouseWheelDown;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseWheelDown(TMouseWheelUpDownEvent Value)
        {
           this.FOnMouseWheelDown = Value;
        }

        /// <summary>
        /// Raised once per full negative wheel step in DoMouseWheel.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TMouseWheelUpDownEvent OnMouseWheelDown
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnMouseWheelDown(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnMouseWheelDown() == (object)value)
                    {
                        this.set_OnMouseWheelDown(null);
                    }
                }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TMouseWheelUpDownEvent get_OnMouseWheelUp()
        {
           TMouseWheelUpDownEvent tmpFOnMouseWheelUp = this.FOnMouseWheelUp;
           return tmpFOnMouseWheelUp;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnMouseWheelUp(TMouseWheelUpDownEvent Value)
        {
           this.FOnMouseWheelUp = Value;
        }

        /// <summary>
        /// Raised once per full positive wheel step in DoMouseWheel.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TMouseWheelUpDownEvent OnMouseWheelUp
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnMouseWheelUp(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnMouseWheelUp() == (object)value)
                    {
                        this.set_OnMouseWheelUp(null);
                    }
                }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnResize()
        {
           TNotifyEvent tmpFOnResize = this.FOnResize;
           return tmpFOnResize;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnResize(TNotifyEvent Value)
        {
           this.FOnResize = Value;
        }

        /// <summary>
        /// Raised by Resize after SetBounds changes the bounds outside loading.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TNotifyEvent OnResize
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnResize(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnResize() == (object)value)
                    {
                        this.set_OnResize(null);
                    }
                }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TStartDockEvent get_OnStartDock()
        {
           TStartDockEvent tmpFOnStartDock = this.FOnStartDock;
           return tmpFOnStartDock;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnStartDock(TStartDockEvent Value)
        {
           this.FOnStartDock = Value;
        }

        /// <summary>
        /// Raised by DoStartDock with a dock-object reference the handler may replace.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TStartDockEvent OnStartDock
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnStartDock(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnStartDock() == (object)value)
                    {
                        this.set_OnStartDock(null);
                    }
                }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal TStartDragEvent get_OnStartDrag()
        {
           TStartDragEvent tmpFOnStartDrag = this.FOnStartDrag;
           return tmpFOnStartDrag;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected internal void set_OnStartDrag(TStartDragEvent Value)
        {
           this.FOnStartDrag = Value;
        }

        /// <summary>
        /// Raised by DoStartDrag with a drag-object reference the handler may replace.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event TStartDragEvent OnStartDrag
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_OnStartDrag(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_OnStartDrag() == (object)value)
                    {
                        this.set_OnStartDrag(null);
                    }
                }
        }

        // Methods
        public TControl(System.ComponentModel.Component AOwner) {
            // Registers with the owner first, then installs WndProc as the message target so
            // Perform works before any other setup.
            TComponentHelper.Create(this, AOwner);
            this.FWindowProc = new TWndMethod(this.WndProc);
            this.FControlStyle = (TControlStyle.csCaptureMouse | TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks);
            this.FFont = new TFont();
            // Font changes are routed to FontChanged.
            this.FFont.set_OnChange(new TNotifyEvent(this.FontChanged));
            this.FAnchors = (TAnchors.akLeft | TAnchors.akTop);
            this.FConstraints = new TSizeConstraints(this);
            // Constraint changes re-apply the bounds through DoConstraintsChange.
            this.FConstraints.set_OnChange(new TNotifyEvent(this.DoConstraintsChange));
            this.FColor = (TColor)(-16777211);
            this.FVisible = true;
            this.FEnabled = true;
            // All inheritance flags start true, so ReadState and the parent's messages supply
            // color, font, hint display and bidi mode.
            this.FParentFont = true;
            this.FParentColor = true;
            this.FParentShowHint = true;
            this.FParentBiDiMode = true;
            this.FIsControl = false;
            this.FDragCursor = (TCursor)(-12);
            // Floating uses TCustomDockForm's class reference until FloatingDockSiteClass is
            // changed.
            this.FFloatingDockSiteClass = TCustomDockForm.TCustomDockFormClass.Instance;
            this.FHelpType = THelpType.htContext;
        }
        
        public virtual void Dispose() {
            // Teardown order: notify Application, undock from a host that is not itself being
            // destroyed (or just leave the parent), free the owned action link, constraints and
            // font, then dispose the base and set the guard.
            if (!this.Disposed_) {
                Borland.Vcl.Units.Forms.Application.ControlDestroyed(this);
                // A live host stops notifying this control, releases it as a client, and the
                // control is docked into NullDockSite, which removes its parent in DoDock.
                if (this.FHostDockSite != null && ((TComponentHelper.get_ComponentState(this.FHostDockSite) & TComponentState.csDestroying) == 0)) {
                    this.FHostDockSite.RemoveFreeNotification(this);
                    this.FHostDockSite.UndockClient(null, this);
                    this.SetParent(null);
                    this.Dock(Borland.Vcl.Units.Controls.NullDockSite, this.BoundsRect);
                    this.FHostDockSite = null;
                } 
                else {
                    this.SetParent(null);
                }
                if (this.FActionLink != null) {
                    this.FActionLink.Free();
                }
                this.FActionLink = null;
                this.FConstraints.Free();
                this.FFont.Free();
                base.Dispose();
                this.Disposed_ = true;
            }
        }

        public void BeginDrag(bool Immediate, [DefaultParameterValue(-1)] int Threshold) {
            // Forms may only be dragged for docking; otherwise EInvalidOperation is raised.
            if ((this is TCustomForm) && (this.FDragKind != TDragKind.dkDock)) {
                throw new EInvalidOperation(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SCannotDragForm"));
            }
            this.CalcDockSizes();
            // Starts only when no drag is active or DragControl holds the FlagControl marker that
            // EndDrag leaves, which is cleared first.
            if (object.Equals(Borland.Vcl.Units.Controls.DragControl, null) || object.Equals(Borland.Vcl.Units.Controls.DragControl, Borland.Vcl.Units.Controls.FlagControl)) {
                Borland.Vcl.Units.Controls.DragControl = null;
                if ((this.ControlState & TControlState.csLButtonDown) != 0) {
                    TPoint CursorPos;
                    Borland.Vcl.Units.Windows.GetCursorPos(out CursorPos);
                    // With the left button down, message 514 is sent at the current cursor
                    // position before the drag begins.
                    this.Perform(514U, 0, Borland.Vcl.Units.WinUtils.PointToLParam(this.ScreenToClient(CursorPos)));
                }
                // A negative threshold, the default, means the Mouse object's drag threshold.
                if (Threshold < 0) {
                    Threshold = Borland.Vcl.Units.Controls.Mouse.DragThreshold;
                }
                // If EndDrag ran while that message was handled, DragControl holds FlagControl
                // again and the drag is not started.
                if (!object.Equals(Borland.Vcl.Units.Controls.DragControl, Borland.Vcl.Units.Controls.FlagControl)) {
                    Borland.Vcl.Units.Controls.DragInitControl(this, Immediate, Threshold);
                }
            }
        }

        public void BringToFront() {
            this.SetZOrder(true);
        }

        public TPoint ClientToScreen([In] TPoint Point) {
            // Adds the client origin, so it throws like GetClientOrigin when there is no parent.
            TPoint Result;
            TPoint TempOrigin = this.ClientOrigin;
            Result.X = Point.X + TempOrigin.X;
            Result.Y = Point.Y + TempOrigin.Y;
            return Result;
        }

        public TPoint ClientToParent([In] TPoint Point, [DefaultParameterValue(null)] TWinControl AParent) {
            // Converts a client point to the coordinates of AParent, default the direct parent, by
            // adding Left/Top of this control and of each intermediate parent. A parent that has
            // no parent of its own contributes no offset. Throws when no parent exists or AParent
            // is not an ancestor.
            if ((AParent == null)) {
                AParent = this.Parent;
            }
            TWinControl TempParent;
            TPoint Result;
            if ((AParent == null)) {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SParentRequired"), new Object[] {this.Name});
            }
            Result = Point;
            Result.X = Result.X + this.Left;
            Result.Y = Result.Y + this.Top;
            TempParent = this.Parent;
            while (TempParent != null && !(object.Equals(TempParent, AParent))) {
                if ((TempParent.Parent != null)) {
                    Result.X = Result.X + TempParent.Left;
                    Result.Y = Result.Y + TempParent.Top;
                }
                TempParent = TempParent.Parent;
            }
            if ((TempParent == null)) {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SParentGivenNotAParent"), new Object[] {this.Name});
            }
            return Result;
        }
        
        public virtual void DefaultHandler(ref object Message) {
            // Base handling for text messages: for a TWMGetText request (13) it copies at most
            // TextMax-1 characters of FText and returns the count; for 14 it returns the text
            // length; for a TWMSetText request (12) it stores the text and forwards the message to
            // the host dock site. Other messages are ignored.
            TMessage RealMessage = Borland.Vcl.Units.Messages.UnwrapMessage(Message);
            TWMGetText MsgGetText;
            TWMSetText MsgSetText;
            switch (RealMessage.Msg) {
                case 13:
                    MsgGetText = new TWMGetText(RealMessage);
                    // One position is kept back for the terminator: TextMax 4 with text Hello
                    // copies Hel and returns 3.
                    MsgGetText.Result = Math.Min(this.FText == null ? 0 : this.FText.Length, (MsgGetText.TextMax - 1));
                    MsgGetText.Text = Borland.Delphi.Units.System.Copy(this.FText, 1, MsgGetText.Result);
                    break;
                case 14:
                    RealMessage.Result = (this.FText == null ? 0 : this.FText.Length);
                    break;
                case 12:
                    MsgSetText = new TWMSetText(RealMessage);
                    this.FText = MsgSetText.Text;
                    this.SendDockNotification(12U, RealMessage.WParam, RealMessage.LParam);
                    break;                    
            }
        }

        public virtual bool DesignWndProc(ref TMessage Message) {
            // True only for csDesignInteractive controls and only for 516, 517, 512 and 518, the
            // message numbers of WMRButtonDown, WMRButtonUp, WMMouseMove and WMRButtonDblClk here.
            bool Result = ((this.ControlStyle & TControlStyle.csDesignInteractive) != 0) && ((Message.Msg == 516) || (Message.Msg == 517) || (Message.Msg == 512) || (Message.Msg == 518));
            return Result;
        }

        public bool Dragging() {
            // True while the Controls unit's DragControl is this instance.
            bool Result = object.Equals(Borland.Vcl.Units.Controls.DragControl,this);
            return Result;
        }
        
        public virtual void DragDrop(Object Source, int X, int Y) {
            if ((this.FOnDragDrop != null)) {
                this.FOnDragDrop(this, Source, X, Y);
            }
        }
        
        public int DrawTextBiDiModeFlags(int Flags) {
            // Under right-to-left alignment the flag with value 2 is cleared when present,
            // otherwise added unless value 1 is set; the reading-order flag is then ORed in.
            int Result = Flags;
            if (this.UseRightToLeftAlignment()) {
                if ((Result & 2) == 2) {
                    Result = Result & -3;
                }
                else if ((Result & 1) != 1) {
                    Result = Result | 2;
                }
            }
            Result = Result | this.DrawTextBiDiModeFlagsReadingOnly();
            return Result;
        }
        
        public int DrawTextBiDiModeFlagsReadingOnly() {
            int Result;
            // Returns flag 131072 when right-to-left reading applies, else 0.
            if (this.UseRightToLeftReading()) {
                Result = 131072;
            }
            else {
                Result = 0;
            }
            return Result;
        }
        
        public bool Enabled {
            get {
                bool Result = this.GetEnabled();
                return Result;
            }
            set {
                this.SetEnabled(value);
            }
        }
        
        public bool stored_Enabled() {
            bool Result = this.IsEnabledStored();
            return Result;
        }

        public void EndDrag(bool Drop) {
            // While this control drags, finishes the drag, dropping or cancelling per Drop. With
            // no drag active, stores the FlagControl marker so a BeginDrag still in progress gives
            // up.
            if (this.Dragging()) {
                Borland.Vcl.Units.Controls.DragDone(Drop);
            }
            else if ((Borland.Vcl.Units.Controls.DragControl == null)) {
                Borland.Vcl.Units.Controls.DragControl = Borland.Vcl.Units.Controls.FlagControl;
            }
        }
        
        public virtual TAlignment GetControlsAlignment() {
            return TAlignment.taLeftJustify;
        }

        public virtual TDragImageList GetDragImages() {
            TDragImageList Result = null;
            return Result;
        }
        
        public virtual System.ComponentModel.Component GetParentComponent() {
            System.ComponentModel.Component Result = this.Parent;
            return Result;
        }
        
        public virtual bool HasParent() {
            return (this.FParent != null);
        }
        
        public void Hide() {
            this.Visible = false;
        }
        
        public virtual void InitiateAction() {
            if ((this.ActionLink != null)) {
                this.ActionLink.Update();
            }
        }

        public virtual void Invalidate() {
            // Erases unless the control style is opaque; the area is the control's bounds in the
            // parent.
            this.InvalidateControl(this.Visible, (this.ControlStyle & TControlStyle.csOpaque) != 0);
        }
        
        public virtual void MouseWheelHandler(ref TMessage Message) {
            // The parent form receives wheel messages first; only the form itself, or a control
            // without one, performs the message CMMouseWheel handles.
            TCustomForm Form = Borland.Vcl.Units.Forms.GetParentForm(this, true);
            if ((Form != null) && !(object.Equals(Form, this))) {
                Form.MouseWheelHandler(ref Message);
                return;
            }
            Message.Result = this.Perform(45123U, Message.WParam, Message.LParam);            
        }

        public bool IsRightToLeft() {
            // Under a Middle East locale, any mode other than bdLeftToRight counts as
            // right-to-left.
            bool Result = Borland.Vcl.Units.SysUtils.SysLocale.MiddleEast && (this.BiDiMode != TBiDiMode.bdLeftToRight);
            return Result;
        }

        public bool ManualDock(TWinControl NewDockSite, [DefaultParameterValue(null)] TControl DropControl, [DefaultParameterValue(TAlign.alNone)] TAlign ControlSide) {
            // A null or NullDockSite target floats the control at its undock size, placed at its
            // screen position (taken from the dock manager when the host uses one). Otherwise the
            // host is asked to release it, a TDragDockObject is filled with target, side, drop
            // control and rectangle, and the new site receives DockDrop at the position mapped
            // into its client coordinates. Returns false when the host refuses.
            int DockTarget;
            bool TempBool;
            TPoint[] Points;
            TRect tmpBoundsRect = new TRect();
            if ((NewDockSite == null) || object.Equals(NewDockSite, Borland.Vcl.Units.Controls.NullDockSite)) {
                if ((this.HostDockSite != null) && this.HostDockSite.UseDockManager && (this.HostDockSite.DockManager != null)) {
                    this.HostDockSite.DockManager.GetControlBounds(this, out tmpBoundsRect);
                    Points = new TPoint[] {tmpBoundsRect.TopLeft, tmpBoundsRect.BottomRight};
                    Borland.Vcl.Units.Windows.MapWindowPoints(this.HostDockSite.Handle, 0U, Points, 2U);
                    tmpBoundsRect.TopLeft = Points[0];
                } 
                else {
                    tmpBoundsRect.Left = this.Left;
                    tmpBoundsRect.Top = this.Top;
                    if ((this.Parent != null)) {
                        tmpBoundsRect.TopLeft = this.Parent.ClientToScreen(tmpBoundsRect.TopLeft);
                    }
                }
                // The float rectangle keeps the computed top-left but uses UndockWidth and
                // UndockHeight for its size.
                tmpBoundsRect = Borland.Vcl.Units.Types.Bounds(tmpBoundsRect.Left, tmpBoundsRect.Top, this.UndockWidth, this.UndockHeight);
                return this.ManualFloat(tmpBoundsRect);
            }
            this.CalcDockSizes();
            // No host means nothing has to agree; with a host, DoUnDock decides.
            TempBool = (this.HostDockSite == null) || this.HostDockSite.DoUnDock(NewDockSite, this);
            if (TempBool) {
                TDragDockObject DragDockObject = new TDragDockObject(this);
                try {
                    if ((this.HostDockSite != null)) {
                        DockTarget = (int)this.HostDockSite.Handle;
                    }
                    else {
                        DockTarget = 0;
                    }
                    int SourceHandle = DockTarget;
                    tmpBoundsRect = this.BoundsRect;
                    // When currently docked, the bounds are mapped from the host window to screen
                    // coordinates before they become the dock rectangle.
                    if ((SourceHandle != 0)) {
                        Points = new TPoint[] {tmpBoundsRect.TopLeft, tmpBoundsRect.BottomRight};
                        Borland.Vcl.Units.Windows.MapWindowPoints(((uint)(SourceHandle)), 0U, Points, 2U);
                        tmpBoundsRect.TopLeft = Points[0];
                        tmpBoundsRect.Right = Points[1].X;
                        tmpBoundsRect.Bottom = Points[1].Y;
                    }
                    DragDockObject.FDragTarget = NewDockSite;
                    DragDockObject.FDropAlign = ControlSide;
                    DragDockObject.FDropOnControl = DropControl;
                    DragDockObject.DockRect = tmpBoundsRect;
                    Points = new TPoint[] {tmpBoundsRect.TopLeft};
                    Borland.Vcl.Units.Windows.MapWindowPoints(0U, NewDockSite.Handle, Points, 1U);
                    tmpBoundsRect.TopLeft = Points[0];
                    NewDockSite.DockDrop(DragDockObject, tmpBoundsRect.Left, tmpBoundsRect.Top);
                }
                finally {
                    // The dock object is freed even if DockDrop throws.
                    DragDockObject.Free();
                }
            }
            return TempBool;
        }  
        
        public bool ManualFloat(TRect ScreenPos) {
            // Asks the current host, if any, to release the control with no new site. When
            // allowed, a floating site is built at ScreenPos and the control docks into its whole
            // client area; with no site built, Dock receives null and ScreenPos.
            bool TempBool2 = (this.HostDockSite == null) || this.HostDockSite.DoUnDock(null, this);
            if (TempBool2) {
                TWinControl FloatingSite = this.CreateFloatingDockSite(ScreenPos);
                if ((FloatingSite != null)) {					
                    this.Dock(FloatingSite, Borland.Vcl.Units.Types.Rect(0, 0, FloatingSite.ClientWidth, FloatingSite.ClientHeight));
                } 
                else {
                    this.Dock(FloatingSite, ScreenPos);
                }
            }
            return TempBool2;
        }

        public int Perform(uint Msg, TCMObjectMsg AObjectMsg) {
            int Result;
            // Sends the wrapped message's parameters through WindowProc and copies WParam and
            // LParam back into the wrapper, so changes a handler makes are visible to the caller.
            TMessage Message = new TMessage(Msg, AObjectMsg.OriginalMessage.WParam, AObjectMsg.OriginalMessage.LParam);
            Message.Result = 0;
            if (this != null) {
                this.get_WindowProc().Invoke(ref Message);
            }
            AObjectMsg.OriginalMessage.WParam = Message.WParam;
            AObjectMsg.OriginalMessage.LParam = Message.LParam;
            Result = Message.Result;
            return Result;                    
        }
        
        public int Perform(uint Msg, int WParam, int LParam) {
            int Result;
            // Result starts at 0 and is whatever the handlers leave in Message.Result.
            TMessage Message = new TMessage(Msg, WParam, LParam);
            Message.Result = 0;
            if (this != null) {
                this.get_WindowProc().Invoke(ref Message);
            }
            Result = Message.Result;
            return Result;
        }
        
        public int Perform(uint Msg, int WParam, ref object LParam) {
            int Result;
            // Marshals the structure into unmanaged memory, passes its address as LParam, and
            // reads the structure back into LParam afterwards; the finally block destroys the
            // marshalled fields and frees the memory.
            IntPtr Ptr = Marshal.AllocHGlobal(Marshal.SizeOf(LParam));
            try {
                Marshal.StructureToPtr(LParam, Ptr, false);
                Result = this.Perform(Msg, WParam, Ptr.ToInt32());
                LParam = Marshal.PtrToStructure(Ptr, LParam.GetType());
            }
            finally {
                Marshal.DestroyStructure(Ptr, LParam.GetType());
                Marshal.FreeHGlobal(Ptr);
            }
            return Result;
        }
        
        public int Perform(uint Msg, int WParam, string LParam) {
            int Result;
            // The string is copied into unmanaged memory for the call and freed afterwards.
            IntPtr Ptr = Marshal.StringToHGlobalAuto(LParam);
            try {
                Result = this.Perform(Msg, WParam, Ptr.ToInt32());
            }
            finally {
                Marshal.FreeHGlobal(Ptr);
            }
            return Result;
        }
        
        public int Perform(uint Msg, int WParam, ref string LParam, uint BufLen, [DefaultParameterValue(false)] bool ResultIsLen) {
            int Result;
            // Allocates room for BufLen characters and writes BufLen into the first 16 bits before
            // the call. The result is read back as exactly Result characters when ResultIsLen is
            // true, otherwise up to the first terminator.
            IntPtr Ptr = Marshal.AllocHGlobal((int)((long)BufLen * Marshal.SystemDefaultCharSize));
            try {
                Marshal.WriteInt16(Ptr, 0, ((short)(BufLen)));
                Result = this.Perform(Msg, WParam, Ptr.ToInt32());
                if (ResultIsLen) {
                    LParam = Marshal.PtrToStringAuto(Ptr, Result);
                }
                else {
                    LParam = Marshal.PtrToStringAuto(Ptr);
                }
            }
            finally {
                Marshal.FreeHGlobal(Ptr);
            }
            return Result;
        }
        
        public void Refresh() {
            this.Repaint();
        }

        public virtual void Repaint() {
            // Acts when visible, or at design time unless csNoDesignVisible, and only once the
            // parent's handle exists. Opaque controls are painted at once by the parent's
            // PaintControls into its DC, clipped to this control's bounds; others are invalidated
            // and then the parent's Update runs.
            if ((this.Visible) || (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && ((this.ControlStyle & TControlStyle.csNoDesignVisible) == 0))) {
                if ((this.Parent != null) && this.Parent.HandleAllocated()) {
                    if ((this.ControlStyle & TControlStyle.csOpaque) != 0) {
                        uint ParentDC = Borland.Vcl.Units.Windows.GetDC(this.Parent.Handle);
                        try {
                            Borland.Vcl.Units.Windows.IntersectClipRect(ParentDC, this.Left, this.Top, (this.Left + this.Width), (this.Top + this.Height));
                            this.Parent.PaintControls(ParentDC, this);
                        }
                        finally {
                            Borland.Vcl.Units.Windows.ReleaseDC(this.Parent.Handle, ParentDC);
                        }
                    }
                    else {
                        this.Invalidate();
                        this.Update();
                    }
                }
            }
        }
        
        public bool ReplaceDockedControl(TControl Control, TWinControl NewDockSite, TControl DropControl, TAlign ControlSide) {
            // When Control is undocked or its host uses a dock manager, this control first takes
            // Control's place in the old host (the manager is told which control is being
            // replaced), then Control docks at the new site. Otherwise the old host's
            // DockReplaceDockClient does the replacement. Returns false when nothing applies.
            TWinControl OldHostDockSite;
            bool Result = false;
            if ((Control.HostDockSite == null) || (Control.HostDockSite.UseDockManager && (Control.HostDockSite.DockManager != null))) {
                OldHostDockSite = Control.HostDockSite;
                if ((OldHostDockSite != null)) {
                    OldHostDockSite.DockManager.SetReplacingControl(Control);
                }
                try {
                    this.ManualDock(OldHostDockSite, null, TAlign.alTop);
                }
                finally {
                    if ((OldHostDockSite != null)) {
                        OldHostDockSite.DockManager.SetReplacingControl(null);
                    }
                }
                Result = Control.ManualDock(NewDockSite, DropControl, ControlSide);
            }
            else if ((Control.HostDockSite != null)) {
                Result = Control.HostDockSite.DockReplaceDockClient(Control, NewDockSite, DropControl, ControlSide, this);
            }
            return Result;
        }
        
        public virtual void SetParentComponent(System.ComponentModel.Component Value) {
            // Only a different value that is a TWinControl becomes the parent; other components
            // are ignored.
            if (!object.Equals(this.Parent,Value) && (Value is TWinControl)) {
                this.SetParent(Value as TWinControl);
            }
        }
        
        public TPoint ScreenToClient([In] TPoint Point) {
            TPoint Result;
            // Subtracts the client origin, so it throws like GetClientOrigin without a parent.
            TPoint TempOrigin = this.ClientOrigin;
            Result.X = Point.X - TempOrigin.X;
            Result.Y = Point.Y - TempOrigin.Y;
            return Result;
        }

        public TPoint ParentToClient([In] TPoint Point, [DefaultParameterValue(null)] TWinControl AParent) {
            // Inverse of ClientToParent: subtracts the same offsets and raises the same errors.
            if ((AParent == null)) {
                AParent = this.Parent;
            }
            TWinControl TempParent;
            TPoint Result;
            if ((AParent == null)) {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SParentRequired"), new Object[] {this.Name});
            }
            Result = Point;
            Result.X = Result.X - this.Left;
            Result.Y = Result.Y - this.Top;
            TempParent = this.Parent;
            while (TempParent != null && !(object.Equals(TempParent, AParent))) {
                if ((TempParent.Parent != null)) {
                    Result.X = Result.X - TempParent.Left;
                    Result.Y = Result.Y - TempParent.Top;
                }
                TempParent = TempParent.Parent;
            }
            if ((TempParent == null)) {
                throw EInvalidOperation.CreateFmt(EInvalidOperation.EInvalidOperationClass.Instance, Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SParentGivenNotAParent"), new Object[] {this.Name});
            }
            return Result;
        }
        
        public void SendToBack() {
            this.SetZOrder(false);
        }
        
        public virtual void SetBounds(int ALeft, int ATop, int AWidth, int AHeight) {
            // Applies a new position and size. CheckNewSize may veto or alter the size; when
            // something actually changes, the old area is invalidated with erasing, the fields and
            // anchor rules update, the new area is invalidated, the message WMWindowPosChanged
            // handles is sent, the parent realigns, and OnResize runs unless loading.
            if (this.CheckNewSize(ref AWidth, ref AHeight)) {
                if (((this.FLeft != ALeft) || ((this.FTop != ATop) || ((this.FWidth != AWidth) || (this.FHeight != AHeight))))) {
                    this.InvalidateControl(this.Visible, false);
                    this.FLeft = ALeft;
                    this.FTop = ATop;
                    this.FWidth = AWidth;
                    this.FHeight = AHeight;
                    this.UpdateAnchorRules();
                    this.Invalidate();
                    this.Perform(71U, 0, 0);
                    this.RequestAlign();
                    if (((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)) {
                        this.Resize();
                    }
                }
            }
        }
        
        public void SetTextBuf(string Buffer) {
               // Sends the message DefaultHandler treats as set-text with Buffer marshalled as
               // LParam, then the same change notification SetText uses.
               this.Perform(12U, 0, Buffer);
               this.Perform(45074U, 0, 0);
        }
        
        public void Show() {
            // Lets the parent make this control showable first; at design time with
            // csNoDesignVisible unset, Visible is not changed.
            if ((this.Parent != null)) {
                this.Parent.ShowControl(this);
            }
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) || ((this.ControlStyle & TControlStyle.csNoDesignVisible) != 0)) {
                this.Visible = true;
            }
        }
        
        public virtual void Update() {
            // Non-windowed controls update through their parent's window.
            if ((this.Parent != null)) {
                this.Parent.Update();
            }
        }

        public virtual bool UseRightToLeftAlignment() {
            // Alignment mirroring needs bdRightToLeft exactly; reading order accepts any mode
            // except bdLeftToRight; the scroll bar side accepts bdRightToLeft or
            // bdRightToLeftNoAlign. All three require a Middle East locale.
            bool Result = ((Borland.Vcl.Units.SysUtils.SysLocale.MiddleEast && (this.BiDiMode == TBiDiMode.bdRightToLeft))? true : false);
            return Result;
        }
        
        public bool UseRightToLeftReading() {
            bool Result = Borland.Vcl.Units.SysUtils.SysLocale.MiddleEast && (this.BiDiMode != TBiDiMode.bdLeftToRight);
            return Result;
        }
        
        public bool UseRightToLeftScrollBar() {
            bool Result = Borland.Vcl.Units.SysUtils.SysLocale.MiddleEast && ((this.BiDiMode == TBiDiMode.bdRightToLeft) || (this.BiDiMode == TBiDiMode.bdRightToLeftNoAlign));
            return Result;
        }      

        [BrowsableAttribute(false)]
        public TBasicAction Action {
            get {
                TBasicAction result;
                // Read through GetAction, so it reflects the link rather than a separate field.
                result = this.GetAction();
                return result;
            }
            set {
                this.SetAction(value);
            }
        }
 
        [BrowsableAttribute(false)]
        public TAlign Align {
            get {
                TAlign result;
                result = this.FAlign;
                return result;
            }
            set {
                this.SetAlign(value);
            }
        }
        
        public TAnchors Anchors {
            get {
                TAnchors tmpFAnchors = this.FAnchors;
                return tmpFAnchors;
            }
            set {
                this.SetAnchors(value);
            }
        }
        
        public bool stored_Anchors() {
            bool Result = this.IsAnchorsStored();
            return Result;
        }
        
        public TBiDiMode BiDiMode {
            get {
                TBiDiMode tmpFBiDiMode = this.FBiDiMode;
                return tmpFBiDiMode;
            }
            set {
                this.SetBiDiMode(value);
            }
        }
        
        public bool stored_BiDiMode() {
            bool Result = this.IsBiDiModeStored();
            return Result;
        }

        [BrowsableAttribute(false)]
        public TRect BoundsRect {
            get {
                return this.GetBoundsRect();
            }
            [param: In()] 
            set {
                this.SetBoundsRect(value);
            }
        }
        
        public int ClientHeight {
            get {
                int tmpGetClientHeight = this.GetClientHeight();
                return tmpGetClientHeight;
            }
            set {
                this.SetClientHeight(value);
            }
        }
        
        /// <summary>
        /// Client size is never streamed on its own; the outer Width and Height carry the size.
        /// </summary>
        public bool stored_ClientHeight() {
            bool Result = false;
            return Result;
        }
        
        [BrowsableAttribute(false)]
        public TPoint ClientOrigin {
            get {
                TPoint tmpGetClientOrigin = this.GetClientOrigin();
                return tmpGetClientOrigin;
            }
        }

        [BrowsableAttribute(false)]
        public TRect ClientRect {
            get {
                TRect tmpGetClientRect = this.GetClientRect();
                return tmpGetClientRect;
            }
        }
        
        public int ClientWidth {
            get {
                int tmpGetClientWidth = this.GetClientWidth();
                return tmpGetClientWidth;
            }
            set {
                this.SetClientWidth(value);
            }
        }
        
        public bool stored_ClientWidth() {
            bool Result = false;
            return Result;
        }

        public TColor Color {
            get {
                TColor tmpFColor = this.FColor;
                return tmpFColor;
            }
            set {
                this.SetColor(value);
            }
        }
        
        public bool stored_Color() {
            bool Result = this.IsColorStored();
            return Result;
        }

        [BrowsableAttribute(false)]
        public TSizeConstraints Constraints {
            get {
                return this.FConstraints;
            }
            [param: In()] 
            set {
                this.SetConstraints(value);
            }
        }

        [BrowsableAttribute(false)]
        public TControlState ControlState {
            get {
                return this.FControlState;
            }
            set {
                this.FControlState = value;
            }
        }

        [BrowsableAttribute(false)]
        public TControlStyle ControlStyle {
            get {
                return this.FControlStyle;
            }
            set {
                this.FControlStyle = value;
            }
        }
        
        [BrowsableAttribute(false)]
        public TDockOrientation DockOrientation {
            get {
                return this.FDockOrientation;
            }
            set {
                this.FDockOrientation = value;
            }
        }
        
        [BrowsableAttribute(false)]
        public bool Floating {
            // Computed on each read from the host dock site and FloatingDockSiteClass.
            get {
                return this.GetFloating();
            }
        }
        
        [Borland.Delphi.TAliasType(typeof(TWinControl.TWinControlClass))]
        [BrowsableAttribute(false)]
        public TWinControl.TWinControlClass FloatingDockSiteClass {
            [return: Borland.Delphi.TAliasType(typeof(TWinControl.TWinControlClass))]
            get {
                return this.GetFloatingDockSiteClass();
            }
            [param: Borland.Delphi.TAliasType(typeof(TWinControl.TWinControlClass))] 
            set {
                this.FFloatingDockSiteClass = value;
            }
        }

        public TFont Font {
            get {
                TFont tmpGetFont = this.GetFont();
                return tmpGetFont;
            }
            set {
                this.SetFont(value);
            }
        }
        
        public bool stored_Font() {
            bool Result = this.IsFontStored();
            return Result;
        }

        [BrowsableAttribute(false)]
        public TWinControl HostDockSite {
            get {
                return this.FHostDockSite;
            }
            set {
                this.SetHostDockSite(value);
            }
        }

        [BrowsableAttribute(false)]
        public int LRDockWidth {
            get {
                return this.GetLRDockWidth();
            }
            set {
                // The setter stores the raw value; only the getter applies the fallback chain.
                this.FLRDockWidth = value;
            }
        }

        [BrowsableAttribute(false)]
        public TWinControl Parent {
            get {
                // Assigning goes through SetParent, which moves the control between parents'
                // lists.
                return this.GetParent();
            }
            set {
                this.SetParent(value);
            }
        }

        public bool ShowHint {
            get {
                bool tmpFShowHint = this.FShowHint;
                return tmpFShowHint;
            }
            set {
                this.SetShowHint(value);
            }
        }
        
        public bool stored_ShowHint() {
            bool Result = this.IsShowHintStored();
            return Result;
        }
        
        [BrowsableAttribute(false)]
        public int TBDockHeight {
            get {
                return this.GetTBDockHeight();
            }
            set {
                this.FTBDockHeight = value;
            }
        }

        [BrowsableAttribute(false)]
        public int UndockHeight {
            get {
                return this.GetUndockHeight();
            }
            set {
                // The setter stores the raw value; zero restores the fallback to the current size.
                this.FUndockHeight = value;
            }
        }

        [BrowsableAttribute(false)]
        public int UndockWidth {
            get {
                return this.GetUndockWidth();
            }
            set {
                this.FUndockWidth = value;
            }
        }
        
        public bool Visible {
            get {
                bool tmpFVisible = this.FVisible;
                return tmpFVisible;
            }
            set {
                this.SetVisible(value);
            }
        }
        
        public bool stored_Visible() {
            bool Result = this.IsVisibleStored();
            return Result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TWndMethod get_WindowProc() {
            // Perform reads the target through this accessor on every call.
            TWndMethod tmpFWindowProc = this.FWindowProc;
            return tmpFWindowProc;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_WindowProc(TWndMethod Value) {
            this.FWindowProc = Value;
        }

        /// <summary>
        /// Adding replaces Perform's target entirely; removing the current target leaves
        /// FWindowProc null until RestoreWndProc reinstalls WndProc.
        /// </summary>
        [BrowsableAttribute(false)]
        public event TWndMethod WindowProc
        {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add
                {
                    this.set_WindowProc(value); 
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if ((object)this.get_WindowProc() == (object)value)
                    {
                        this.set_WindowProc(null);
                    }
                }
        }

        [BrowsableAttribute(true)]
        public int Left {
            get {
                return this.FLeft;
            }
            set {
                // Each position and size setter goes through SetBounds and also records the
                // dimension in ScalingFlags.
                this.SetLeft(value);
            }
        }
        
        [BrowsableAttribute(true)]
        public int Top {
            get {
                return this.FTop;
            }
            set {
                this.SetTop(value);
            }
        }
        
        [BrowsableAttribute(true)]
        public int Width {
            get {
                return this.FWidth;
            }
            set {
                this.SetWidth(value);
            }
        }
        
        [BrowsableAttribute(true)]
        public int Height {
            get {
                return this.FHeight;
            }
            set {
                this.SetHeight(value);
            }
        }      
        
        [BrowsableAttribute(true), DefaultValueAttribute((short)0)]
        public TCursor Cursor {
            get {
                return this.FCursor;
            }
            set {
                this.SetCursor(value);
            }
        }

        public string Hint {
            get {
                string tmpFHint = this.FHint;
                return tmpFHint;
            }
            set {
                // The hint setter stores the value with no notification.
                this.FHint = value;
            }
        }
        
        public bool stored_Hint() {
            bool Result = this.IsHintStored();
            return Result;
        }

        [DefaultValueAttribute((short)1), BrowsableAttribute(true)]
        public THelpType HelpType {
            get {
                return this.FHelpType;
            }
            set {
                this.FHelpType = value;
            }
        }

        public string HelpKeyword {
            get {
                string tmpFHelpKeyword = this.FHelpKeyword;
                return tmpFHelpKeyword;
            }
            [param: In()]
            set {
                // Setting a keyword also switches HelpType outside loading.
                this.SetHelpKeyword(value);
            }
        }
        
        public bool stored_HelpKeyword() {
            bool Result = this.IsHelpContextStored();
            return Result;
        }

        public THelpContext HelpContext {
            get {
                THelpContext tmpFHelpContext = this.FHelpContext;
                return tmpFHelpContext;
            }
            [param: In()]
            set {
                this.SetHelpContext(value);
            }
        }
        
        public bool stored_HelpContext() {
            bool Result = this.IsHelpContextStored();
            return Result;
        }

        // Methods
        [return: TComponentName()]
        protected internal string GetName() {
            return TComponentHelper.GetName(this);
        }

        public string Name {
            [return: TComponentName()]
            get {
                // Name is held by TComponentHelper; the setter goes through the virtual SetName so
                // caption syncing applies.
                return GetName();
            }
            [param: In(), TComponentName()]
            set {
                SetName(value);
            }
        }

        public bool stored_Name() {
            return TComponentHelper.stored_Name(this);
        }
        
        [return: Variant()]
        protected internal object GetTag() {
            return TComponentHelper.GetTag(this);
        }

        [Variant()]
        [BrowsableAttribute(true)]
        public object Tag {
            [return: Variant()] 
            get {
                // Tag storage lives in TComponentHelper.
                return this.GetTag();
            }
            [param: Variant()] 
            set {
                this.SetTag(value);
            }
        }
        
        protected internal void SetTag([Variant()] object Value) {
            TComponentHelper.SetTag(this, Value);
        }
        
        protected internal void ChangeName([In(), TComponentName()] string NewName) {
            TComponentHelper.ChangeName(this, NewName);
        }
        
        protected internal virtual void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root) {
            // These members forward to TComponentHelper, which keeps ownership, child, naming,
            // notification and streaming state for this class; the explicit INonPersistent
            // implementations call the virtual versions so subclass overrides still run.
            TComponentHelper.GetChildren(this, Proc, Root);
       }

        void INonPersistent.GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root) {
           this.GetChildren(Proc, Root); 
        }

        protected internal virtual System.ComponentModel.Component GetChildOwner() {
            return TComponentHelper.GetChildOwner(this);
       }

        System.ComponentModel.Component INonPersistent.GetChildOwner() {
           return this.GetChildOwner(); 
        }

        protected internal virtual System.ComponentModel.Component GetChildParent() {
            return TComponentHelper.GetChildParent(this);
       }

        System.ComponentModel.Component INonPersistent.GetChildParent() {
           return this.GetChildParent(); 
        }
        
        protected internal virtual System.MarshalByRefObject GetOwner() {
            return TComponentHelper.GetOwner(this);
        }

        System.MarshalByRefObject IPersistentData.GetOwner() {
           return this.GetOwner(); 
        }

        protected internal TComponentSite GetSiteObject() {
            return TComponentHelper.GetSiteObject(this);
        }
        
        protected internal void HandleDisposed(Object  Sender, System.EventArgs  Args) {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void PaletteCreated() {
            TComponentHelper.PaletteCreated(this);
       }

        void INonPersistent.PaletteCreated() {
           this.PaletteCreated(); 
        }
        
        protected internal void SetAncestor(bool  Value) {
           TComponentHelper.SetAncestor(this, Value);
        }
        
        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool  SetChildren) {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(bool Value) {
            TComponentHelper.SetInline(this, Value);
        }
        
        protected internal void SetDesignInstance(bool  Value) {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order) {
            TComponentHelper.SetChildOrder(this, Child, Order);
       }

        void INonPersistent.SetChildOrder(System.ComponentModel.Component Child, int Order) {
           this.SetChildOrder(Child, Order); 
        }

        protected internal virtual void Updating() {
            TComponentHelper.Updating(this);
        }

        void INonPersistent.Updating() {
            this.Updating(); 
        }

        protected internal virtual void Updated() {
            TComponentHelper.Updated(this);
       }

        void INonPersistent.Updated() {
           this.Updated(); 
        }
        
        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [In()] string CurName, [In()] string NewName) {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
       }

        void INonPersistent.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName) {
           this.ValidateRename(AComponent, CurName, NewName); 
        }

        protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent) {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void INonPersistent.ValidateContainer(System.ComponentModel.Component AComponent) {
           this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(System.ComponentModel.Component  AComponent) {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void INonPersistent.ValidateInsert(System.ComponentModel.Component  AComponent) {
            this.ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer) {
            TComponentHelper.WriteState(this, Writer);
        }

        void INonPersistent.WriteState(TWriter Writer) {
            this.WriteState(Writer); 
        }
        
        public void DestroyComponents() {
            TComponentHelper.DestroyComponents(this);
        }
        
        public void Destroying() {
            TComponentHelper.Destroying(this);
        }
        
        public virtual bool ExecuteAction (TBasicAction Action) {
           return TComponentHelper.ExecuteAction(this, Action);
        }
        
        public System.ComponentModel.Component FindComponent([In()] string AName) {
            return TComponentHelper.FindComponent(this, AName);
        }
        
        public void FreeNotification(System.ComponentModel.Component AComponent) {
            TComponentHelper.FreeNotification(this, AComponent);
        }
        
        public void RemoveFreeNotification(System.ComponentModel.Component AComponent) {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }
        
        public TComponentEnumerator GetEnumerator() {
            return TComponentHelper.GetEnumerator(this);
        }
        
        public virtual string GetNamePath() {
           return TComponentHelper.GetNamePath(this);
        }
        
        public void InsertComponent(System.ComponentModel.Component AComponent) {
            TComponentHelper.InsertComponent(this, AComponent);
        }
        
        public void RemoveComponent(System.ComponentModel.Component AComponent) {
            TComponentHelper.RemoveComponent(this, AComponent);
        }
        
        public void SetSubComponent(bool IsSubComponent) {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }
        
        public virtual bool UpdateAction(TBasicAction Action) {
            return TComponentHelper.UpdateAction(this, Action);
        }

        public bool IsImplementorOf([In(), Borland.Delphi.IInterface] object I) {
            return TComponentHelper.IsImplementorOf(this, I);
        }
        
        public bool ReferenceInterface([In(), Borland.Delphi.IInterface] object I, TOperation Operation) {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        public static void ChangeComponentName(System.ComponentModel.Component Instance, [In()] string NewName) {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }
        
        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent) {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        public virtual void Assign(System.MarshalByRefObject Source) {
            // Assignment from another object is handled by TPersistentHelper; only AssignTo has
            // control-specific behaviour.
            TPersistentHelper.Assign(this, Source);
        }

        public virtual IDesignerNotify GetRootDesigner() {
            return TPersistentHelper.GetRootDesigner(this);        
        }

        public void Free() {
            // Free and ClassType forward to TObjectHelper.
            Borland.Delphi.TObjectHelper.Free(this);
        }
        
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.TClass))]
        public Borland.Delphi.TClass ClassType() {
            return Borland.Delphi.TObjectHelper.ClassType(this); 
        }

        [Borland.Delphi.TMethodAttribute(4U)]
        public static string ClassName(TControl.TControlClass Self) {
            return Borland.Delphi.TObjectHelper.ClassName(Self); 
        }

        [Borland.Delphi.TMethodAttribute(4U)]
        public static bool ClassNameIs(TControl.TControlClass Self, [In()] string Name) {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [Borland.Delphi.TMethodAttribute(4U)]
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.TClass))]
        public static Borland.Delphi.TClass ClassParent(TControl.TControlClass Self) {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        
        [Borland.Delphi.TMethodAttribute(4U)]
        public static System.Type ClassInfo(TControl.TControlClass Self) {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }

        [Borland.Delphi.TMethodAttribute(4U)]
        public static bool InheritsFrom(TControl.TControlClass Self, Borland.Delphi.TClass AClass) {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass); 
        }

        [Borland.Delphi.TMethodAttribute(4U)]
        public static System.Reflection.MemberInfo MethodAddress(TControl.TControlClass Self, [In()] string AName) {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }

        [Borland.Delphi.TMethodAttribute(4U)]
        public static string MethodName(TControl.TControlClass Self, System.Reflection.MemberInfo ACode) {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([In()] string AName) {
            return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message) {
            // Dispatch hands a message to TObjectHelper.Dispatch for this instance.
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }

        static TControl() {
            // Runs the Controls unit's type initializer before TControl's static use, so
            // unit-level state such as the capture control, Mouse and NullDockSite is set up.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
        }

        private static bool BackgroundClipped([In()] ref InvalidateControlFrame Frame, [In()] TControl Self) {
            // True when some visible opaque sibling earlier in the parent's FControls list covers
            // the whole rectangle, which InvalidateControl uses to skip erasing.
            TRect LapR;
            int i;
            TControl ControlI;
            TList List = Self.FParent.FControls;
            i = List.IndexOf(Self);
            // Only siblings with a lower index are scanned, from nearest to first; a control at
            // index 0, or missing (index -1), finds nothing.
            if ((i > 0)) {
                do {
                    --i;
                    ControlI = (List[i] as TControl);
                    if (ControlI.Visible && ((ControlI.ControlStyle & TControlStyle.csOpaque) != 0)) {
                        Borland.Vcl.Units.Types.IntersectRect(out LapR, Frame.Rect, ControlI.BoundsRect);
                        // Full coverage means the intersection equals the whole rectangle; a
                        // partial overlap does not count.
                        if (Borland.Vcl.Units.Types.EqualRect(LapR, Frame.Rect)) {
                            return true;
                        }
                    }
                }
                while (i > 0);
            }
            return false;      
        }

        private static bool ShouldWriteIsControl([In()] TControl  Self, [In()] ref DefinePropertiesFrame Frame) {
           // With an ancestor, IsControl is written only when it differs from the ancestor's
           // value; without one, only when true.
           bool tmpWriteMethod1;
           if (Frame.Filer.Ancestor != null) {
             tmpWriteMethod1 = (!(((Frame.Filer.Ancestor as TControl)).IsControl == Self.IsControl));
           }
           else {
              tmpWriteMethod1 = Self.IsControl;
           }
           return tmpWriteMethod1;
        }
        
        private static void MoveFloatingParent([In()] ref FloatControlFrame Frame, [In()] TControl  Self) {
           // Moves the floating parent so this control lands on the dock rectangle. The parent's
           // offset is the gap between the rectangle and the control's screen position; its size
           // keeps the extra space around the control. Example: R.Left 300, parent Left 100,
           // control at screen X 108 gives parent Left 292; R width 200, parent width 220, control
           // width 200 give width 220.
           TPoint TempPos = Self.Parent.ClientToScreen(Borland.Vcl.Units.Types.Point(Self.Left, Self.Top));
           TRect R = Frame.DockSource.DockRect;
           Self.Parent.BoundsRect = TRect.Bounds((((R.Left + Self.Parent.Left) - TempPos.X)), (((R.Top + Self.Parent.Top) - TempPos.Y)), (((R.Right - R.Left) + Self.Parent.Width) - Self.Width), (((R.Bottom - R.Top) + Self.Parent.Height) - Self.Height));
        }
        
        private static int MinIndex([In()] params double[] Data) {
            // Returns the index of the smallest element; ties keep the earlier index because only
            // a strictly smaller value replaces it. A null or empty array returns 0.
            int IndexLow2;
            int IndexHigh2;
            int Result = 0;
            int Index = 1;
            IndexHigh2 = ((Data != null? Data.Length : 0) - 1);
            for (IndexLow2 = Index; IndexLow2 <= IndexHigh2; IndexLow2++) {
                Index = IndexLow2;
                if ((Data[Index] < Data[Result])) {
                    Result = Index;
                }
            }
            return Result;
        }
    }
}
