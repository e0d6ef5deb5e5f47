/*
 * Modal login prompts for database connections and a cursor setter, which UnitInitialization
 * registers as hooks in the Db unit. Each dialog method builds a TLoginDialog owned by
 * Forms.Application, fills it from the arguments, shows it modally and frees it in a finally
 * block. The user name and password are written back only when the modal result is 1; otherwise
 * both ref arguments keep their incoming values. UnitInitialization installs the three login
 * handlers only where Db has none yet, but always replaces ScreenCursorProc.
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
	public sealed class DBLogDlg
	{
		static DBLogDlg()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ExtCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(VDBConsts).TypeHandle);
			DBLogDlg.UnitInitialization();
		}

		public static bool LoginDialog([In] string ADatabaseName, ref string AUserName, ref string APassword)
		{
			TLoginDialog F = new TLoginDialog((Component)Forms.Application);
			bool result;
			try
			{
				F.DatabaseName.Caption = ADatabaseName;
				F.UserName.Text = AUserName;
				result = false;
				// Focus starts on the user-name box when the bpe comparison of AUserName with ""
				// returns 0.
				if (global::Borland.Delphi.Units.System.bpe(AUserName, "") == 0)
				{
					F.ActiveControl = F.UserName;
				}
				if (F.ShowModal() == 1)
				{
					AUserName = F.UserName.Text;
					APassword = F.Password.Text;
					result = true;
				}
			}
			finally
			{
				F.Free();
			}
			return result;
		}

		public static bool LoginDialogEx([In] string ADatabaseName, ref string AUserName, ref string APassword, bool NameReadOnly)
		{
			TLoginDialog F = new TLoginDialog((Component)Forms.Application);
			bool result;
			try
			{
				F.DatabaseName.Caption = ADatabaseName;
				F.UserName.Text = AUserName;
				result = false;
				// A read-only name disables the box, and the focus rule in the else branch is then
				// skipped.
				if (NameReadOnly)
				{
					F.UserName.Enabled = false;
				}
				else if (global::Borland.Delphi.Units.System.bpe(AUserName, "") == 0)
				{
					F.ActiveControl = F.UserName;
				}
				if (F.ShowModal() == 1)
				{
					AUserName = F.UserName.Text;
					APassword = F.Password.Text;
					result = true;
				}
			}
			finally
			{
				F.Free();
			}
			return result;
		}

		public static bool RemoteLoginDialog(ref string AUserName, ref string APassword)
		{
			TLoginDialog F = new TLoginDialog((Component)Forms.Application);
			bool result;
			try
			{
				F.Caption = global::Borland.Delphi.Units.System.bnt(typeof(VDBConsts), "Borland.Vcl.VDBConsts:SRemoteLogin");
				F.Bevel.Visible = false;
				F.DatabaseName.Visible = false;
				F.Label3.Visible = false;
				// With the database-name row hidden, the panel, both buttons and the form each
				// move up or shrink by Bevel.Top pixels to close the gap.
				F.Panel.Height = F.Panel.Height - F.Bevel.Top;
				F.OKButton.Top = F.OKButton.Top - F.Bevel.Top;
				F.CancelButton.Top = F.CancelButton.Top - F.Bevel.Top;
				F.Height = F.Height - F.Bevel.Top;
				F.UserName.Text = AUserName;
				result = false;
				if (global::Borland.Delphi.Units.System.bpe(AUserName, "") == 0)
				{
					F.ActiveControl = F.UserName;
				}
				if (F.ShowModal() == 1)
				{
					AUserName = F.UserName.Text;
					APassword = F.Password.Text;
					result = true;
				}
			}
			finally
			{
				F.Free();
			}
			return result;
		}

		public static void SetCursorType([In] int CurIndex)
		{
			// The int is narrowed to short before it becomes a TCursor, so only values within the
			// short range keep their value.
			Forms.Screen.Cursor = (TCursor)(short)CurIndex;
		}

		public static void UnitInitialization()
		{
			// Handlers that are already set are kept; only empty slots receive these defaults.
			if (Db.LoginDialogProc == null)
			{
				Db.LoginDialogProc = new fm(DBLogDlg.LoginDialog);
			}
			if (Db.LoginDialogExProc == null)
			{
				Db.LoginDialogExProc = new fx(DBLogDlg.LoginDialogEx);
			}
			if (Db.RemoteLoginDialogProc == null)
			{
				Db.RemoteLoginDialogProc = new fy(DBLogDlg.RemoteLoginDialog);
			}
			// Unlike the login hooks, the cursor hook is assigned unconditionally.
			Db.ScreenCursorProc = new fz(DBLogDlg.SetCursorType);
		}

		private class UnitTypes
		{
			private TLoginDialog TLoginDialog;
		}
	}
}
