/*
 * Registry helpers: raising the invalid-type error, telling relative key paths from absolute ones,
 * and translating between TRegDataType and integer type codes. The static constructor fills Values
 * with "0" and "1", runs the class constructors of the units it depends on, and calls an empty
 * UnitInitialization.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Win;
using Borland.Vcl.Design;
namespace Borland.Vcl.Units
{
	public sealed class Registry
	{
		internal static readonly string[] Values;

		static Registry()
		{
			Registry.Values = new string[]
			{
				"0",
				"1"
			};
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(IniFiles).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(RTLConsts).TypeHandle);
			Registry.UnitInitialization();
		}

		internal static void ReadError([In] string Name)
		{
			// The message comes from the SInvalidRegType resource key with Name formatted into it;
			// the method always throws and never returns.
			throw ERegistryException.CreateFmt(ERegistryException.yg.bln, global::Borland.Delphi.Units.System.bnt(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SInvalidRegType"), new object[]
			{
				Name
			});
		}

		internal static bool IsRelative([In] string Value)
		{
			// The || stops before Value[0] is read when the bpe comparison with "" returns 0.
			// Otherwise a path is relative unless it starts with a backslash: "Software" is
			// relative and "\Software" is not.
			return global::Borland.Delphi.Units.System.bpe(Value, "") == 0 || Value[0] != '\\';
		}

		internal static int RegDataToDataType(TRegDataType Value)
		{
			int result;
			// Maps rdString, rdExpandString, rdBinary and rdInteger to 1, 2, 3 and 4; any other
			// value gives 0.
			if (Value != TRegDataType.rdString)
			{
				if (Value != TRegDataType.rdExpandString)
				{
					if (Value != TRegDataType.rdInteger)
					{
						if (Value != TRegDataType.rdBinary)
						{
							result = 0;
							return result;
						}
						result = 3;
						return result;
					}
					else
					{
						result = 4;
						return result;
					}
				}
				else
				{
					result = 2;
					return result;
				}
			}
			else
			{
				result = 1;
				return result;
			}
		}

		internal static TRegDataType DataTypeToRegData(int Value)
		{
			TRegDataType result;
			// Reverses RegDataToDataType for codes 1 to 4; any other code, including 0, becomes
			// rdUnknown, so rdUnknown round-trips through 0.
			if (Value != 1)
			{
				if (Value != 2)
				{
					if (Value != 4)
					{
						if (Value != 3)
						{
							result = TRegDataType.rdUnknown;
							return result;
						}
						result = TRegDataType.rdBinary;
						return result;
					}
					else
					{
						result = TRegDataType.rdInteger;
						return result;
					}
				}
				else
				{
					result = TRegDataType.rdExpandString;
					return result;
				}
			}
			else
			{
				result = TRegDataType.rdString;
				return result;
			}
		}

		public static void UnitInitialization()
		{
		}

		private class UnitTypes
		{
			private ERegistryException ERegistryException;
			private TRegKeyInfo TRegKeyInfo;
			private TRegDataType TRegDataType;
			private TRegDataInfo TRegDataInfo;
			private TRegKeyHandle TRegKeyHandle;
			private TRegistry TRegistry;
		}
	}
}
