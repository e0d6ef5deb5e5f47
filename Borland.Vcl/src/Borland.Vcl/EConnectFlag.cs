/*
 * Three byte-sized values numbered 0 to 2 in declaration order.
 */
namespace Borland.Vcl
{
    public enum EConnectFlag : byte
    {
      eConnect,
      eReconnect,
      eDisconnect
    }
}
