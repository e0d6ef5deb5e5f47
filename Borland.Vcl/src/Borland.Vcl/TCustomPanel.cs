/*
 * Implements a container panel that paints, from the outside in, an optional outer bevel, a border
 * band in its own colour, an optional inner bevel, a background fill and a one-line caption.
 * AdjustClientRect shrinks the client area by the same BorderWidth and BevelWidth depths, so child
 * controls sit inside the painted frame, which is why the bevel and border setters call Realign as
 * well as Invalidate. CreateParams removes the window class's redraw-on-resize bits, and
 * WMWindowPosChanged then invalidates either the whole panel or only the frame strips along a
 * changed edge. FAutoSizeDocking suspends auto-sizing while DockClient runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl
{
	// A TCustomPanel is a themed container control that is used as a superclass
	//   by the TPanel class.

	[TUnitName("Borland.Vcl.ExtCtrls")]
	public class TCustomPanel : TCustomControl
	{
		private const UInt32 WS_BORDER = 0x00800000;
		
		private const UInt32 WS_EX_CLIENTEDGE = 0x00000200;
		
		private const UInt32 CS_VREDRAW = 0x0001;
		
		private const UInt32 CS_HREDRAW = 0x0002;
		
		private const Int32 DT_SINGLELINE = 0x0020;
		
		private const Int32 DT_EXPANDTABS = 0x0040;
		
		/// <summary>
		/// Top/left and bottom/right colours for one bevel, filled by GetBevelColors and passed to
		/// Frame3D.
		/// </summary>
		private struct TBevelColors
		{
			public TColor TopColor;
			public TColor BottomColor;
		}
		
		/// <summary>
		/// True only inside DockClient's try block; CanAutoSize refuses every resize while it is
		/// set.
		/// </summary>
		internal bool FAutoSizeDocking;
		
		internal TBevelCut FBevelInner;
		
		internal TBevelCut FBevelOuter;
		
		internal TBevelWidth FBevelWidth;
		
		internal TBorderWidth FBorderWidth;
		
		internal TBorderStyle FBorderStyle;
		
		internal bool FFullRepaint;
		
		internal bool FLocked;
		
		internal bool FParentBackgroundSet;
		
		internal TAlignment FAlignment;
		
		internal TVerticalAlignment FVerticalAlignment;
		
		[MessageMethod((Int32)0xB03B)]
		public virtual void CMBorderChanged(ref TMessage Message)
		{
			base.CMBorderChanged(ref Message);
			Invalidate();
		}
		
		[MessageMethod((Int32)0xB012)]
		public virtual void CMTextChanged(ref TMessage Message)
		{
			Invalidate();
		}
		
		[MessageMethod((Int32)0xB010)]
		public virtual void CMCtl3DChanged(ref TMessage Message)
		{
		  // If we're drawing a native non-3D border, we need to create a new window
		  //   with the appropriate style bits.

			if ((Borland.Vcl.Units.Controls.NewStyleControls) && (FBorderStyle == TBorderStyle.bsSingle))
			  RecreateWnd();
			base.CMCtl3DChanged(ref Message);
		}

		[MessageMethod((Int32)0xB032)]
		public virtual void CMIsToolControl(ref TMessage Message)
		{
			// Answers 1 unless Locked; when locked the result keeps the value it arrived with.
			if (!FLocked)
				Message.Result = 1;
		}
		
		[MessageMethod((Int32)0x0047)]
		public virtual void WMWindowPosChanged(ref TWMWindowPosMsg Message)
		{
			Int32 BorderSize;
			TRect R = default(TRect);
			// With FullRepaint on, or when bpe on Caption returns nonzero, the whole panel is
			// repainted; otherwise only the frame strips along a changed edge are erased.
			if (FullRepaint || Borland.Delphi.Units.System.bpe(Caption, "") != 0)
				Invalidate();
			  else
			  // if position changed, then just to erase the changed area
			  {
				// BorderSize is the frame depth, as in AdjustClientRect: BorderWidth plus
				// BevelWidth per bevel that is not bvNone; e.g. BorderWidth 2 with both bevels at
				// width 1 gives 4.
				BorderSize = BorderWidth;
				if (BevelInner != TBevelCut.bvNone)
					BorderSize = BorderSize + BevelWidth;
				if (BevelOuter != TBevelCut.bvNone)
					BorderSize = BorderSize + BevelWidth;
				if (BorderSize > 0)
				{
					R.Right = Width;
					R.Bottom = Height;
                    Int32 NewWidth = Message.WindowPos.cx;
					// A new width cx unlike Width erases the full-height strip from Width -
					// BorderSize - 1 to Width; with Width 100 and BorderSize 4 that is x 95 to
					// 100.
					if (NewWidth != R.Right)
					{
						R.Top = 0;
						R.Left = R.Right - BorderSize - 1;
						Borland.Vcl.Units.Windows.InvalidateRect(Handle, ref R, true);
					}

                    Int32 NewHeight = Message.WindowPos.cy;
                    // R keeps Right at Width, so this erases the full-width bottom band of
                    // BorderSize + 1 rows.
                    if (NewHeight != R.Bottom)
					{
						R.Left = 0;
						R.Top = R.Bottom - BorderSize - 1;
						Borland.Vcl.Units.Windows.InvalidateRect(Handle, ref R, true);
					}
				}
			}

			base.WMWindowPosChanged(ref Message);
		}
		
		internal void SetAlignment(TAlignment Value)
		{
			FAlignment = Value;
			Invalidate();
		}
		
		/// <summary>
		/// Realign moves child controls because AdjustClientRect depends on this depth; the other
		/// bevel and border-width setters do the same.
		/// </summary>
		internal void SetBevelInner(TBevelCut Value)
		{
			FBevelInner = Value;
			Realign();
			Invalidate();
		}
		
		internal void SetBevelOuter(TBevelCut Value)
		{
			FBevelOuter = Value;
			Realign();
			Invalidate();
		}
		
		internal void SetBevelWidth(TBevelWidth Value)
		{
			FBevelWidth = Value;
			Realign();
			Invalidate();
		}
		
		internal void SetBorderWidth(TBorderWidth Value)
		{
			FBorderWidth = Value;
			Realign();
			Invalidate();
		}
		
		/// <summary>
		/// Style bits are chosen only in CreateParams, so a changed style needs a new window; an
		/// unchanged value does nothing.
		/// </summary>
		internal void SetBorderStyle(TBorderStyle Value)
		{
			if (FBorderStyle != Value)
			{
				FBorderStyle = Value;
				RecreateWnd();
			}
		}
		
		internal void SetVerticalAlignment([In]TVerticalAlignment Value)
		{
			FVerticalAlignment = Value;
			Invalidate();
		}
		
		protected internal override Int32 DockClient(TDragDockObject DockSource, TPoint MousePos)
		{
			Int32 Result;
			// while the panel is docking, Align being alLeft, alRight makes its width
			//   becomes 0.  alTop, alBottom makes its height become 0

			if (AutoSize)
			{
				// The flag is set around the base call so CanAutoSize refuses resizing while the
				// dock runs, and the finally block clears it even if docking throws.
				FAutoSizeDocking = true;
				try
				{
					TRect DockRect = DockSource.DockRect;
					// A side-aligned panel at zero size takes the dock rectangle's size; alRight
					// and alBottom also move it left or up by that size so its far edge stays put,
					// e.g. Left 300 and a 120-wide rectangle give SetBounds(180, Top, 120,
					// Height).
					switch (Align)
					{
						case TAlign.alLeft:
							if (Width == 0)
								Width = DockRect.Right - DockRect.Left;
							break;
						case TAlign.alRight:
							if (Width == 0)
							{
								Int32 W1 = DockRect.Right - DockRect.Left;
								SetBounds(Left - W1, Top, W1, Height);
							}
							break;
						case TAlign.alTop:
							if (Height == 0)
								Height = DockRect.Bottom - DockRect.Top;
							break;
						case TAlign.alBottom:
							if (Height == 0)
							{
								Int32 W2 = DockRect.Bottom - DockRect.Top;
								SetBounds(Left, Top - W2, Width, W2);
							}
							break;
					}
					Result = base.DockClient(DockSource, MousePos);
				}
				finally
				{
					FAutoSizeDocking = false;
				}
			}
			else
				Result = base.DockClient(DockSource, MousePos);
			return Result;
		}
		
		protected internal override void CreateParams(ref TCreateParams Params)
		{
			base.CreateParams(ref Params);

			Params.Style |= fn.BorderStyles[(Int32)FBorderStyle];

			// This choice between WS_BORDER and WS_EX_CLIENTEDGE depends on Ctl3D, which is why
			// CMCtl3DChanged recreates the window for a single border.
			if (Borland.Vcl.Units.Controls.NewStyleControls && Ctl3D && (FBorderStyle == TBorderStyle.bsSingle))
			{
		    // if Ctl3D is false, but we're drawing a single line border,
		    // we want to remove the native painting of a border
				Params.Style &= ~WS_BORDER;
				Params.ExStyle |= WS_EX_CLIENTEDGE;
			}

			{
				// Without CS_HREDRAW and CS_VREDRAW Windows does not repaint the whole window on
				// each resize, leaving WMWindowPosChanged to decide what to invalidate.
				TWndClassInfo WindowClass = Params.WindowClass;
					WindowClass.style &= ~(CS_VREDRAW | CS_HREDRAW);
				Params.WindowClass = WindowClass;
			}
		}

		protected internal override void AdjustClientRect(ref TRect Rect)
		{
			Int32 I;
			// The base rectangle loses BorderWidth, then BevelWidth for each bevel that is not
			// bvNone, the same depths Paint uses. Example: (0,0,185,41) with BorderWidth 0 and one
			// bevel of width 1 becomes (1,1,184,40).
			base.AdjustClientRect(ref Rect);
			Borland.Vcl.Units.Windows.InflateRect(ref Rect, -BorderWidth, -BorderWidth);
			I = 0;
			if (BevelOuter != TBevelCut.bvNone)
				I = I + BevelWidth;
			if (BevelInner != TBevelCut.bvNone)
				I = I + BevelWidth;
			Borland.Vcl.Units.Windows.InflateRect(ref Rect, -I, -I);
		}
		
		protected internal override Boolean CanAutoSize(ref Int32 NewWidth, ref Int32 NewHeight)
		{
			Boolean Result;
			bool result;
			// The result is true only when not docking and the base allows the size.
			result = FAutoSizeDocking || !(base.CanAutoSize(ref NewWidth, ref NewHeight));
			if (result)
				Result = false;
			else
				Result = true;
			return Result;
		}
		
		protected internal override void Paint()
		{
			TRect FRect;
			TBevelColors TmpBevel = new TBevelColors();

			{
				// FRect passes by reference through each frame step; when themed with
				// csParentBackground the border band is not painted and FRect is only shrunk by
				// BorderWidth, so later steps stay inside it.
				FRect = GetClientRect();
				if (BevelOuter != TBevelCut.bvNone)
				{
					GetBevelColors(ref TmpBevel, BevelOuter);
					Borland.Vcl.Units.ExtCtrls.Frame3D(Canvas, ref FRect, TmpBevel.TopColor, TmpBevel.BottomColor,
					BevelWidth);
				}
				// if theming is on and this control's background is set to
				//   parent background, don't draw the Border frame;
				//   otherwise, draw the Border frame --being the back color
				if (!Borland.Vcl.Units.Themes.ThemeServices().ThemesEnabled ||
				  ((ControlStyle & TControlStyle.csParentBackground) == 0))
					Borland.Vcl.Units.ExtCtrls.Frame3D(Canvas, ref FRect, Color, Color, BorderWidth);
				else
					Borland.Vcl.Units.Windows.InflateRect(ref FRect, -BorderWidth, -BorderWidth);
				if (BevelInner != TBevelCut.bvNone)
				{
					GetBevelColors(ref TmpBevel, BevelInner);
					Borland.Vcl.Units.ExtCtrls.Frame3D(Canvas, ref FRect, TmpBevel.TopColor, TmpBevel.BottomColor,
					BevelWidth);
				}
				// only paint the background and border area of the control
				//   if theming is off
				if (!Borland.Vcl.Units.Themes.ThemeServices().ThemesEnabled || !ParentBackground)
				{
					Canvas.Brush.Color = Color;
					Canvas.FillRect(FRect);
				}
				// The caption is drawn as one line with tabs expanded over whatever lies beneath,
				// using the flags from both alignments; a length of -1 lets DrawText measure the
				// string.
				Canvas.Brush.Style = TBrushStyle.bsClear;
				Canvas.Font = Font;
				Int32 flags = DT_EXPANDTABS | DT_SINGLELINE | fq.VerticalAlignments[(Int32)FVerticalAlignment] | fq.Alignments[(Int32)FAlignment];
				flags = DrawTextBiDiModeFlags(flags);
				Borland.Vcl.Units.Windows.DrawText(Canvas.Handle, Caption, -1, ref FRect, (uint)flags);
			}
		}
		
		protected internal TAlignment Alignment
		{
			get
			{
				TAlignment Result;
				Result = FAlignment;
				return Result;
			}
			set
			{
				SetAlignment(value);
			}
		}
		
		protected internal TBevelCut BevelInner
		{
			get
			{
				TBevelCut Result;
				Result = FBevelInner;
				return Result;
			}
			set
			{
				SetBevelInner(value);
			}
		}
		
		protected internal TBevelCut BevelOuter
		{
			get
			{
				TBevelCut Result;
				Result = FBevelOuter;
				return Result;
			}
			set
			{
				SetBevelOuter(value);
			}
		}
		
		protected internal TBevelWidth BevelWidth
		{
			get
			{
				TBevelWidth Result;
				Result = FBevelWidth;
				return Result;
			}
			set
			{
				SetBevelWidth(value);
			}
		}
		
		protected internal TBorderWidth BorderWidth
		{
			get
			{
				TBorderWidth Result;
				Result = FBorderWidth;
				return Result;
			}
			set
			{
				SetBorderWidth(value);
			}
		}
		
		protected internal TBorderStyle BorderStyle
		{
			get
			{
				TBorderStyle Result;
				Result = FBorderStyle;
				return Result;
			}
			set
			{
				SetBorderStyle(value);
			}
		}
		
		[SpecialName]
		protected internal new TColor get_Color()
		{
			TColor Result;
			Result = base.Color;
			return Result;
		}
		
		[SpecialName]
		protected internal new void set_Color(TColor Value)
		{
			base.Color = Value;
		}
		
		protected internal new Boolean stored_Color()
		{
			Boolean Result;
			Result = base.stored_Color();
			return Result;
		}
		
		protected internal Boolean FullRepaint
		{
			get
			{
				Boolean Result;
				Result = FFullRepaint;
				return Result;
			}
			set
			{
				FFullRepaint = value;
			}
		}
		
		protected internal Boolean Locked
		{
			get
			{
				Boolean Result;
				Result = FLocked;
				return Result;
			}
			set
			{
				FLocked = value;
			}
		}
		
		protected internal new Boolean ParentColor
		{
			get
			{
				Boolean Result;
				Result = base.ParentColor;
				return Result;
			}
			set
			{
				base.ParentColor = value;
			}
		}
		
		protected internal TVerticalAlignment VerticalAlignment
		{
			get
			{
				TVerticalAlignment Result;
				Result = FVerticalAlignment;
				return Result;
			}
			[param: In]
			set
			{
				SetVerticalAlignment(value);
			}
		}
		
		/// <summary>
		/// Besides toggling csOpaque, marks the property as set so stored_ParentBackground reports
		/// true from then on.
		/// </summary>
		protected internal override void SetParentBackground(Boolean Value)
		{
		  // Setting csOpaque in the style overrides the themes background
		  //  painting unless ParentBackground is turned back on later.
			if (Value)
				ControlStyle = (ControlStyle & ~TControlStyle.csOpaque);
			else
				ControlStyle |= TControlStyle.csOpaque;
			FParentBackgroundSet = true;
			base.SetParentBackground(Value);
		}
		
		[SpecialName]
		public Boolean get_ParentBackground()
		{
			Boolean Result;
			Result = base.ParentBackground;
			return Result;
		}
		
		[SpecialName]
		public void set_ParentBackground(Boolean Value)
		{
			base.ParentBackground = Value;
		}
		
		public Boolean stored_ParentBackground()
		{
			Boolean Result;
			Result = FParentBackgroundSet;
			return Result;
		}
		
		public TCustomPanel(Component AOwner)
		  : base(AOwner)
		{
			// the panel itself paints the bevels
			ControlStyle = TControlStyle.csAcceptsControls | TControlStyle.csCaptureMouse | TControlStyle.csClickEvents |
				TControlStyle.csSetCaption | TControlStyle.csOpaque | TControlStyle.csDoubleClicks | TControlStyle.csReplicatable;
			// The style set above replaces the inherited flags; with themes on, the panel starts
			// showing its parent's background instead of being opaque.
			if (Borland.Vcl.Units.Themes.ThemeServices().ThemesEnabled)
				ControlStyle = (ControlStyle | TControlStyle.csParentBackground) &
				  ~TControlStyle.csOpaque;
			Width = 185;
			Height = 41;
			FAlignment = TAlignment.taCenter;
			FVerticalAlignment = TVerticalAlignment.taVerticalCenter;
			// BevelOuter and BevelWidth go through their setters, so they Realign and Invalidate;
			// the alignments and border style are written straight to their fields.
			BevelOuter = TBevelCut.bvRaised;
			BevelWidth = TBevelWidth.MinValue;
			FBorderStyle = TBorderStyle.bsNone;
			Color = TColor.clBtnFace;
			FFullRepaint = true;
			UseDockManager = true;
			ParentBackground = true;
		}

      public override TAlignment GetControlsAlignment()
      {
         TAlignment Result;
         Result = FAlignment;
         return Result;
      }

      static TCustomPanel()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
		}

		/// <summary>
		/// bvLowered gives shadow on top and highlight at the bottom; any other cut, bvNone
		/// included, gives the raised pair, though Paint calls this only for cuts other than
		/// bvNone.
		/// </summary>
		private static void GetBevelColors([In] ref TBevelColors Bevel, [In]TBevelCut Bevel_Arg)
		{
			Bevel.TopColor = TColor.clBtnHighlight;
			if (Bevel_Arg == TBevelCut.bvLowered)
				Bevel.TopColor = TColor.clBtnShadow;
			Bevel.BottomColor = TColor.clBtnShadow;
			if (Bevel_Arg == TBevelCut.bvLowered)
				Bevel.BottomColor = TColor.clBtnHighlight;
		}

		/// <summary>
		/// The instance constructor records TCustomPanel's type handle and TCustomControl.op.bca as
		/// FClassParent, bju holds one shared instance, and the override below creates a
		/// TCustomPanel for the given owner.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public new class wn : TCustomControl.op
		{
			public static new wn bju = new wn();
			
			
			public wn() : base()
			{
				FInstanceTypeHandle = typeof(TCustomPanel).TypeHandle;
				FClassParent = TCustomControl.op.bca;
			}
			
			static wn()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TCustomPanel).TypeHandle);
			}
			
			public override System.Object __n44d8890f883820620ec58307(Component AOwner)
			{
				Object Result = null;
				Result = new TCustomPanel(AOwner);
				return Result;
			}
		}
	}
}
