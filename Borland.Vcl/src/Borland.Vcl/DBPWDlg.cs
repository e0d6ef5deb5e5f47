/*
 * A dialog form through which the user adds passwords to, or removes them from, the session held
 * in FSession. Typing in Edit runs EditChange, which decides when the Add, Remove and OK buttons
 * are enabled. Add, Remove and Remove All pass the request to FSession and return focus to the
 * edit. OK adds whatever text remains in the edit. FSession must be assigned before any button
 * handler runs, because every handler calls it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.DBPWDlg")]
	public class TPasswordDialog : TForm
	{
		public TGroupBox GroupBox1;

		public TEdit Edit;

		public TButton AddButton;

		public TButton RemoveButton;

		public TButton RemoveAllButton;

		public TButton OKButton;

		public TButton CancelButton;

		/// <summary>
		/// Only AddButtonClick sets this, and nothing here clears it. Once it is true, EditChange
		/// keeps OK enabled even when the edit fails the bpe test.
		/// </summary>
		internal bool PasswordAdded;

		internal IDBSession FSession;

		public void EditChange(object Sender)
		{
			// Add and Remove share this flag: both are enabled only when bpe of the edit text
			// against "" returns nonzero.
			bool enabled = Borland.Delphi.Units.System.bpe(this.Edit.Text, "") != 0;
			this.AddButton.Enabled = enabled;
			this.RemoveButton.Enabled = enabled;
			TButton okButton = this.OKButton;
			bool enabled2;
			// OK is disabled only when the edit fails the bpe test and no password has been added
			// yet in this dialog.
			if (!enabled && !this.PasswordAdded)
			{
				enabled2 = false;
			}
			else
			{
				enabled2 = true;
			}
			okButton.Enabled = enabled2;
		}

		public void AddButtonClick(object Sender)
		{
			this.FSession.AddPassword(this.Edit.Text);
			this.PasswordAdded = true;
			// After a password is added, the edit is emptied and refocused so that the next one
			// can be typed straight away.
			this.Edit.Clear();
			this.Edit.SetFocus();
		}

		public void RemoveButtonClick(object Sender)
		{
			this.FSession.RemovePassword(this.Edit.Text);
			this.Edit.Clear();
			this.Edit.SetFocus();
		}

		public void RemoveAllButtonClick(object Sender)
		{
			// Unlike the other handlers, this one leaves the edit text in place.
			this.FSession.RemoveAllPasswords();
			this.Edit.SetFocus();
		}

		public void OKButtonClick(object Sender)
		{
			this.FSession.AddPassword(this.Edit.Text);
		}

		public TPasswordDialog(Component AOwner) : base(AOwner)
		{
		}

		[TIdentifier("CreateNew")]
		public TPasswordDialog(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((aar)0)] aar d) : base(AOwner, Dummy, d)
		{
		}

		/// <summary>
		/// The metaclass has one shared Instance, and its factory overrides call the two
		/// constructors above.
		/// </summary>
		[CLSCompliantAttribute(false)]
		[ComVisibleAttribute(false)]
		public class MetaTPasswordDialog : TForm.no
		{
			public static TPasswordDialog.MetaTPasswordDialog Instance;

			static MetaTPasswordDialog()
			{
				TPasswordDialog.MetaTPasswordDialog.Instance = new TPasswordDialog.MetaTPasswordDialog();
				RuntimeHelpers.RunClassConstructor(typeof(TPasswordDialog).TypeHandle);
			}

			public MetaTPasswordDialog()
			{
				this.FInstanceTypeHandle = typeof(TPasswordDialog).TypeHandle;
				this.FClassParent = TForm.no.bba;
			}

			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object result = new TPasswordDialog(AOwner);
				return result;
			}

			public override object __n031d950c2947446590b0e203(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((aar)0)] aar d)
			{
				object result = new TPasswordDialog(AOwner, Dummy, d);
				return result;
			}
		}

		/// <summary>
		/// Runs the DBPWDlg unit's class constructor before this type is first used.
		/// </summary>
		static TPasswordDialog()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBPWDlg).TypeHandle);
		}
	}
}
