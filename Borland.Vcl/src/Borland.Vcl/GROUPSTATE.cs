/*
 * Four uint values numbered 0 to 3; grSTATEMIDDLE takes 0.
 */
namespace Borland.Vcl
{
    public enum GROUPSTATE : uint
    {
      grSTATEMIDDLE,
      grSTATEFIRST,
      grSTATELAST,
      grSTATEFIRSTLAST
    }
}
