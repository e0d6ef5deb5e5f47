/*
 * Builds and shows modal message dialogs. CreateMessageDialog measures the message and the button
 * captions on the form's own canvas. It sizes the form in units derived from GetAveCharSize and
 * adds an optional icon, a word-wrapped label and one button per requested flag. MessageDlg
 * forwards to MessageDlgPosHelp, which sets help context, help file and position, shows the form
 * modally, returns its modal result as an int and frees the form. ButtonWidths is shared state:
 * each caption width, once measured, is reused by every later dialog.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Units.Constants;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

namespace Borland.Vcl.Units
{
   public sealed class Dialogs
   {
      internal static readonly UInt32[] FindOptions;

      /// <summary>
      /// Captions and IconIDs have five entries each and are indexed by (int)DlgType. IconIDs is
      /// read for every type, but its icon is only loaded when the type is not mtCustom.
      /// </summary>
      internal static string[] Captions;
      internal static int[] IconIDs;
      /// <summary>
      /// ButtonNames, ButtonCaptions, ModalResults and ButtonWidths are parallel 11-entry tables
      /// indexed by (int)TMsgDlgBtn, and the loops walk mbYes..mbHelp across them. Reordering one
      /// table without the others mislabels buttons.
      /// </summary>
      internal static string[] ButtonNames;
      internal static string[] ButtonCaptions;
      internal static int[] ModalResults;
      internal static int[] ButtonWidths;

      static Dialogs()
      {
         FindOptions = new UInt32[] {1U, 8U, 32768U, 65536U, 16384U, 4U, 2048U, 1024U, 4096U, 16U, (UInt32) 32, 2U, 128U};
         Captions = new string[] {Consts.SMsgDlgWarning, Consts.SMsgDlgError, Consts.SMsgDlgInformation, Consts.SMsgDlgConfirm, ""};
         IconIDs = new int[] {32515, 32513, 32516, 32514, -1};
         ButtonNames = new string[] {"Yes", "No", "OK", "Cancel", "Abort", "Retry", "Ignore", "All", "NoToAll", "YesToAll", "Help"};
         ButtonCaptions = new string[] {Consts.SMsgDlgYes, Consts.SMsgDlgNo, Consts.SMsgDlgOK, Consts.SMsgDlgCancel, Consts.SMsgDlgAbort, Consts.SMsgDlgRetry, Consts.SMsgDlgIgnore, Consts.SMsgDlgAll, Consts.SMsgDlgNoToAll, Consts.SMsgDlgYesToAll, Consts.SMsgDlgHelp};
         ModalResults = new int[] {6, 7, 1, 2, 3, 4, 5, 8, 9, 10, 0};
         // All entries start at zero, which CreateMessageDialog reads as "not measured yet". A
         // caption is therefore measured with DrawText only the first time a dialog uses it, and
         // that pixel width is kept for the life of the process.
         ButtonWidths = new int[11];
         // The tables above are filled before the dependent units' constructors run, so they are
         // ready if one of those units reaches back into Dialogs.
         RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(CommDlg).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Printers).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(StdCtrls).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Dlgs).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(ExtCtrls).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(StrUtils).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
         Dialogs.Dialogs_init_ImplSection();
      }

      /// <summary>
      /// Measures the 52-character string of A–Z followed by a–z in one GetTextExtentPoint call. X
      /// is the total width divided by 52 and truncated, and Y is the full line height. Example: a
      /// total width of 364 pixels gives X = 7.
      /// </summary>
      internal static TPoint GetAveCharSize(TCanvas Canvas)
      {
         int I;
         TPoint Result = new TPoint();
         TSize Size;
         char[] Buffer = new char[52];

         {
            I = (int) 0;
            do
            {
               // Index 0..25 gets codes 65..90 (upper case), and the second loop fills 26..51 with
               // codes 97..122 (lower case).
               Buffer[I] = (char) (I + 65);
               I = I + 1;
            } while (I != 26);
         }
         {
            I = (int) 0;
            do
            {
               Buffer[I + 26] = (char) (I + 97);
               I = I + 1;
            } while (I != 26);
         }
         string S = new string(Buffer);
         Windows.GetTextExtentPoint(Canvas.Handle, S, 52, out Size);
         Result.X = Size.cx / 52;
         Result.Y = Size.cy;
         return Result;
      }

      public static TForm CreateMessageDialog([In] string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons)
      {
         TMsgDlgBtn B;
         TForm Dialog = new MessageForm(Forms.Application, 0, default(MessageFormOptions));
         Dialog.BiDiMode = Forms.Application.BiDiMode;
         Dialog.BorderStyle = TFormBorderStyle.bsDialog;
         // Pointing the canvas at the form's font makes every measurement below use the font the
         // label and buttons will display.
         Dialog.Canvas.Font = Dialog.Font;
         // KeyPreview lets the form see key presses before the focused button does, so
         // CustomKeyDown can act on them.
         Dialog.KeyPreview = true;
         Dialog.Position = TPosition.poDesigned;
         Dialog.set_OnKeyDown(new TKeyEvent(((MessageForm) Dialog).CustomKeyDown));

         TButton Button;
         TLabel TextLabel;
         TPoint DialogUnits = GetAveCharSize(Dialog.Canvas);
         // Horizontal sizes are in quarters of the average character width and vertical ones in
         // eighths of the line height. With DialogUnits (8, 16): HorzMargin 16, VertMargin 16,
         // HorzSpacing 20, VertSpacing 20 and ButtonWidth 100.
         int HorzMargin = Windows.MulDiv(8, DialogUnits.X, 4);
         int VertMargin = Windows.MulDiv(8, DialogUnits.Y, 8);
         int HorzSpacing = Windows.MulDiv(10, DialogUnits.X, 4);
         int VertSpacing = Windows.MulDiv(10, DialogUnits.Y, 8);
         int ButtonWidth = Windows.MulDiv(50, DialogUnits.X, 4);
         for (B = TMsgDlgBtn.mbYes; B <= TMsgDlgBtn.mbHelp; B = B + 1)
         {
            // The < 16 check keeps the shift inside the 16-bit button set. All buttons share one
            // width: the widest measured caption plus 8 pixels of padding, but never less than the
            // 50-unit minimum.
            if ((byte) B < 16 && (Buttons & (TMsgDlgButtons) ((UInt16) (1 << (int) B))) != 0)
            {
               if (ButtonWidths[(int) B] == 0)
               {
                  TRect TextRect = Types.EmptyRect;
                  Windows.DrawText(Dialog.Canvas.Handle, ButtonCaptions[(int) B], -1, ref TextRect, Windows.DT_CALCRECT|Windows.DT_LEFT|Windows.DT_SINGLELINE|Dialog.DrawTextBiDiModeFlagsReadingOnly());
                  ButtonWidths[(int) B] = TextRect.Right - TextRect.Left + 8;
               }
               if (ButtonWidths[(int) B] > ButtonWidth)
                  ButtonWidth = ButtonWidths[(int) B];
            }
         }
         int ButtonHeight = Windows.MulDiv(14, DialogUnits.Y, 8);
         int ButtonSpacing = Windows.MulDiv(4, DialogUnits.X, 4);
         TRect TextRect2;
         // The message is measured in a box half the screen wide. With DT_CALCRECT and
         // DT_WORDBREAK, DrawText only moves the box's right and bottom edges to fit the wrapped
         // text. A null Msg is passed with a length of 1.
         Windows.SetRect(out TextRect2, 0, 0, Forms.Screen.Width / 2, 0);
         Windows.DrawText(Dialog.Canvas.Handle, Msg, (Msg == null ? 0 : Msg.Length) + 1, ref TextRect2, Windows.DT_EXPANDTABS|Windows.DT_CALCRECT|Windows.DT_WORDBREAK|Dialog.DrawTextBiDiModeFlagsReadingOnly());
         int IconID = IconIDs[(int) DlgType];
         int W = TextRect2.Right;
         int H = TextRect2.Bottom;
         // Non-custom types reserve a 32-pixel icon column plus HorzSpacing on the left, and at
         // least 32 pixels of height.
         if (DlgType != TMsgDlgType.mtCustom)
         {
            W = W + 32 + HorzSpacing;
            if (H < 32)
               H = 32;
         }
         int ButtonCount = (int) 0;
         for (B = TMsgDlgBtn.mbYes; B <= TMsgDlgBtn.mbHelp; B = B + 1)
         {
            if ((byte) B < 16 && (Buttons & (TMsgDlgButtons) ((UInt16) (1 << (int) B))) != 0)
               ButtonCount = ButtonCount + 1;
         }
         int ButtonGroupWidth = (int) 0;
         // Example: 3 buttons 100 wide with ButtonSpacing 8 give 3*100 + 2*8 = 316. With no
         // buttons the width stays 0, so the text alone sets the form width.
         if (ButtonCount != 0)
            ButtonGroupWidth = ButtonWidth * ButtonCount + ButtonSpacing * (ButtonCount - 1);
         // The width is the wider of the text block and the button row, plus a margin on each
         // side. The height stacks the text or icon, one spacing, one button row and two margins.
         Dialog.ClientWidth = System.Math.Max(W, ButtonGroupWidth) + HorzMargin * 2;
         Dialog.ClientHeight = H + ButtonHeight + VertSpacing + VertMargin * 2;
         // Centers the form using its outer size; MessageDlgPosHelp may later override Left, Top
         // or Position.
         Dialog.Left = Forms.Screen.Width / 2 - Dialog.Width / 2;
         Dialog.Top = Forms.Screen.Height / 2 - Dialog.Height / 2;
         if (DlgType != TMsgDlgType.mtCustom)
            Dialog.Caption = Captions[(int) DlgType];
         else
            Dialog.Caption = Forms.Application.Title;
         if (DlgType != TMsgDlgType.mtCustom)
         {
            TImage Image = new TImage(Dialog);
            Image.Name = "Image";
            Image.Parent = Dialog;
            // Loads the icon with a zero instance handle and the ID taken from IconIDs, then
            // places it at the top-left margin.
            Image.Picture.Icon.Handle = Windows.LoadIcon((UInt32) 0, IconID);
            Image.SetBounds(HorzMargin, VertMargin, 32, 32);
         }

         ((MessageForm) Dialog).Message = new TLabel(Dialog);
         TextLabel = ((MessageForm) Dialog).Message;
         TextLabel.Name = "Message";
         TextLabel.Parent = Dialog;
         TextLabel.WordWrap = true;
         TextLabel.Caption = Msg;
         TextLabel.BoundsRect = TextRect2;
         TextLabel.BiDiMode = Dialog.BiDiMode;
         // W - TextRect2.Right is the icon column width (32 + HorzSpacing) or 0 for mtCustom, so
         // the text starts right after the icon. For right-to-left reading the position is
         // mirrored across the client width.
         int TextLeft = W - TextRect2.Right + HorzMargin;
         if (TextLabel.UseRightToLeftAlignment())
            TextLeft = Dialog.ClientWidth - TextLeft - TextLabel.Width;
         TextLabel.SetBounds(TextLeft, VertMargin, TextRect2.Right, TextRect2.Bottom);

         // The default button is OK, else Yes, else Retry. Only buttons that are actually created
         // are compared, so if the chosen one is absent, no button gets Default.
         TMsgDlgBtn DefaultButton;
         if ((Buttons & TMsgDlgButtons.mbOK) != 0)
         {
            DefaultButton = TMsgDlgBtn.mbOK;
         }
         else if ((Buttons & TMsgDlgButtons.mbYes) != 0)
         {
            DefaultButton = TMsgDlgBtn.mbYes;
         }
         else
         {
            DefaultButton = TMsgDlgBtn.mbRetry;
         }
         // The cancel button follows the same rule: Cancel, else No, else OK, and only if that
         // button exists.
         TMsgDlgBtn CancelButton;
         if ((Buttons & TMsgDlgButtons.mbCancel) != 0)
         {
            CancelButton = TMsgDlgBtn.mbCancel;
         }
         else if ((Buttons & TMsgDlgButtons.mbNo) != 0)
         {
            CancelButton = TMsgDlgBtn.mbNo;
         }
         else
         {
            CancelButton = TMsgDlgBtn.mbOK;
         }

         // X starts where a centered button row begins. Buttons are then laid out left to right in
         // enum order on one line below the text block.
         int X = (Dialog.ClientWidth - ButtonGroupWidth) / 2;
         for (B = TMsgDlgBtn.mbYes; B <= TMsgDlgBtn.mbHelp; B = B + 1)
         {
            if ((byte) B < 16 && (Buttons & (TMsgDlgButtons) ((UInt16) (1 << (int) B))) != 0)
            {
               Button = new TButton(Dialog);
               Button.Name = ButtonNames[(int) B];
               Button.Parent = Dialog;
               Button.Caption = ButtonCaptions[(int) B];
               Button.ModalResult = (TModalResult) ModalResults[(int) B];
               if (B == DefaultButton)
                  Button.Default = true;
               if (B == CancelButton)
                  Button.Cancel = true;
               Button.SetBounds(X, H + VertMargin + VertSpacing, ButtonWidth, ButtonHeight);
               X = X + ButtonWidth + ButtonSpacing;
               // Help's ModalResults entry is 0, and it is the only button wired to a click
               // handler on the form.
               if (B == TMsgDlgBtn.mbHelp)
                  Button.set_OnClick(new TNotifyEvent(((MessageForm) Dialog).HelpButtonClick));
            }
         }
         return Dialog;
      }

      /// <summary>
      /// Passes -1 for both coordinates and an empty help file name, so the dialog ends up
      /// screen-centered.
      /// </summary>
      public static int MessageDlg([In] string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx)
      {
         int Result = MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, -1, -1, "");
         return Result;
      }

      /// <summary>
      /// A negative X or Y keeps the centered value from CreateMessageDialog for that axis.
      /// Position switches to poScreenCenter only when both are negative. The finally block frees
      /// the form even if ShowModal throws.
      /// </summary>
      public static int MessageDlgPosHelp([In] string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, [In] string HelpFileName)
      {
         TForm Dialog = CreateMessageDialog(Msg, DlgType, Buttons);
         try
         {
            Dialog.HelpContext = (THelpContext) HelpCtx;
            Dialog.HelpFile = HelpFileName;
            if (X >= 0)
               Dialog.Left = X;
            if (Y >= 0)
               Dialog.Top = Y;
            if (Y < 0 && X < 0)
               Dialog.Position = TPosition.poScreenCenter;
            return (int) Dialog.ShowModal();
         }
         finally
         {
            Dialog.Free();
         }
      }

      public static void Dialogs_init_ImplSection()
      {
      }

      #region TMsgDlgType, TMsgDlgBtn, TMsgDlgButtons
      private class TypeReferences
      {
         private TMsgDlgType TMsgDlgType;
         private TMsgDlgBtn TMsgDlgBtn;
         private TMsgDlgButtons TMsgDlgButtons;
      }
      #endregion

   }
}
