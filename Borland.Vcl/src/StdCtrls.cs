/*
 * Wraps a native Win32 EDIT control. TCustomEdit keeps each setting in an F-field and copies it
 * into the window in one of two ways: by message when a handle exists, or by style bits when
 * CreateParams builds the window. Settings that only a style bit can carry call RecreateWnd.
 * CreateWnd replays max length, the modified flag and the password char onto each new handle, and
 * DestroyWnd saves the modified flag first. Text changes reach OnChange through Change, and
 * AutoSize keeps Height matched to the font.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.StdCtrls")]
	public class TCustomEdit : TWinControl
	{
		internal int FMaxLength;

		internal TBorderStyle FBorderStyle;

		internal char FPasswordChar;

		internal bool FReadOnly;

		internal bool FAutoSize;

		internal bool FAutoSelect;

		internal bool FHideSelection;

		internal bool FOEMConvert;

		internal TEditCharCase FCharCase;

		/// <summary>
		/// This is true only while base.CreateWnd runs, so CNCommand drops the change notifications
		/// the control sends while it is being built.
		/// </summary>
		internal bool FCreating;

		/// <summary>
		/// Holds the modified flag only while no handle exists. Once a handle exists, the control
		/// itself holds the flag, and GetModified ignores this field.
		/// </summary>
		internal bool FModified;

		internal TNotifyEvent FOnChange;

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnChange()
		{
			TNotifyEvent result = this.FOnChange;
			return result;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnChange(TNotifyEvent Value)
		{
			this.FOnChange = Value;
		}

		/// <summary>
		/// This is a single-slot event. Add replaces any handler already stored, and remove clears
		/// the slot only when the given handler is the stored one.
		/// </summary>
		[BrowsableAttribute(false)]
		protected internal event TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnChange(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)this.get_OnChange() == (object)value)
				{
					this.set_OnChange(null);
				}
			}
		}

		/// <summary>
		/// Sets Height to the font's text height plus a margin. Text metrics are read twice from
		/// the screen DC: first with its default font, then with this control's font selected. The
		/// previous object is restored before the DC is released.
		/// </summary>
		internal void AdjustHeight()
		{
			uint DC = Borland.Vcl.Units.Windows.GetDC(0u);
			int num = 0;
			uint hObject;
			tagTEXTMETRIC tagTEXTMETRIC;
			Borland.Vcl.Units.Windows.GetTextMetrics(DC, out tagTEXTMETRIC);
			hObject = Borland.Vcl.Units.Windows.SelectObject(DC, this.Font.Handle);
			tagTEXTMETRIC tagTEXTMETRIC2;
			Borland.Vcl.Units.Windows.GetTextMetrics(DC, out tagTEXTMETRIC2);
			Borland.Vcl.Units.Windows.SelectObject(DC, hObject);
			Borland.Vcl.Units.Windows.ReleaseDC(0u, DC);
			// For new-style controls, the margin is 8 (3D) or 6 times GetSystemMetrics(6); with 1
			// and a font height of 13, Height is 13 + 8 = 21. Otherwise the margin is a quarter of
			// the smaller of the two heights plus four times GetSystemMetrics(6): default 16, font
			// 13 and 1 give 13/4 + 4 = 7, so Height is 20.
			if (Borland.Vcl.Units.Controls.NewStyleControls)
			{
				if (this.Ctl3D)
				{
					num = 8;
				}
				else
				{
					num = 6;
				}
				num *= Borland.Vcl.Units.Windows.GetSystemMetrics(6);
			}
			else
			{
				num = tagTEXTMETRIC.tmHeight;
				if (num > tagTEXTMETRIC2.tmHeight)
				{
					num = tagTEXTMETRIC2.tmHeight;
				}
				num = num / 4 + (Borland.Vcl.Units.Windows.GetSystemMetrics(6) << 2);
			}
			this.Height = tagTEXTMETRIC2.tmHeight + num;
		}

		/// <summary>
		/// With a handle, the answer comes from the control (EM_GETMODIFY, 184) and the cached
		/// field is ignored.
		/// </summary>
		internal bool GetModified()
		{
			bool num = this.FModified;
			if (this.HandleAllocated())
			{
				num = (Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 184u, 0, 0) != 0);
			}
			return num;
		}

		/// <summary>
		/// Returns false whenever no handle exists, because there is then no control to ask.
		/// </summary>
		internal bool GetCanUndo()
		{
			bool result = false;
			if (this.HandleAllocated())
			{
				result = (Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 198u, 0, 0) != 0);
			}
			return result;
		}

		/// <summary>
		/// The border style changes both the window style and the auto-height rule, so the height
		/// is recomputed and the window rebuilt. Setting the same value does nothing.
		/// </summary>
		internal void SetBorderStyle(TBorderStyle Value)
		{
			if (this.FBorderStyle != Value)
			{
				this.FBorderStyle = Value;
				this.UpdateHeight();
				this.RecreateWnd();
			}
		}

		/// <summary>
		/// Char case, hide selection and OEM convert exist only as window style bits set in
		/// CreateParams, so changing any of them needs RecreateWnd.
		/// </summary>
		internal void SetCharCase(TEditCharCase Value)
		{
			if (this.FCharCase != Value)
			{
				this.FCharCase = Value;
				this.RecreateWnd();
			}
		}

		internal void SetHideSelection(bool Value)
		{
			if (this.FHideSelection != Value)
			{
				this.FHideSelection = Value;
				this.RecreateWnd();
			}
		}

		/// <summary>
		/// Without a handle, only the field changes; CreateWnd applies it when the window is
		/// created.
		/// </summary>
		internal void SetMaxLength(int Value)
		{
			if (this.FMaxLength != Value)
			{
				this.FMaxLength = Value;
				if (this.HandleAllocated())
				{
					this.DoSetMaxLength(Value);
				}
			}
		}

		/// <summary>
		/// This setter has no equality check. The value goes to the control when a handle exists,
		/// and otherwise into FModified for CreateWnd to replay.
		/// </summary>
		internal void SetModified(bool Value)
		{
			if (this.HandleAllocated())
			{
				Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 185u, Value ? 1 : 0, 0);
			}
			else
			{
				this.FModified = Value;
			}
		}

		internal void SetOEMConvert(bool Value)
		{
			if (this.FOEMConvert != Value)
			{
				this.FOEMConvert = Value;
				this.RecreateWnd();
			}
		}

		/// <summary>
		/// A nonzero char turns masking on in CreateParams. On a live control, the char is sent
		/// with message 204 and the current text is then written back through SetTextBuf.
		/// </summary>
		internal void SetPasswordChar(char Value)
		{
			if (this.FPasswordChar != Value)
			{
				this.FPasswordChar = Value;
				if (this.HandleAllocated())
				{
					Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 204u, this.FPasswordChar, 0);
					this.SetTextBuf(this.Text);
				}
			}
		}

		/// <summary>
		/// Read-only can be switched on a live control by message 207, so unlike the style-only
		/// settings, it does not call RecreateWnd.
		/// </summary>
		internal void SetReadOnly(bool Value)
		{
			if (this.FReadOnly != Value)
			{
				this.FReadOnly = Value;
				if (this.HandleAllocated())
				{
					Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 207u, Value ? 1 : 0, 0);
				}
			}
		}

		/// <summary>
		/// Fixed height applies only to auto-sized edits with a single border. In every other case
		/// csFixedHeight is cleared, and CMFontChanged then stops resizing.
		/// </summary>
		internal void UpdateHeight()
		{
			if (this.FAutoSize && this.BorderStyle == TBorderStyle.bsSingle)
			{
				this.ControlStyle |= TControlStyle.csFixedHeight;
				this.AdjustHeight();
			}
			else
			{
				this.ControlStyle &= ~TControlStyle.csFixedHeight;
			}
		}

		[MessageMethod(48)]
		public virtual void WMSetFont(ref TWMSetFont Message)
		{
			// DefaultHandler takes an object, so the message is boxed and cast back after the
			// call.
			object msg = Message;
			this.DefaultHandler(ref msg);
			Message = msg as TWMSetFont;
			// For single-line edits (style bit 4 clear) using new-style controls, both margins are
			// set to zero after the font changes.
			if (Borland.Vcl.Units.Controls.NewStyleControls && (Borland.Vcl.Units.Windows.GetWindowLong(this.Handle, -16) & 4) == 0)
			{
				Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 211u, 3, 0);
			}
		}

		[MessageMethod(45072)]
		public virtual void CMCtl3DChanged(ref TMessage Message)
		{
			// Only a single-border edit under new-style controls swaps its frame with Ctl3D (see
			// CreateParams), so only in that case are the height and the window rebuilt.
			if (Borland.Vcl.Units.Controls.NewStyleControls && this.FBorderStyle == TBorderStyle.bsSingle)
			{
				this.UpdateHeight();
				this.RecreateWnd();
			}
			base.CMCtl3DChanged(ref Message);
		}

		[MessageMethod(45082)]
		public virtual void CMEnter(ref TWMNoParams Message)
		{
			// All text is selected on entry unless the left mouse button is down or the edit is
			// multiline.
			if (this.FAutoSelect && (this.ControlState & TControlState.csLButtonDown) == 0 && (Borland.Vcl.Units.Windows.GetWindowLong(this.Handle, -16) & 4) == 0)
			{
				this.SelectAll();
			}
			base.CMEnter(ref Message);
		}

		[MessageMethod(45070)]
		public virtual void CMFontChanged(ref TMessage Message)
		{
			base.CMFontChanged(ref Message);
			// The height is readjusted only while csFixedHeight is set, which UpdateHeight does
			// for auto-sized single-border edits.
			if ((this.ControlStyle & TControlStyle.csFixedHeight) != 0 && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0))
			{
				this.AdjustHeight();
			}
		}

		[MessageMethod(48401)]
		public virtual void CNCommand(ref TWMCommand Message)
		{
			// Notification code 768 is the edit's text-change notification. Those that arrive
			// during window creation are ignored.
			if (Message.NotifyCode == 768 && !this.FCreating)
			{
				this.Change();
			}
		}

		[MessageMethod(45074)]
		public virtual void CMTextChanged(ref TMessage Message)
		{
			base.CMTextChanged(ref Message);
			// Change fires here when there is no handle or the edit is multiline. A single-line
			// edit that has a handle reports through CNCommand instead.
			if (!this.HandleAllocated() || (Borland.Vcl.Units.Windows.GetWindowLong(this.Handle, -16) & 4) != 0)
			{
				this.Change();
			}
		}

		[MessageMethod(123)]
		public virtual void WMContextMenu(ref TWMContextMenu Message)
		{
			this.SetFocus();
			base.WMContextMenu(ref Message);
		}

		/// <summary>
		/// Reads the selection start and end (message 176) into two 4-byte unmanaged buffers. Each
		/// buffer is freed in its own finally block.
		/// </summary>
		protected internal void SendGetSel(ref int SelStart, ref int SelEnd)
		{
			AnsiString AnsiString;
			IntPtr intPtr = Marshal.AllocHGlobal(4);
			try
			{
				IntPtr intPtr2 = Marshal.AllocHGlobal(4);
				try
				{
					Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 176u, (int)intPtr, (int)intPtr2);
					SelStart = Marshal.ReadInt32(intPtr);
					SelEnd = Marshal.ReadInt32(intPtr2);
				}
				finally
				{
					Marshal.FreeHGlobal(intPtr2);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(intPtr);
			}
			// On Far East locales with a one-byte system char size, SelStart and SelEnd are
			// replaced by the lengths of the strings that bpv returns for bpj(data, 1, SelStart)
			// and bpj(data, 1, SelEnd), or by 0 when bpv returns null.
			if (Borland.Vcl.Units.SysUtils.SysLocale.FarEast && Marshal.SystemDefaultCharSize == 1)
			{
				AnsiString.Data = Borland.Delphi.Units.System.bpu(this.Text);
				string startPart = Borland.Delphi.Units.System.bpv(Borland.Delphi.Units.System.bpj(AnsiString.Data, 1, SelStart));
				SelStart = (startPart != null) ? startPart.Length : 0;
				string endPart = Borland.Delphi.Units.System.bpv(Borland.Delphi.Units.System.bpj(AnsiString.Data, 1, SelEnd));
				SelEnd = (endPart != null) ? endPart.Length : 0;
			}
		}

		/// <summary>
		/// The inherited Changed runs first, then the single stored OnChange handler, if one is
		/// set.
		/// </summary>
		protected internal virtual void Change()
		{
			this.Changed();
			if (this.FOnChange != null)
			{
				this.FOnChange(this);
			}
		}

		protected internal override void CreateParams(ref TCreateParams Params)
		{
			base.CreateParams(ref Params);
			this.CreateSubClass(ref Params, "EDIT");
			// 192 adds the automatic scrolling styles. Each setting picks an entry from its style
			// table: password is on when PasswordChar is nonzero, and the bool settings index 0 or
			// 1.
			Params.Style = (Params.Style | 192u| Borland.Vcl.Units.StdCtrls.BorderStyles[(int)this.FBorderStyle]| fw.Passwords[(this.FPasswordChar != Convert.ToChar(0)) ? 1 : 0]| fw.ReadOnlys[this.FReadOnly ? 1 : 0]| fw.EditCharCases[(int)this.FCharCase]| fw.HideSelections[this.FHideSelection ? 1 : 0]| fw.OEMConverts[this.FOEMConvert ? 1 : 0]);
			// For 3D single-border edits under new-style controls, WS_BORDER is masked out and
			// WS_EX_CLIENTEDGE (512) is added in its place.
			if (Borland.Vcl.Units.Controls.NewStyleControls && this.Ctl3D && this.FBorderStyle == TBorderStyle.bsSingle)
			{
				Params.Style &= 4286578687u;
				Params.ExStyle |= 512u;
			}
		}

		protected internal override void CreateWindowHandle([In] TCreateParams Params)
		{
			// On Far East locales where Win32Platform is not 2, a read-only edit (style 2048) is
			// created without that bit and is then made read-only by message 207. Params passes
			// through unchanged everywhere else.
			if (Borland.Vcl.Units.SysUtils.SysLocale.FarEast && Borland.Vcl.Units.SysUtils.Win32Platform != 2 && (Params.Style & 2048u) != 0u)
			{
				TCreateParams tCreateParams = default(TCreateParams);
				tCreateParams = Params;
				tCreateParams.Style &= 4294965247u;
				base.CreateWindowHandle(tCreateParams);
				if (this.WindowHandle != 0u)
				{
					Borland.Vcl.Units.StdCtrls.SendMessage(this.WindowHandle, 207u, 1, 0);
				}
			}
			else
			{
				base.CreateWindowHandle(Params);
			}
		}

		protected internal override void CreateWnd()
		{
			// The flag is cleared in finally, so a failed creation does not leave change
			// notifications switched off.
			this.FCreating = true;
			try
			{
				base.CreateWnd();
			}
			finally
			{
				this.FCreating = false;
			}
			// These steps push the saved state onto the new handle. Assigning Modified now reaches
			// the control, because a handle exists.
			this.DoSetMaxLength(this.FMaxLength);
			this.Modified = this.FModified;
			if (this.FPasswordChar != Convert.ToChar(0))
			{
				Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 204u, this.FPasswordChar, 0);
			}
			this.UpdateHeight();
		}

		protected internal override void DestroyWnd()
		{
			// Modified is read from the control before the handle goes away, so the flag survives
			// RecreateWnd.
			this.FModified = this.Modified;
			base.DestroyWnd();
		}

		protected internal virtual void DoSetMaxLength(int Value)
		{
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 197u, Value, 0);
		}

		protected internal virtual int GetSelLength()
		{
			int num;
			int num2, SelStart = default(int), SelEnd = default(int);
			this.SendGetSel(ref SelStart, ref SelEnd);
			// The length is end minus start; for example, start 2 and end 5 give 3.
			num2 = SelEnd - SelStart;
			num = num2;
			return num;
		}

		protected internal virtual int GetSelStart()
		{
			int num;
			int SelStart = default(int), SelEnd = default(int);
			this.SendGetSel(ref SelStart, ref SelEnd);
			num = SelStart;
			return num;
		}

		protected internal virtual string GetSelText()
		{
			string result;
			int SelStart = default(int), SelEnd = default(int);
			this.SendGetSel(ref SelStart, ref SelEnd);
			// Selection offsets are zero-based, but bpk is called with SelStart + 1; for example,
			// start 2 and end 5 call bpk(Text, 3, 3).
			result = Borland.Delphi.Units.System.bpk(this.Text, SelStart + 1, SelEnd - SelStart);
			return result;
		}

		protected internal override void SetAutoSize(bool Value)
		{
			if (this.FAutoSize != Value)
			{
				this.FAutoSize = Value;
				this.UpdateHeight();
			}
		}

		/// <summary>
		/// Keeps the current start and moves the end to start + Value; for example, start 4 and
		/// Value 3 select 4 to 7. Message 183 then scrolls the caret into view.
		/// </summary>
		protected internal virtual void SetSelLength(int Value)
		{
			int num = default(int);
			int num2 = default(int);
			this.SendGetSel(ref num, ref num2);
			num2 = num + Value;
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 177u, num, num2);
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 183u, 0, 0);
		}

		protected internal virtual void SetSelStart(int Value)
		{
			// Setting start and end to the same offset collapses the selection to a caret.
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 177u, Value, Value);
		}

		protected internal bool AutoSelect
		{
			get
			{
				bool fAutoSelect = this.FAutoSelect;
				bool result = fAutoSelect;
				return result;
			}
			set
			{
				this.FAutoSelect = value;
			}
		}

		protected internal bool AutoSize
		{
			get
			{
				bool fAutoSize = this.FAutoSize;
				bool result = fAutoSize;
				return result;
			}
			set
			{
				this.SetAutoSize(value);
			}
		}

		protected internal TBorderStyle BorderStyle
		{
			get
			{
				TBorderStyle fBorderStyle = this.FBorderStyle;
				TBorderStyle result = fBorderStyle;
				return result;
			}
			set
			{
				this.SetBorderStyle(value);
			}
		}

		protected internal TEditCharCase CharCase
		{
			get
			{
				TEditCharCase fCharCase = this.FCharCase;
				TEditCharCase result = fCharCase;
				return result;
			}
			set
			{
				this.SetCharCase(value);
			}
		}

		protected internal bool HideSelection
		{
			get
			{
				bool fHideSelection = this.FHideSelection;
				bool result = fHideSelection;
				return result;
			}
			set
			{
				this.SetHideSelection(value);
			}
		}

		protected internal int MaxLength
		{
			get
			{
				int fMaxLength = this.FMaxLength;
				int result = fMaxLength;
				return result;
			}
			set
			{
				this.SetMaxLength(value);
			}
		}

		protected internal bool OEMConvert
		{
			get
			{
				bool fOEMConvert = this.FOEMConvert;
				bool result = fOEMConvert;
				return result;
			}
			set
			{
				this.SetOEMConvert(value);
			}
		}

		protected internal char PasswordChar
		{
			get
			{
				char fPasswordChar = this.FPasswordChar;
				char result = fPasswordChar;
				return result;
			}
			set
			{
				this.SetPasswordChar(value);
			}
		}

		protected internal bool ParentColor
		{
			get
			{
				bool result = base.ParentColor;
				return result;
			}
			set
			{
				base.ParentColor = value;
			}
		}

		/// <summary>
		/// Empties the text through SetWindowText on the handle rather than through the Text
		/// property.
		/// </summary>
		public virtual void Clear()
		{
			Borland.Vcl.Units.Windows.SetWindowText(this.Handle, "");
		}

		public void ClearSelection()
		{
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 771u, 0, 0);
		}

		public void CopyToClipboard()
		{
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 769u, 0, 0);
		}

		public void CutToClipboard()
		{
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 768u, 0, 0);
		}

		public override void DefaultHandler(ref object Message)
		{
			TMessage tMessage = Borland.Vcl.Units.Messages.UnwrapMessage(Message);
			int Msg = tMessage.Msg;
			// For message 7 when Win32Platform is 1, the focused-window field of a TWMSetFocus
			// built over the message is set to 0 if that window no longer exists.
			if (Msg == 7 && Borland.Vcl.Units.SysUtils.Win32Platform == 1)
			{
				TWMSetFocus tWMSetFocus = new TWMSetFocus(tMessage);
				if ((int)Borland.Vcl.Units.Windows.IsWindow(tWMSetFocus.FocusedWnd) == 0)
				{
					tWMSetFocus.FocusedWnd = 0u;
				}
			}
			base.DefaultHandler(ref Message);
		}

		public void PasteFromClipboard()
		{
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 770u, 0, 0);
		}

		public void Undo()
		{
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 772u, 0, 0);
		}

		public void ClearUndo()
		{
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 205u, 0, 0);
		}

		public void SelectAll()
		{
			// A start of 0 with an end of -1 selects the whole text.
			Borland.Vcl.Units.StdCtrls.SendMessage(this.Handle, 177u, 0, -1);
		}

		public void SetSelText([In] string Value)
		{
			// A null Value is sent as an empty string, so the selection is removed rather than
			// replaced.
			if (Value != null)
			{
				Borland.Vcl.Units.Messages.SendTextMessage(this.Handle, 194u, 0, Value);
			}
			else
			{
				Borland.Vcl.Units.Messages.SendTextMessage(this.Handle, 194u, 0, "");
			}
		}

		[BrowsableAttribute(false)]
		public bool CanUndo
		{
			get
			{
				bool result = this.GetCanUndo();
				return result;
			}
		}

		[BrowsableAttribute(false)]
		public bool Modified
		{
			get
			{
				bool result = this.GetModified();
				return result;
			}
			set
			{
				this.SetModified(value);
			}
		}

		[BrowsableAttribute(false)]
		public bool ReadOnly
		{
			get
			{
				bool fReadOnly = this.FReadOnly;
				bool result = fReadOnly;
				return result;
			}
			set
			{
				this.SetReadOnly(value);
			}
		}

		[BrowsableAttribute(false)]
		public int SelLength
		{
			get
			{
				int selLength = this.GetSelLength();
				int result = selLength;
				return result;
			}
			set
			{
				this.SetSelLength(value);
			}
		}

		[BrowsableAttribute(false)]
		public int SelStart
		{
			get
			{
				int selStart = this.GetSelStart();
				int result = selStart;
				return result;
			}
			set
			{
				this.SetSelStart(value);
			}
		}

		[BrowsableAttribute(false)]
		public string SelText
		{
			get
			{
				string selText = this.GetSelText();
				string result = selText;
				return result;
			}
			[param: In]
			set
			{
				this.SetSelText(value);
			}
		}

		[BrowsableAttribute(false)]
		public string Text
		{
			[return: TCaption]
			get
			{
				string result = base.Text;
				return result;
			}
			[param: In]
			[param: TCaption]
			set
			{
				base.Text = value;
			}
		}

		[DefaultValueAttribute((short)(-1))]
		[BrowsableAttribute(true)]
		public bool TabStop
		{
			get
			{
				bool result = base.TabStop;
				return result;
			}
			set
			{
				base.TabStop = value;
			}
		}

		/// <summary>
		/// Defaults are 121 by 25 with a single border, and auto-size, auto-select and
		/// hide-selection on. Old-style controls also get csFramed.
		/// </summary>
		public TCustomEdit(Component AOwner) : base(AOwner)
		{
			if (Borland.Vcl.Units.Controls.NewStyleControls)
			{
				this.ControlStyle = (TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csFixedHeight);
			}
			else
			{
				this.ControlStyle = (TControlStyle.csClickEvents | TControlStyle.csFramed | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csFixedHeight);
			}
			this.Width = 121;
			this.Height = 25;
			this.TabStop = true;
			this.ParentColor = false;
			this.FBorderStyle = TBorderStyle.bsSingle;
			this.FAutoSize = true;
			this.FAutoSelect = true;
			this.FHideSelection = true;
			// AdjustHeight replaces the initial 25 with the font-based height.
			this.AdjustHeight();
		}

		/// <summary>
		/// A metaclass with one shared Instance. Its static constructor also runs TCustomEdit's
		/// class constructor, which in turn runs the StdCtrls unit's class constructor.
		/// </summary>
		[CLSCompliantAttribute(false)]
		[ComVisibleAttribute(false)]
		public class MetaTCustomEdit : TWinControl.mv
		{
			public static TCustomEdit.MetaTCustomEdit Instance;

			static MetaTCustomEdit()
			{
				TCustomEdit.MetaTCustomEdit.Instance = new TCustomEdit.MetaTCustomEdit();
				RuntimeHelpers.RunClassConstructor(typeof(TCustomEdit).TypeHandle);
			}

			public MetaTCustomEdit()
			{
				this.FInstanceTypeHandle = typeof(TCustomEdit).TypeHandle;
				this.FClassParent = TWinControl.mv.bah;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object result = new TCustomEdit(AOwner);
				return result;
			}
		}

		static TCustomEdit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
		}
	}
}
