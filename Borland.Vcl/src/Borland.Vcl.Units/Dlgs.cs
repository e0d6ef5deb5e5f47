/*
 * Runs the System unit's static constructor, then an empty initializer, the first time Dlgs is
 * touched.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using System.Runtime.CompilerServices;
using System.Security;

namespace Borland.Vcl.Units
{
   public sealed class Dlgs
   {
      static Dlgs()
      {
         RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
         Dlgs.Dlgs_init_ImplSection();
      }

      public static void Dlgs_init_ImplSection()
      {
      }
   }
}
