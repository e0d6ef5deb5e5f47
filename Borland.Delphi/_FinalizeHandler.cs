/*
 * Delegate type for a callback that takes no arguments and returns nothing.
 */
namespace Borland.Delphi
{
    public delegate void _FinalizeHandler();

}
