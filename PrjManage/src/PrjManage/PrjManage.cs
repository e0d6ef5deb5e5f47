/*
 * Starts the program: the class constructor initialises the System unit and then the SelClass
 * unit, and only after that does Main show frmMain until it closes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PrjManage.Units
{
    public sealed class PrjManage
    {
        static PrjManage()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SelClass.Units.SelClass).TypeHandle);
        }

        [STAThread]
        public static void Main()
        {
            Application.Run(new WinForm.frmMain());
        }
    }
}
