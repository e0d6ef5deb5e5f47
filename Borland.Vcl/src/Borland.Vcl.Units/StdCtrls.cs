/*
 * Holds shared data for the standard controls and a direct SendMessage import from user32.
 * BorderStyles is filled with two style values before the dependency units' static constructors
 * run in order, followed by an empty initializer.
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
   public sealed class StdCtrls
   {
      /// <summary>
      /// Two entries; the first is zero, so index 0 adds no style bits.
      /// </summary>
      internal static readonly UInt32[] BorderStyles;

      /// <summary>
      /// CharSet.Auto lets the runtime bind the ANSI or Unicode SendMessage entry, matching the
      /// platform. SuppressUnmanagedCodeSecurity skips the per-call permission stack walk. Both
      /// wParam and lParam are passed as 32-bit ints, and the int returned is the window
      /// procedure's result.
      /// </summary>
      [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
      [SuppressUnmanagedCodeSecurity]
      internal static extern int SendMessage([HWND] uint hWnd, uint Msg, int wParam, int lParam);

      static StdCtrls()
      {
         // BorderStyles is assigned before the dependency constructors run, so any of them that
         // reads it sees the values.
         BorderStyles = new UInt32[] {0U, 8388608U};
         RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(ActnList).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Themes).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(RTLConsts).TypeHandle);
         StdCtrls.StdCtrls_init_ImplSection();
      }

      public static void StdCtrls_init_ImplSection()
      {
      }

      private class TypeReferences
      {
         private TCustomGroupBox TCustomGroupBox;

         private TGroupBox TGroupBox;

         private TTextLayout TTextLayout;

         private TEllipsisPosition TEllipsisPosition;

         private TCustomLabel TCustomLabel;

         private TLabel TLabel;

         private TEditCharCase TEditCharCase;

         private TCustomEdit TCustomEdit;

         private TEdit TEdit;

         private TScrollStyle TScrollStyle;

         private TOwnerDrawState TOwnerDrawState;

         private TDrawItemEvent TDrawItemEvent;

         private TMeasureItemEvent TMeasureItemEvent;

         private TButtonActionLink TButtonActionLink;

         private TButtonControl TButtonControl;

         private TButton TButton;

         private TRadioButton TRadioButton;
         private TListBoxStyle TListBoxStyle;
         private TLBGetDataEvent TLBGetDataEvent;
         private TLBGetDataObjectEvent TLBGetDataObjectEvent;
         private TLBFindDataEvent TLBFindDataEvent;
         private TCustomListBox TCustomListBox;

         private TSelection TSelection;
      }
   }
}
