using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.StdCtrls")]
	public class TCustomLabel : TGraphicControl
	{
		/// <summary>
		/// Nested class whose static constructor creates the shared bjx instance and forces
		/// TCustomLabel's static constructor to run. Each instance records TCustomLabel's type
		/// handle and bjj as its parent, and its factory override builds a label for a given owner.
		/// </summary>
		[CLSCompliant(false)]
        [ComVisible(false)]
		public class wq : TGraphicControl.wc
		{
			public static wq bjx;

			static wq()
			{
				bjx = new wq();
                RuntimeHelpers.RunClassConstructor(typeof(TCustomLabel).TypeHandle);
			}

			public wq()
			{
                base.FInstanceTypeHandle = typeof(TCustomLabel).TypeHandle;
				base.FClassParent = bjj;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				return new TCustomLabel(AOwner);
			}
		}

		/// <summary>
		/// Colours for the two passes that draw disabled text in DoDrawText: highlight first,
		/// shifted one pixel, then shadow.
		/// </summary>
		private const int BtnHighlightColor = -16777196;

		private const int BtnShadowColor = -16777200;

		[SpecialName]
		[return: TCaption]
		public string get_Caption()
		{
			return base.Caption;
		}

		[SpecialName]
		public void set_Caption([In] [TCaption] string Value)
		{
			base.Caption = Value;
		}

		public bool stored_Caption()
		{
			return base.stored_Caption();
		}

		[BrowsableAttribute(false)]
		new public TCanvas Canvas
		{
			get
			{
				return base.Canvas;
			}
		}

		internal TWinControl FFocusControl;

		internal TAlignment FAlignment;

		internal bool FAutoSize;

		internal TTextLayout FLayout;

		internal bool FWordWrap;

		internal bool FShowAccelChar;

		internal TNotifyEvent FOnMouseLeave;

		internal TNotifyEvent FOnMouseEnter;

		/// <summary>
		/// Becomes true on any call to SetTransparent, even one that changes nothing, so
		/// stored_Transparent reports the property as stored only after an explicit assignment,
		/// never for the theme-based default.
		/// </summary>
		internal bool FTransparentSet;

		/// <summary>
		/// Applied only while FAutoSize is false. SetEllipsisPosition clears FAutoSize, and
		/// SetAutoSize resets this to epNone, so the two settings exclude each other.
		/// </summary>
		internal TEllipsisPosition FEllipsisPosition;

		protected internal TAlignment Alignment
		{
			get
			{
				return FAlignment;
			}
			set
			{
				SetAlignment(value);
			}
		}

		protected internal bool AutoSize
		{
			get
			{
				return FAutoSize;
			}
			set
			{
				SetAutoSize(value);
			}
		}

		protected internal TEllipsisPosition EllipsisPosition
		{
			get
			{
				return FEllipsisPosition;
			}
			set
			{
				SetEllipsisPosition(value);
			}
		}

		protected internal TWinControl FocusControl
		{
			get
			{
				return FFocusControl;
			}
			set
			{
				SetFocusControl(value);
			}
		}

		protected internal bool ShowAccelChar
		{
			get
			{
				return FShowAccelChar;
			}
			set
			{
				SetShowAccelChar(value);
			}
		}

		[SpecialName]
		protected internal bool get_Transparent()
		{
			return GetTransparent();
		}

		[SpecialName]
		protected internal void set_Transparent(bool Value)
		{
			SetTransparent(Value);
		}

		protected internal bool stored_Transparent()
		{
			return FTransparentSet;
		}

		protected internal TTextLayout Layout
		{
			get
			{
				return FLayout;
			}
			set
			{
				SetLayout(value);
			}
		}

		protected internal bool WordWrap
		{
			get
			{
				return FWordWrap;
			}
			set
			{
				SetWordWrap(value);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnMouseEnter()
		{
			return FOnMouseEnter;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMouseEnter(TNotifyEvent Value)
		{
			FOnMouseEnter = Value;
		}

		/// <summary>
		/// Holds a single handler: add replaces any earlier handler, and remove clears it only when
		/// the same delegate reference is stored.
		/// </summary>
		[BrowsableAttribute(false)]
		public event TNotifyEvent OnMouseEnter
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnMouseEnter(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnMouseEnter() == (object)value)
				{
					set_OnMouseEnter(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnMouseLeave()
		{
			return FOnMouseLeave;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMouseLeave(TNotifyEvent Value)
		{
			FOnMouseLeave = Value;
		}

		[BrowsableAttribute(false)]
		public event TNotifyEvent OnMouseLeave
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnMouseLeave(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_OnMouseLeave() == (object)value)
				{
					set_OnMouseLeave(null);
				}
			}
		}

		public TCustomLabel(Component AOwner)
			: base(AOwner)
		{
			ControlStyle |= TControlStyle.csReplicatable;
			Width = 65;
			Height = 17;
			FAutoSize = true;
			FShowAccelChar = true;
			// Opacity follows theming: with themes enabled the label starts transparent, otherwise
			// opaque, and FTransparentSet stays false.
			if (Themes.ThemeServices().ThemesEnabled)
			{
				ControlStyle &= ~TControlStyle.csOpaque;
			}
			else
			{
				ControlStyle |= TControlStyle.csOpaque;
			}
		}

		static TCustomLabel()
		{
			RuntimeHelpers.RunClassConstructor(typeof(StdCtrls).TypeHandle);
		}

		internal bool GetTransparent()
		{
			// Transparent means the csOpaque style flag is clear; the flag is the only state
			// behind this property.
			return !((ControlStyle & TControlStyle.csOpaque) != 0);
		}

		internal void SetAlignment(TAlignment Value)
		{
			if (FAlignment != Value)
			{
				FAlignment = Value;
				Invalidate();
			}
		}

		internal void SetEllipsisPosition(TEllipsisPosition Value)
		{
			if (FEllipsisPosition != Value)
			{
				FEllipsisPosition = Value;
				// Writes the field directly, so AdjustBounds is not called and the current size
				// stays as it is.
				FAutoSize = false;
				Invalidate();
			}
		}

		internal void SetFocusControl(TWinControl Value)
		{
			FFocusControl = Value;
			if (Value != null)
			{
				// Asks the new control to notify this label when it is freed; Notification then
				// clears FFocusControl so no freed control is kept.
				Value.FreeNotification(this);
			}
		}

		internal void SetShowAccelChar(bool Value)
		{
			if (FShowAccelChar != Value)
			{
				FShowAccelChar = Value;
				Invalidate();
			}
		}

		internal void SetTransparent(bool Value)
		{
			if (get_Transparent() != Value)
			{
				if (Value)
				{
					ControlStyle &= ~TControlStyle.csOpaque;
				}
				else
				{
					ControlStyle |= TControlStyle.csOpaque;
				}
				Invalidate();
			}
			FTransparentSet = true;
		}

		internal void SetLayout(TTextLayout Value)
		{
			if (FLayout != Value)
			{
				FLayout = Value;
				Invalidate();
			}
		}

		internal void SetWordWrap(bool Value)
		{
			if (FWordWrap != Value)
			{
				FWordWrap = Value;
				// Wrapping changes the measured text size, so bounds are recomputed before
				// repainting.
				AdjustBounds();
				Invalidate();
			}
		}

		[MessageMethod(45074)]
		public virtual void CMTextChanged(ref TMessage Message)
		{
			Invalidate();
			AdjustBounds();
		}

		[MessageMethod(45070)]
		public virtual void CMFontChanged(ref TMessage Message)
		{
			base.CMFontChanged(ref Message);
			AdjustBounds();
		}

		[MessageMethod(45062)]
		public virtual void CMDialogChar(ref TWMKey Message)
		{
			// Accelerator handling runs only with a focus control, an enabled label, shown
			// accelerator characters and a caption whose accelerator matches the key. Result is
			// set to 1 only if focus really moved.
			if (!(FFocusControl == null) && Enabled && ShowAccelChar && Forms.IsAccel(Message.CharCode, Caption))
			{
				TWinControl focusControl = FFocusControl;
				if (focusControl.CanFocus())
				{
					focusControl.SetFocus();
					Message.Result = 1;
				}
			}
		}

		[MessageMethod(45075)]
		public virtual void CMMouseEnter(ref TMessage Message)
		{
			base.CMMouseEnter(ref Message);
			if (FOnMouseEnter != null)
			{
				FOnMouseEnter(this);
			}
		}

		[MessageMethod(45076)]
		public virtual void CMMouseLeave(ref TMessage Message)
		{
			base.CMMouseLeave(ref Message);
			if (FOnMouseLeave != null)
			{
				FOnMouseLeave(this);
			}
		}

		protected internal virtual void AdjustBounds()
		{
			// Skipped while the component is being read, because Loaded calls it again once
			// reading ends. The text is measured on a screen DC that is attached to Canvas only
			// for the DT_CALCRECT call, then detached and released.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0 && FAutoSize)
			{
				TRect rect = ClientRect;
				uint dc = Windows.GetDC(0u);
				Canvas.Handle = dc;
				DoDrawText(ref rect, Windows.DT_EXPANDTABS | Windows.DT_CALCRECT | fs.LabelWordWraps[FWordWrap ? 1 : 0]);
				Canvas.Handle = 0u;
                Windows.ReleaseDC(0u, dc);
				int left = Left;
				TAlignment alignment = FAlignment;
				if (UseRightToLeftAlignment())
				{
					Controls.ChangeBiDiModeAlignment(ref alignment);
				}
				// Right-justified labels keep their right edge: with Left 10, Width 65 and a
				// measured width of 40, left becomes 35 and the right edge stays at 75.
				if (alignment == TAlignment.taRightJustify)
				{
					left += Width - rect.Right;
				}
				SetBounds(left, Top, rect.Right, rect.Bottom);
			}
		}

		protected internal virtual void DoDrawText(ref TRect Rect, int Flags)
		{
			string text = GetLabelText();
			// When measuring, an empty caption, or a lone '&' shown as an accelerator, gets a
			// trailing space so the measured rectangle has one line's height instead of
			// collapsing.
			if ((Flags & Windows.DT_CALCRECT) != 0 && (string.IsNullOrEmpty(text) || (FShowAccelChar && text[0] == '&' && (text.Length == 1 || text[1] == '\0'))))
			{
				text += " ";
			}
			if (!FShowAccelChar)
			{
				Flags |= Windows.DT_NOPREFIX;
			}
			Flags = DrawTextBiDiModeFlags(Flags);
			Canvas.Font = Font;
			string text2 = null;
			// The ellipsis path runs only when an ellipsis position is chosen and auto-size is
			// off. The measuring and tab flags are removed, and the flag from ft.Ellipsis for this
			// position is added.
			if (FEllipsisPosition != 0 && !FAutoSize)
			{
				Flags &= ~(Windows.DT_EXPANDTABS | Windows.DT_CALCRECT);
				Flags |= ft.Ellipsis[(int)FEllipsisPosition];
				text2 = text;
				// The text is measured in a rectangle narrowed by the width of "..." until it fits
				// ClientHeight or one font height. Each pass cuts the text before its last space
				// or tab (LastDelimiter is 1-based, 0 if none) and appends "...". For "one two
				// three", the delimiter is at 8, so the next try is "one two...".
				if (FWordWrap && (FEllipsisPosition == TEllipsisPosition.epEndEllipsis || FEllipsisPosition == TEllipsisPosition.epWordEllipsis))
				{
					TRect rect;
					do
					{
						rect = Rect;
						rect.Right -= Canvas.TextWidth("...");
						Windows.DrawText(Canvas.Handle, text2, text2 == null ? 0 : text2.Length, ref rect, (uint)(Flags | Windows.DT_CALCRECT));
						int num = rect.Bottom - rect.Top;
						if (num <= ClientHeight || num <= Canvas.Font.Height)
						{
							break;
						}
						int num2 = SysUtils.LastDelimiter(" \t", text);
						if (num2 == 0)
						{
							num2 = text == null ? 0 : text.Length;
						}
						num2--;
						text = num2 > 0 ? text.Substring(0, num2) : "";
						text2 = text + "...";
					}
					while (!string.IsNullOrEmpty(text));
				}
				// If the loop cut the text down to nothing, the empty text is drawn; otherwise the
				// last candidate with its ellipsis is drawn.
				if (!string.IsNullOrEmpty(text))
				{
					text = text2;
				}
			}
			int length = text == null ? 0 : text.Length;
			// A disabled label is drawn twice, highlight offset by (1,1) and then shadow at the
			// original spot, giving an embossed look.
			if (!Enabled)
			{
				Types.OffsetRect(ref Rect, 1, 1);
				Canvas.Font.Color = (TColor)BtnHighlightColor;
				Windows.DrawText(Canvas.Handle, text, length, ref Rect, (uint)Flags);
				Types.OffsetRect(ref Rect, -1, -1);
				Canvas.Font.Color = (TColor)BtnShadowColor;
				Windows.DrawText(Canvas.Handle, text, length, ref Rect, (uint)Flags);
			}
			else
			{
				Windows.DrawText(Canvas.Handle, text, length, ref Rect, (uint)Flags);
			}
		}

		protected internal virtual string GetLabelText()
		{
			// Both drawing and measuring take their text from here, so an override changes what is
			// shown and how the label auto-sizes.
			return Caption;
		}

		protected internal override void Loaded()
		{
			base.Loaded();
			// Sizing deferred during reading is done here, once all properties are loaded.
			AdjustBounds();
		}

		protected internal override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if (Operation == TOperation.opRemove && object.Equals((object)AComponent, (object)FFocusControl))
			{
				FFocusControl = null;
			}
		}

		protected internal override void Paint()
		{
			TCanvas canvas = Canvas;
			// Opaque labels fill with Color first; the brush is then set to clear so the text
			// draws without its own background.
			if (!get_Transparent())
			{
				canvas.Brush.Color = Color;
				canvas.Brush.Style = TBrushStyle.bsSolid;
				canvas.FillRect(ClientRect);
			}
			canvas.Brush.Style = TBrushStyle.bsClear;
			TRect clientRect = ClientRect;
			int num = Windows.DT_EXPANDTABS | fu.LabelWordWraps[FWordWrap ? 1 : 0] | fu.LabelAlignments[(int)FAlignment];
			// For a non-top layout, a copy of the rectangle is measured and the real one shifted.
			// With Height 30 and a measured bottom of 12, bottom layout shifts by 18 and centre
			// layout by 9.
			if (FLayout != 0)
			{
				TRect rect = clientRect;
				DoDrawText(ref rect, num | Windows.DT_CALCRECT);
				if (FLayout == TTextLayout.tlBottom)
				{
					Types.OffsetRect(ref clientRect, 0, Height - rect.Bottom);
				}
				else
				{
					Types.OffsetRect(ref clientRect, 0, (Height - rect.Bottom) / 2);
				}
			}
			DoDrawText(ref clientRect, num);
		}

		protected internal override void SetAutoSize(bool Value)
		{
			if (FAutoSize != Value)
			{
				FAutoSize = Value;
				// Any change to auto-size drops the ellipsis setting; AdjustBounds resizes only
				// when auto-size is now on.
				FEllipsisPosition = TEllipsisPosition.epNone;
				AdjustBounds();
			}
		}
	}
}
