/*
 * Static unit class: its static constructor makes Borland.Delphi.Units.System initialize first,
 * then calls _statinit, whose body is empty; the private nested class only declares a
 * TWebUserControl1 field.
 */
#pragma warning disable 162, 219, 267, 414, 422

using static System.Runtime.CompilerServices.RuntimeHelpers;

namespace Menu.Units
{
    public sealed class Menu
    {
        static Menu()
        {
            RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            _statinit();
        }
        public static void _statinit()
        {
            {
            }
        }



        private static class UnitTypes
        {

            private static TWebUserControl1 TWebUserControl1;

        }








    }

}
