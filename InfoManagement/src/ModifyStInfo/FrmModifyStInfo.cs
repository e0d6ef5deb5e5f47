/*
 * A Windows Forms screen that shows the rows of the student_Info table one at a time and lets the
 * user edit or delete the row on screen. Each navigation and update handler runs the same select
 * again into a new DataSet and then uses rowNumber to pick the row to show. ShowData copies that
 * row's nine columns into the fields by position. The fields start read-only: the modify button
 * unlocks them, and update or cancel locks them again. Update and delete build a command builder
 * on the current adapter before writing back through it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Borland.Delphi;

namespace ModifyStInfo
{
	public class FrmModifyStInfo : Form
	{
		private System.ComponentModel.Container Components;
		private Label Label1;
		private Label Label3;
		private Label Label5;
		private Label Label7;
		private Label Label9;
		private TextBox TxtStID;
		private ComboBox ComboSex;
		private TextBox TxtInDate;
		private TextBox TxtComment;
		private Label Label2;
		private Label Label4;
		private Label Label6;
		private Label Label8;
		private TextBox TxtName;
		private TextBox TxtBornDate;
		private TextBox TxtTel;
		private TextBox TxtAddress;
		private GroupBox GroupBox1;
		private GroupBox GroupBox2;
		private Button BtFirst;
		private Button BtPrev;
		private Button BtNext;
		private Button BtLast;
		private Button BtModify;
		private Button BtUpdate;
		private Button BtCancel;
		private Button BtDelete;
		private TextBox TxtClassNo;
		private Borland.Data.Provider.BdpConnection BdpConnection1;

		internal DataRow myRow;
		/// <summary>
		/// Table from the last fill, which each navigation and update handler replaces; the delete
		/// handler works on whatever table was loaded last.
		/// </summary>
		internal DataTable myTable;
		internal int rowNumber;// myRow 在 myTable 中的行数
		/// <summary>
		/// Adapter from the last fill; the delete handler reuses it, so it must be the adapter that
		/// filled myTable.
		/// </summary>
		internal Borland.Data.Provider.BdpDataAdapter cda;
		internal string slc;
		internal Borland.Data.Provider.BdpCommandBuilder cmdb;
		internal DataSet ds;

		private void InitializeComponent()
		{
            Label1 = new Label();
            Label3 = new Label();
            Label5 = new Label();
            Label7 = new Label();
            Label9 = new Label();
            TxtStID = new TextBox();
            ComboSex = new ComboBox();
            TxtInDate = new TextBox();
            TxtComment = new TextBox();
            Label2 = new Label();
            Label4 = new Label();
            Label6 = new Label();
            Label8 = new Label();
            TxtName = new TextBox();
            TxtBornDate = new TextBox();
            TxtTel = new TextBox();
            TxtAddress = new TextBox();
            GroupBox1 = new GroupBox();
            BtLast = new Button();
            BtNext = new Button();
            BtPrev = new Button();
            BtFirst = new Button();
            GroupBox2 = new GroupBox();
            BtDelete = new Button();
            BtCancel = new Button();
            BtUpdate = new Button();
            BtModify = new Button();
            TxtClassNo = new TextBox();
            BdpConnection1 = new Borland.Data.Provider.BdpConnection();
            GroupBox1.SuspendLayout();
            GroupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // Label1
            // 
            Label1.Location = new Point(8, 16);
            Label1.Name = "Label1";
            Label1.Size = new Size(64, 23);
            Label1.TabIndex = 1;
            Label1.Text = "学号";
            Label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Label3
            // 
            Label3.Location = new Point(8, 48);
            Label3.Name = "Label3";
            Label3.Size = new Size(64, 23);
            Label3.TabIndex = 5;
            Label3.Text = "性别";
            Label3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Label5
            // 
            Label5.Location = new Point(8, 80);
            Label5.Name = "Label5";
            Label5.Size = new Size(64, 23);
            Label5.TabIndex = 9;
            Label5.Text = "班级";
            Label5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Label7
            // 
            Label7.Location = new Point(8, 112);
            Label7.Name = "Label7";
            Label7.Size = new Size(64, 23);
            Label7.TabIndex = 14;
            Label7.Text = "入校时间";
            Label7.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Label9
            // 
            Label9.Location = new Point(8, 144);
            Label9.Name = "Label9";
            Label9.Size = new Size(64, 23);
            Label9.TabIndex = 18;
            Label9.Text = "备注";
            Label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // TxtStID
            // 
            TxtStID.Location = new Point(72, 16);
            TxtStID.Name = "TxtStID";
            TxtStID.TabIndex = 19;
            TxtStID.Text = "";
            // 
            // ComboSex
            // 
            ComboSex.Location = new Point(72, 48);
            ComboSex.Name = "ComboSex";
            ComboSex.Size = new Size(88, 20);
            ComboSex.TabIndex = 20;
            // 
            // TxtInDate
            // 
            TxtInDate.Location = new Point(72, 112);
            TxtInDate.Name = "TxtInDate";
            TxtInDate.TabIndex = 22;
            TxtInDate.Text = "";
            // 
            // TxtComment
            // 
            TxtComment.Location = new Point(72, 144);
            TxtComment.Name = "TxtComment";
            TxtComment.Size = new Size(184, 21);
            TxtComment.TabIndex = 23;
            TxtComment.Text = "";
            // 
            // Label2
            // 
            Label2.Location = new Point(200, 16);
            Label2.Name = "Label2";
            Label2.Size = new Size(64, 23);
            Label2.TabIndex = 24;
            Label2.Text = "姓名";
            Label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Label4
            // 
            Label4.Location = new Point(200, 48);
            Label4.Name = "Label4";
            Label4.Size = new Size(64, 23);
            Label4.TabIndex = 25;
            Label4.Text = "出生日期";
            Label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Label6
            // 
            Label6.Location = new Point(200, 80);
            Label6.Name = "Label6";
            Label6.Size = new Size(64, 23);
            Label6.TabIndex = 26;
            Label6.Text = "联系电话";
            Label6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Label8
            // 
            Label8.Location = new Point(200, 112);
            Label8.Name = "Label8";
            Label8.Size = new Size(64, 23);
            Label8.TabIndex = 27;
            Label8.Text = "家庭住址";
            Label8.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // TxtName
            // 
            TxtName.Location = new Point(272, 16);
            TxtName.Name = "TxtName";
            TxtName.TabIndex = 28;
            TxtName.Text = "";
            // 
            // TxtBornDate
            // 
            TxtBornDate.Location = new Point(272, 48);
            TxtBornDate.Name = "TxtBornDate";
            TxtBornDate.TabIndex = 29;
            TxtBornDate.Text = "";
            // 
            // TxtTel
            // 
            TxtTel.Location = new Point(272, 80);
            TxtTel.Name = "TxtTel";
            TxtTel.TabIndex = 30;
            TxtTel.Text = "";
            // 
            // TxtAddress
            // 
            TxtAddress.Location = new Point(272, 112);
            TxtAddress.Name = "TxtAddress";
            TxtAddress.TabIndex = 31;
            TxtAddress.Text = "";
            // 
            // GroupBox1
            // 
            GroupBox1.Controls.Add(BtLast);
            GroupBox1.Controls.Add(BtNext);
            GroupBox1.Controls.Add(BtPrev);
            GroupBox1.Controls.Add(BtFirst);
            GroupBox1.Location = new Point(8, 176);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(384, 56);
            GroupBox1.TabIndex = 32;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "查看学籍信息";
            // 
            // BtLast
            // 
            BtLast.Location = new Point(296, 24);
            BtLast.Name = "BtLast";
            BtLast.TabIndex = 3;
            BtLast.Text = "最后一条记录";
            BtLast.Click += BtLast_Click;
            // 
            // BtNext
            // 
            BtNext.Location = new Point(200, 24);
            BtNext.Name = "BtNext";
            BtNext.TabIndex = 2;
            BtNext.Text = "下一条记录";
            BtNext.Click += BtNext_Click;
            // 
            // BtPrev
            // 
            BtPrev.Location = new Point(104, 24);
            BtPrev.Name = "BtPrev";
            BtPrev.TabIndex = 1;
            BtPrev.Text = "上一条记录";
            BtPrev.Click += BtPrev_Click;
            // 
            // BtFirst
            // 
            BtFirst.Location = new Point(8, 24);
            BtFirst.Name = "BtFirst";
            BtFirst.TabIndex = 0;
            BtFirst.Text = "第一条记录";
            BtFirst.Click += BtFirst_Click;
            // 
            // GroupBox2
            // 
            GroupBox2.Controls.Add(BtDelete);
            GroupBox2.Controls.Add(BtCancel);
            GroupBox2.Controls.Add(BtUpdate);
            GroupBox2.Controls.Add(BtModify);
            GroupBox2.Location = new Point(8, 240);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Size = new Size(384, 56);
            GroupBox2.TabIndex = 33;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "修改学籍信息";
            // 
            // BtDelete
            // 
            BtDelete.Location = new Point(296, 24);
            BtDelete.Name = "BtDelete";
            BtDelete.TabIndex = 4;
            BtDelete.Text = "删除记录";
            BtDelete.Click += BtDelete_Click;
            // 
            // BtCancel
            // 
            BtCancel.Location = new Point(200, 24);
            BtCancel.Name = "BtCancel";
            BtCancel.TabIndex = 3;
            BtCancel.Text = "取消修改";
            BtCancel.Click += BtCancel_Click;
            // 
            // BtUpdate
            // 
            BtUpdate.Location = new Point(104, 24);
            BtUpdate.Name = "BtUpdate";
            BtUpdate.TabIndex = 2;
            BtUpdate.Text = "更新记录";
            BtUpdate.Click += BtUpdate_Click;
            // 
            // BtModify
            // 
            BtModify.Location = new Point(8, 24);
            BtModify.Name = "BtModify";
            BtModify.TabIndex = 1;
            BtModify.Text = "修改记录";
            BtModify.Click += BtModify_Click;
            // 
            // TxtClassNo
            // 
            TxtClassNo.Location = new Point(72, 80);
            TxtClassNo.Name = "TxtClassNo";
            TxtClassNo.TabIndex = 34;
            TxtClassNo.Text = "";
            // 
            // BdpConnection1
            // 
            BdpConnection1.ConnectionOptions = "transaction isolation=ReadCommitted;blob size=1024";
            BdpConnection1.ConnectionString = "assembly=Borland.Data.Mssql,Version=1.5.0.0,Culture=neutral,PublicKeyToken=91d62ebb5b0d1b1b;vendorclient=sqloledb.dll;database=教务信息管理系统;username=sa;hostname=dbserver.example;password=<password>;provider=MSSQL";
            // 
            // FrmModifyStInfo
            // 
            AutoScaleBaseSize = new Size(6, 14);
            ClientSize = new Size(408, 310);
            Controls.Add(TxtClassNo);
            Controls.Add(GroupBox1);
            Controls.Add(TxtAddress);
            Controls.Add(TxtTel);
            Controls.Add(TxtBornDate);
            Controls.Add(TxtName);
            Controls.Add(Label8);
            Controls.Add(Label6);
            Controls.Add(Label4);
            Controls.Add(Label2);
            Controls.Add(TxtComment);
            Controls.Add(TxtInDate);
            Controls.Add(ComboSex);
            Controls.Add(TxtStID);
            Controls.Add(Label9);
            Controls.Add(Label7);
            Controls.Add(Label5);
            Controls.Add(Label3);
            Controls.Add(Label1);
            Controls.Add(GroupBox2);
            Name = "FrmModifyStInfo";
            Text = "修改学籍信息";
            Load += FrmModifyStInfo_Load;
            GroupBox1.ResumeLayout(false);
            GroupBox2.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Copies the row at rowNumber into the fields, column 0 to TxtStID through column 8 to
        /// TxtComment, so the select's column order must match this mapping.
        /// </summary>
        void ShowData()
		{
            // An empty table leaves rowNumber at 0 or -1, both out of range, so the fields keep
            // their old text instead of throwing.
            if (rowNumber < 0 || rowNumber >= myTable.Rows.Count)
                return;
            myRow = myTable.Rows[rowNumber];
			TxtStID.Text = myRow[0].ToString();
			TxtName.Text = myRow[1].ToString();
			ComboSex.Text =  myRow[2].ToString();
			TxtBornDate.Text = myRow[3].ToString();
			TxtClassNo.Text = myRow[4].ToString();
			TxtTel.Text = myRow[5].ToString();
			TxtInDate.Text = myRow[6].ToString();
			TxtAddress.Text = myRow[7].ToString();
			TxtComment.Text = myRow[8].ToString();
		}
		private void FrmModifyStInfo_Load(object sender, EventArgs e)
		{
			TxtStID.Enabled = false;
			TxtName.Enabled = false;
			ComboSex.Enabled = false;
			TxtBornDate.Enabled = false;
			TxtClassNo.Enabled = false;
			TxtInDate.Enabled = false;
			TxtTel.Enabled = false;
			TxtAddress.Enabled = false;
			TxtComment.Enabled = false;
			slc = "Select * From student_Info";
			// Fill opens and closes the connection itself, so no explicit Open is needed here.
			cda = new Borland.Data.Provider.BdpDataAdapter(slc, BdpConnection1);
			ds = new DataSet();
			cda.Fill(ds);
			myTable = ds.Tables[0];
			rowNumber = 0;
			ShowData();
		}
		private void BtNext_Click(object sender, EventArgs e)
		{
			slc = "Select * From student_Info";
			cda = new Borland.Data.Provider.BdpDataAdapter(slc, BdpConnection1);
			ds = new DataSet();
			cda.Fill(ds);
			myTable = ds.Tables[0];
			// With 5 rows the last index is 4; at 4 the index stays, the row is redrawn and the
			// message is shown.
			if (rowNumber < myTable.Rows.Count - 1)
			{
				rowNumber++;
				ShowData();
			}
			else
			{
				ShowData();
				MessageBox.Show("这是最后一条记录");
			}
		}
		private void BtPrev_Click(object sender, EventArgs e)
		{
			slc = "Select * From student_Info";
			cda = new Borland.Data.Provider.BdpDataAdapter(slc, BdpConnection1);
			ds = new DataSet();
			cda.Fill(ds);
			myTable = ds.Tables[0];
			// At index 0 the row is only redrawn and the user is told it is the first record.
			if (rowNumber > 0)
			{
				rowNumber--;
				ShowData();
			}
			else
			{
				ShowData();
				MessageBox.Show("这是第一条记录");
			}
		}
		private void BtFirst_Click(object sender, EventArgs e)
		{
			slc = "Select * From student_Info";
			cda = new Borland.Data.Provider.BdpDataAdapter(slc, BdpConnection1);
			ds = new DataSet();
			cda.Fill(ds);
			myTable = ds.Tables[0];
			rowNumber = 0;
			ShowData();
		}
		private void BtLast_Click(object sender, EventArgs e)
		{
			slc = "Select * From student_Info";
			cda = new Borland.Data.Provider.BdpDataAdapter(slc, BdpConnection1);
			ds = new DataSet();
			cda.Fill(ds);
			myTable = ds.Tables[0];
			// With an empty table this gives -1, which ShowData ignores.
			rowNumber = myTable.Rows.Count - 1;
			ShowData();
		}
		private void BtModify_Click(object sender, EventArgs e)
		{
			// TxtStID stays locked while the other eight fields become editable.
			TxtStID.Enabled = false;
			TxtName.Enabled = true;
			ComboSex.Enabled = true;
			TxtBornDate.Enabled = true;
			TxtClassNo.Enabled = true;
			TxtInDate.Enabled = true;
			TxtTel.Enabled = true;
			TxtAddress.Enabled = true;
			TxtComment.Enabled = true;
		}
		private void BtCancel_Click(object sender, EventArgs e)
		{
			// Redrawing from myRow's stored values discards any typed edits before the fields are
			// locked again.
			ShowData();
			TxtStID.Enabled = false;
			TxtName.Enabled = false;
			ComboSex.Enabled = false;
			TxtBornDate.Enabled = false;
			TxtClassNo.Enabled = false;
			TxtInDate.Enabled = false;
			TxtTel.Enabled = false;
			TxtAddress.Enabled = false;
			TxtComment.Enabled = false;
		}
		private void BtUpdate_Click(object sender, EventArgs e)
		{
			slc = "Select * From student_Info";
			cda = new Borland.Data.Provider.BdpDataAdapter(slc, BdpConnection1);
			ds = new DataSet();
			cda.Fill(ds, "student_Info");
			myTable = ds.Tables["student_Info"];
			// rowNumber must index an existing row in the new fill, or Rows throws.
			myRow = myTable.Rows[rowNumber];

			myRow[0] = TxtStID.Text;
			myRow[1] = TxtName.Text;
			myRow[2] = ComboSex.Text;
			myRow[3] = TxtBornDate.Text;
			myRow[4] = TxtClassNo.Text;
			myRow[5] = TxtTel.Text;
			myRow[6] = TxtInDate.Text;
			myRow[7] = TxtAddress.Text;
			myRow[8] = TxtComment.Text;
			myTable.GetChanges();//获取自从上次保存以来或自从填充以来数据集在表中所做的全部更改。
			// Creating the builder over cda lets the adapter produce update commands from the
			// select text when Update runs.
			cmdb = new Borland.Data.Provider.BdpCommandBuilder(cda);
			BdpConnection1.Open();
			// Writes back the row whose values were changed above.
			cda.Update(ds, "student_Info");
			BdpConnection1.Close();
			ShowData();
			MessageBox.Show("修改成功");
			TxtStID.Enabled = false;
			TxtName.Enabled = false;
			ComboSex.Enabled = false;
			TxtBornDate.Enabled = false;
			TxtClassNo.Enabled = false;
			TxtInDate.Enabled = false;
			TxtTel.Enabled = false;
			TxtAddress.Enabled = false;
			TxtComment.Enabled = false;
		}
		private void BtDelete_Click(object sender, EventArgs e)
		{
			// Only the OK button leads to a delete.
			if (MessageBox.Show("是否删除该学生信息？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
			{
				// Marks the row as deleted in the loaded table; the following Update call sends
				// the delete through the same adapter.
				myTable.Rows[rowNumber].Delete();
				cmdb = new Borland.Data.Provider.BdpCommandBuilder(cda);
				cda.Update(myTable);
				// If the row count has dropped, this keeps the index in range: deleting index 4 of
				// 5 rows leaves Count 4, so rowNumber becomes 3.
				rowNumber = Math.Min(rowNumber, myTable.Rows.Count - 1);
				ShowData();
			}
		}

		protected override void Dispose(bool Disposing)
		{
            // Components is disposed only during an explicit dispose and only when it was created.
            if (Disposing && Components != null)
                Components.Dispose();
            base.Dispose(Disposing);
		}

		public FrmModifyStInfo()
		{
            // Event handlers, including Load, are attached here, so FrmModifyStInfo_Load runs only
            // after this call.
            InitializeComponent();
		}
	} // class('Form')
} // namespace('ModifyStInfo')
