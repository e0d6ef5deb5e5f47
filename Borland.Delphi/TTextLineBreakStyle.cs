/*
 * Byte enum with two values: tlbsLF is zero and tlbsCRLF is one.
 */
namespace Borland.Delphi
{
    public enum TTextLineBreakStyle : byte
    {
        tlbsLF,
        tlbsCRLF
    }

}
