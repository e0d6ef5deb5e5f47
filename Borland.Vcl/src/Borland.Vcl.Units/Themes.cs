using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Design.ToolsAPI;
using Borland.Vcl.Units.Constants;
using System.Runtime.CompilerServices;
using System.Security;

namespace Borland.Vcl.Units
{
   public sealed class Themes
   {
      /// <summary>
      /// Public and writable: assigning another class reference before the first ThemeServices call
      /// changes which class is instantiated. Once an instance is cached, later assignments have no
      /// effect on what ThemeServices returns.
      /// </summary>
      [TAliasType(typeof(TThemeServices.ClassReference))]
      public static TThemeServices.ClassReference ThemeServicesClass;
      internal static readonly string Copyright;
      /// <summary>
      /// Stays null until the first ThemeServices call succeeds in creating an instance.
      /// </summary>
      internal static TThemeServices InternalServices;

      static Themes()
      {
         ThemeServicesClass = TThemeServices.ClassReference.Instance;
         Copyright = "Theme manager © 2001-2003 Jordan Sample";
         RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(UxTheme).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(CommCtrl).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
         Themes.Themes_init_ImplSection();
      }

      /// <summary>
      /// Returns the lower-case theme class name for each element that has a case. Any other value,
      /// including an out-of-range cast, yields "window".
      /// </summary>
      internal static string ThemeDataNames(TThemedElement Element)
      {
         string Result = default(string);
         switch (Element)
         {
            case TThemedElement.teButton:
               Result = "button";
               break;
            case TThemedElement.teClock:
               Result = "clock";
               break;
            case TThemedElement.teComboBox:
               Result = "combobox";
               break;
            case TThemedElement.teEdit:
               Result = "edit";
               break;
            case TThemedElement.teExplorerBar:
               Result = "explorerbar";
               break;
            case TThemedElement.teHeader:
               Result = "header";
               break;
            case TThemedElement.teListView:
               Result = "listview";
               break;
            case TThemedElement.teMenu:
               Result = "menu";
               break;
            case TThemedElement.tePage:
               Result = "page";
               break;
            case TThemedElement.teProgress:
               Result = "progress";
               break;
            case TThemedElement.teRebar:
               Result = "rebar";
               break;
            case TThemedElement.teScrollBar:
               Result = "scrollbar";
               break;
            case TThemedElement.teSpin:
               Result = "spin";
               break;
            case TThemedElement.teStartPanel:
               Result = "startpanel";
               break;
            case TThemedElement.teStatus:
               Result = "status";
               break;
            case TThemedElement.teTab:
               Result = "tab";
               break;
            case TThemedElement.teTaskBand:
               Result = "taskband";
               break;
            case TThemedElement.teTaskBar:
               Result = "taskbar";
               break;
            case TThemedElement.teToolBar:
               Result = "toolbar";
               break;
            case TThemedElement.teToolTip:
               Result = "tooltip";
               break;
            case TThemedElement.teTrackBar:
               Result = "trackbar";
               break;
            case TThemedElement.teTrayNotify:
               Result = "traynotify";
               break;
            case TThemedElement.teTreeview:
               Result = "treeview";
               break;
            default:
               Result = "window";
               break;
         }
         return Result;
      }

      public static TThemeServices ThemeServices()
      {
         // The 'as' cast gives null if CreateInstance returns something that is not a
         // TThemeServices. The caller then receives null, and the next call tries to create the
         // instance again.
         if (InternalServices == null)
         {
            InternalServices = ThemeServicesClass.CreateInstance() as TThemeServices;
         }
         TThemeServices Result = InternalServices;
         return Result;
      }
      #region TThemedElement, TThemedButton, TThemedClock, TThemedComboBox, TThemedEdit, TThemedExplorerBar, TThemedHeader, TThemedListview, TThemedMenu, TThemedPage, TThemedProgress, TThemedRebar, TThemedScrollBar, TThemedSpin, TThemedStartPanel, TThemedStatus, TThemedTab, TThemedTaskBand, TThemedTaskBar, TThemedToolBar, TThemedToolTip, TThemedTrackBar, TThemedTrayNotify, TThemedTreeview, TThemedWindow, TThemedElementDetails, TThemeServices
      public static void Themes_init_ImplSection()
      {
      }

      private class TypeReferences
      {
         private TThemedElement TThemedElement;

         private TThemedButton TThemedButton;

         private TThemedClock TThemedClock;

         private TThemedComboBox TThemedComboBox;

         private TThemedEdit TThemedEdit;

         private TThemedExplorerBar TThemedExplorerBar;

         private TThemedHeader TThemedHeader;

         private TThemedListview TThemedListview;

         private TThemedMenu TThemedMenu;

         private TThemedPage TThemedPage;

         private TThemedProgress TThemedProgress;

         private TThemedRebar TThemedRebar;

         private TThemedScrollBar TThemedScrollBar;

         private TThemedSpin TThemedSpin;

         private TThemedStartPanel TThemedStartPanel;

         private TThemedStatus TThemedStatus;

         private TThemedTab TThemedTab;

         private TThemedTaskBand TThemedTaskBand;

         private TThemedTaskBar TThemedTaskBar;

         private TThemedToolBar TThemedToolBar;

         private TThemedToolTip TThemedToolTip;

         private TThemedTrackBar TThemedTrackBar;

         private TThemedTrayNotify TThemedTrayNotify;

         private TThemedTreeview TThemedTreeview;

         private TThemedWindow TThemedWindow;
         private int[] TThemeData;

         private TThemedElementDetails TThemedElementDetails;

         private TThemeServices TThemeServices;
      }
      #endregion
   }
}
