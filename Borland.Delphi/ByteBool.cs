/*
 * Signed-byte enum whose two named bounds are zero and minus one.
 */
using Sergeant.PascalTypes.Attributes;

namespace Borland.Delphi
{
    [TSubrange]
    [TInt32Subrange(int.MinValue, int.MaxValue, typeof(ByteBool))]
    public enum ByteBool : sbyte
    {
        MinValue = 0, MaxValue = -1
    }
}
