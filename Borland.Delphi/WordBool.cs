/*
 * Sixteen-bit signed enum whose two named bounds are zero and minus one.
 */
using Sergeant.PascalTypes.Attributes;

namespace Borland.Delphi
{
    [TSubrange]
    [TInt32Subrange(int.MinValue, int.MaxValue, typeof(WordBool))]
    public enum WordBool : short {  MinValue = 0, MaxValue = -1 }
}
