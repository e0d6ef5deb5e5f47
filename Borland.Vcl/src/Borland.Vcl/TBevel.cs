/*
 * Draws a bevel graphic control: a box, a frame or a two-pixel edge line in button shadow and
 * highlight colours, or a spacer that is visible only at design time. The Shape and Style setters
 * store a changed value and invalidate, and the next Paint picks a colour pair from Style and a
 * drawing path from Shape. Paint passes the strokes to two static helpers, Draw for rectangle
 * outlines and PolyLine for single lines, both working on the control's Canvas.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.ExtCtrls")]
	public class TBevel : TGraphicControl
	{
		/// <summary>
		/// Colour pair for Draw: Color1 strokes the left and top edges, Color2 the right and bottom
		/// edges.
		/// </summary>
		private struct TDrawingStyle
		{
			public TColor Color1;
			public TColor Color2;
		}
		
		internal TBevelStyle FStyle;
		internal TBevelShape FShape;
		
		internal void SetStyle(TBevelStyle Value)
		{
			if (Value != FStyle)
			{
				FStyle = Value;
				Invalidate();
			}
		}
		
		internal void SetShape(TBevelShape Value)
		{
			if (Value != FShape)
			{
				FShape = Value;
				Invalidate();
			}
		}
		
		protected internal override void Paint()
		{
		  TDrawingStyle DrawingStyle = new TDrawingStyle();
			TCanvas FCanvas = Canvas;
		  {
			// At design time a bsSpacer bevel is only a dotted XOR rectangle; at run time bsSpacer
			// matches no case in the switch below and paints nothing.
			if ((TComponentHelper.get_ComponentState(this)
				& TComponentState.csDesigning) != 0)
			  if (FShape == TBevelShape.bsSpacer)
			  {
				FCanvas.Pen.Style = TPenStyle.psDot;
				FCanvas.Pen.Mode = TPenMode.pmXor;
				FCanvas.Pen.Color = (TColor)0xFFD8CE;
				FCanvas.Brush.Style = TBrushStyle.bsClear;
				FCanvas.Rectangle(0, 0, ClientWidth, ClientHeight);
				return;
			  } else
			  {
				FCanvas.Pen.Style = TPenStyle.psSolid;
				FCanvas.Pen.Mode = TPenMode.pmCopy;
				FCanvas.Pen.Color = TColor.clBlack;
				FCanvas.Brush.Style = TBrushStyle.bsSolid;
			  }
			FCanvas.Pen.Width = 1;
			// Lowered puts shadow on the top-left and highlight on the bottom-right; any other
			// style swaps them.
			if (FStyle == TBevelStyle.bsLowered)
			{
			  DrawingStyle.Color1 = TColor.clBtnShadow;
			  DrawingStyle.Color2 = TColor.clBtnHighlight;
			} else
			{
			  DrawingStyle.Color1 = TColor.clBtnHighlight;
			  DrawingStyle.Color2 = TColor.clBtnShadow;
			}
			switch (FShape)
			{
			  case TBevelShape.bsBox:
				// At the default 50 by 50 size this outlines (0,0) to (49,49), the last pixel row
				// and column.
				Draw(ref DrawingStyle, this, Borland.Vcl.Units.Types.Rect(0, 0, Width - 1, Height - 1));
				break;
			  case TBevelShape.bsFrame:
				// Two outlines offset by one pixel: the first, at (1,1)-(Width-1,Height-1), is
				// drawn wholly in the original Color2, then the second, at
				// (0,0)-(Width-2,Height-2), wholly in the original Color1.
				TColor Tmp = DrawingStyle.Color1;
				DrawingStyle.Color1 = DrawingStyle.Color2;
				Draw(ref DrawingStyle, this, Borland.Vcl.Units.Types.Rect(1, 1, Width - 1, Height - 1));
				DrawingStyle.Color2 = Tmp;
				DrawingStyle.Color1 = Tmp;
				Draw(ref DrawingStyle, this, Borland.Vcl.Units.Types.Rect(0, 0, Width - 2, Height - 2));
				break;
			  case TBevelShape.bsTopLine:
				// Each line shape is two adjacent one-pixel lines, Color1 first; with Height 50
				// the bottom line uses rows 48 and 49.
				PolyLine(this, DrawingStyle.Color1, 0, 0, Width, 0);
				PolyLine(this, DrawingStyle.Color2, 0, 1, Width, 1);
				break;
			  case TBevelShape.bsBottomLine:
				PolyLine(this, DrawingStyle.Color1, 0, Height - 2, Width, Height - 2);
				PolyLine(this, DrawingStyle.Color2, 0, Height - 1, Width, Height - 1);
				break;
			  case TBevelShape.bsLeftLine:
				PolyLine(this, DrawingStyle.Color1, 0, 0, 0, Height);
				PolyLine(this, DrawingStyle.Color2, 1, 0, 1, Height);
				break;
			  case TBevelShape.bsRightLine:
				PolyLine(this, DrawingStyle.Color1, Width - 2, 0, Width - 2, Height);
				PolyLine(this, DrawingStyle.Color2, Width - 1, 0, Width - 1, Height);
				break;
			}
		  }
		}
		
		/// <summary>
		/// Adds csReplicatable to the inherited style and starts as a lowered box 50 pixels square.
		/// </summary>
		public TBevel(Component AOwner)
		  : base(AOwner)
		{
			ControlStyle |= TControlStyle.csReplicatable;
			FStyle = TBevelStyle.bsLowered;
			FShape = TBevelShape.bsBox;
			Width = 50;
			Height = 50;
		}
		
		/// <summary>
		/// Re-declared with new to mark the inherited member Browsable; the accessors pass straight
		/// through to base, as do the Anchors, Constraints, ParentShowHint, ShowHint and Visible
		/// members below.
		/// </summary>
		[Browsable(true)]
		[DefaultValue((Int16)0)]
		public new TAlign Align
		{
			get
			{
				TAlign Result;
				Result = base.Align;
				return Result;
			}
			set
			{
				base.Align = value;
			}
		}

      [SpecialName]
      public new TAnchors get_Anchors()
      {
         TAnchors Result;
         Result = base.Anchors;
         return Result;
      }
		
		[SpecialName]
		public new void set_Anchors(TAnchors Value)
		{
			base.Anchors = Value;
		}
		
		public new Boolean stored_Anchors()
		{
			Boolean Result;
			Result = base.stored_Anchors();
			return Result;
		}
		
		[Browsable(true)]
		public new TSizeConstraints Constraints
		{
			get
			{
				TSizeConstraints Result;
				Result = base.Constraints;
				return Result;
			}
			[param: In]
			set
			{
				base.Constraints = value;
			}
		}
		
		[Browsable(true)]
		[DefaultValue((Int16)(-1))]
		public new Boolean ParentShowHint
		{
			get
			{
				Boolean Result;
				Result = base.ParentShowHint;
				return Result;
			}
			set
			{
				base.ParentShowHint = value;
			}
		}
		
		[Browsable(true)]
		[DefaultValue((Int16)0)]
		public TBevelShape Shape
		{
			get
			{
				TBevelShape Result;
				Result = FShape;
				return Result;
			}
			set
			{
				SetShape(value);
			}
		}

      [SpecialName]
      public new Boolean get_ShowHint()
      {
         Boolean Result;
         Result = base.ShowHint;
         return Result;
      }
		
		[SpecialName]
		public new void set_ShowHint(Boolean Value)
		{
			base.ShowHint = Value;
		}
		
		public new Boolean stored_ShowHint()
		{
			Boolean Result;
			Result = base.stored_ShowHint();
			return Result;
		}
		
		[Browsable(true)]
		[DefaultValue((Int16)0)]
		public TBevelStyle Style
		{
			get
			{
				TBevelStyle Result;
				Result = FStyle;
				return Result;
			}
			set
			{
				SetStyle(value);
			}
		}

      [SpecialName]
      public new Boolean get_Visible()
      {
         Boolean Result;
         Result = base.Visible;
         return Result;
      }
		
		[SpecialName]
		public new void set_Visible(Boolean Value)
		{
			base.Visible = Value;
		}
		
		public new Boolean stored_Visible()
		{
			Boolean Result;
			Result = base.stored_Visible();
			return Result;
		}
		
		/// <summary>
		/// Forces the Borland.Vcl.Units.ExtCtrls static constructor to run before TBevel is first
		/// used.
		/// </summary>
		static TBevel()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
		}
		
		/// <summary>
		/// Outlines R with two three-point polylines: bottom-left up to top-left and across to
		/// top-right in Color1, then top-right down to bottom-right and back to bottom-left in
		/// Color2. The pen keeps Color2 afterwards.
		/// </summary>
		private static void Draw([In] ref TDrawingStyle DrawingStyle, [In]TBevel Self, [In]TRect R)
		{
			TCanvas FCanvas = Self.Canvas;
			FCanvas.Pen.Color = DrawingStyle.Color1;
            TPoint[] TopLeftPoints = new TPoint[3];
            TopLeftPoints[0] = Borland.Vcl.Units.Types.Point(R.Left, R.Bottom);
            TopLeftPoints[1] = Borland.Vcl.Units.Types.Point(R.Left, R.Top);
            TopLeftPoints[2] = Borland.Vcl.Units.Types.Point(R.Right, R.Top);

            FCanvas.Polyline(TopLeftPoints);
			FCanvas.Pen.Color = DrawingStyle.Color2;
            TPoint[] BottomRightPoints = new TPoint[3];
            BottomRightPoints[0] = Borland.Vcl.Units.Types.Point(R.Right, R.Top);
            BottomRightPoints[1] = Borland.Vcl.Units.Types.Point(R.Right, R.Bottom);
            BottomRightPoints[2] = Borland.Vcl.Units.Types.Point(R.Left, R.Bottom);
            FCanvas.Polyline(BottomRightPoints);
		}
		
		/// <summary>
		/// Draws one line from (X1,Y1) to (X2,Y2) in C; the pen keeps C afterwards.
		/// </summary>
		private static void PolyLine([In] TBevel Self, TColor C, Int32 X1, Int32 Y1, Int32 X2, Int32 Y2)
		{
			TCanvas Canvas = Self.Canvas;
			Canvas.Pen.Color = C;
			Canvas.MoveTo(X1, Y1);
			Canvas.LineTo(X2, Y2);
		}
		
		/// <summary>
		/// The instance constructor records TBevel's type handle and TGraphicControl.wc.bjj as
		/// FClassParent, bjv holds one shared instance, and the override below creates a TBevel for
		/// the given owner.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public new class wo : TGraphicControl.wc
		{
			public static new wo bjv = new wo();
			
			
			public wo() : base()
			{
				FInstanceTypeHandle = typeof(TBevel).TypeHandle;
				FClassParent = TGraphicControl.wc.bjj;
			}
			
			static wo()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TBevel).TypeHandle);
			}
			
			public override System.Object __n44d8890f883820620ec58307(Component AOwner)
			{
				Object Result = null;
				Result = new TBevel(AOwner);
				return Result;
			}
		}
	}
}
