/*
 * Draws 3D frames on a canvas and holds shared defaults for the extended controls. Frame3D turns
 * the rectangle's right and bottom into inclusive pixel edges. For each unit of Width it calls
 * InternalFrame3D to draw a TopColor top-left edge and a BottomColor bottom-right edge, then moves
 * the rectangle in by one pixel. The static constructor sets Registered to false and DefaultInsets
 * to left 11, top 2, right 2 and bottom 2 before initializing the units it depends on.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Units.Constants;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

namespace Borland.Vcl.Units
{
   public sealed class ExtCtrls
   {
      internal static bool Registered;
      internal static TRect DefaultInsets;

      static ExtCtrls()
      {
         Registered = false;
         TRect a;
         a.Left = 11;
         a.Top = 2;
         a.Right = 2;
         a.Bottom = 2;
         DefaultInsets = a;
         RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(StdCtrls).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Dialogs).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Themes).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
         ExtCtrls.ExtCtrls_init_ImplSection();
      }

      /// <summary>
      /// Polyline leaves out each final point. Moving BottomLeft one pixel left therefore lets the
      /// second line cover the bottom-left corner that the first line stopped short of. The
      /// top-right pixel ends up in BottomColor.
      /// </summary>
      internal static void InternalFrame3D([In] ref Frame3DColors d, [In] ref TRect Rect)
      {
         TPoint TopRight;
         TopRight.X = Rect.Right;
         TopRight.Y = Rect.Top;
         TPoint BottomLeft;
         BottomLeft.X = Rect.Left;
         BottomLeft.Y = Rect.Bottom;
         d.Canvas.Pen.Color = d.TopColor;
         d.Canvas.Polyline(new TPoint[] {BottomLeft, Rect.TopLeft, TopRight});
         d.Canvas.Pen.Color = d.BottomColor;
         BottomLeft.X = BottomLeft.X - 1;
         d.Canvas.Polyline(new TPoint[] {TopRight, Rect.BottomRight, BottomLeft});
      }

      public static void Frame3D(TCanvas Canvas, ref TRect Rect, TColor TopColor, TColor BottomColor, int Width)
      {
         Frame3DColors d = new Frame3DColors();
         d.BottomColor = BottomColor;
         d.TopColor = TopColor;
         d.Canvas = Canvas;
         d.Canvas.Pen.Width = 1;
         // Right and Bottom are made inclusive for drawing and restored after the loop. Example:
         // Rect (0,0,10,10) with Width 2 draws rings at 0..9 and 1..8 and returns Rect (2,2,8,8),
         // inset by Width on every side.
         Rect.Bottom = Rect.Bottom - 1;
         Rect.Right = Rect.Right - 1;
         // With Width zero or negative nothing is drawn and Rect comes back unchanged.
         if (Width > 0)
         {
            do
            {
               Width--;
               InternalFrame3D(ref d, ref Rect);
               Windows.InflateRect(ref Rect, -1, -1);
            } while (Width > 0);
         }
         Rect.Bottom = Rect.Bottom + 1;
         Rect.Right = Rect.Right + 1;
      }
      #region TImage, TBevel, TTimer, TPanel, TRadioGroup
      public static void ExtCtrls_init_ImplSection()
      {
      }

      private class TypeReferences
      {
         private TImage TImage;
         private TBevelStyle TBevelStyle;
         private TBevelShape TBevelShape;
         private TBevel TBevel;
         private TTimer TTimer;
         private TBevelCut TPanelBevel;
         private TCustomPanel TCustomPanel;
         private TPanel TPanel;
         private TCustomRadioGroup TCustomRadioGroup;
         private TRadioGroup TRadioGroup;
      }
      #endregion

   }
}
