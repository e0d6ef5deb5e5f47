/*
 * Delegate type for a callback with no parameters and no return value.
 */
namespace Borland.Delphi
{
    public delegate void TVCLInitLocaleOverride();

}
