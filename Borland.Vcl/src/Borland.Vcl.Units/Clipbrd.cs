/*
 * Registers two named clipboard formats when this type is first initialized and keeps their ids in
 * static fields. The static constructor first forces the class constructors of the units it
 * depends on, then calls UnitInitialization, which also clears FClipboard.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Win;
using Borland.Vcl.Design;
namespace Borland.Vcl.Units
{
	public sealed class Clipbrd
	{
		public static ushort CF_PICTURE;

		public static ushort CF_COMPONENT;

		internal static TClipboard FClipboard;

		static Clipbrd()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
			Clipbrd.UnitInitialization();
		}

		public static void UnitInitialization()
		{
			// RegisterClipboardFormat yields a uint, and only its low 16 bits are kept in the
			// ushort fields.
			Clipbrd.CF_PICTURE = (ushort)Windows.RegisterClipboardFormat("Delphi Picture");
			Clipbrd.CF_COMPONENT = (ushort)Windows.RegisterClipboardFormat("Delphi Component");
			Clipbrd.FClipboard = null;
		}

		private class UnitTypes
		{
			private TClipboard TClipboard;
		}
	}
}
