/*
 * Implements a borderless masked edit box that edits the cell at the Col and Row of the grid
 * assigned by SetGrid. UpdateContents loads that cell's mask, text and length limit from the grid.
 * Move and UpdateLoc position and show the box, and Hide shrinks it away. Navigation keys go to
 * the grid's KeyDown; other keys first fire the grid's OnKeyDown handler and then get normal
 * editing. Paste, cut, clear and typing are gated by the grid's CanEditModify, and mouse wheel,
 * double clicks and key-ups are handed to the grid.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{

[Borland.Delphi.TUnitName("Borland.Vcl.Grids")]
public class  TInplaceEdit : TCustomMaskEdit
{
	private const int WM_SETFOCUS = 0x0007;
	private const int WM_GETDLGCODE = 0x0087;
	private const int WM_LBUTTONDOWN = 0x0201;
	private const int WM_LBUTTONDBLCLK = 0x0203;
	private const int WM_CUT = 0x0300;
	private const int WM_PASTE = 0x0302;
	private const int WM_CLEAR = 0x0303;
	private const int CM_SHOWINGCHANGED = 0xB000 + 25;

	private const int DLGC_WANTTAB = 0x0002;
	private const uint ES_MULTILINE = 0x0004u;

	private const uint SWP_NOZORDER = 0x0004u;
	private const uint SWP_NOREDRAW = 0x0008u;
	private const uint SWP_SHOWWINDOW = 0x0040u;
	private const uint SWP_HIDEWINDOW = 0x0080u;

	private const uint EM_SETSEL = 0x00B1u;
	private const uint EM_SETRECTNP = 0x00B4u;
	private const uint EM_SCROLLCARET = 0x00B7u;
	private const uint EM_CHARFROMPOS = 0x00D7u;

	private const ushort VK_TAB = 9;
	private const ushort VK_ESCAPE = 27;
	private const ushort VK_PRIOR = 33;
	private const ushort VK_NEXT = 34;
	private const ushort VK_END = 35;
	private const ushort VK_HOME = 36;
	private const ushort VK_LEFT = 37;
	private const ushort VK_UP = 38;
	private const ushort VK_RIGHT = 39;
	private const ushort VK_DOWN = 40;
	private const ushort VK_INSERT = 45;
	private const ushort VK_DELETE = 46;
	private const ushort VK_F2 = 113;

	/// <summary>
	/// Carries the shift state to the static key helpers by reference, so every helper sees the
	/// same value.
	/// </summary>
	private struct KeyState
	{
		public TShiftState Shift;
	}

	internal TCustomGrid FGrid;
	/// <summary>
	/// Compared against the message time in WndProc to turn a quick second button press into a
	/// double click.
	/// </summary>
	internal int FClickTime;

	/// <summary>
	/// An empty rectangle hides the editor instead. Otherwise Redraw ends up true when it was
	/// requested or when the window is not yet visible. The window is shown without redraw so that
	/// BoundsChanged can reset the text rectangle first.
	/// </summary>
	internal void InternalMove([In] TRect Loc, bool Redraw)
	{
		if (Borland.Vcl.Units.Types.IsRectEmpty(Loc))
		{
			Hide();
		}
		else
		{
			// SetWindowPos and Invalidate below need a real window handle.
			CreateHandle();
			if(!Redraw && (int) Borland.Vcl.Units.Windows.IsWindowVisible(Handle) != 0)
				Redraw = false;
			else
				Redraw = true;
			Invalidate();
			Borland.Vcl.Units.Windows.SetWindowPos(Handle, 0, Loc.Left, Loc.Top, Loc.Right - Loc.Left, Loc.Bottom - Loc.Top, SWP_SHOWWINDOW | SWP_NOREDRAW);
			BoundsChanged();
			if(Redraw)
				Invalidate();
			// The editor takes focus only if the grid already had it.
			if(Grid.Focused())
				Borland.Vcl.Units.Windows.SetFocus(Handle);
		}
	}
	
	internal void  SetGrid(TCustomGrid Value)
	{
		FGrid  = Value;
	}
	
	[MessageMethod(CM_SHOWINGCHANGED)]
	public virtual void  CMShowingChanged(ref TMessage Message)
	{
	}
	
	/// <summary>
	/// Adds DLGC_WANTTAB when the grid has goTabs, so Tab reaches KeyDown instead of moving focus
	/// between dialog controls.
	/// </summary>
	[MessageMethod(WM_GETDLGCODE)]
	public virtual void  WMGetDlgCode(ref TWMNoParams Message)
	{
		object msg = Message;
		base.DefaultHandler(ref msg);
		Message = msg as TWMNoParams;
		if((Grid.Options & TGridOptions.goTabs) != 0)
			Message.Result = Message.Result | DLGC_WANTTAB;
	}
	
	[MessageMethod(WM_PASTE)]
	public virtual void  WMPaste(ref TMessage Message)
	{
		if(EditCanModify())
			base.WMPaste(ref Message);
	}

	[MessageMethod(WM_CUT)]
	public virtual void  WMCut(ref TMessage Message)
	{
		if(EditCanModify())
			base.WMCut(ref Message);
	}

	/// <summary>
	/// Clear gets only default window handling, and only when the grid allows changes.
	/// </summary>
	[MessageMethod(WM_CLEAR)]
	public virtual void  WMClear(ref TMessage Message)
	{
		if(EditCanModify())
		{
			object msg = Message;
			base.DefaultHandler(ref msg);
			Message = msg as TMessage;
		}
	}
	
	protected internal override  void  CreateParams(ref TCreateParams Params)
	{
		base.CreateParams(ref Params);
		// ES_MULTILINE is needed because the edit control accepts EM_SETRECTNP, used in
		// BoundsChanged, only in multiline mode.
		Params.Style = Params.Style | ES_MULTILINE;
	}
	
	protected internal override  void  DblClick()
	{
		Grid.DblClick();
	}

	protected internal override bool  DoMouseWheel(TShiftState Shift, int WheelDelta, TPoint MousePos)
	{
		bool Result = default(bool);
		Result = Grid.DoMouseWheel(Shift, WheelDelta, MousePos);
		return Result;
	}

	protected internal override bool  EditCanModify()
	{
		bool Result = default(bool);
		Result = Grid.CanEditModify();
		return Result;
	}

	/// <summary>
	/// Keys handed to the grid via SendToParent come back as 0, so the final step skips them.
	/// Insert with no modifiers goes to the grid, while Shift+Insert is dropped when edits are not
	/// allowed. Left, Right, Home and End reach the grid only under goAlwaysShowEditor, and then
	/// only with Ctrl or with the caret already at that edge. Delete goes to the grid with Ctrl and
	/// is otherwise dropped when the grid forbids edits.
	/// </summary>
	protected internal override  void  KeyDown(ref ushort Key, TShiftState Shift)
	{
		var keyState = new KeyState();
		keyState.Shift = Shift;
		switch(Key)
		{
			case VK_ESCAPE :
				SendToParent(ref keyState, ref Key, this);
				break;
			case VK_PRIOR :
				SendToParent(ref keyState, ref Key, this);
				break;
			case VK_NEXT :
				SendToParent(ref keyState, ref Key, this);
				break;
			case VK_UP :
				SendToParent(ref keyState, ref Key, this);
				break;
			case VK_DOWN :
				SendToParent(ref keyState, ref Key, this);
				break;
			case VK_INSERT :
				if(keyState.Shift == 0)
					SendToParent(ref keyState, ref Key, this);
				else
					if(keyState.Shift == TShiftState.ssShift && !Grid.CanEditModify())
						Key = 0;
				break;
			case VK_LEFT :
				if(ForwardMovement(this))
					if(Ctrl(ref keyState) || LeftSide(this))
						SendToParent(ref keyState, ref Key, this);
				break;
			case VK_RIGHT :
				if(ForwardMovement(this))
					if(Ctrl(ref keyState) || RightSide(this))
						SendToParent(ref keyState, ref Key, this);
				break;
			case VK_HOME :
				if(ForwardMovement(this))
					if(Ctrl(ref keyState) || LeftSide(this))
						SendToParent(ref keyState, ref Key, this);
				break;
			case VK_END :
				if(ForwardMovement(this))
					if(Ctrl(ref keyState) || RightSide(this))
						SendToParent(ref keyState, ref Key, this);
				break;
			// F2 fires the grid's OnKeyDown handler first; if the handler leaves the key as F2,
			// the selection is cleared and base handling is skipped.
			case VK_F2 :
				ParentEvent(ref keyState, ref Key, this);
				if(Key == VK_F2)
				{
					Deselect();
					return;
				}
				break;
			case VK_TAB :
				if((keyState.Shift & TShiftState.ssAlt) == 0)
					SendToParent(ref keyState, ref Key, this);
				break;
			case VK_DELETE :
				if(Ctrl(ref keyState))
					SendToParent(ref keyState, ref Key, this);
				else
					if(!Grid.CanEditModify())
						Key = 0;
				break;
		} //end switch
		// Surviving keys fire the grid's OnKeyDown handler, which may change or zero Key, before
		// the edit control's own handling.
		if (Key != 0 )
		{
			ParentEvent(ref keyState, ref Key, this);
			base.KeyDown(ref Key, keyState.Shift);
		}
	}

	/// <summary>
	/// The grid sees the character first. Printable characters the grid rejects are dropped with a
	/// beep. Tab and Escape are swallowed. Enter toggles between select-all and no selection; for
	/// "abc", a selection of 0 to 3 is cleared and any other selection becomes 0 to 3.
	/// </summary>
	protected internal override  void  KeyPress(ref char Key)
	{
		int StartPos = default(int);
		int EndPos = default(int);
		Grid.KeyPress(ref Key);
		if(Key >= (char) 32 && ! Grid.CanEditAcceptKey(Key))
		{
			Key = (char) 0;
			Borland.Vcl.Units.Windows.MessageBeep(0);
		}
		switch(Key)
		{
			// Backspace and the two control characters below are dropped when the grid forbids
			// edits.
			case '\b' :
			case '\u0016' :
			case '\u0018' :
				if(! Grid.CanEditModify())
					Key = (char) 0;
				break;
			case '\t' :
			case '\u001B' :
				Key = (char) 0;
				break;
			case '\r' :
				SendGetSel(ref StartPos, ref EndPos);
				if(StartPos == 0 && EndPos == GetTextLen())
					Deselect();
				else
					SelectAll();
				Key = (char) 0;
				break;
			default :
				if(Key >= (char) 32 && ! Grid.CanEditModify())
					Key = (char) 0;
				break;
		} //end switch
		if (Key != 0 )
			 base.KeyPress(ref Key);
	}

	protected internal override  void  KeyUp(ref ushort Key, TShiftState Shift)
	{
		Grid.KeyUp(ref Key, Shift);
	}

	/// <summary>
	/// The formatting rectangle is inset 2 pixels at left, top and right. It goes to the control
	/// through unmanaged memory because the message takes a pointer, and that memory is freed even
	/// if sending fails. The caret is then scrolled back into view.
	/// </summary>
	protected internal virtual  void  BoundsChanged()
	{
		TRect R = default(TRect);
		R = Borland.Vcl.Units.Types.Rect(2, 2, Width - 2, Height);
		IntPtr RectPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TRect)));
		try
		{
			Marshal.StructureToPtr((object) R, RectPtr, false);
			Borland.Vcl.Units.Windows.SendMessage(Handle, EM_SETRECTNP, 0, RectPtr.ToInt32());
		}
		finally
		{
			Marshal.FreeHGlobal(RectPtr);
		}
		Borland.Vcl.Units.Windows.SendMessage(Handle, EM_SCROLLCARET, 0, 0);
	}

	protected internal virtual  void  UpdateContents()
	{
		// Text is cleared before the mask changes, so the previous cell's text is never held under
		// the new cell's mask.
		Text = "";
		EditMask = Grid.GetEditMask(Grid.Col, Grid.Row);
		Text = Grid.GetEditText(Grid.Col, Grid.Row);
		MaxLength = Grid.GetEditLimit();
	}

	protected internal override  void  WndProc(ref TMessage Message)
	{
		switch(Message.Msg)
		{
			// If a parent form exists and refuses to make the grid its focused control, the focus
			// message is swallowed. Otherwise it is dispatched directly, bypassing base.WndProc.
			case WM_SETFOCUS :
				if(Borland.Vcl.Units.Forms.GetParentForm(this, true) != null && ! Borland.Vcl.Units.Forms.GetParentForm(this, true).SetFocusedControl(Grid))
					return;
				object msg = Message;
				Dispatch(ref msg);
				Message = msg as TMessage;
				return;
			case WM_LBUTTONDOWN :
				// The unsigned difference makes a message time earlier than FClickTime fail the
				// test. With FClickTime 800, message time 1000 and a double-click time of 500, 200
				// < 500 and the press becomes a double click.
				if( (uint) (Borland.Vcl.Units.Windows.GetMessageTime() - FClickTime) < Borland.Vcl.Units.Windows.GetDoubleClickTime())
					Message.Msg = WM_LBUTTONDBLCLK;
				FClickTime = 0;
				break;
		} //end switch
		base.WndProc(ref Message);
	}

	/// <summary>
	/// Returns FGrid unchecked; most members dereference it, so SetGrid must run before they are
	/// used.
	/// </summary>
	protected internal TCustomGrid Grid
	{
		get
		{
			var Result = default(TCustomGrid);
			Result = FGrid;
			return Result;
		}
	}

	public TInplaceEdit(System.ComponentModel.Component AOwner) : base(AOwner)
	{
		ParentCtl3D = false;
		Ctl3D = false;
		TabStop = false;
		BorderStyle = TBorderStyle.bsNone;
		DoubleBuffered = false;
	}
	
	/// <summary>
	/// Sends EM_SETSEL with a start past any text length and an end of -1, leaving no text
	/// selected.
	/// </summary>
	public void  Deselect()
	{
		Borland.Vcl.Units.Windows.SendMessage(Handle, EM_SETSEL, int.MaxValue, -1);
	}

	/// <summary>
	/// Does nothing without a handle or when already hidden. When the editor held focus, focus
	/// moves back to the grid.
	/// </summary>
	public void  Hide()
	{
		if(HandleAllocated())
		{
			if((int) Borland.Vcl.Units.Windows.IsWindowVisible(Handle) != 0)
			{
				Invalidate();
				Borland.Vcl.Units.Windows.SetWindowPos(Handle, 0, 0, 0, 0, 0, SWP_HIDEWINDOW | SWP_NOZORDER | SWP_NOREDRAW);
				if(Focused())
					Borland.Vcl.Units.Windows.SetFocus(Grid.Handle);
			}
		}
	}

	/// <summary>
	/// Discards the editor's pending repaint and invalidates its whole client area with erase. It
	/// then maps that area into grid client coordinates and marks it for repaint in the grid
	/// without erase.
	/// </summary>
	public void  Invalidate()
	{
		Borland.Vcl.Units.Windows.ValidateRect(Handle, IntPtr.Zero);
		Borland.Vcl.Units.Windows.InvalidateRect(Handle, IntPtr.Zero, (LongBool) (-1));
		TRect R;
		Borland.Vcl.Units.Windows.GetClientRect(Handle, out R);
		Borland.Vcl.Units.Windows.MapWindowPoints(Handle, Grid.Handle, ref R, 2);
		Borland.Vcl.Units.Windows.ValidateRect(Grid.Handle, ref R);
		Borland.Vcl.Units.Windows.InvalidateRect(Grid.Handle, ref R, (LongBool) 0);
	}

	public void  Move([In] TRect Loc)
	{
		InternalMove(Loc, true);
	}

	public bool  PosEqual([In] TRect Rect)
	{
		bool Result = default(bool);
		TRect R;
		Borland.Vcl.Units.Windows.GetWindowRect(Handle, out R);
		// The window rectangle is in screen coordinates; mapping from window 0 converts it into
		// grid client coordinates before comparing.
		Borland.Vcl.Units.Windows.MapWindowPoints(0, Grid.Handle, ref R, 2);
		Result = Borland.Vcl.Units.Types.EqualRect(Rect, R);
		return Result;
	}

	public void  SetFocus()
	{
		if((int) Borland.Vcl.Units.Windows.IsWindowVisible(Handle) != 0)
			Borland.Vcl.Units.Windows.SetFocus(Handle);
	}

	/// <summary>
	/// Unlike Move, redraws only if the editor was not visible yet.
	/// </summary>
	public void  UpdateLoc([In] TRect Loc)
	{
		InternalMove(Loc, false);
	}

	public bool  Visible()
	{
		bool Result = default(bool);
		Result = (int) Borland.Vcl.Units.Windows.IsWindowVisible(Handle) != 0;
		return Result;
	}

	static TInplaceEdit()
	{
		global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Grids).TypeHandle);
	}

	/// <summary>
	/// Hands the key to the grid's KeyDown, then zeroes it so KeyDown's final step skips it.
	/// </summary>
	private static void  SendToParent([In] ref KeyState d, [In] ref ushort Key, [In] TInplaceEdit Self)
	{
		Self.Grid.KeyDown(ref Key, d.Shift);
		Key = 0;
	}
	
	/// <summary>
	/// Fires the grid's OnKeyDown event handler, when one is assigned, not the grid's KeyDown
	/// method.
	/// </summary>
	private static void  ParentEvent([In] ref KeyState d, [In] ref ushort Key, [In] TInplaceEdit Self)
	{
		TKeyEvent handler = Self.Grid.OnKeyDown;
		if(handler != null)
			handler(Self.Grid, ref Key, d.Shift);
	}
	
	private static bool  ForwardMovement([In] TInplaceEdit Self)
	{
		bool Result = default(bool);
		Result = (Self.Grid.Options & TGridOptions.goAlwaysShowEditor) != 0;
		return Result;
	}

	private static bool  Ctrl([In] ref KeyState d)
	{
		bool Result = default(bool);
		Result = (d.Shift & TShiftState.ssCtrl) != 0;
		return Result;
	}
	
	private static TSelection  Selection([In] TInplaceEdit Self)
	{
		TSelection Result = default(TSelection);
		Self.SendGetSel(ref Result.StartPos, ref Result.EndPos);
		return Result;
	}

	/// <summary>
	/// Packs the caret's client coordinates into one message parameter, X in the low word and Y in
	/// the high word. A caret at (10, 3) gives 10 | 3 &lt;&lt; 16 = 196618. The parameter is then
	/// sent as EM_CHARFROMPOS.
	/// </summary>
	private static int  CaretPos([In] TInplaceEdit Self)
	{
		int Result = default(int);
		ushort x = 0;
		ushort y = 0;
		int l = 0;
		TPoint caret;
		Borland.Vcl.Units.Windows.GetCaretPos(out caret);
		x = (ushort) caret.X;
		y = (ushort) caret.Y;
		l = x | (int)y << 16;
		Result = Borland.Vcl.Units.Windows.SendMessage(Self.Handle, EM_CHARFROMPOS, 0, l);
		return Result;
	}

	/// <summary>
	/// True when the caret is at the end of the text and the selection also ends there, either
	/// empty or covering from 0. For text "ab", a selection of 2 to 2 and a selection of 0 to 2
	/// both qualify.
	/// </summary>
	private static bool  RightSide([In] TInplaceEdit Self)
	{
		bool Result = default(bool);
		TSelection S = Selection(Self);
		if(CaretPos(Self) == Self.GetTextLen() && ((S.StartPos == 0 || S.EndPos == S.StartPos) && S.EndPos == Self.GetTextLen()))
			Result = true;
		else
			Result = false;
		return Result;
	}

	/// <summary>
	/// True when the caret is at 0 and the selection starts at 0, either empty or covering the
	/// whole text.
	/// </summary>
	private static bool  LeftSide([In] TInplaceEdit Self)
	{
		bool Result = default(bool);
		TSelection S = Selection(Self);
		if(CaretPos(Self) == 0 && (S.StartPos == 0 && (S.EndPos == 0 || S.EndPos == Self.GetTextLen())))
			Result = true;
		else
			Result = false;
		return Result;
	}
	
	/// <summary>
	/// The constructor records TInplaceEdit's type handle and sets TCustomMaskEdit.yt.bma as
	/// FClassParent. The static constructor stores one shared instance in blz. The override builds
	/// a new TInplaceEdit for the given owner.
	/// </summary>
	[ComVisible(false), CLSCompliant(false)]
	public class ys : TCustomMaskEdit.yt
	{
		public static ys blz = default(ys);
		public ys() : base()
		{
			FInstanceTypeHandle = typeof(TInplaceEdit).TypeHandle;
			FClassParent = TCustomMaskEdit.yt.bma;
		}
		static ys()
		{
			blz = new ys();
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TInplaceEdit).TypeHandle);
		}
		public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
		{
			object Result = default(object);
			Result = new TInplaceEdit(AOwner);
			return Result;
		}
	}

}//class
}
