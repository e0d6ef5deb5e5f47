/*
 * Byte enum of four values, numbered zero through three in declaration order.
 */
namespace Borland.Delphi
{
    public enum TPackageFlag : byte
    {
        pf_NeverBuild,
        pf_DesignOnly,
        pf_RunOnly,
        pfDuplicateEnable
    }

}
