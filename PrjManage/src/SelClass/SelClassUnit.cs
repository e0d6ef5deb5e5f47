/*
 * Makes sure the System unit's class constructor has run before this unit's own initialisation
 * finishes.
 */
using System.Runtime.CompilerServices;

namespace SelClass.Units
{
    public sealed class SelClass
    {
        static SelClass()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
        }
    }
}
