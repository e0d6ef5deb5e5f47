/*
 * Declares resource key strings for the data controls. Each key is "Borland.Vcl.VDBConsts:"
 * followed by the constant's own name and is marked with TResourceKeyString. Callers pass a key to
 * a lookup, as RemoteLoginDialog does with the SRemoteLogin key through bnt. The static
 * constructor runs only the System unit's class constructor before an empty UnitInitialization.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Win;
using Borland.Vcl.Design;
namespace Borland.Vcl.Units
{
	public sealed class VDBConsts
	{
		[TResourceKeyString]
		public const string SFirstRecord = "Borland.Vcl.VDBConsts:SFirstRecord";

		[TResourceKeyString]
		public const string SPriorRecord = "Borland.Vcl.VDBConsts:SPriorRecord";

		[TResourceKeyString]
		public const string SNextRecord = "Borland.Vcl.VDBConsts:SNextRecord";

		[TResourceKeyString]
		public const string SLastRecord = "Borland.Vcl.VDBConsts:SLastRecord";

		[TResourceKeyString]
		public const string SInsertRecord = "Borland.Vcl.VDBConsts:SInsertRecord";

		[TResourceKeyString]
		public const string SDeleteRecord = "Borland.Vcl.VDBConsts:SDeleteRecord";

		[TResourceKeyString]
		public const string SEditRecord = "Borland.Vcl.VDBConsts:SEditRecord";

		[TResourceKeyString]
		public const string SPostEdit = "Borland.Vcl.VDBConsts:SPostEdit";

		[TResourceKeyString]
		public const string SCancelEdit = "Borland.Vcl.VDBConsts:SCancelEdit";

		[TResourceKeyString]
		public const string SRefreshRecord = "Borland.Vcl.VDBConsts:SRefreshRecord";

		[TResourceKeyString]
		public const string SDeleteRecordQuestion = "Borland.Vcl.VDBConsts:SDeleteRecordQuestion";

		[TResourceKeyString]
		public const string SDataSourceFixed = "Borland.Vcl.VDBConsts:SDataSourceFixed";

		[TResourceKeyString]
		public const string SPropDefByLookup = "Borland.Vcl.VDBConsts:SPropDefByLookup";

		/// <summary>
		/// RemoteLoginDialog spells this key as a literal instead of using the constant, so
		/// renaming a key also means changing such literals.
		/// </summary>
		[TResourceKeyString]
		public const string SRemoteLogin = "Borland.Vcl.VDBConsts:SRemoteLogin";

		static VDBConsts()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			VDBConsts.UnitInitialization();
		}

		public static void UnitInitialization()
		{
		}
	}
}
