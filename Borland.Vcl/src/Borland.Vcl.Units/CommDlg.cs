/*
 * Forces the static constructors of the System, Windows, Messages and Types units to run, in that
 * order, whenever CommDlg is first touched, then calls its own empty initializer.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using System.Runtime.CompilerServices;
using System.Security;

namespace Borland.Vcl.Units
{
   internal sealed class CommDlg
   {
      static CommDlg()
      {
         RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
         RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
         CommDlg.CommDlg_init_ImplSection();
      }

      internal static void CommDlg_init_ImplSection()
      {
      }

   }
}
