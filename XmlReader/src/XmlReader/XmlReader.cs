/*
 * Entry point: initializes the System and ReadForm units in that order, then runs Windows Forms
 * with a TWinForm1 main window.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Borland.Delphi.Units;
using ReadForm.Units;

namespace XmlReader.Units
{
    public sealed class XmlReader
    {
        static XmlReader()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ReadForm.Units.ReadForm).TypeHandle);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.Run(new ReadForm.TWinForm1());
        }
    }
}
