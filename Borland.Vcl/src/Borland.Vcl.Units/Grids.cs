/*
 * Grid geometry and per-row or per-column size helpers. GridRect and PointInGridRect work on cell
 * ranges, and XorRects cuts the parts of two overlapping rectangles that are not shared into edge
 * strips. An extents array stores the entry count in element 0 and the sizes in elements 1 to N:
 * ModifyExtents resizes it, UpdateExtents sets a new total, MoveExtent reorders it and
 * CompareExtents tests two arrays for equality.
 */
namespace Borland.Vcl.Units {
using System;
using HWND = System.UInt32;

public sealed class Grids
{
  internal static readonly byte[] SPAIndexMask = new byte[] {15, 255};
  
  internal static readonly byte[] SPASecShift = new byte[] {4, 8};
  
  /// <summary>
  /// Holds both source rectangles so the BuildRect helpers can test whether a point lies in either
  /// one.
  /// </summary>
  private struct RectPair
  {
    public TRect R1;
    public TRect R2;
  }
  
  internal static void InvalidOp(String id)
  {
    throw new EInvalidGridOperation(id);
  }
  
  /// <summary>
  /// Orders the two corners so the argument order does not matter; for example, (5,2) and (3,7)
  /// give Left 3, Right 5, Top 2, Bottom 7.
  /// </summary>
  internal static TRect GridRect(TGridCoord Coord1, TGridCoord Coord2)
  {
    TRect Result = new TRect();
    Result.Left = Coord2.X;
    if (Coord1.X < Coord2.X)
      Result.Left = Coord1.X;
    Result.Right = Coord1.X;
    if (Coord1.X < Coord2.X)
      Result.Right = Coord2.X;
    Result.Top = Coord2.Y;
    if (Coord1.Y < Coord2.Y)
      Result.Top = Coord1.Y;
    Result.Bottom = Coord1.Y;
    if (Coord1.Y < Coord2.Y)
      Result.Bottom = Coord2.Y;
    return Result;
  }
  
  /// <summary>
  /// All four edges are inclusive, because GridRect stores the last cell of the range as Right and
  /// Bottom.
  /// </summary>
  internal static Boolean PointInGridRect(int Col, int Row, TRect Rect)
  {
    int FSW_0 = 0;
    if ((Col < Rect.Left) || (Col > Rect.Right) || (Row < Rect.Top) || (Row > Rect.Bottom))
      FSW_0 = 0;
    else
      FSW_0 = 1;
    return FSW_0 != 0;
  }
  
  private static Boolean PointInRect(int X, int Y, TRect Rect)
  {
    int FSW_1 = 0;
    if ((X < Rect.Left) || (X > Rect.Right) || (Y < Rect.Top) || (Y > Rect.Bottom))
      FSW_1 = 0;
    else
      FSW_1 = 1;
    return FSW_1 != 0;
  }
  
  private static Boolean IncludesPoint(ref RectPair d, TPoint P1, TPoint P2)
  {
    int FSW_2 = 0;
    if ((!PointInRect(P1.X, P1.Y, d.R1)) && (!PointInRect(P1.X, P1.Y, d.R2)))
      FSW_2 = 0;
    else
      FSW_2 = 1;
    return FSW_2 != 0;
  }
  
  /// <summary>
  /// Starts the strip at P1 if P1 lies in either rectangle and ends it at P3 or P2. Otherwise it
  /// starts at P2 and ends at P3. If neither starting corner lies in either rectangle, R is left
  /// unchanged and false is returned.
  /// </summary>
  private static Boolean BuildRect(ref RectPair d, ref TRect R, TPoint P1, TPoint P2, TPoint P3)
  {
    bool Result;
    Result = true;
    if (IncludesPoint(ref d, P1, R.TopLeft))
    {
      R.Left = P1.X;
      R.Top = P1.Y;
      if (IncludesPoint(ref d, P3, R.BottomRight))
      {
        R.Right = P3.X;
        R.Bottom = P3.Y;
      }
      else
      {
        R.Right = P2.X;
        R.Bottom = P2.Y;
      }
    }
    else if (IncludesPoint(ref d, P2, R.TopLeft))
    {
      R.Left = P2.X;
      R.Top = P2.Y;
      R.Bottom = P3.Y;
      R.Right = P3.X;
    }
    else
    {
      Result = false;
    }
    return Result;
  }
  
  /// <summary>
  /// When the rectangles overlap, the caller must pass at least four slots. Any slot whose
  /// BuildRect call fails keeps whatever the caller put there.
  /// </summary>
  internal static void XorRects(TRect R1, TRect R2, ref TRect[] XorRects)
  {
    RectPair d = new RectPair();
    d.R2 = R2;
    d.R1 = R1;
    TRect ovrRect;
    if (!Types.IntersectRect(out ovrRect, d.R1, d.R2))
    {
      XorRects[0] = d.R1;
      XorRects[1] = d.R2;
    }
    else
    {
      TRect R;
      Types.UnionRect(out R, d.R1, d.R2);
      // Trace with R1 (0,0,10,10) and R2 (5,5,15,15): the overlap is (5,5,10,10) and the union is
      // (0,0,15,15). Corner (0,0) lies in R1, and so does (0,10), so the strip becomes (0,0,0,10).
      // Trimming Right to the overlap's left edge gives (0,0,5,10).
      if (BuildRect(ref d, ref XorRects[0], Types.Point(R.Left, R.Top), Types.Point(R.Left, ovrRect.Top), Types.Point(R.Left, ovrRect.Bottom)))
        XorRects[0].Right = ovrRect.Left;
      if (BuildRect(ref d, ref XorRects[1], Types.Point(ovrRect.Left, R.Top), Types.Point(ovrRect.Right, R.Top), Types.Point(R.Right, R.Top)))
        XorRects[1].Bottom = ovrRect.Top;
      if (BuildRect(ref d, ref XorRects[2], Types.Point(R.Right, ovrRect.Top), Types.Point(R.Right, ovrRect.Bottom), Types.Point(R.Right, R.Bottom)))
        XorRects[2].Left = ovrRect.Right;
      if (BuildRect(ref d, ref XorRects[3], Types.Point(R.Left, R.Bottom), Types.Point(ovrRect.Left, R.Bottom), Types.Point(ovrRect.Right, R.Bottom)))
        XorRects[3].Top = ovrRect.Bottom;
    }
  }
  
  /// <summary>
  /// Index must lie between 0 and the current count, and entries after Index get Default. Example:
  /// a null array with Index 0, Amount 3 and Default 64 becomes [3,64,64,64].
  /// </summary>
  internal static void ModifyExtents(ref int[] Extents, int Index, int Amount, int Default)
  {
    if (Amount == 0)
      return;
    int Size;
    if ((Extents != null ? Extents.Length : 0) == 0)
      Size = 0;
    else
      Size = Extents[0];
    if ((Index < 0) || (Size < Index))
      InvalidOp(Borland.Delphi.Units.System.bnt(typeof(Consts), "Borland.Vcl.Consts:SIndexOutOfRange"));
    int NewSize = Size + Amount;
    if (NewSize < 0)
      InvalidOp(Borland.Delphi.Units.System.bnt(typeof(Consts), "Borland.Vcl.Consts:STooManyDeleted"));
    else if (NewSize >= 134217726)
      InvalidOp(Borland.Delphi.Units.System.bnt(typeof(Consts), "Borland.Vcl.Consts:SGridTooLarge"));
    // The extra slot holds the count in element 0.
    NewSize = (NewSize > 0 ? (NewSize + 1) : NewSize);
    {
      int[] OldExtents = Extents;
      int cb = NewSize;
      if (NewSize < 0)
        cb = 0;
      int[] NewExtents = new int[cb];
      if (NewSize > 0 && OldExtents != null)
      {
        int CopyCount;
        if ((CopyCount = OldExtents.Length) > NewSize)
          CopyCount = NewSize;
        if (CopyCount > 0)
          System.Array.Copy(OldExtents, NewExtents, CopyCount);
      }
      // Shrinking to zero entries leaves an empty array rather than null, and the method then
      // returns early.
      Extents = NewExtents;
    }
    if ((Extents != null ? Extents.Length : 0) == 0)
      return;
    for (int Idx = Index + 1; Idx <= NewSize - 1; Idx++)
      Extents[Idx] = Default;
    Extents[0] = NewSize - 1;
  }
  
  internal static void UpdateExtents(ref int[] Extents, int NewSize, int Default)
  {
    int CurSize;
    if ((Extents != null ? Extents.Length : 0) == 0)
      CurSize = 0;
    else
      CurSize = Extents[0];
    // Passing the current count as Index means that growing appends Default entries at the end and
    // shrinking cuts entries off the end.
    ModifyExtents(ref Extents, CurSize, NewSize - CurSize, Default);
  }
  
  /// <summary>
  /// The indices are raw array positions, so real entries start at 1. Entries between the two
  /// positions shift by one to make room.
  /// </summary>
  internal static void MoveExtent(ref int[] Extents, int FromIndex, int ToIndex)
  {
    if ((Extents != null ? Extents.Length : 0) == 0)
      return;
    int Ext = Extents[FromIndex];
    if (FromIndex < ToIndex)
      for (int i = FromIndex + 1; i <= ToIndex; i++)
        Extents[i - 1] = Extents[i];
    else if (FromIndex > ToIndex)
      for (int i = FromIndex - 1; i >= ToIndex; i--)
        Extents[i + 1] = Extents[i];
    Extents[ToIndex] = Ext;
  }
  
  internal static Boolean CompareExtents(int[] E1, int[] E2)
  {
    bool Result;
    Result = false;
    if ((E1 != null ? E1.Length : 0) != 0)
    {
      if ((E2 != null ? E2.Length : 0) != 0)
      {
        Result = true;
        // The loop starts at 0, so the counts are compared as well as the sizes. One null or empty
        // array and one non-empty array compare unequal.
        for (int i = 0, Last = E1[0]; i <= Last; i++)
          if (E1[i] != E2[i])
          {
            Result = false;
            break;
          }
      }
    }
    else
    {
      Result = (E2 != null ? E2.Length : 0) == 0;
    }
    return Result;
  }
  
  /// <summary>
  /// Removes one pending Msg from Wnd's queue. If the removed message's code is 18, it calls
  /// PostQuitMessage with that message's wParam.
  /// </summary>
  internal static void KillMessage(HWND Wnd, int Msg)
  {
    tagMSG Msg1 = new tagMSG();
    Msg1.message = 0;
    if (((int) Windows.PeekMessage(out Msg1, Wnd, (uint) Msg, (uint) Msg, 1) != 0) && (Msg1.message == 18))
      Windows.PostQuitMessage(Msg1.wParam);
  }
}
}
