/*
 * Declares one parameterless callback, BeforeFree, for implementers to supply.
 */
namespace Borland.Delphi
{
    public interface IFreeNotify
    {
        void BeforeFree();
    }

}
