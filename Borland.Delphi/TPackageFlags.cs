/*
 * Bit-flag set over TPackageFlag with one bit per element, 1, 2, 4 and 8, so values combine.
 */
using System;
using Sergeant.PascalTypes.Attributes;

namespace Borland.Delphi
{
    [Serializable]
    [Flags]
    [TSetElementType(typeof(TPackageFlag))]
    public enum TPackageFlags : byte
    {
        pf_NeverBuild = 1, pf_DesignOnly = 2, pf_RunOnly = 4, pfDuplicateEnable = 8
    }

}
