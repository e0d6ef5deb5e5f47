/*
 * Plain pair of integer grid coordinates whose first use also initializes the Grids unit.
 */
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
[StructLayout(LayoutKind.Auto)]
public struct TGridCoord
{
	public int X;
	public int Y;
	static TGridCoord()
	{
		global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Grids).TypeHandle);
	}
}
}
