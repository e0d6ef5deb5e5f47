/*
 * Starts the application. The static constructor makes the runtime System unit and then each
 * listed form unit run their static initialization, one by one in the listed order, before Main
 * runs. Main then opens the search-result form as the main window and runs the Windows Forms
 * message loop.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using loginForm;
using MainForm;
using AddUser;
using ModifyPassword;
using AddStInfo;
using ModifyStInfo;
using SearchStInfo;
using AddClassInfo;
using ModifyClassInfo;
using AddResult;
using ModifyResultInfo;
using SearchResultInfo;
namespace InfoManagement
{
	public class Unit
	{
		/// <summary>
		/// RunClassConstructor runs a type's static constructor at most once, so any unit already
		/// set up by an earlier call is not initialized again.
		/// </summary>
		static Unit()
		{
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(loginForm.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MainForm.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AddUser.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ModifyPassword.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AddStInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ModifyStInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SearchStInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AddClassInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ModifyClassInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AddResult.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ModifyResultInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SearchResultInfo.Unit).TypeHandle);
        }
        
		/// <summary>
		/// Windows Forms expects the UI thread to run in a single-threaded apartment, which
		/// COM-based controls and dialogs rely on.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			// Application.Run blocks until this form closes, then Main returns and the process
			// ends.
			global::System.Windows.Forms.Application.Run(new SearchResultInfo.FrmSearchResult());
		}
	}
}
