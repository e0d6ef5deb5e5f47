/*
 * Declares a login form whose controls are public fields. Its show handler trims the DatabaseName
 * label so it stays inside Panel. The static constructor forces the DBLogDlg unit initializer
 * before first use. The nested meta singleton offers one factory per constructor.
 */
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.DBLogDlg")]
	public class TLoginDialog : TForm
	{
		public TPanel Panel;
		public TBevel Bevel;
		public TLabel DatabaseName;
		public TButton OKButton;
		public TButton CancelButton;
		public TPanel Panel1;
		public TLabel Label1;
		public TLabel Label2;
		public TLabel Label3;
		public TEdit Password;
		public TEdit UserName;
		
		/// <summary>
		/// If the label reaches or passes the panel's client width, it is cut back to leave 5
		/// pixels. Example: Left 10, Width 200, ClientWidth 180 gives 210 &gt;= 180, so Width
		/// becomes 180 - 10 - 5 = 165; a label ending before the edge keeps its width.
		/// </summary>
		public void FormShow(object Sender)
		{
			if ((DatabaseName.Width + DatabaseName.Left) >= Panel.ClientWidth)
			{
				DatabaseName.Width = Panel.ClientWidth - DatabaseName.Left - 5;
			}
		}
		
		static TLoginDialog()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBLogDlg).TypeHandle);
		}
		
		public TLoginDialog(global::System.ComponentModel.Component AOwner) : base(AOwner) {}
		
		/// <summary>
		/// Passes Dummy and AFreeAction straight to the matching TForm constructor, with defaults
		/// of 0 for both.
		/// </summary>
		[TIdentifier("CreateNew")]
		public TLoginDialog(global::System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [DefaultParameterValue((aar)(0))][In] aar AFreeAction) : base(AOwner, Dummy, AFreeAction) {}
		
		[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[global::System.CLSCompliantAttribute(false)]
		public class MetaTLoginDialog : TForm.no
		{
			static MetaTLoginDialog()
			{
				Instance = new TLoginDialog.MetaTLoginDialog();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TLoginDialog).TypeHandle);
			}
			
			public MetaTLoginDialog()
			{
				FInstanceTypeHandle = typeof(TLoginDialog).TypeHandle;
				FClassParent = TForm.no.bba;
			}
			
			public static TLoginDialog.MetaTLoginDialog Instance;
			
			/// <summary>
			/// Each factory mirrors one constructor and returns the new dialog as object.
			/// </summary>
			public override object __n44d8890f883820620ec58307(global::System.ComponentModel.Component AOwner)
			{
				object Result = new TLoginDialog(AOwner);
				return Result;
			}
			
			public override object __n031d950c2947446590b0e203(global::System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [DefaultParameterValue((aar)(0))][In] aar AFreeAction)
			{
				object Result = new TLoginDialog(AOwner, Dummy, AFreeAction);
				return Result;
			}
			
		}
		

	}
}
