/*
 * Four uint-backed values numbered 0 to 3 in declaration order.
 */
namespace Borland.Vcl
{
    public enum CURProp : uint
    {
      curpropCONSTRAINT_ERROR_MESSAGE,
      curpropDSBASE,
      curpropSETCRACK,
      curpropGETORG_RECBUF
    }
}
