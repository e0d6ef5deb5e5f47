/*
 * Shows the result_Info rows of one student in a read-only grid. The search button, which is also
 * the accept button so Enter triggers it, builds a select on the typed 学号. It fills a fresh
 * DataSet through the form's connection and binds its table to the grid, replacing any earlier
 * result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace SearchResultInfo
{
	// 查询成绩: the results (result_Info) of the student whose 学号 is typed in.
	public class FrmSearchResult : Form
	{
		private System.ComponentModel.Container Components;
		private Label Label1;
		private TextBox TxtStID;
		private Button BtSearch;
		private DataGrid DataGrid1;
		private Borland.Data.Provider.BdpConnection BdpConnection1;

		internal Borland.Data.Provider.BdpDataAdapter cda;
		internal string slc;
		internal DataSet ds;

		private void InitializeComponent()
		{
            Label1 = new Label();
            TxtStID = new TextBox();
            BtSearch = new Button();
            DataGrid1 = new DataGrid();
            BdpConnection1 = new Borland.Data.Provider.BdpConnection();
            ((ISupportInitialize)DataGrid1).BeginInit();
            SuspendLayout();
            // 
            // Label1
            // 
            Label1.Location = new Point(8, 16);
            Label1.Name = "Label1";
            Label1.Size = new Size(64, 23);
            Label1.Text = "学号";
            Label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // TxtStID
            // 
            TxtStID.Location = new Point(72, 16);
            TxtStID.Name = "TxtStID";
            TxtStID.TabIndex = 0;
            TxtStID.Text = "";
            // 
            // BtSearch
            // 
            BtSearch.Location = new Point(200, 16);
            BtSearch.Name = "BtSearch";
            BtSearch.TabIndex = 1;
            BtSearch.Text = "查询";
            BtSearch.Click += BtSearch_Click;
            // 
            // DataGrid1
            // 
            DataGrid1.DataMember = "";
            DataGrid1.Location = new Point(8, 48);
            DataGrid1.Name = "DataGrid1";
            DataGrid1.ReadOnly = true;
            DataGrid1.Size = new Size(392, 248);
            DataGrid1.TabIndex = 2;
            // 
            // BdpConnection1
            // 
            BdpConnection1.ConnectionOptions = "transaction isolation=ReadCommitted;blob size=1024";
            BdpConnection1.ConnectionString = "assembly=Borland.Data.Mssql,Version=1.5.0.0,Culture=neutral,PublicKeyToken=91d62ebb5b0d1b1b;vendorclient=sqloledb.dll;database=教务信息管理系统;username=sa;hostname=dbserver.example;password=<password>;provider=MSSQL";
            // 
            // FrmSearchResult
            // 
            AcceptButton = BtSearch;
            AutoScaleBaseSize = new Size(6, 14);
            ClientSize = new Size(408, 310);
            Controls.Add(DataGrid1);
            Controls.Add(BtSearch);
            Controls.Add(TxtStID);
            Controls.Add(Label1);
            Name = "FrmSearchResult";
            Text = "查询成绩";
            ((ISupportInitialize)DataGrid1).EndInit();
            ResumeLayout(false);
        }

		private void BtSearch_Click(object sender, EventArgs e)
		{
			// Single quotes are doubled so the typed value stays inside the literal: O'Neil
			// becomes 'O''Neil'.
			slc = "Select * From result_Info Where 学号 = '" + TxtStID.Text.Replace("'", "''") + "'";
			cda = new Borland.Data.Provider.BdpDataAdapter(slc, BdpConnection1);
			ds = new DataSet();
			cda.Fill(ds, "result_Info");
			DataGrid1.DataSource = ds.Tables["result_Info"];
		}

		protected override void Dispose(bool Disposing)
		{
            if (Disposing && Components != null)
                Components.Dispose();
            base.Dispose(Disposing);
		}

		public FrmSearchResult()
		{
            InitializeComponent();
		}
	} // class('Form')
} // namespace('SearchResultInfo')
