/*
 * Drawing helpers for a data grid: a reference-counted shared bitmap, text output into a cell with
 * alignment and right-to-left handling, single-message removal, error raising and a read-only test
 * for fields. WriteText's opaque path draws into DrawBitmap, which exists only while UserCount is
 * above zero. UsesBitmap and ReleaseBitmap must therefore be called in pairs around that use. The
 * static constructor fills the two flag tables, runs the class constructors of the units it
 * depends on, and calls an empty UnitInitialization.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Win;
using Borland.Vcl.Design;
namespace Borland.Vcl.Units
{
	public sealed class DBGrids
	{
		internal static TBitmap DrawBitmap;

		internal static int UserCount;

		/// <summary>
		/// WriteText indexes this table by the ordinal of TAlignment, so it needs one entry per
		/// alignment value, in declaration order.
		/// </summary>
		internal static readonly int[] AlignFlags;

		/// <summary>
		/// WriteText uses index 0 when ARightToLeft is false and index 1 when it is true, and ORs
		/// the chosen value into the DrawText flags.
		/// </summary>
		internal static readonly int[] RTL;

		static DBGrids()
		{
			DBGrids.AlignFlags = new int[]
			{
				2128,
				2130,
				2129
			};
			DBGrids.RTL = new int[]
			{
				0,
				131072
			};
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Grids).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ImgList).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DBCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DBConsts).TypeHandle);
			DBGrids.UnitInitialization();
		}

		internal static void RaiseGridError([In] string S)
		{
			throw new EInvalidGridOperation(S);
		}

		internal static void KillMessage([HWND] uint Wnd, int Msg)
		{
			tagMSG M = default(tagMSG);
			M.message = 0u;
			// PeekMessage removes at most one message of exactly type Msg for Wnd. If the removed
			// message has code 18, a quit is posted again with the same wParam.
			if ((int)Windows.PeekMessage(out M, Wnd, (uint)Msg, (uint)Msg, 1u) != 0 && M.message == 18u)
			{
				Windows.PostQuitMessage(M.wParam);
			}
		}

		internal static void UsesBitmap()
		{
			// The first user creates the bitmap; later users share it and only increase the count.
			if (DBGrids.UserCount == 0)
			{
				DBGrids.DrawBitmap = new TBitmap();
			}
			DBGrids.UserCount++;
		}

		internal static void ReleaseBitmap()
		{
			DBGrids.UserCount--;
			// The last release frees the bitmap and leaves DrawBitmap null, so the next UsesBitmap
			// creates a fresh one.
			if (DBGrids.UserCount == 0)
			{
				object tempVal = DBGrids.DrawBitmap;
				SysUtils.FreeAndNil(ref tempVal);
				DBGrids.DrawBitmap = tempVal as TBitmap;
			}
		}

		internal static void WriteText(TCanvas ACanvas, TRect ARect, int DX, int DY, [In] string Text, TAlignment Alignment, bool ARightToLeft)
		{
			uint Color = (uint)Graphics.ColorToRGB(ACanvas.Brush.Color);
			// Text goes straight onto the target only when GetNearestColor returns the brush
			// colour unchanged; any other colour is drawn through the shared bitmap.
			bool TransparentText = Windows.GetNearestColor(ACanvas.Handle, Color) == Color;
			if (TransparentText)
			{
				// On this path the alignment is mirrored only when the canvas is right-to-left and
				// the text is not; the bitmap path mirrors it for any right-to-left canvas.
				if (ACanvas.CanvasOrientation == TCanvasOrientation.coRightToLeft && !ARightToLeft)
				{
					TAlignment Alignment2 = Alignment;
					Controls.ChangeBiDiModeAlignment(ref Alignment2);
					Alignment = Alignment2;
				}
				int X;
				switch (Alignment)
				{
				case TAlignment.taLeftJustify:
					X = ARect.Left + DX;
					break;
				case TAlignment.taRightJustify:
					// DX applies only to left-justified text. Right-justified text ends 3 pixels
					// in from the right edge: Right 110 and a text width of 40 give X = 67.
					X = ARect.Right - ACanvas.TextWidth(Text) - 3;
					break;
				default:
					// Centring halves both the cell width and the text width: Left 10, Right 110
					// and a text width of 40 give X = 10 + 50 - 20 = 40.
					X = ARect.Left + (int)((uint)(ARect.Right - ARect.Left) >> 1) - (int)((uint)ACanvas.TextWidth(Text) >> 1);
					break;
				}
				ACanvas.TextRect(ARect, X, ARect.Top + DY, Text);
			}
			else
			{
				DBGrids.DrawBitmap.Canvas.Lock();
				try
				{
					int oldWidth = DBGrids.DrawBitmap.Width;
					int val = ARect.Right - ARect.Left;
					// The bitmap only grows, so it keeps the largest width and height of any cell
					// drawn so far.
					DBGrids.DrawBitmap.Width = global::System.Math.Max(oldWidth, val);
					int oldHeight = DBGrids.DrawBitmap.Height;
					int val2 = ARect.Bottom - ARect.Top;
					DBGrids.DrawBitmap.Height = global::System.Math.Max(oldHeight, val2);
					// R2 is the text box inside the bitmap, offset by DX and DY; R is the
					// cell-sized area that is filled and then copied back.
					TRect R2 = Types.Rect(DX, DY, ARect.Right - ARect.Left - 1, ARect.Bottom - ARect.Top - 1);
					TRect R = Types.Rect(0, 0, ARect.Right - ARect.Left, ARect.Bottom - ARect.Top);
					TCanvas Canvas = DBGrids.DrawBitmap.Canvas;
					Canvas.Font = ACanvas.Font;
					Canvas.Font.Color = ACanvas.Font.Color;
					Canvas.Brush = ACanvas.Brush;
					Canvas.Brush.Style = TBrushStyle.bsSolid;
					Canvas.FillRect(R);
					Windows.SetBkMode(Canvas.Handle, 1);
					if (ACanvas.CanvasOrientation == TCanvasOrientation.coRightToLeft)
					{
						TAlignment Alignment2 = Alignment;
						Controls.ChangeBiDiModeAlignment(ref Alignment2);
						Alignment = Alignment2;
					}
					Windows.DrawText(Canvas.Handle, Text, ((Text != null) ? Text.Length : 0), ref R2, (uint)(DBGrids.AlignFlags[(int)((byte)Alignment)] | DBGrids.RTL[ARightToLeft ? 1 : 0]));
					if (ACanvas.CanvasOrientation == TCanvasOrientation.coRightToLeft)
					{
						int temp = ARect.Left;
						// On a right-to-left canvas, the destination's Left and Right are swapped
						// before CopyRect.
						ARect.Left = ARect.Right;
						ARect.Right = temp;
					}
					ACanvas.CopyRect(ARect, DBGrids.DrawBitmap.Canvas, R);
				}
				finally
				{
					DBGrids.DrawBitmap.Canvas.Unlock();
				}
			}
		}

		internal static bool ReadOnlyField(TField Field)
		{
			bool result = Field.ReadOnly;
			// A lookup field that is not itself read-only counts as read-only unless its data set
			// has a field named by KeyFields; in that case, that field's ReadOnly decides.
			if (!result && Field.FieldKind == TFieldKind.fkLookup)
			{
				result = true;
				if (Field.DataSet != null)
				{
					TField LKField = Field.DataSet.FindField(Field.KeyFields);
					if (LKField != null)
					{
						result = LKField.ReadOnly;
					}
				}
			}
			return result;
		}

		public static void UnitInitialization()
		{
		}

		private class UnitTypes
		{
			private TColumnValue TColumnValue;
			private TColumnValues TColumnValues;
			private TColumnTitle TColumnTitle;
			private TColumnButtonStyle TColumnButtonStyle;
			private TColumn TColumn;
			private TDBGridColumnsState TDBGridColumnsState;
			private TDBGridColumns TDBGridColumns;
			private TGridDataLink TGridDataLink;
			private TBookmarkList TBookmarkList;
			private TDBGridOption TDBGridOption;
			private TDBGridOptions TDBGridOptions;
			private TDrawDataCellEvent TDrawDataCellEvent;
			private TDrawColumnCellEvent TDrawColumnCellEvent;
			private TDBGridClickEvent TDBGridClickEvent;
			private TCustomDBGrid TCustomDBGrid;
			private TDBGrid TDBGrid;
		}
	}
}
