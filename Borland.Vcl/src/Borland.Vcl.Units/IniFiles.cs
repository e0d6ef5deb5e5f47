/*
 * Holds a two-entry table with "0" at index 0 and "1" at index 1, filled before the class
 * constructors of the units it uses run; UnitInitialization does nothing.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Win;
using Borland.Vcl.Design;
namespace Borland.Vcl.Units
{
	public sealed class IniFiles
	{
		internal static readonly string[] Values;

		static IniFiles()
		{
			IniFiles.Values = new string[]
			{
				"0",
				"1"
			};
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(RTLConsts).TypeHandle);
			IniFiles.UnitInitialization();
		}

		public static void UnitInitialization()
		{
		}
	}
}
