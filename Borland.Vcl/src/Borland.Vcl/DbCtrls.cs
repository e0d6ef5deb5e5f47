/*
 * Puts a panel of ten speed buttons, one per dataset action, in front of the dataset reached
 * through FDataLink, and keeps the buttons sized, hinted and enabled to match. The constructor
 * builds the buttons with InitButtons and then their hints with InitHints. Size changes from
 * Loaded, SetBounds, SetVisible, WMSize and WMWindowPosChanging go through CalcMinSize and
 * SetSize, which share the width among the visible buttons. ActiveChanged, DataChanged and
 * EditingChanged enable only the actions the dataset state allows. A mouse click or key 32 reaches
 * BtnClick, which fires BeforeAction, runs the dataset call and then fires OnClick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Delphi.Units;
using Borland.Delphi;

namespace Borland.Vcl
{
  /// <summary>
  /// Sizing, hint and enable work is skipped while csLoading is set, and Loaded redoes it once
  /// loading ends.
  /// </summary>
  [Borland.Delphi.TUnitName("Borland.Vcl.DBCtrls")]
  public class TDBNavigator : TCustomPanel
  {
    /// <summary>
    /// Link to the data source; DataSource reads and writes go through it. Dispose frees it and
    /// sets it to null.
    /// </summary>
    internal TNavDataLink FDataLink;
    /// <summary>
    /// One bit per button, at bit position (int)button; a set bit makes that button visible.
    /// </summary>
    internal TButtonSet FVisibleButtons;
    /// <summary>
    /// Hints supplied by the user. Its OnChange is hooked to HintsChanged, so any change reapplies
    /// every button hint.
    /// </summary>
    internal TStrings FHints;
    /// <summary>
    /// Built once, on the first InitHints call, from BtnHintId for each of the ten buttons.
    /// </summary>
    internal TStrings FDefHints;
    /// <summary>
    /// Base width of a visible button, computed by SetSize as the width divided evenly by the count
    /// of visible buttons.
    /// </summary>
    internal int ButtonWidth;
    /// <summary>
    /// Smallest button size, 20 by 18, set in InitButtons and used by CalcMinSize as the floor.
    /// </summary>
    internal TPoint MinBtnSize;
    internal ENavClick FOnNavClick;
    internal ENavClick FBeforeAction;
    /// <summary>
    /// Button that is drawn as focused and that the keyboard moves between and clicks.
    /// </summary>
    internal TNavigateBtn FocusedButton;
    internal bool FConfirmDelete;
    internal bool FFlat;
    /// <summary>
    /// Ten buttons indexed by (int)TNavigateBtn. The constructor allocates the array and
    /// InitButtons fills it.
    /// </summary>
    protected internal TNavButton[] Buttons;
    
    /// <summary>
    /// Passes bnt the VDBConsts key that matches the button and returns its result. A value outside
    /// the ten listed buttons returns an empty string.
    /// </summary>
    internal string BtnHintId(TNavigateBtn AButton)
    {
      string Result;
      switch (AButton) {
        case TNavigateBtn.nbFirst:
          Result = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SFirstRecord");
          break;
        case TNavigateBtn.nbPrior:
          Result = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SPriorRecord");
          break;
        case TNavigateBtn.nbNext:
          Result = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SNextRecord");
          break;
        case TNavigateBtn.nbLast:
          Result = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SLastRecord");
          break;
        case TNavigateBtn.nbInsert:
          Result = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SInsertRecord");
          break;
        case TNavigateBtn.nbDelete:
          Result = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SDeleteRecord");
          break;
        case TNavigateBtn.nbEdit:
          Result = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SEditRecord");
          break;
        case TNavigateBtn.nbPost:
          Result = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SPostEdit");
          break;
        case TNavigateBtn.nbCancel:
          Result = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SCancelEdit");
          break;
        case TNavigateBtn.nbRefresh:
          Result = Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SRefreshRecord");
          break;
        default:
          Result = "";
          break;
      }
      return Result;
    }
    /// <summary>
    /// Records the pressed button as focused. If the panel is a tab stop without focus, it takes
    /// focus, and WMSetFocus then repaints the focused button. If the panel already has focus and
    /// the button changed, the old and new buttons are repainted so that the focus mark moves.
    /// </summary>
    internal void BtnMouseDown(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y)
    {
      TNavigateBtn OldFocus;
      OldFocus = FocusedButton;
      FocusedButton = (Sender as TNavButton).Index;
      if ((TabStop && (Borland.Vcl.Units.Windows.GetFocus() != Handle) && CanFocus())) {
        SetFocus();
      }
      else if ((TabStop && (Borland.Vcl.Units.Windows.GetFocus() == Handle) && (OldFocus != FocusedButton))) {
        Buttons[(int)OldFocus].Invalidate();
        Buttons[(int)FocusedButton].Invalidate();
      }
    }
    
    /// <summary>
    /// Shared OnClick handler for all ten buttons. It maps the sender back to its action through
    /// its Index.
    /// </summary>
    internal void ClickHandler(object Sender)
    {
      BtnClick((Sender as TNavButton).Index);
    }
    
    internal TDataSource GetDataSource()
    {
      TDataSource Result;
      Result = FDataLink.DataSource;
      return Result;
    }
    
    /// <summary>
    /// At design time, when not reading or writing the form and with no user hints, returns the
    /// default hints so that they can be seen and edited. In every other case it returns FHints,
    /// even when FHints is empty.
    /// </summary>
    internal TStrings GetHints()
    {
      TStrings Result;
      if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csWriting) == 0) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0) && (FHints.Count == 0))) {
        Result = FDefHints;
      }
      else {
        Result = FHints;
      }
      return Result;
    }
    
    /// <summary>
    /// OnChange handler of FHints.
    /// </summary>
    internal void HintsChanged(object Sender)
    {
      InitHints();
    }
    
    /// <summary>
    /// Creates the ten buttons left to right, each 20 by 18 and placed at X = 0, 20, 40 and so on.
    /// SetSize later replaces these bounds. Each glyph is loaded from the resource "DBN_" plus the
    /// BtnTypeName entry in this assembly, and holds two images.
    /// </summary>
    internal void InitButtons()
    {
      System.Reflection.Assembly thisExe;
      TNavButton Btn;
      TNavigateBtn nb;
      int X;
      string s;
      thisExe = System.Reflection.Assembly.GetExecutingAssembly();
      MinBtnSize = Borland.Vcl.Units.Types.Point(20, 18);
      X = 0;
      nb = TNavigateBtn.nbFirst;
      do {
        Btn = new TNavButton(this);
        Btn.Flat = Flat;
        Btn.Index = nb;
        // The test nb < 16 keeps the shift inside the 16-bit set.
        Btn.Visible = (((int)nb < 16) && (((ushort)FVisibleButtons & (1 << (int)nb)) != 0));
        Btn.Enabled = true;
        Btn.SetBounds(X, 0, MinBtnSize.X, MinBtnSize.Y);
        s = "DBN_%s";
        Btn.Glyph.LoadFromResourceName(Borland.Vcl.Units.SysUtils.Format(s, new System.Object[] { Borland.Vcl.Units.DBCtrls.BtnTypeName[(int)nb] }), "Borland.Vcl.DBCtrls", thisExe, null);
        Btn.NumGlyphs = TNumGlyphs.n2Glyphs;
        Btn.Enabled = false;
        Btn.Enabled = true;
        Btn.set_OnClick(new TNotifyEvent(this.ClickHandler));
        Btn.set_OnMouseDown(new TMouseEvent(this.BtnMouseDown));
        Btn.Parent = this;
        Buttons[(int)nb] = Btn;
        X += MinBtnSize.X;
        // Steps the enum through its byte value; the loop ends after nbRefresh.
        nb = (TNavigateBtn)(int)(((byte)(nb)) + 1);
      } while (nb <= TNavigateBtn.nbRefresh);
      // Only the buttons at indexes 1 and 2 get nsAllowTimer.
      Buttons[1].NavStyle |= TNavButtonStyle.nsAllowTimer;
      Buttons[2].NavStyle |= TNavButtonStyle.nsAllowTimer;
    }
    
    /// <summary>
    /// Applies the hints in layers. First each button gets its default hint, then each non-empty
    /// line of FHints replaces the hint of the button at that position. For example, FHints holding
    /// "", "Back" changes only button 1. Lines after the tenth are ignored.
    /// </summary>
    internal void InitHints()
    {
      TNavigateBtn nb;
      int I;
      if ((FDefHints == null)) {
        FDefHints = new TStringList();
        nb = TNavigateBtn.nbFirst;
        do {
          FDefHints.Add(BtnHintId(nb));
          nb = (TNavigateBtn)(int)(((byte)(nb)) + 1);
        } while (nb <= TNavigateBtn.nbRefresh);
      }
      nb = TNavigateBtn.nbFirst;
      do {
        Buttons[(int)nb].Hint = FDefHints.get_Strings((int)nb);
        nb = (TNavigateBtn)(int)(((byte)(nb)) + 1);
      } while (nb <= TNavigateBtn.nbRefresh);
      nb = TNavigateBtn.nbFirst;
      for ( I = 0; (I <= FHints.Count -1); I++) {
        if ((!string.IsNullOrEmpty(FHints.get_Strings(I)))) {
          Buttons[(int)nb].Hint = FHints.get_Strings(I);
        }
        // Stops once the last button is reached, so extra hint lines cannot index past the array.
        if ((nb == TNavigateBtn.nbRefresh))
          break;
        nb = (TNavigateBtn)(int)(((byte)(nb)) + 1);
      }
    }
    
    /// <summary>
    /// While the form is loading, the button state is left for Loaded to set. FreeNotification
    /// makes the new source report its removal to Notification, which then clears the reference.
    /// </summary>
    internal void SetDataSource(TDataSource Value)
    {
      FDataLink.DataSource = Value;
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) {
        ActiveChanged();
      }
      Value?.FreeNotification(this);
    }
    
    /// <summary>
    /// Passes the new Flat value to every button, and only when it differs from the current one.
    /// </summary>
    internal void SetFlat(bool Value)
    {
      TNavigateBtn I;
      if ((FFlat != Value)) {
        FFlat = Value;
        I = TNavigateBtn.nbFirst;
        do {
          Buttons[(int)I].Flat = Value;
          I = (TNavigateBtn)(int)(((byte)(I)) + 1);
        } while (I <= TNavigateBtn.nbRefresh);
      }
    }
    
    /// <summary>
    /// Text equal to the defaults clears FHints, so GetHints falls back to the defaults and no
    /// duplicate list is kept. Either branch changes FHints, which reapplies the hints through
    /// HintsChanged.
    /// </summary>
    internal void SetHints(TStrings Value)
    {
      if (((Value.Text ?? "") == (FDefHints.Text ?? ""))) {
        FHints.Clear();
      }
      else {
        FHints.Assign(Value);
      }
    }
    
    /// <summary>
    /// Lays out the buttons for a requested size and may change W and H. With Align alNone and 10
    /// visible buttons, 241 becomes 240 in CalcMinSize, ButtonWidth is 24 and there is no
    /// remainder. With another Align and W = 245, each button is 24 wide and vW = 5 extra pixels
    /// remain.
    /// </summary>
    internal void SetSize(ref int W, ref int H)
    {
      int Min;
      int N;
      int rem;
      int vW;
      int X;
      TNavigateBtn I;
      // Does nothing while loading or before InitButtons has filled the array.
      if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) && (Buttons[0] != null))) {
        CalcMinSize(ref W, ref H);
        Min = 0;
        N = 0;
        I = TNavigateBtn.nbFirst;
        do {
          if ((Buttons[(int)I].Visible)) {
            N++;
          }
          I = (TNavigateBtn)(int)(((byte)(I)) + 1);
        } while (I <= TNavigateBtn.nbRefresh);
        // With no visible button the count is taken as 1, so the division below cannot be by zero.
        if ((N == 0)) {
          N++;
        }
        ButtonWidth = W / N;
        Min = N * ButtonWidth;
        // Only an unaligned navigator is shrunk to an exact multiple of the button width. An
        // aligned one keeps its width and spreads the remainder instead.
        if (Align == TAlign.alNone) W = Min;
        rem = 0;
        vW = W - Min;
        // Min now works as an error term that starts at N/2. For N = 10 and vW = 5 it goes 0,
        // -5+10, 0, 5 and so on, so every second visible button gets one extra pixel and the
        // widths add up to 245.
        Min = N / 2;
        I = TNavigateBtn.nbFirst;
        do {
          if (Buttons[(int)I].Visible) {
            X = 0;
            if (vW != 0) {
              Min -= vW;
              if (Min < 0) {
                Min += N;
                X = 1;
              }
            }
            Buttons[(int)I].SetBounds(rem, 0, ButtonWidth + X, Height);
            rem += ButtonWidth + X;
          }
          else {
            // Hidden buttons are moved just past the right edge instead of being given zero size.
            Buttons[(int)I].SetBounds(Width + 1, 0, ButtonWidth, Height);
          }
          I = (TNavigateBtn)(int)(((byte)(I)) + 1);
        } while (I <= TNavigateBtn.nbRefresh);
      }
    }
    
    /// <summary>
    /// Updates each button's visibility from the new set. It then works out the layout from the
    /// current size and applies any size change through the base SetBounds, which bypasses this
    /// class's override.
    /// </summary>
    internal void SetVisible(TButtonSet Value)
    {
      TNavigateBtn I;
      int Save;
      int HSave;
      Save = Width;
      HSave = Height;
      FVisibleButtons = Value;
      I = TNavigateBtn.nbFirst;
      do {
        Buttons[(int)I].Visible = (((int)I < 16) && (((ushort)FVisibleButtons & (1 << (int)I)) != 0));
        I = (TNavigateBtn)(int)(((byte)(I)) + 1);
      } while (I <= TNavigateBtn.nbRefresh);
      SetSize(ref Save, ref HSave);
      if (((Save != Width) || (HSave != Height))) {
        base.SetBounds(Left, Top, Save, HSave);
      }
      Invalidate();
    }
    
    /// <summary>
    /// Lays the buttons out again for the new client size once the base handler has run.
    /// </summary>
    [Borland.Delphi.MessageMethod(5)]
    public virtual void WMSize(ref TWMSize Message)
    {
      int W;
      int H;
      base.WMSize(ref Message);
      W = Width;
      H = Height;
      SetSize(ref W, ref H);
    }
    
    /// <summary>
    /// Repaints the focused button so that its focus mark appears. The button that loses focus is
    /// repainted the same way.
    /// </summary>
    [Borland.Delphi.MessageMethod(7)]
    public virtual void WMSetFocus(ref TWMSetFocus Message)
    {
      Buttons[(int)FocusedButton].Invalidate();
    }
    
    [Borland.Delphi.MessageMethod(8)]
    public virtual void WMKillFocus(ref TWMKillFocus Message)
    {
      Buttons[(int)FocusedButton].Invalidate();
    }
    
    /// <summary>
    /// Sets the message result to 1.
    /// </summary>
    [Borland.Delphi.MessageMethod(135)]
    public virtual void WMGetDlgCode(ref TWMNoParams Message)
    {
      Message.Result = 1;
    }
    
    /// <summary>
    /// After the enabled state changes, updates the buttons, except while the form is loading.
    /// </summary>
    [Borland.Delphi.MessageMethod(45068)]
    public virtual void CMEnabledChanged(ref TMessage Message)
    {
      base.CMEnabledChanged(ref Message);
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) {
        ActiveChanged();
      }
    }
    
    /// <summary>
    /// If bit 1 of the flags is clear, the proposed size is raised to the minimum and, when
    /// unaligned, rounded down to a multiple of the visible count before the window takes it.
    /// </summary>
    [Borland.Delphi.MessageMethod(70)]
    public virtual void WMWindowPosChanging(ref TWMWindowPosMsg Message)
    {
      tagWINDOWPOS W;
      base.WMWindowPosChanging(ref Message);
      if ((1 & Message.WindowPos.flags) == 0) {
        W = Message.WindowPos;
        CalcMinSize(ref W.cx, ref W.cy);
        Message.WindowPos = W;
      }
    }
    
    /// <summary>
    /// The buttons at indexes 0 and 1 need a dataset that is not at Bof, and those at 2 and 3 need
    /// one not at Eof. Index 5 needs a modifiable dataset that is not at both Bof and Eof.
    /// </summary>
    protected internal void DataChanged()
    {
      bool FirstEnabled;
      bool LastEnabled;
      FirstEnabled = ((Enabled) && FDataLink.Active && (!FDataLink.DataSet.Bof));
      LastEnabled = ((Enabled) && FDataLink.Active && (!FDataLink.DataSet.Eof));
      Buttons[0].Enabled = FirstEnabled;
      Buttons[1].Enabled = FirstEnabled;
      Buttons[2].Enabled = LastEnabled;
      Buttons[3].Enabled = LastEnabled;
      Buttons[5].Enabled = ((Enabled) && FDataLink.Active && FDataLink.DataSet.CanModify && ((!FDataLink.DataSet.Bof) || (!FDataLink.DataSet.Eof)));
    }
    
    /// <summary>
    /// Indexes 4 and 9 only need a modifiable dataset. Index 6 is enabled only when not editing,
    /// and 7 and 8 only while editing.
    /// </summary>
    protected internal void EditingChanged()
    {
      bool CanModify;
      CanModify = ((Enabled) && FDataLink.Active && FDataLink.DataSet.CanModify);
      Buttons[4].Enabled = CanModify;
      Buttons[6].Enabled = ((CanModify) && (!FDataLink.Editing));
      Buttons[7].Enabled = ((CanModify) && FDataLink.Editing);
      Buttons[8].Enabled = ((CanModify) && FDataLink.Editing);
      Buttons[9].Enabled = CanModify;
    }
    
    /// <summary>
    /// Disables every button when the navigator is disabled or the link is inactive. Otherwise it
    /// sets each button from the data and editing state.
    /// </summary>
    protected internal void ActiveChanged()
    {
      TNavigateBtn I;
      if ((!Enabled) || (!FDataLink.Active)) {
        I = TNavigateBtn.nbFirst;
        do {
          Buttons[(int)I].Enabled = false;
          I = (TNavigateBtn)(int)(((byte)(I)) + 1);
        } while (I <= TNavigateBtn.nbRefresh);
      }
      else {
        DataChanged();
        EditingChanged();
      }
    }
    
    /// <summary>
    /// Loading suppressed sizing and button updates, so this runs them once. SetSize must come
    /// first so the base SetBounds gets the adjusted size.
    /// </summary>
    protected internal override void Loaded()
    {
      int W;
      int H;
      base.Loaded();
      W = Width;
      H = Height;
      SetSize(ref W, ref H);
      if (((W != Width) || (H != Height))) {
        base.SetBounds(Left, Top, W, H);
      }
      InitHints();
      ActiveChanged();
    }
    
    /// <summary>
    /// Key 37 moves focus left to the previous visible button, but it stops at index 0 whether or
    /// not that button is visible. Key 39 moves right only if a visible button is found. Key 32
    /// clicks the focused button when it is enabled. Other keys are ignored.
    /// </summary>
    protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
    {
      TNavigateBtn nb;
      TNavigateBtn sb;
      sb = FocusedButton;
      switch (Key) {
        case 37:
          nb = FocusedButton;
          do {
            if ((int)nb > 0) {
              nb = (TNavigateBtn)(int)(((byte)(nb)) - 1);
            }
          } while ((nb != TNavigateBtn.nbFirst) && (!Buttons[(int)nb].Visible));
          if ((nb != FocusedButton)) {
            FocusedButton = nb;
            Buttons[(int)sb].Invalidate();
            Buttons[(int)FocusedButton].Invalidate();
          }
          break;
        case 32:
          if ((Buttons[(int)FocusedButton].Enabled)) {
            ((TSpeedButton)(Buttons[(int)FocusedButton])).Click();
          }
          break;
        case 39:
          if ((sb < TNavigateBtn.nbRefresh)) {
            nb = sb;
            do {
              nb = (TNavigateBtn)(int)(((byte)(nb)) + 1);
            } while (nb != TNavigateBtn.nbRefresh && (!Buttons[(int)nb].Visible));
            if ((Buttons[(int)nb].Visible)) {
              FocusedButton = nb;
              Buttons[(int)sb].Invalidate();
              Buttons[(int)nb].Invalidate();
            }
          }
          break;
      }
    }
    
    /// <summary>
    /// Drops the data source when it is destroyed. The FDataLink null check avoids reading
    /// DataSource after Dispose has freed the link.
    /// </summary>
    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if ((Operation == TOperation.opRemove && (FDataLink != null) && (Object.Equals(AComponent, DataSource)))) {
        DataSource = null;
      }
    }
    
    /// <summary>
    /// Raises W to at least 20 times the visible count (with 1 used when none are visible) and H to
    /// at least 18. When unaligned it also rounds W down to a multiple of the count, for example
    /// 241 with 10 buttons becomes 240.
    /// </summary>
    protected internal void CalcMinSize(ref int W, ref int H)
    {
      TNavigateBtn I;
      int Count;
      int Min;
      if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) && (Buttons[0] != null))) {
        Count = 0;
        I = TNavigateBtn.nbFirst;
        do {
          if ((Buttons[(int)I].Visible)) {
            Count++;
          }
          I = (TNavigateBtn)(int)(((byte)(I)) + 1);
        } while (I <= TNavigateBtn.nbRefresh);
        if (Count == 0) {
          Count++;
        }
        Min = Count * MinBtnSize.X;
        W = System.Math.Max(W, Min);
        Min = MinBtnSize.Y;
        H = System.Math.Max(H, Min);
        if (Align == TAlign.alNone) W = W / Count * Count;
      }
    }
    
    public TDBNavigator(Component AOwner) : base(AOwner)
    {
      // The array must exist before InitButtons and any sizing code read it.
      Buttons = new TNavButton [ 10 ];
      ControlStyle = ControlStyle & ~(TControlStyle.csAcceptsControls | TControlStyle.csSetCaption) | TControlStyle.csOpaque;
      if (!Borland.Vcl.Units.Controls.NewStyleControls) {
        ControlStyle = ControlStyle | TControlStyle.csFramed;
      }
      FDataLink = new TNavDataLink(this);
      // All ten buttons visible, which matches the default value 1023, bits 0 to 9.
      FVisibleButtons = TButtonSet.nbFirst | TButtonSet.nbPrior | TButtonSet.nbNext | TButtonSet.nbLast | TButtonSet.nbInsert | TButtonSet.nbDelete | TButtonSet.nbEdit | TButtonSet.nbPost | TButtonSet.nbCancel | TButtonSet.nbRefresh;
      FHints = new TStringList();
      (FHints as TStringList).set_OnChange(new TNotifyEvent(this.HintsChanged));
      // InitButtons must run before InitHints, because InitHints writes each button's Hint.
      InitButtons();
      InitHints();
      BevelOuter = TBevelCut.bvNone;
      BevelInner = TBevelCut.bvNone;
      Width = 241;
      Height = 25;
      ButtonWidth = 0;
      FocusedButton = TNavigateBtn.nbFirst;
      FConfirmDelete = true;
      FullRepaint = false;
    }
    
    /// <summary>
    /// Frees the default hints, the data link and the user hints, setting each field to null, then
    /// disposes the base. The Disposed_ flag makes a second call do nothing.
    /// </summary>
    public override void Dispose()
    {
      if (!Disposed_) {
        object DefHints = FDefHints;
        Borland.Vcl.Units.SysUtils.FreeAndNil(ref DefHints);
        FDefHints = DefHints as TStrings;
        object DataLink = FDataLink;
        Borland.Vcl.Units.SysUtils.FreeAndNil(ref DataLink);
        FDataLink = DataLink as TNavDataLink;
        object Hints = FHints;
        Borland.Vcl.Units.SysUtils.FreeAndNil(ref Hints);
        FHints = Hints as TStrings;
        base.Dispose();
        Disposed_ = true;
      }
    }
    
    /// <summary>
    /// Reports no children, so the buttons the constructor creates are not streamed as child
    /// components.
    /// </summary>
    protected internal override void GetChildren(TGetChildProc Proc, Component Root)
    {
    }
    
    /// <summary>
    /// Before a window handle exists, applies the navigator's sizing rules here. Once a handle
    /// exists, WMWindowPosChanging and WMSize apply them instead.
    /// </summary>
    public override void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
    {
      int W;
      int H;
      W = AWidth;
      H = AHeight;
      if (!HandleAllocated()) {
        SetSize(ref W, ref H);
      }
      base.SetBounds(ALeft, ATop, W, H);
    }
    
    /// <summary>
    /// Runs the dataset action only when a data source is set and its state is not dsInactive.
    /// BeforeAction fires first, but not at design time. OnClick fires afterwards even when no
    /// action ran, again not at design time.
    /// </summary>
    public virtual void BtnClick(TNavigateBtn Index)
    {
      if (DataSource != null && (DataSource.State != TDataSetState.dsInactive)) {
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0) {
          if (FBeforeAction != null) {
            FBeforeAction(this, Index);
          }
        }
        switch (Index) {
          case TNavigateBtn.nbPrior:
            DataSource.DataSet.Prior();
            break;
          case TNavigateBtn.nbNext:
            DataSource.DataSet.Next();
            break;
          case TNavigateBtn.nbFirst:
            DataSource.DataSet.First();
            break;
          case TNavigateBtn.nbLast:
            DataSource.DataSet.Last();
            break;
          case TNavigateBtn.nbInsert:
            DataSource.DataSet.Insert();
            break;
          case TNavigateBtn.nbEdit:
            DataSource.DataSet.Edit();
            break;
          case TNavigateBtn.nbCancel:
            DataSource.DataSet.Cancel();
            break;
          case TNavigateBtn.nbPost:
            DataSource.DataSet.Post();
            break;
          case TNavigateBtn.nbRefresh:
            DataSource.DataSet.Refresh();
            break;
          case TNavigateBtn.nbDelete:
            // Deletes without asking when ConfirmDelete is off. Otherwise it deletes on any dialog
            // result other than 2.
            if ((!FConfirmDelete || (Borland.Vcl.Units.Dialogs.MessageDlg(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.VDBConsts), "Borland.Vcl.VDBConsts:SDeleteRecordQuestion"), TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbOK | TMsgDlgButtons.mbCancel, 0) != 2))) {
              DataSource.DataSet.Delete();
            }
            break;
        }
      }
      if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)) {
        if (FOnNavClick != null) {
          FOnNavClick(this, Index);
        }
      }
    }

    [BrowsableAttribute(true)]
    public TDataSource DataSource { get => GetDataSource(); set => SetDataSource(value); }
    /// <summary>
    /// 1023 sets bits 0 to 9, one for each button.
    /// </summary>
    [DefaultValue((short)1023)]
    [BrowsableAttribute(true)]
    public TButtonSet VisibleButtons { get => FVisibleButtons; set => SetVisible(value); }
    [DefaultValue((short)0)]
    [BrowsableAttribute(true)]
    public new TAlign Align { get => base.Align; set => base.Align = value; }
    public new TAnchors Anchors { get => base.Anchors; set => base.Anchors = value; }
    public new bool stored_Anchors()
    {
      bool Result;
      Result = base.stored_Anchors();
      return Result;
    }
    [BrowsableAttribute(true)]
    public new TSizeConstraints Constraints { get => base.Constraints; set => base.Constraints = value; }
    [BrowsableAttribute(true)]
    [DefaultValue((short)(-12))]
    public new TCursor DragCursor { get => base.DragCursor; set => base.DragCursor = value; }
    [DefaultValue((short)0)]
    [BrowsableAttribute(true)]
    public new TDragKind DragKind { get => base.DragKind; set => base.DragKind = value; }
    [DefaultValue((short)0)]
    [BrowsableAttribute(true)]
    public new TDragMode DragMode { get => base.DragMode; set => base.DragMode = value; }
    public new bool Enabled { get => base.Enabled; set => base.Enabled = value; }
    public new bool stored_Enabled()
    {
      bool Result;
      Result = base.stored_Enabled();
      return Result;
    }
    [BrowsableAttribute(true)]
    [DefaultValue((short)0)]
    public bool Flat { get => FFlat; set => SetFlat(value); }
    public new bool Ctl3D { get => base.Ctl3D; set => base.Ctl3D = value; }
    public new bool stored_Ctl3D()
    {
      bool Result;
      Result = base.stored_Ctl3D();
      return Result;
    }
    [BrowsableAttribute(true)]
    public TStrings Hints { get => GetHints(); set => SetHints(value); }
    [DefaultValue((short)(-1))]
    [BrowsableAttribute(true)]
    public new bool ParentCtl3D { get => base.ParentCtl3D; set => base.ParentCtl3D = value; }
    [DefaultValue((short)(-1))]
    [BrowsableAttribute(true)]
    public new bool ParentShowHint { get => base.ParentShowHint; set => base.ParentShowHint = value; }
    [BrowsableAttribute(true)]
    public new TPopupMenu PopupMenu { get => base.PopupMenu; set => base.PopupMenu = value; }
    /// <summary>
    /// -1 as the default value stands for true, which matches the constructor.
    /// </summary>
    [BrowsableAttribute(true)]
    [DefaultValue((short)(-1))]
    public bool ConfirmDelete { get => FConfirmDelete; set => FConfirmDelete = value; }
    public new bool ShowHint { get => base.ShowHint; set => base.ShowHint = value; }
    public new bool stored_ShowHint()
    {
      bool Result;
      Result = base.stored_ShowHint();
      return Result;
    }
    [DefaultValue((short)(-1))]
    [BrowsableAttribute(true)]
    public new TTabOrder TabOrder { get => base.TabOrder; set => base.TabOrder = value; }
    [BrowsableAttribute(true)]
    [DefaultValue((short)0)]
    public new bool TabStop { get => base.TabStop; set => base.TabStop = value; }
    public new bool Visible { get => base.Visible; set => base.Visible = value; }
    public new bool stored_Visible()
    {
      bool Result;
      Result = base.stored_Visible();
      return Result;
    }
    /// <summary>
    /// Holds one handler only: adding replaces the current one, and removing clears it only if the
    /// same handler is passed.
    /// </summary>
    public event ENavClick BeforeAction
    {
    add {
      set_BeforeAction(value);
    }
    remove {
      if ((get_BeforeAction() == value)) {
        set_BeforeAction(null);
      }
    }
    }
    
    /// <summary>
    /// Like BeforeAction this holds a single handler, stored in FOnNavClick and fired by BtnClick.
    /// It hides the base OnClick.
    /// </summary>
    public event ENavClick OnClick
    {
    add {
      set_OnClick(value);
    }
    remove {
      if ((get_OnClick() == value)) {
        set_OnClick(null);
      }
    }
    }
    
    /// <summary>
    /// These events and the accessors below pass straight to the base control.
    /// </summary>
    public new event TContextPopupEvent OnContextPopup
    {
    add {
      base.OnContextPopup += value;
    }
    remove {
      base.OnContextPopup -= value;
    }
    }
    
    public new event TNotifyEvent OnDblClick
    {
    add {
      base.OnDblClick += value;
    }
    remove {
      base.OnDblClick -= value;
    }
    }
    
    public new event TDragDropEvent OnDragDrop
    {
    add {
      base.OnDragDrop += value;
    }
    remove {
      base.OnDragDrop -= value;
    }
    }
    
    public new event TDragOverEvent OnDragOver
    {
    add {
      base.OnDragOver += value;
    }
    remove {
      base.OnDragOver -= value;
    }
    }
    
    public new event TEndDragEvent OnEndDock
    {
    add {
      base.OnEndDock += value;
    }
    remove {
      base.OnEndDock -= value;
    }
    }
    
    public new event TEndDragEvent OnEndDrag
    {
    add {
      base.OnEndDrag += value;
    }
    remove {
      base.OnEndDrag -= value;
    }
    }
    
    public new event TNotifyEvent OnEnter
    {
    add {
      base.OnEnter += value;
    }
    remove {
      base.OnEnter -= value;
    }
    }
    
    public new event TNotifyEvent OnExit
    {
    add {
      base.OnExit += value;
    }
    remove {
      base.OnExit -= value;
    }
    }
    
    public new event TNotifyEvent OnResize
    {
    add {
      base.OnResize += value;
    }
    remove {
      base.OnResize -= value;
    }
    }
    
    public new event TStartDockEvent OnStartDock
    {
    add {
      base.OnStartDock += value;
    }
    remove {
      base.OnStartDock -= value;
    }
    }
    
    public new event TStartDragEvent OnStartDrag
    {
    add {
      base.OnStartDrag += value;
    }
    remove {
      base.OnStartDrag -= value;
    }
    }
    
    /// <summary>
    /// Synchronized, so reads and writes of the handler lock on this instance.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public ENavClick get_BeforeAction()
    {
      ENavClick Result;
      Result = FBeforeAction;
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_BeforeAction(ENavClick Value)
    {
      FBeforeAction = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public ENavClick get_OnClick()
    {
      ENavClick Result;
      Result = FOnNavClick;
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnClick(ENavClick Value)
    {
      FOnNavClick = Value;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TContextPopupEvent get_OnContextPopup()
    {
      TContextPopupEvent Result;
      Result = base.get_OnContextPopup();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnContextPopup(TContextPopupEvent Value)
    {
      base.set_OnContextPopup(Value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TNotifyEvent get_OnDblClick()
    {
      TNotifyEvent Result;
      Result = base.get_OnDblClick();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnDblClick(TNotifyEvent Value)
    {
      base.set_OnDblClick(Value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TDragDropEvent get_OnDragDrop()
    {
      TDragDropEvent Result;
      Result = base.get_OnDragDrop();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnDragDrop(TDragDropEvent Value)
    {
      base.set_OnDragDrop(Value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TDragOverEvent get_OnDragOver()
    {
      TDragOverEvent Result;
      Result = base.get_OnDragOver();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnDragOver(TDragOverEvent Value)
    {
      base.set_OnDragOver(Value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TEndDragEvent get_OnEndDock()
    {
      TEndDragEvent Result;
      Result = base.get_OnEndDock();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnEndDock(TEndDragEvent Value)
    {
      base.set_OnEndDock(Value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TEndDragEvent get_OnEndDrag()
    {
      TEndDragEvent Result;
      Result = base.get_OnEndDrag();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnEndDrag(TEndDragEvent Value)
    {
      base.set_OnEndDrag(Value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TNotifyEvent get_OnEnter()
    {
      TNotifyEvent Result;
      Result = base.get_OnEnter();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnEnter(TNotifyEvent Value)
    {
      base.set_OnEnter(Value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TNotifyEvent get_OnExit()
    {
      TNotifyEvent Result;
      Result = base.get_OnExit();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnExit(TNotifyEvent Value)
    {
      base.set_OnExit(Value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TNotifyEvent get_OnResize()
    {
      TNotifyEvent Result;
      Result = base.get_OnResize();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnResize(TNotifyEvent Value)
    {
      base.set_OnResize(Value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TStartDockEvent get_OnStartDock()
    {
      TStartDockEvent Result;
      Result = base.get_OnStartDock();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnStartDock(TStartDockEvent Value)
    {
      base.set_OnStartDock(Value);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new TStartDragEvent get_OnStartDrag()
    {
      TStartDragEvent Result;
      Result = base.get_OnStartDrag();
      return Result;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
    public new void set_OnStartDrag(TStartDragEvent Value)
    {
      base.set_OnStartDrag(Value);
    }
    /// <summary>
    /// Runs the type initializer of the DBCtrls unit class, which holds BtnTypeName used by
    /// InitButtons, before the navigator is used.
    /// </summary>
    static TDBNavigator()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBCtrls).TypeHandle);
    }
    
    /// <summary>
    /// Keeps one shared instance in bna, records TDBNavigator's type handle and takes wn.bju as its
    /// FClassParent. Its override builds a TDBNavigator for a given owner.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [CLSCompliant(false)]
    public new class zt : Borland.Vcl.TCustomPanel.wn
    {
      public static zt bna = new zt();
      public zt()
      {
        FInstanceTypeHandle = typeof(TDBNavigator).TypeHandle;
        FClassParent = Borland.Vcl.TCustomPanel.wn.bju;
      }
      
      /// <summary>
      /// Makes sure TDBNavigator's own type initializer has run before this class is used.
      /// </summary>
      static zt()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TDBNavigator).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307(Component AOwner)
      {
        object Result;
        Result = new TDBNavigator(AOwner);
        return Result;
      }
    }
  }
}
