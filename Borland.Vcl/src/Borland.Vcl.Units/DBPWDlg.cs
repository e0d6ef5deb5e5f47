/*
 * Supplies Db.PasswordDialog, which UnitInitialization always installs after the static
 * constructor has run the class constructors of the units this type uses. PasswordDialog hands the
 * session to a new TPasswordDialog owned by the application and reports whether the modal result
 * was 1. It frees the form in a finally block, even if showing it throws.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Win;
using Borland.Vcl.Design;
namespace Borland.Vcl.Units
{
	public sealed class DBPWDlg
	{
		static DBPWDlg()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
			DBPWDlg.UnitInitialization();
		}

		public static bool PasswordDialog([In] IDBSession ASession)
		{
			TPasswordDialog F = new TPasswordDialog((Component)Forms.Application);
			bool result;
			try
			{
				// The session is assigned before ShowModal, so the form already has it while it is
				// shown.
				F.FSession = ASession;
				result = (F.ShowModal() == 1);
			}
			finally
			{
				F.Free();
			}
			return result;
		}

		public static void UnitInitialization()
		{
			Db.PasswordDialog = new ga(DBPWDlg.PasswordDialog);
		}

		private class UnitTypes
		{
			private TPasswordDialog TPasswordDialog;
		}
	}
}
