/*
 * Callback type that takes one object argument and returns nothing.
 */
namespace Borland.Delphi
{
    public delegate void TVCLFreeNotify(object AInstance);

}
