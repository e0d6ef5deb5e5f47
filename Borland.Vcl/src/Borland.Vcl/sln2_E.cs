/*
 * Implements a masked edit control that holds its text in two forms. EditText is the raw control
 * text with literals and blank characters. Text is the stripped value, which GetText and SetText
 * convert with RemoveEditFormat and AddEditFormat. Keyboard, mouse and clipboard messages are
 * intercepted while a mask is set. Typed or pasted characters are checked position by position by
 * DoInputChar against the mask, whose offsets are 1-based while edit offsets are 0-based. The
 * caret is kept as a one-character selection by SetCursor, and FCaretPos records the moving end of
 * a selection. ReformatText derives FMaxChars, FMaskSave and FMaskBlank from the mask, and most
 * other methods read these fields.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Vcl.Units;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// Summary description for TCustomMaskEdit.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Mask")]
	public partial class TCustomMaskEdit : Borland.Vcl.TCustomEdit
	{
		/// <summary>
		/// Descriptor class whose single instance bma records TCustomMaskEdit's type handle and
		/// TCustomEdit.ww.bkd as its parent; its override builds a new TCustomMaskEdit for the
		/// given owner.
		/// </summary>
		[System.CLSCompliant(false)]
		[ComVisible(false)]
		public class yt : Borland.Vcl.TCustomEdit.ww
		{
            public static yt bma;
			public yt()  : base()
			{
				FInstanceTypeHandle = typeof(Borland.Vcl.TCustomMaskEdit).TypeHandle;
				FClassParent        = TCustomEdit.ww.bkd;
			}

			static yt()
			{
              // bma is created once, then TCustomMaskEdit's static constructor is forced to run,
              // which in turn runs the Mask unit's class constructor.
              bma = new yt();
              System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TCustomMaskEdit).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
			{
				object Result = new Borland.Vcl.TCustomMaskEdit(AOwner);
				return Result;
			}
		}

		/// <summary>
		/// Standard Windows message codes: SetCursor sends a synthetic arrow key with WM_KEYDOWN
		/// and WM_KEYUP, SetSel uses EM_SETSEL, and typed or deleted text is written with
		/// EM_REPLACESEL.
		/// </summary>
		private const uint WM_KEYDOWN = 0x0100;
		private const uint WM_KEYUP = 0x0101;
		private const uint EM_SETSEL = 0x00B1;
		private const uint EM_REPLACESEL = 0x00C2;

		/// <summary>
		/// Raw mask string; here it is set only in ReformatText, which recomputes FMaxChars,
		/// FMaskSave and FMaskBlank from it at the same time.
		/// </summary>
		internal String FEditMask;
		/// <summary>
		/// Character shown in unfilled positions; it starts as MaskUtils.DefaultBlank, and
		/// RemoveEditFormat turns it back into spaces.
		/// </summary>
		internal char FMaskBlank;
		/// <summary>
		/// Edit offset that matches the end of the mask; it caps the caret, the selection and the
		/// pasted text.
		/// </summary>
		internal int FMaxChars;
		/// <summary>
		/// When set, Text keeps the literal characters: GetText re-formats with spaces, and SetText
		/// pads the literals in.
		/// </summary>
		internal bool FMaskSave;
		internal TMaskedState FMaskState;
		/// <summary>
		/// Edit offset of the moving end of a selection, tracked by hand because GetSel only
		/// reports start and stop.
		/// </summary>
		internal int FCaretPos;
		/// <summary>
		/// X position of the last left-button press, compared at button-up to detect a rightward
		/// drag.
		/// </summary>
		internal int FBtnDownX;
		/// <summary>
		/// EditText as of the last text change, restored by Reset.
		/// </summary>
		internal String FOldValue;
		/// <summary>
		/// True while SetCursor sends its synthetic arrow key, so KeyDown and KeyUp skip the
		/// inherited handlers.
		/// </summary>
		internal bool FSettingCursor;

		/// <summary>
		/// Checks one character against the mask character at 1-based MaskOffset and may rewrite
		/// it. Literal positions replace it with the literal and always succeed. Letter positions
		/// apply the case directives. Mask characters not listed in the switch accept anything.
		/// </summary>
		internal bool DoInputChar(ref char NewChar, int MaskOffset)
		{
  bool Result = true;
  TMaskCharType MaskType = Borland.Vcl.Units.MaskUtils.MaskGetCharType(EditMask, MaskOffset);
  if (MaskType == TMaskCharType.mcLiteral || MaskType == TMaskCharType.mcIntlLiteral)
    
  {
    NewChar = Borland.Vcl.Units.MaskUtils.MaskIntlLiteralToChar(EditMask[MaskOffset-1]);
  }
  else
    
  {
    // The directives in effect at this position decide the case conversion below.
    TMaskDirectives Directives = Borland.Vcl.Units.MaskUtils.MaskGetCurrentDirectives(EditMask, MaskOffset);
    switch (EditMask[MaskOffset-1])
      
    {
      // Accepts digits, space, plus and minus; for example '-' passes and 'x' returns false.
      case '#':
        if (NewChar >= '0' && NewChar <= '9' || NewChar == ' ' || NewChar == '+' || NewChar == '-')
          
        {

        }
        else
          
        {
          Result = false;
        }
        
        break;
      case '0':
        if (NewChar >= '0' && NewChar <= '9')
        {

        }
        else
          
        {
          Result = false;
        }
        
        break;
      // Accepts digits or a space.
      case '9':
        if ((NewChar < '0' || NewChar > '9') && NewChar != ' ')
        {
          Result = false;
        }
        break;
      // Any IsCharAlpha character passes and is case-converted; 'A' and 'a' also accept other
      // alphanumeric characters unchanged, while 'L' and 'l' reject them.
      case 'A':
      case 'L':
      case 'a':
      case 'l':
        {
          string s = " ";
          Borland.Delphi.Units.System.bpn(ref s, 0, NewChar);
          if (Borland.Vcl.Units.Windows.IsCharAlpha(NewChar))
          {
            if ((Directives & TMaskDirectives.mdUpperCase) != 0) 
            
            {
              string t = Borland.Vcl.Units.SysUtils.WideUpperCase(s);
              s = t;
            }
            else
              
              if ((Directives & TMaskDirectives.mdLowerCase) != 0)
              { 
                string t = Borland.Vcl.Units.SysUtils.WideLowerCase(s); 
                s = t;
              }      
          }
          else
            
          { 
            Result = false;
            if ((EditMask[MaskOffset-1] == 'A' || EditMask[MaskOffset-1] == 'a') && Borland.Vcl.Units.Windows.IsCharAlphaNumeric(NewChar))
            {
              Result = true;
            }
          }
          // s[0] is written back to NewChar even when no case change was applied.
          NewChar = s[0];
        }
        break;
      // Accepts any character; only letters are case-converted, and every other character passes
      // unchanged with Result still true.
      case 'C':
      case 'c': 
        if (Borland.Vcl.Units.Windows.IsCharAlpha(NewChar))
        { 
          string s = " ";
          Borland.Delphi.Units.System.bpn(ref s, 0, NewChar);
          if ((Directives & TMaskDirectives.mdUpperCase) != 0)
          {
            string t = Borland.Vcl.Units.SysUtils.WideUpperCase(s); 
            s = t;
          }
          else
            
            if ((Directives & TMaskDirectives.mdLowerCase) != 0)
            {
              string t = Borland.Vcl.Units.SysUtils.WideLowerCase(s); 
              s = t;
            }
          NewChar = s[0];
        }
        
        break;
    }
  }
  return Result;
}
/// <summary>
/// Handles one typed character at 0-based edit Offset; an unmasked control accepts everything.
/// </summary>
internal bool InputChar(ref char NewChar, int Offset)
{
  bool Result = true;
  if (IsMasked)
  {
      // Masked input is refused unless the offset maps into the mask.
      Result = false;
    int MaskOffset = Borland.Vcl.Units.MaskUtils.OffsetToMaskOffset(EditMask, Offset);
    if (MaskOffset >= 0)
    {
      TMaskCharType TheMaskChar = Borland.Vcl.Units.MaskUtils.MaskGetCharType(EditMask, MaskOffset);
      char TempChar = NewChar;
      Result = DoInputChar(ref NewChar, MaskOffset);
      // A character refused at an editable slot may match the next literal. In that case the caret
      // jumps to that literal through SetCursor, and false is returned without a beep.
      if (!Result && (TheMaskChar == TMaskCharType.mcMask || TheMaskChar == TMaskCharType.mcMaskOpt))
      {
        MaskOffset = FindLiteralChar(MaskOffset, TempChar);
        if (MaskOffset > 0)
        {
          MaskOffset = Borland.Vcl.Units.MaskUtils.MaskOffsetToOffset(EditMask, MaskOffset);
          SetCursor(MaskOffset);
          return Result;
        }
      }
    }
  }
  // Beeps for every refusal except the literal jump above, which returns early.
  if (!Result)
  {
    Borland.Vcl.Units.Windows.MessageBeep(0);
  }
  return Result;
}
internal bool DeleteSelection(ref string Value, int Offset, int Len)
{
  int I;
  int MaskOffset;
  TMaskCharType MaskType;
  int J, TheMax;
  bool Result = true;
  if (Len != 0)
  {
    I = Offset+1;
    TheMax = I+Len;
    MaskOffset = Borland.Vcl.Units.MaskUtils.OffsetToMaskOffset(EditMask, Offset);
    if (MaskOffset >= 0)
    {
      int MaskLen = EditMask?.Length ?? 0;
      for (J = MaskOffset; J <= MaskLen; ++J)
      {
        MaskType = Borland.Vcl.Units.MaskUtils.MaskGetCharType(EditMask, J);
        if (MaskType == TMaskCharType.mcLiteral || MaskType == TMaskCharType.mcIntlLiteral)
        {
          I++;
        }
        else if (MaskType == TMaskCharType.mcMask || MaskType == TMaskCharType.mcMaskOpt)
        {
          Borland.Delphi.Units.System.bpn(ref Value, I-1, FMaskBlank);
          I++;
        }
        if (I >= TheMax)
        {
          break;
        }
      }
    }
  }
  return Result;
}
/// <summary>
/// Inserts NewValue into Value at 0-based Offset, checking each source character against successive
/// mask positions with DoInputChar. Refused characters become FMaskBlank. At a literal position,
/// Tmp is rebuilt around the literal unless the source character already equals it. Empty input or
/// an unmapped offset leaves Value unchanged and returns Offset.
/// </summary>
internal int InputString(ref string Value, String NewValue, int Offset)
{
  int Result = Offset;
  if (!string.IsNullOrEmpty(NewValue))
  {
    int Source = 1;
    int J, MaskOffset;
    TMaskCharType MaskType;
    char InChar;
    bool visible;
    String Tmp = NewValue;
    MaskOffset = Borland.Vcl.Units.MaskUtils.OffsetToMaskOffset(EditMask, Offset);
    if (MaskOffset >= 0)
    {
      J = MaskOffset;
      while (J <= (EditMask?.Length ?? 0))
      {
        MaskType = Borland.Vcl.Units.MaskUtils.MaskGetCharType(EditMask, J);
        bool IsLiteral = MaskType == TMaskCharType.mcLiteral || MaskType == TMaskCharType.mcIntlLiteral;
        if (IsLiteral || MaskType == TMaskCharType.mcMask || MaskType == TMaskCharType.mcMaskOpt)
        {
            InChar = Tmp[Source-1];
            visible = DoInputChar(ref InChar, J);
            if (!visible)
            {
              InChar = FMaskBlank;
            }
            if (!IsLiteral || InChar == Tmp[Source-1])
            {
              Borland.Delphi.Units.System.bpn(ref Tmp, Source-1, InChar);
            }
            else
            {
              Tmp = Borland.Delphi.Units.System.bpk(Tmp,1,Source-1) + Borland.Delphi.Units.System.bps(InChar) + Borland.Delphi.Units.System.bpk(Tmp,Source,Tmp.Length);
            }
            Source++;
        }
        // Stops once the next position would pass FMaxChars or the source is used up.
        if (Source+Offset > FMaxChars || Source > Tmp.Length)
          
        {
          break;
        }
        J++;
      }
      // Splices Tmp in after the first Offset characters. When Tmp would reach FMaxChars, it is
      // cut to fit: for example, FMaxChars 10, Offset 7 and a five-character Tmp keep three
      // characters.
      if (Offset+Tmp.Length < FMaxChars)
      {
        Value = Borland.Delphi.Units.System.bpk(Value,1,Offset) + Tmp + Borland.Delphi.Units.System.bpk(Value,Offset+Tmp.Length+1,FMaxChars-(Offset+Tmp.Length));
      }
      else
      {
        MaskOffset = Offset;
        Value = Borland.Delphi.Units.System.bpk(Value,1,Offset) + Borland.Delphi.Units.System.bpk(Tmp,1,FMaxChars-MaskOffset);
      }
      // Source is one past the last consumed 1-based index, so this is the edit offset just after
      // the insert; for example, Offset 2 with three characters consumed gives 5.
      Result = Source+Offset-1;
    }
  }
  return Result;
}
/// <summary>
/// Inactive formatting, used for saved Text, fills the gaps with spaces; active formatting, used
/// for display, fills them with FMaskBlank.
/// </summary>
internal String AddEditFormat(String Value, bool Active)
{
  String Result;
  if (!Active)
  {
    Result = Borland.Vcl.Units.MaskUtils.MaskDoFormatText(EditMask, Value, ' ');
  }
  else
  {
    Result = Borland.Vcl.Units.MaskUtils.MaskDoFormatText(EditMask, Value, FMaskBlank);
  }
  return Result;
}
/// <summary>
/// Undoes the formatting in three passes: it drops the literals, trims blanks at one end, and then
/// maps the remaining blanks to spaces. MaskOffset is a 1-based index into the shrinking Result
/// that advances only at editable positions. For example, if mask position 3 is a literal, "12-34"
/// loses its third character and becomes "1234".
/// </summary>
internal String RemoveEditFormat(String Value)
{
  int I, TheMax;
  TMaskDirectives Directives;
  TMaskCharType TheMaskChar;
  int MaskOffset = 1;
  String Result = Value;
  int MaskLen = EditMask?.Length ?? 0;
  for (int J = 1; J <= MaskLen; ++J)
    {
      TheMaskChar = Borland.Vcl.Units.MaskUtils.MaskGetCharType(EditMask, J);
      if (TheMaskChar == TMaskCharType.mcLiteral || TheMaskChar == TMaskCharType.mcIntlLiteral)
      {
        Result = Borland.Delphi.Units.System.bpk(Result,1,MaskOffset-1) + Borland.Delphi.Units.System.bpk(Result,MaskOffset+1,(Result?.Length ?? 0)-MaskOffset);
      }
      if (TheMaskChar == TMaskCharType.mcMask || TheMaskChar == TMaskCharType.mcMaskOpt)
      {
        MaskOffset++;
      }
    }
  Directives = Borland.Vcl.Units.MaskUtils.MaskGetCurrentDirectives(EditMask, 1);
  // Reverse-direction masks lose their leading blanks; all other masks lose their trailing blanks.
  if ((Directives & TMaskDirectives.mdReverseDir) != 0)
  {
    MaskOffset = 1;
    TheMax = Result?.Length ?? 0;
    for (int J = 1; J <= TheMax; ++J)
      {
        if (Result[J-1] != FMaskBlank)
        {
          break;
        }
        MaskOffset++;
      }
    if (MaskOffset != 1)
    {
      Result = Borland.Delphi.Units.System.bpk(Result, MaskOffset, (Result?.Length ?? 0) - MaskOffset + 1);
    }
  }
  else
  {
    I = Result?.Length ?? 0;
    for (int J = 1; J <= I; ++J)
      {
        if (Result[I - J] != FMaskBlank)
        {
          break;
        }
        Result = Result.Substring(0, Result.Length - 1);
      }
  }
  // Interior blanks become spaces, so Text reports unfilled slots as spaces; this pass is not
  // needed when the blank already is a space.
  if (FMaskBlank != ' ')
  {
    TheMax = Result?.Length ?? 0;
    for (int J = 1; J <= TheMax; ++J)
      {
        if (Result[J-1] == FMaskBlank)
        {
          Borland.Delphi.Units.System.bpn(ref Result, J-1, ' ');
        }
      }
  }
  return Result;
}
/// <summary>
/// Scans mask positions after MaskOffset and stops at the first literal. It returns that literal's
/// 1-based mask offset if it equals InChar, with intl literals translated first; otherwise it
/// returns -1. Literals further on are never examined.
/// </summary>
internal int FindLiteralChar(int MaskOffset, char InChar)
{
  TMaskCharType MaskType;
  char CurChar;
  int Result = -1;
  while (MaskOffset < (EditMask?.Length ?? 0))
  {
    MaskOffset++;
    MaskType = Borland.Vcl.Units.MaskUtils.MaskGetCharType(EditMask, MaskOffset);
    if (MaskType == TMaskCharType.mcLiteral || MaskType == TMaskCharType.mcIntlLiteral)
    {
      CurChar = EditMask[MaskOffset-1];
      if (MaskType == TMaskCharType.mcIntlLiteral)
      {
        CurChar = Borland.Vcl.Units.MaskUtils.MaskIntlLiteralToChar(CurChar);
      }
      if (CurChar == InChar)
      {
        Result = MaskOffset;
      }
      break;
    }
  }
  return Result;
}
/// <summary>
/// Raw control text with literals and blanks, unlike Text.
/// </summary>
internal String GetEditText()
{
  String Result = base.Text;
  return Result;
}
/// <summary>
/// Any non-empty mask turns masking on; an empty or null mask makes the handlers fall back to plain
/// edit behaviour.
/// </summary>
internal bool GetMasked()
{
  bool Result = !string.IsNullOrEmpty(EditMask);
  return Result;
}
/// <summary>
/// Strips the formatting. If the mask saves literals, the mask is re-applied with spaces, so
/// literals stay but unfilled slots read as spaces.
/// </summary>
[return: TMaskedText]
internal String GetText()
{
  String Result;
  if (!IsMasked)
  {
    Result = base.Text;
  }
  else
  {
    Result = RemoveEditFormat(EditText);
    if (FMaskSave)
    {
      Result = AddEditFormat(Result, false);
    }
  }
  return Result;
}
internal int GetMaxLength()
{
  int Result = base.MaxLength;
  return Result;
}
/// <summary>
/// Escape restores the old value through Reset, and Enter runs ValidateEdit. Backspace is left to
/// KeyDown. Any other character is checked by InputChar at the selection start and, if accepted, is
/// written with EM_REPLACESEL before the caret advances.
/// </summary>
internal bool CharKeys(ref char CharCode)
{
  bool Result = false;
  int SelStart = default, SelStop = default;
  if (CharCode == 27)
  {
    Reset();
  }
  else if (EditCanModify() && !ReadOnly && CharCode != 8)
  {
    if (CharCode == '\r')
    {
      ValidateEdit();
    }
    else
    {
      GetSel(ref SelStart, ref SelStop);
      // A selection wider than one character is blanked first. A one-character selection is the
      // normal masked caret, which these methods treat as a plain position, and is simply
      // overwritten.
      if (SelStop - SelStart > 1)
      {
        DeleteKeys(46);
        SelStart = GetNextEditChar(SelStart);
        SetCursor(SelStart);
      }
      Result = InputChar(ref CharCode, SelStart);
      if (Result)
      {
        string S = Borland.Delphi.Units.System.bps(CharCode);
        Borland.Vcl.Units.Messages.SendTextMessage(Handle, EM_REPLACESEL, 0, S);
        GetSel(ref SelStart, ref SelStop);
        // Moves to the next editable slot from the new start, or stays if none follows.
        CursorInc(SelStart, 0);
      }
    }
  }
  return Result;
}
/// <summary>
/// Writes the raw text only when it differs, then restores the masked caret.
/// </summary>
internal void SetEditText(String Value)
{
  if (GetEditText() != Value)
  {
    SetTextBuf(Value);
    CheckCursor();
  }
}
/// <summary>
/// While a mask is set, the limit is always FMaxChars and the requested value is dropped.
/// </summary>
internal void SetMaxLength(int Value)
{
  if (!IsMasked)
  {
  	base.MaxLength = Value;
  }
  else
  {
  	base.MaxLength = FMaxChars;
  }
}
/// <summary>
/// Converts plain Text into EditText. With FMaskSave the value already holds literals and
/// PadInputLiterals fills it out; otherwise AddEditFormat inserts them.
/// </summary>
internal void SetText([TMaskedText] String Value)
{
  String S;
  int ErrPos = default;
  if (!IsMasked)
  {
  	base.Text = Value;
  }
  else
  {
    S = Value;
    if (FMaskSave)
    {
      S = Borland.Vcl.Units.MaskUtils.PadInputLiterals(EditMask, S, FMaskBlank);
    }
    else
    {
      S = AddEditFormat(S, true);
    }
    // Only at design time, outside loading and outside an msDBSetText update, does a value that
    // fails Validate raise EDBEditError.
    if ((FMaskState & TMaskedState.msDBSetText) == 0 && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && !Validate(S, ref ErrPos))
    {
      throw new EDBEditError(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SMaskErr"));
    }
    EditText = S;
  }
}
/// <summary>
/// Handles Backspace (8) and Delete (46) by blanking instead of removing characters. For Backspace
/// with at most one character selected, the caret first steps back to the prior editable slot; if
/// it did not move, because it was already at the start, nothing is deleted.
/// </summary>
internal void DeleteKeys(ushort CharCode)
{
  int SelStart = default, SelStop = default;
  if (!ReadOnly)
  {
    GetSel(ref SelStart, ref SelStop);
    if (SelStop - SelStart <= 1)
    {
      if (CharCode == 8)
      {
        int TempCursor = SelStart;
        CursorDec(SelStart);
        GetSel(ref SelStart, ref SelStop);
        if (SelStart == TempCursor)
        {
          return;
        }
      }
    }
    if (SelStop - SelStart >= 1)
    {
      String Value = EditText;
      DeleteSelection(ref Value, SelStart, SelStop-SelStart);
      // Only the blanked slice covering the selection is sent back, so literals inside it are
      // re-sent unchanged.
      Value = Borland.Delphi.Units.System.bpk(Value,SelStart+1,SelStop-SelStart);
      Borland.Vcl.Units.Messages.SendTextMessage(Handle, EM_REPLACESEL, 0, Value);
      // After a wider delete the caret goes to the next editable slot. After a single one it
      // returns to the deleted slot, since EM_REPLACESEL leaves the caret after the replaced text.
      if (SelStop - SelStart != 1)
      {
        SelStart = GetNextEditChar(SelStart);
        SetCursor(SelStart);
      }
      else
      {
        GetSel(ref SelStart, ref SelStop);
        SetCursor(SelStart-1);
      }
    }
  }
}
/// <summary>
/// Handles Home (36) and End (35). With Shift it extends the selection to 0 or to FMaxChars while
/// keeping the anchor; without Shift it moves the caret. FCaretPos takes the moving end.
/// </summary>
internal void HomeEndKeys(ushort CharCode, TShiftState Shift)
{
  int SelStart = default, SelStop = default;
  GetSel(ref SelStart, ref SelStop);
  if (CharCode == 36)
  {
    if ((Shift & TShiftState.ssShift) != 0)
    {
      // If the moving end was SelStop, the anchor is SelStart; for example, selection 3..7 with
      // the caret at 7 becomes 0..4.
      if (SelStart != FCaretPos && SelStop != SelStart + 1)
      {
        SelStop = SelStart + 1;
      }
      SetSel(0, SelStop);
      CheckCursor();
    }
    else
    {
      SetCursor(0);
    }
    FCaretPos = 0;
  }
  else
  {
    if ((Shift & TShiftState.ssShift) != 0)
    {
      // For example, selection 2..6 with the caret at 2 and FMaxChars 10 becomes 5..10.
      if (SelStop != FCaretPos && SelStop != SelStart + 1)
      {
        SelStart = SelStop - 1;
      }
      SetSel(SelStart, FMaxChars);
      CheckCursor();
    }
    else
      { SetCursor(FMaxChars); }
    FCaretPos = FMaxChars;
  }
}
/// <summary>
/// A literal can still be found only at FMaxChars, where GetNextEditChar stops; in that case the
/// caret stays at CursorPos.
/// </summary>
internal void CursorInc(int CursorPos, int Incr)
{
  int I = CursorPos + Incr;
  I = GetNextEditChar(I);
  if (Borland.Vcl.Units.MaskUtils.IsLiteralChar(EditMask, I))
    { I = CursorPos; }
  SetCursor(I);
}
/// <summary>
/// Steps back one position, then to the prior editable slot; GetPriorEditChar searches forward
/// instead when nothing editable lies before.
/// </summary>
internal void CursorDec(int CursorPos)
{
  int I = CursorPos;
  I--;
  I = GetPriorEditChar(I);
  SetCursor(I);
}
/// <summary>
/// Handles left (37) and right (39) without Ctrl. With Shift, KeyDown leaves the key for the
/// control to extend the selection itself, and only FCaretPos follows here, clamped to
/// 0..FMaxChars.
/// </summary>
internal void ArrowKeys(ushort CharCode, TShiftState Shift)
{
  int SelStart = default, SelStop = default;
  if ((Shift & TShiftState.ssCtrl) == 0)
  {
    GetSel(ref SelStart, ref SelStop);
    if ((Shift & TShiftState.ssShift) != 0)
    {
      if (CharCode == 39)
      {
        FCaretPos++;
        // Starting from a one-character caret, the selection is re-set and FCaretPos moves twice,
        // ending one past the selected character.
        if (SelStop == SelStart + 1)
        {
          SetSel(SelStart, SelStop);
          FCaretPos++;
        }
        if (FCaretPos > FMaxChars)
        {
          FCaretPos = FMaxChars;
        }
      }
      else
      {
        FCaretPos--;
        if (SelStop == SelStart + 2 && FCaretPos > SelStart)
        {
          SetSel(SelStart + 1, SelStart + 1);
          FCaretPos--;
        }
        if (FCaretPos < 0)
        {
          FCaretPos = 0;
        }
      }
    }
    else if (SelStop - SelStart > 1)
    {
      if (SelStop == FCaretPos)
      {
        FCaretPos--;
      }
      SetCursor(FCaretPos);
    }
    else if (CharCode == 37)
    {
      CursorDec(SelStart);
    }
    else if (SelStop == SelStart)
    {
      SetCursor(SelStart);
    }
    else
    {
      CursorInc(SelStart, 1);
    }
  }
}
[Borland.Delphi.MessageMethod(513)]
public virtual void WMLButtonDown(ref TWMMouse Message)
{
  base.WMLButtonDown(ref Message);
  // Stored for WMLButtonUp's drag-direction test.
  FBtnDownX = Message.XPos;
}

/// <summary>
/// After a click or drag, FCaretPos becomes SelStop when the mouse moved right over a selection and
/// SelStart otherwise; CheckCursor then restores the caret after a plain click.
/// </summary>
[Borland.Delphi.MessageMethod(514)]
public virtual void WMLButtonUp(ref TWMMouse Message)
{
  base.WMLButtonUp(ref Message);
  int SelStart = default, SelStop = default;
  if (IsMasked)
  {
    GetSel(ref SelStart, ref SelStop);
    FCaretPos = SelStart;
    if (SelStart != SelStop && Message.XPos > FBtnDownX)
    {
      FCaretPos = SelStop;
    }
    CheckCursor();
  }
}

[Borland.Delphi.MessageMethod(7)]
public virtual void WMSetFocus(ref TWMSetFocus Message)
{
  base.WMSetFocus(ref Message);
  if (IsMasked)
  {
    CheckCursor();
  }
}

/// <summary>
/// A masked cut copies the selection and then blanks it like Delete, so the literals stay in place.
/// </summary>
[Borland.Delphi.MessageMethod(768)]
public virtual void WMCut(ref TMessage Message)
{
  if (!IsMasked)
  {
    object tmp0 = Message;
    DefaultHandler(ref tmp0);
    Message = tmp0 as TMessage;
  }
  else
  {
    CopyToClipboard();
    DeleteKeys(46);
  }
}

/// <summary>
/// A masked paste reads the clipboard text itself, using the Unicode format when the system
/// character size exceeds one byte. It blanks the selection and passes the text through
/// InputString, so every character is mask-checked.
/// </summary>
[Borland.Delphi.MessageMethod(770)]
public virtual void WMPaste(ref TMessage Message)
{
  int Data;
  String Str;
  String TempStr;
  int SelStart = default, SelStop = default;
  IntPtr Ptr;
  if (!IsMasked || ReadOnly)
  {
    object tmp0 = Message;
    DefaultHandler(ref tmp0);
    Message = tmp0 as TMessage;
  }
  else
  {
    Borland.Vcl.Units.Windows.OpenClipboard(0);
    try 
    { 
      if (Marshal.SystemDefaultCharSize > 1)
      {
        Data = Borland.Vcl.Units.Windows.GetClipboardData(Borland.Vcl.Units.Windows.CF_UNICODETEXT); 
      }
      else
      {
        Data = Borland.Vcl.Units.Windows.GetClipboardData(Borland.Vcl.Units.Windows.CF_TEXT);
      }

      if (Data != 0)
      {

        Ptr = Borland.Vcl.Units.Windows.GlobalLock(Data);
        try
				    
        { 
            Str = Marshal.PtrToStringAuto(Ptr); 
        }
        finally 
        { 
            Borland.Vcl.Units.Windows.GlobalUnlock(Data); 
        }
      }
      else 
      { 
        // An empty clipboard leaves InputString nothing to insert, so the caret stays at SelStart.
        Str = ""; 
      }
    }
    finally 
    { 
        Borland.Vcl.Units.Windows.CloseClipboard(); 
    }

    GetSel(ref SelStart, ref SelStop);
    TempStr = EditText;
    DeleteSelection(ref TempStr, SelStart, SelStop-SelStart);
    // The blanked text is stored before the insert, and the result of InputString is stored
    // afterwards; the caret is then placed just past the pasted characters.
    EditText = TempStr;
    SelStart = InputString(ref TempStr, Str, SelStart);
    EditText = TempStr;
    SetCursor(SelStart);
  }
}

/// <summary>
/// Leaving a masked control validates it, outside design time, before the inherited exit handling
/// runs.
/// </summary>
[Borland.Delphi.MessageMethod(45083)]
public virtual void CMExit(ref TWMNoParams Message)
{
  if (IsMasked)
  {
    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
    {
      ValidateEdit();
      CheckCursor();
    }
  }
  base.CMExit(ref Message);
}

/// <summary>
/// Each text change records the new EditText as the target for Reset and moves the caret off a
/// literal.
/// </summary>
[Borland.Delphi.MessageMethod(45074)]
public virtual void CMTextChanged(ref TMessage Message)
{
  int SelStart = default, SelStop = default;
  int NewStart;
  base.CMTextChanged(ref Message);
  FOldValue = EditText;
  if (HandleAllocated())
  {
    GetSel(ref SelStart, ref SelStop);
    NewStart = GetNextEditChar(SelStart);
    if (NewStart != SelStart)
    {
      SetCursor(NewStart);
    }
  }
}

/// <summary>
/// Setting Result to 1 requests Escape while masked and modified, which lets CharKeys undo the edit
/// through Reset.
/// </summary>
[Borland.Delphi.MessageMethod(45086)]
public virtual void CMWantSpecialKey(ref TWMKey Message)
{
  object tmp0 = Message;
  DefaultHandler(ref tmp0);
  Message = tmp0 as TWMKey;
  if (Message.CharCode == 27 && IsMasked && Modified)
  { 
    Message.Result = 1; 
  }
}

/// <summary>
/// The order matters: the text is stripped with the old mask and blank before the fields change,
/// then re-formatted with the new ones.
/// </summary>
protected internal void ReformatText(String NewMask)
{
  String TempStr;
  TempStr = RemoveEditFormat(EditText);
  FEditMask = NewMask;
  // FMaxChars becomes the edit offset that matches the mask's last position.
  FMaxChars = Borland.Vcl.Units.MaskUtils.MaskOffsetToOffset(EditMask, NewMask?.Length ?? 0);
  FMaskSave = Borland.Vcl.Units.MaskUtils.MaskGetMaskSave(NewMask);
  FMaskBlank = Borland.Vcl.Units.MaskUtils.MaskGetMaskBlank(NewMask);
  TempStr = AddEditFormat(TempStr, true);
  EditText = TempStr;
}

protected internal void GetSel(ref int SelStart, ref int SelStop)
{
  SendGetSel(ref SelStart, ref SelStop);
}

protected internal void SetSel(int SelStart, int SelStop)
{
  Borland.Vcl.Units.Windows.SendMessage(Handle, EM_SETSEL, SelStart, SelStop);
}

/// <summary>
/// Shows the masked caret at Pos, clamped to 0..FMaxChars, as a one-character selection. It
/// collapses the selection just past the target, then sends the chosen arrow key under a keyboard
/// state holding only key 16 and that arrow, so the control selects the target character. For
/// example, Pos 3 with FMaxChars 8 gives SetSel(4,4) followed by the arrow key; Pos 12 gives 8 with
/// no arrow. The real keyboard state is restored afterwards.
/// </summary>
protected internal void SetCursor(int Pos)
{
  int Display, I, MaxChars;
  byte[] State = new byte[256];
  byte[] Enable = new byte[256];
  Display = Pos;
  if (IsMasked)
  {
    if (Display < 0)
    {
      Display = 0;
    }
    MaxChars = Display + 1;
    if (Display >= FMaxChars)
    {
      Display = FMaxChars;
      MaxChars = Display;
    }
    SetSel(MaxChars, MaxChars);
    if (Display != MaxChars)
    {
      Borland.Vcl.Units.Windows.GetKeyboardState(State);
      for (I = 0; I <= 255; I++)
      {
        Enable[I] = 0;
      }
      Enable[16] = 0x81;
      Enable[gv.ArrowKey[UseRightToLeftAlignment()?1:0]] = 0x81;
      Borland.Vcl.Units.Windows.SetKeyboardState(Enable);
      FSettingCursor = true;
      try
      {
        Borland.Vcl.Units.Windows.SendMessage(Handle, WM_KEYDOWN, gv.ArrowKey[UseRightToLeftAlignment()?1:0], 1);
        Borland.Vcl.Units.Windows.SendMessage(Handle, WM_KEYUP, gv.ArrowKey[UseRightToLeftAlignment()?1:0], 1);
      }
      finally 
      { 
        FSettingCursor = false;
      }
      Borland.Vcl.Units.Windows.SetKeyboardState(State);
    }
    FCaretPos = Display;
  }
  else
  {
    if (Display < 0)
    {
      Display = 0;
    }
    // Without a mask, the caret is only clamped to the text length.
    if (Display >= (EditText?.Length ?? 0))
    { 
      Display = EditText?.Length ?? 0; 
    }
    SetSel(Display, Display);
  }
}

/// <summary>
/// Inherited handling is skipped for SetCursor's synthetic keys. Without Alt, plain left and right
/// are fully handled, up and down are swallowed, Home and End go to HomeEndKeys, and Delete without
/// Shift or Backspace blanks through DeleteKeys. Setting Key to 0 stops the control's own
/// processing.
/// </summary>
protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
{
  if (!FSettingCursor)
  {
    base.KeyDown(ref Key, Shift);
  }
  if (IsMasked && Key != 0)
  {
    if ((Shift & TShiftState.ssAlt) == 0)
    {
      if (Key == 37 || Key == 39)
      {
      ArrowKeys(Key, Shift);
      if ((Shift & TShiftState.ssShift) == 0 && (Shift & TShiftState.ssCtrl) == 0)
      {
        Key = 0;
      }
      }
      else if (Key == 38 || Key == 40)
      {
        Key = 0;
      }
      else if (Key == 36  || Key == 35)
      {
        HomeEndKeys(Key, Shift);
        Key = 0;
      }
      else if ((Key == 46 && (Shift & TShiftState.ssShift) == 0) || Key == 8)
      {
        if (EditCanModify())
        {
          DeleteKeys(Key);
        }
        Key = 0;
      }
      else
      {
        CheckCursor();
      }
    }
  }
}

/// <summary>
/// After a Ctrl+left or Ctrl+right move by the control, CheckCursor restores the masked caret.
/// </summary>
protected internal override void KeyUp(ref ushort Key, TShiftState Shift)
{
  if (!FSettingCursor)
  {
    base.KeyUp(ref Key, Shift);
  }
  if (IsMasked && Key != 0)
  {
    if (Key == 37 || Key == 39)
    {
      if ((Shift & TShiftState.ssCtrl) != 0)
      {
        CheckCursor();
      }
    }
  }
}

/// <summary>
/// Characters 3, 22 and 24, the Ctrl+C, Ctrl+V and Ctrl+X codes, pass on for clipboard handling.
/// Every other character goes to CharKeys and is then cleared, so the control never inserts it
/// itself.
/// </summary>
protected internal override void KeyPress(ref char Key)
{
  base.KeyPress(ref Key);
  if (IsMasked && Key != 0)
  {
    switch (Key)		  
    {
      case '\x03':
      case '\x16':
      case '\x18':
        
        break;
      default:
        CharKeys(ref Key);
        Key = '\x0000';
        break;
    }
  }
}

/// <summary>
/// Hook for descendants to block editing; here it always returns true.
/// </summary>
protected internal virtual bool EditCanModify()
{
  bool Result = true;
  return Result;
}

protected internal virtual void Reset()
{
  if (Modified)
  {
    EditText = FOldValue;
    Modified = false;
  }
}

protected internal int GetFirstEditChar()
{
  int Result = 0;
  if (IsMasked)
  { 
    Result = GetNextEditChar(0); 
  }
  return Result;
}

/// <summary>
/// Gives the last editable offset; an unmasked control returns the text length.
/// </summary>
protected internal int GetLastEditChar()
{
  int Result = GetMaxChars();
  if (IsMasked)
  {
    Result = GetPriorEditChar(Result - 1);
  }
  return Result;
}

/// <summary>
/// Skips literals forward and stops at FMaxChars even if that position is a literal.
/// </summary>
protected internal int GetNextEditChar(int Offset)
{
  int Result = Offset;
  while (Result < FMaxChars && Borland.Vcl.Units.MaskUtils.IsLiteralChar(EditMask, Result))
    { Result++; }
  return Result;
}

/// <summary>
/// Skips literals backward; if it runs below 0, the search continues forward from -1.
/// </summary>
protected internal int GetPriorEditChar(int Offset)
{
  int Result = Offset;
  while (Result >= 0 && Borland.Vcl.Units.MaskUtils.IsLiteralChar(EditMask, Result))
    { Result--; }
  if (Result < 0)
  {
    Result = GetNextEditChar(Result);
  }
  return Result;
}

protected internal int GetMaxChars()
{
  int Result;
  if (IsMasked)
  { Result = FMaxChars; }
  else
  {
    Result = base.GetTextLen();
  }
  return Result;
}

protected internal virtual bool Validate(String Value, ref int Pos)
{
  TMaskCharType MaskType;
  int MaskLen, MaskOffset;
  int I;
  bool Result = true;
  I = 1;
  MaskLen = EditMask?.Length ?? 0;
  for (MaskOffset = 1; MaskOffset <= MaskLen; ++MaskOffset)
  {
    MaskType = Borland.Vcl.Units.MaskUtils.MaskGetCharType(EditMask, MaskOffset);
    if (MaskType == TMaskCharType.mcLiteral || MaskType == TMaskCharType.mcIntlLiteral || MaskType == TMaskCharType.mcMaskOpt)
    {
      I++;
      continue;
    }
    if (MaskType == TMaskCharType.mcMask && !string.IsNullOrEmpty(Value))
    {
      if (Value[I-1] == FMaskBlank || Value[I-1] == ' ' && EditMask[MaskOffset-1] != 'C')
      {
        Result = false;
        Pos = I-1;
        break;
      }
      I++;
    }
  }
  return Result;
}

/// <summary>
/// Beeps and raises EDBEditError with the mask formatted into the message.
/// </summary>
protected internal virtual void ValidateError()
{
  Borland.Vcl.Units.Windows.MessageBeep(0);
  String[] FormatArgs = {EditMask};
  throw new EDBEditError(Borland.Vcl.Units.SysUtils.Format(Borland.Delphi.Units.System.bnt(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SMaskEditErr"), FormatArgs));
}

/// <summary>
/// Only a collapsed selection is reset to the one-character caret; wider selections are left as
/// they are.
/// </summary>
protected internal void CheckCursor()
{
  int SelStart = default, SelStop = default;
  if (HandleAllocated())
  {
    if (IsMasked)
    {
         GetSel(ref SelStart, ref SelStop);
         if (SelStart == SelStop)
          { SetCursor(SelStart); }
    }
  }
}

protected internal String EditMask
{
  [return: TEditMask]
  get
  {
    String Result = FEditMask;
    return Result;
  }
  [param: TEditMask]
  set
  {
    SetEditMask(value);
  }
}

protected internal TMaskedState MaskState
{get
  {
    TMaskedState Result = FMaskState;
    return Result;
  }
  set
  { FMaskState = value; }
}

protected internal int MaxLength
{get
  {
    int Result = GetMaxLength();
    return Result;
  }
  set
  { SetMaxLength(value); }
}

public TCustomMaskEdit(System.ComponentModel.Component AOwner) : base(AOwner)
{
  FMaskState = (TMaskedState) 0;
  FMaskBlank = Borland.Vcl.Units.MaskUtils.DefaultBlank;
}

/// <summary>
/// Goes through Text, so a masked control is refilled with the formatted blanks rather than left
/// empty.
/// </summary>
public override void Clear()
{
  Text = "";
}

/// <summary>
/// Returns the length of the stripped Text, not of the formatted EditText.
/// </summary>
public int GetTextLen()
{
  int Result;
  String TempStr = Text;
  Result = TempStr?.Length ?? 0;
  return Result;
}

[Browsable(false)]
public bool IsMasked
{get
  {
    bool Result = GetMasked();
    return Result;
  }
}

[Browsable(false)]
public String EditText
{get
  {
    String Result = GetEditText();
    return Result;
  }
  set
  {
    SetEditText(value);
  }
}

[Browsable(false)]
public String Text
{
  [return: TMaskedText]
  get
  {
    String Result = GetText();
    return Result;
  }
  [param: TMaskedText]
  set
  {
    SetText(value);
  }
}

static TCustomMaskEdit()
{
  // Forces the Mask unit's class constructor to run before the control is used.
  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Mask).TypeHandle);
}
}

/// <summary>
/// Marker type standing for string, applied to Text's accessors and SetText's parameter;
/// GetImplType reports String.
/// </summary>
[Borland.Delphi.TAlias(typeof(string))]
public class TMaskedText : Borland.Delphi.TUniqueTypeModifier
{
  public static Type GetImplType()
  {
    Type Result = typeof(String);
    return Result;
  }
}
}
