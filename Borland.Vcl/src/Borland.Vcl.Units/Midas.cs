/*
 * Declares one static string holding the library's type library identifier.
 */
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Borland.Vcl.Units;

public sealed class Midas
{
    public static readonly string LIBID_Midas = "83F57D68-CA9A-11D2-9088-00C04FA35CFA";
}
