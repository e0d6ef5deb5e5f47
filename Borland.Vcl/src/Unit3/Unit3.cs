/*
 * A book search form works against a shared data module. The radio group picks which BookInfo
 * column to search. Button1 rebuilds Query1 with a LIKE filter on the entered text and points
 * DataSource1 at it. Button2 points DataSource1 back at Table2. The nested yo class records TForm3
 * as its instance type and builds forms through either constructor.
 */
namespace Unit3
{
	using Borland.Delphi.System;
	using Borland.Delphi;
	using System;
	using System.ComponentModel;
	using Borland.Vcl.Units;
	using Borland.Vcl;
	using Borland.Delphi.Old;
	using System.Runtime.InteropServices;

	[TUnitName("Unit3")]
	public class TForm3 : TForm
	{
		public TDBGrid DBGrid1;
		
		public TDBNavigator DBNavigator1;
		
		public TRadioGroup RadioGroup1;
		
		public TLabel Label1;
		
		public TPanel Panel1;
		
		public TEdit Edit1;
		
		public TButton Button1;
		
		public TButton Button2;
		
		public TButton Button3;
		
		public void FormClose(object Sender, ref TCloseAction Action)
		{
			// Terminate ends the whole application, so Button3 closing this form also exits the
			// program.
			Forms.Application.Terminate();
		}
		
		public void Button3Click(object Sender)
		{
			Close();
		}
		
		public void RadioGroup1Click(object Sender)
		{
			// Each caption asks for the index number, book name, publisher or author, in the same
			// order as Button1's columns.
			Edit1.Text = "";
			switch (RadioGroup1.ItemIndex)
			{
				case 0:
					Label1.Caption = "请输入索引号";
					break;
				case 1:
					Label1.Caption = "请输入书名";
					break;
				case 2:
					Label1.Caption = "请输入出版社名";
					break;
				case 3:
					Label1.Caption = "请输入作者姓名";
					break;
			}
		}
		
		public void Button1Click(object Sender)
		{
			TQuery Q;
			int I;
			string Number;

			string keyname = Edit1.Text;

			Q = Unit2.Units.Unit2.DataModule1.Query1;
			// Query1 is closed before its SQL is replaced, and the WHERE clause goes in as a
			// second SQL line.
			Q.Close();
			Q.SQL.Clear();
			Q.SQL.Add("select * from BookInfo");
			switch (RadioGroup1.ItemIndex)
			{
				case 0:
					Q.SQL.Add("where BookIndex like (:keyvalue)");
					break;
				case 1:
					Q.SQL.Add("where BookName like (:keyvalue)");
					break;
				case 2:
					Q.SQL.Add("where Publisher like (:keyvalue)");
					break;
				case 3:
					Q.SQL.Add("where Author like (:keyvalue)");
					break;
			}
			// The entered text is wrapped in % so it matches anywhere in the column, e.g. "SQL"
			// becomes "%SQL%". Binding it as a parameter keeps it out of the SQL text.
			Q.ParamByName("keyvalue").AsString = "%" + Edit1.Text + "%";
			Q.Open();
			Unit2.Units.Unit2.DataModule1.DataSource1.DataSet = Unit2.Units.Unit2.DataModule1.Query1;
			I = Unit2.Units.Unit2.DataModule1.Query1.RecordCount;
			Number = Convert.ToString(I);
			// RecordCount read after Open gives the match count shown as "found N records".
			Panel1.Caption = "查得" + Number + "个纪录";
		}
		
		public void Button2Click(object Sender)
		{
			// Table2 is shown in full again while Query1 stays open.
			Unit2.Units.Unit2.DataModule1.DataSource1.DataSet = Unit2.Units.Unit2.DataModule1.Table2;
			Panel1.Caption = "";
			Edit1.Text = "";
		}

		static TForm3()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit3.Units.Unit3).TypeHandle);
		}
		
		public TForm3(Component AOwner) : base(AOwner)
		{
		}

		[TIdentifier("CreateNew")]
		public TForm3(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue(default(aar))] aar d) : base(AOwner, Dummy, d)
		{
		}
		
		[ComVisible(false), CLSCompliant(false)]
		public class yo : TForm.no
		{
			static yo()
			{
				// blv holds the single yo instance, created when yo is first used.
				blv = new TForm3.yo();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TForm3).TypeHandle);
			}
			
			public yo()
			{
				FInstanceTypeHandle = typeof(TForm3).TypeHandle;
				FClassParent = TForm.no.bba;
			}
			
			public override object __n44d8890f883820620ec58307(Component AOwner)
			{
				object result = new TForm3(AOwner);
				return result;
			}
			
			public override object __n031d950c2947446590b0e203(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue(default(aar))] aar d)
			{
				object result = new TForm3(AOwner, Dummy, d);
				return result;
			}
			
			public static TForm3.yo blv;
		}
	}
}
