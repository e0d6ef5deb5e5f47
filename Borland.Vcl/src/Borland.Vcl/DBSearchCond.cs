/*
 * Three uint-backed search conditions with explicit values 0, 1 and 2.
 */
namespace Borland.Vcl
{
    public enum DBSearchCond : uint
    {
      keySEARCHEQ = 0,
      keySEARCHGT = 1,
      keySEARCHGEQ = 2
    }
}
