/*
 * Sets up unit-level data the first time StdActns is used. bsx gets the two values 1 and 0 first,
 * then the static constructors of the units it depends on run in the listed order, and last an
 * empty initializer is called.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units.Constants;
using System;
using System.Runtime.CompilerServices;
using System.Security;

namespace Borland.Vcl.Units
{
   public sealed class StdActns
   {
      /// <summary>
      /// readonly fixes only the array reference; its two elements can still be written.
      /// </summary>
      internal static readonly UInt16[] bsx;

      static StdActns()
      {
         bsx = new UInt16[] {1, 0};
         // bsx is filled before any dependency runs, so it is ready if one of those units reaches
         // back into StdActns.
         RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(ShlObj).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(ActnList).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(StdCtrls).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Dialogs).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(ImgList).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(ShellAPI).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(StrUtils).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
         StdActns.StdActns_init_ImplSection();
      }


      public static void StdActns_init_ImplSection()
      {
      }

      #region THintAction
      private class TypeReferences
      {
         private THintAction THintAction;
      }
      #endregion

   }
}
