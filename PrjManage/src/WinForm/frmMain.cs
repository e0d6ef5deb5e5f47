/*
 * A three-tab Windows Forms screen for searching, browsing and editing student rows and for
 * maintaining department and class tables. It reads and writes through Borland Data Provider
 * adapters that share one connection. On load, AdminSetRelation fills the admin data set and links
 * departments to classes, then StuDataBinding fills the student table and binds the grid, the edit
 * boxes and myBind to it. Search and view-all rewrite the student adapter's select text and
 * rebind. The navigation, add and delete buttons move or change rows through myBind, and the save
 * buttons send pending changes back through the adapters' update commands.
 */
namespace WinForm
{
    using Borland.Data.Common;
    using Borland.Data.Provider;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class frmMain : Form
    {
        /// <summary>
        /// Subtype passed with every string parameter below; the student Birth parameters use
        /// DateTimeType as their main type instead.
        /// </summary>
        private const BdpType CharSubType = (BdpType)51;
        private const BdpType DateTimeType = (BdpType)11;

        private Container Components;
        private TabControl TabControl1;
        private TabPage TabPage1;
        private TabPage TabPage2;
        private GroupBox GroupBox1;
        private DataGrid dgStu;
        private RadioButton rbStuID;
        private RadioButton rbStuName;
        private Label Label1;
        private TextBox txtKey;
        private Button btnSearch;
        private RadioButton rbStuDorm;
        private TabPage TabPage3;
        private BdpConnection BdpConnection1;
        private Label Label2;
        private TextBox txtStuID;
        private Label Label3;
        private TextBox txtStuName;
        private Label Label5;
        private Label Label6;
        private Label Label7;
        private TextBox txtDorm;
        private GroupBox GroupBox2;
        private Label Label8;
        private DataGrid dgCls;
        private DataGrid dgDep;
        private Label Label9;
        private Button btnAdminSave;
        private BdpDataAdapter daCls;
        private BdpCommand bdpSelectCommand1;
        private BdpCommand bdpInsertCommand1;
        private BdpCommand bdpUpdateCommand1;
        private BdpCommand bdpDeleteCommand1;
        private BdpDataAdapter daDep;
        private BdpCommand bdpSelectCommand2;
        private BdpCommand bdpInsertCommand2;
        private BdpCommand bdpUpdateCommand2;
        private BdpCommand bdpDeleteCommand2;
        private dsAdminUnit.dsAdmin dsAdmin1;
        private DataGridTableStyle dgtsDep;
        private DataGridTextBoxColumn colDepID;
        private DataGridTextBoxColumn colDepName;
        private DataGridTableStyle dgtsCls;
        private DataGridTextBoxColumn colClsID;
        private DataGridTextBoxColumn colClsDepID;
        private DataGridTextBoxColumn colClsSubject;
        private BdpDataAdapter daStu;
        private BdpCommand bdpSelectCommand3;
        private BdpCommand bdpInsertCommand3;
        private BdpCommand bdpUpdateCommand3;
        private BdpCommand bdpDeleteCommand3;
        private dsStuUnit.dsStu dsStu1;
        private DataGridTableStyle dgtsStu;
        private DataGridTextBoxColumn colStuID;
        private DataGridTextBoxColumn colStuName;
        private DataGridTextBoxColumn colStuBirth;
        private DataGridTextBoxColumn colStuClsID;
        private DataGridTextBoxColumn colStuDorm;
        private Button btnAdd;
        private Button btnDel;
        private Button btnStuSave;
        private Button btnFirst;
        private Button btnPrevious;
        private Button btnNext;
        private Button btnLast;
        private DateTimePicker dtpBirth;
        /// <summary>
        /// Currency manager of the student table. StuDataBinding replaces it after each refill, so
        /// navigation and editing act on the table loaded last; it is null until the form has
        /// loaded.
        /// </summary>
        internal BindingManagerBase myBind;
        private Button btnViewAll;
        private TextBox txtClsID;
        private Button btnSelCls;
        private Label Label4;
        private TextBox txtDepName;
        private GroupBox GroupBox3;

        public frmMain()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The update and delete commands filter on every column's Original value, so their WHERE
        /// clause matches only if each column still holds the value that was read.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabControl1 = new TabControl();
            this.TabPage1 = new TabPage();
            this.btnViewAll = new Button();
            this.btnSearch = new Button();
            this.txtKey = new TextBox();
            this.Label1 = new Label();
            this.dgStu = new DataGrid();
            this.dgtsStu = new DataGridTableStyle();
            this.colStuID = new DataGridTextBoxColumn();
            this.colStuName = new DataGridTextBoxColumn();
            this.colStuBirth = new DataGridTextBoxColumn();
            this.colStuClsID = new DataGridTextBoxColumn();
            this.colStuDorm = new DataGridTextBoxColumn();
            this.GroupBox1 = new GroupBox();
            this.rbStuDorm = new RadioButton();
            this.rbStuName = new RadioButton();
            this.rbStuID = new RadioButton();
            this.TabPage2 = new TabPage();
            this.GroupBox3 = new GroupBox();
            this.txtDepName = new TextBox();
            this.Label4 = new Label();
            this.btnSelCls = new Button();
            this.txtClsID = new TextBox();
            this.dtpBirth = new DateTimePicker();
            this.txtDorm = new TextBox();
            this.Label7 = new Label();
            this.Label6 = new Label();
            this.Label5 = new Label();
            this.txtStuName = new TextBox();
            this.Label3 = new Label();
            this.txtStuID = new TextBox();
            this.Label2 = new Label();
            this.GroupBox2 = new GroupBox();
            this.btnLast = new Button();
            this.btnNext = new Button();
            this.btnPrevious = new Button();
            this.btnFirst = new Button();
            this.btnStuSave = new Button();
            this.btnDel = new Button();
            this.btnAdd = new Button();
            this.TabPage3 = new TabPage();
            this.btnAdminSave = new Button();
            this.dgDep = new DataGrid();
            this.dgtsDep = new DataGridTableStyle();
            this.colDepID = new DataGridTextBoxColumn();
            this.colDepName = new DataGridTextBoxColumn();
            this.Label9 = new Label();
            this.dgCls = new DataGrid();
            this.dgtsCls = new DataGridTableStyle();
            this.colClsID = new DataGridTextBoxColumn();
            this.colClsDepID = new DataGridTextBoxColumn();
            this.colClsSubject = new DataGridTextBoxColumn();
            this.Label8 = new Label();
            this.dsStu1 = new dsStuUnit.dsStu();
            this.dsAdmin1 = new dsAdminUnit.dsAdmin();
            this.BdpConnection1 = new BdpConnection();
            this.daCls = new BdpDataAdapter();
            this.bdpDeleteCommand1 = new BdpCommand();
            this.bdpInsertCommand1 = new BdpCommand();
            this.bdpSelectCommand1 = new BdpCommand();
            this.bdpUpdateCommand1 = new BdpCommand();
            this.daDep = new BdpDataAdapter();
            this.bdpDeleteCommand2 = new BdpCommand();
            this.bdpInsertCommand2 = new BdpCommand();
            this.bdpSelectCommand2 = new BdpCommand();
            this.bdpUpdateCommand2 = new BdpCommand();
            this.daStu = new BdpDataAdapter();
            this.bdpDeleteCommand3 = new BdpCommand();
            this.bdpInsertCommand3 = new BdpCommand();
            this.bdpSelectCommand3 = new BdpCommand();
            this.bdpUpdateCommand3 = new BdpCommand();
            this.TabControl1.SuspendLayout();
            this.TabPage1.SuspendLayout();
            ((ISupportInitialize)this.dgStu).BeginInit();
            this.GroupBox1.SuspendLayout();
            this.TabPage2.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            this.GroupBox2.SuspendLayout();
            this.TabPage3.SuspendLayout();
            ((ISupportInitialize)this.dgDep).BeginInit();
            ((ISupportInitialize)this.dgCls).BeginInit();
            ((ISupportInitialize)this.dsStu1).BeginInit();
            ((ISupportInitialize)this.dsAdmin1).BeginInit();
            ((ISupportInitialize)this.daCls).BeginInit();
            ((ISupportInitialize)this.daDep).BeginInit();
            ((ISupportInitialize)this.daStu).BeginInit();
            this.SuspendLayout();
            // TabControl1
            this.TabControl1.Controls.Add(this.TabPage1);
            this.TabControl1.Controls.Add(this.TabPage2);
            this.TabControl1.Controls.Add(this.TabPage3);
            this.TabControl1.Dock = DockStyle.Fill;
            this.TabControl1.Location = new Point(0, 0);
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.SelectedIndex = 0;
            this.TabControl1.Size = new Size(544, 389);
            this.TabControl1.TabIndex = 0;
            // TabPage1
            this.TabPage1.Controls.Add(this.btnViewAll);
            this.TabPage1.Controls.Add(this.btnSearch);
            this.TabPage1.Controls.Add(this.txtKey);
            this.TabPage1.Controls.Add(this.Label1);
            this.TabPage1.Controls.Add(this.dgStu);
            this.TabPage1.Controls.Add(this.GroupBox1);
            this.TabPage1.Location = new Point(4, 21);
            this.TabPage1.Name = "TabPage1";
            this.TabPage1.Size = new Size(536, 364);
            this.TabPage1.TabIndex = 0;
            this.TabPage1.Text = "查找学生信息";
            // btnViewAll
            this.btnViewAll.Location = new Point(16, 256);
            this.btnViewAll.Name = "btnViewAll";
            this.btnViewAll.Size = new Size(104, 24);
            this.btnViewAll.TabIndex = 5;
            this.btnViewAll.Text = "显示所有";
            this.btnViewAll.Click += new EventHandler(this.btnViewAll_Click);
            // btnSearch
            this.btnSearch.Location = new Point(16, 216);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(104, 24);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "查找";
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // txtKey
            this.txtKey.Location = new Point(16, 176);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new Size(144, 21);
            this.txtKey.TabIndex = 3;
            this.txtKey.Text = "";
            // Label1
            this.Label1.Location = new Point(8, 152);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(88, 16);
            this.Label1.TabIndex = 2;
            this.Label1.Text = "输入关键词：";
            // dgStu
            this.dgStu.DataMember = "";
            this.dgStu.HeaderForeColor = SystemColors.ControlText;
            this.dgStu.Location = new Point(184, 16);
            this.dgStu.Name = "dgStu";
            this.dgStu.ReadOnly = true;
            this.dgStu.Size = new Size(336, 320);
            this.dgStu.TabIndex = 1;
            this.dgStu.TableStyles.AddRange(new DataGridTableStyle[] { this.dgtsStu });
            this.dgStu.DoubleClick += new EventHandler(this.dgStu_DoubleClick);
            // dgtsStu
            this.dgtsStu.DataGrid = this.dgStu;
            this.dgtsStu.GridColumnStyles.AddRange(new DataGridColumnStyle[] { this.colStuID, this.colStuName, this.colStuBirth, this.colStuClsID, this.colStuDorm });
            this.dgtsStu.HeaderForeColor = SystemColors.ControlText;
            this.dgtsStu.MappingName = "Student";
            // colStuID
            this.colStuID.Format = "";
            this.colStuID.FormatInfo = null;
            this.colStuID.HeaderText = "学号";
            this.colStuID.MappingName = "ID";
            this.colStuID.Width = 75;
            // colStuName
            this.colStuName.Format = "";
            this.colStuName.FormatInfo = null;
            this.colStuName.HeaderText = "姓名";
            this.colStuName.MappingName = "Name";
            this.colStuName.Width = 75;
            // colStuBirth
            this.colStuBirth.Format = "";
            this.colStuBirth.FormatInfo = null;
            this.colStuBirth.HeaderText = "生日";
            this.colStuBirth.MappingName = "Birth";
            this.colStuBirth.Width = 75;
            // colStuClsID
            this.colStuClsID.Format = "";
            this.colStuClsID.FormatInfo = null;
            this.colStuClsID.HeaderText = "班号";
            this.colStuClsID.MappingName = "ClsID";
            this.colStuClsID.Width = 75;
            // colStuDorm
            this.colStuDorm.Format = "";
            this.colStuDorm.FormatInfo = null;
            this.colStuDorm.HeaderText = "宿舍";
            this.colStuDorm.MappingName = "Dorm";
            this.colStuDorm.Width = 75;
            // GroupBox1
            this.GroupBox1.Controls.Add(this.rbStuDorm);
            this.GroupBox1.Controls.Add(this.rbStuName);
            this.GroupBox1.Controls.Add(this.rbStuID);
            this.GroupBox1.Location = new Point(8, 16);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new Size(160, 120);
            this.GroupBox1.TabIndex = 0;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "查找条件";
            // rbStuDorm
            this.rbStuDorm.Location = new Point(16, 88);
            this.rbStuDorm.Name = "rbStuDorm";
            this.rbStuDorm.TabIndex = 2;
            this.rbStuDorm.Text = "按宿舍";
            // rbStuName
            this.rbStuName.Location = new Point(16, 56);
            this.rbStuName.Name = "rbStuName";
            this.rbStuName.TabIndex = 1;
            this.rbStuName.Text = "按姓名";
            // rbStuID
            this.rbStuID.Checked = true;
            this.rbStuID.Location = new Point(16, 24);
            this.rbStuID.Name = "rbStuID";
            this.rbStuID.TabIndex = 0;
            this.rbStuID.TabStop = true;
            this.rbStuID.Text = "按学号";
            // TabPage2
            this.TabPage2.Controls.Add(this.GroupBox3);
            this.TabPage2.Controls.Add(this.GroupBox2);
            this.TabPage2.Location = new Point(4, 21);
            this.TabPage2.Name = "TabPage2";
            this.TabPage2.Size = new Size(536, 364);
            this.TabPage2.TabIndex = 1;
            this.TabPage2.Text = "编辑学生信息";
            // GroupBox3
            this.GroupBox3.Controls.Add(this.txtDepName);
            this.GroupBox3.Controls.Add(this.Label4);
            this.GroupBox3.Controls.Add(this.btnSelCls);
            this.GroupBox3.Controls.Add(this.txtClsID);
            this.GroupBox3.Controls.Add(this.dtpBirth);
            this.GroupBox3.Controls.Add(this.txtDorm);
            this.GroupBox3.Controls.Add(this.Label7);
            this.GroupBox3.Controls.Add(this.Label6);
            this.GroupBox3.Controls.Add(this.Label5);
            this.GroupBox3.Controls.Add(this.txtStuName);
            this.GroupBox3.Controls.Add(this.Label3);
            this.GroupBox3.Controls.Add(this.txtStuID);
            this.GroupBox3.Controls.Add(this.Label2);
            this.GroupBox3.Location = new Point(16, 16);
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.Size = new Size(320, 320);
            this.GroupBox3.TabIndex = 18;
            this.GroupBox3.TabStop = false;
            this.GroupBox3.Text = "学生信息";
            // txtDepName
            this.txtDepName.Location = new Point(96, 210);
            this.txtDepName.Name = "txtDepName";
            this.txtDepName.ReadOnly = true;
            this.txtDepName.Size = new Size(144, 21);
            this.txtDepName.TabIndex = 30;
            this.txtDepName.Text = "";
            // Label4
            this.Label4.Location = new Point(32, 210);
            this.Label4.Name = "Label4";
            this.Label4.Size = new Size(56, 16);
            this.Label4.TabIndex = 29;
            this.Label4.Text = "所在系：";
            // btnSelCls
            this.btnSelCls.Location = new Point(232, 170);
            this.btnSelCls.Name = "btnSelCls";
            this.btnSelCls.Size = new Size(56, 24);
            this.btnSelCls.TabIndex = 28;
            this.btnSelCls.Text = "选择...";
            this.btnSelCls.Click += new EventHandler(this.btnSelCls_Click);
            // txtClsID
            this.txtClsID.Location = new Point(96, 170);
            this.txtClsID.Name = "txtClsID";
            this.txtClsID.Size = new Size(120, 21);
            this.txtClsID.TabIndex = 27;
            this.txtClsID.Text = "";
            this.txtClsID.TextChanged += new EventHandler(this.txtClsID_TextChanged);
            // dtpBirth
            this.dtpBirth.Location = new Point(96, 130);
            this.dtpBirth.Name = "dtpBirth";
            this.dtpBirth.Size = new Size(120, 21);
            this.dtpBirth.TabIndex = 26;
            // txtDorm
            this.txtDorm.Location = new Point(96, 250);
            this.txtDorm.Name = "txtDorm";
            this.txtDorm.Size = new Size(120, 21);
            this.txtDorm.TabIndex = 25;
            this.txtDorm.Text = "";
            // Label7
            this.Label7.Location = new Point(32, 250);
            this.Label7.Name = "Label7";
            this.Label7.Size = new Size(56, 16);
            this.Label7.TabIndex = 24;
            this.Label7.Text = "宿舍：";
            // Label6
            this.Label6.Location = new Point(32, 130);
            this.Label6.Name = "Label6";
            this.Label6.Size = new Size(64, 16);
            this.Label6.TabIndex = 23;
            this.Label6.Text = "生日：";
            // Label5
            this.Label5.Location = new Point(32, 170);
            this.Label5.Name = "Label5";
            this.Label5.Size = new Size(56, 16);
            this.Label5.TabIndex = 22;
            this.Label5.Text = "班号：";
            // txtStuName
            this.txtStuName.Location = new Point(96, 90);
            this.txtStuName.Name = "txtStuName";
            this.txtStuName.Size = new Size(120, 21);
            this.txtStuName.TabIndex = 21;
            this.txtStuName.Text = "";
            // Label3
            this.Label3.Location = new Point(32, 90);
            this.Label3.Name = "Label3";
            this.Label3.Size = new Size(56, 16);
            this.Label3.TabIndex = 20;
            this.Label3.Text = "姓名：";
            // txtStuID
            this.txtStuID.Location = new Point(96, 50);
            this.txtStuID.Name = "txtStuID";
            this.txtStuID.Size = new Size(144, 21);
            this.txtStuID.TabIndex = 19;
            this.txtStuID.Text = "";
            // Label2
            this.Label2.Location = new Point(32, 50);
            this.Label2.Name = "Label2";
            this.Label2.Size = new Size(56, 16);
            this.Label2.TabIndex = 18;
            this.Label2.Text = "学号：";
            // GroupBox2
            this.GroupBox2.Controls.Add(this.btnLast);
            this.GroupBox2.Controls.Add(this.btnNext);
            this.GroupBox2.Controls.Add(this.btnPrevious);
            this.GroupBox2.Controls.Add(this.btnFirst);
            this.GroupBox2.Controls.Add(this.btnStuSave);
            this.GroupBox2.Controls.Add(this.btnDel);
            this.GroupBox2.Controls.Add(this.btnAdd);
            this.GroupBox2.Location = new Point(352, 16);
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.Size = new Size(152, 320);
            this.GroupBox2.TabIndex = 12;
            this.GroupBox2.TabStop = false;
            this.GroupBox2.Text = "操作";
            // btnLast
            this.btnLast.Location = new Point(24, 272);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new Size(104, 24);
            this.btnLast.TabIndex = 6;
            this.btnLast.Text = "最后一个";
            this.btnLast.Click += new EventHandler(this.btnLast_Click);
            // btnNext
            this.btnNext.Location = new Point(24, 240);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(104, 24);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "后一个";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // btnPrevious
            this.btnPrevious.Location = new Point(24, 208);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(104, 24);
            this.btnPrevious.TabIndex = 4;
            this.btnPrevious.Text = "前一个";
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // btnFirst
            this.btnFirst.Location = new Point(24, 176);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new Size(104, 24);
            this.btnFirst.TabIndex = 3;
            this.btnFirst.Text = "第一个";
            this.btnFirst.Click += new EventHandler(this.btnFirst_Click);
            // btnStuSave
            this.btnStuSave.Location = new Point(24, 112);
            this.btnStuSave.Name = "btnStuSave";
            this.btnStuSave.Size = new Size(104, 24);
            this.btnStuSave.TabIndex = 2;
            this.btnStuSave.Text = "保存更新";
            this.btnStuSave.Click += new EventHandler(this.btnStuSave_Click);
            // btnDel
            this.btnDel.Location = new Point(24, 72);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new Size(104, 24);
            this.btnDel.TabIndex = 1;
            this.btnDel.Text = "删除本条信息";
            this.btnDel.Click += new EventHandler(this.btnDel_Click);
            // btnAdd
            this.btnAdd.Location = new Point(24, 32);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(104, 24);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "增加信息";
            this.btnAdd.Click += new EventHandler(this.BtnAdd_Click);
            // TabPage3
            this.TabPage3.Controls.Add(this.btnAdminSave);
            this.TabPage3.Controls.Add(this.dgDep);
            this.TabPage3.Controls.Add(this.Label9);
            this.TabPage3.Controls.Add(this.dgCls);
            this.TabPage3.Controls.Add(this.Label8);
            this.TabPage3.Location = new Point(4, 21);
            this.TabPage3.Name = "TabPage3";
            this.TabPage3.Size = new Size(536, 364);
            this.TabPage3.TabIndex = 2;
            this.TabPage3.Text = "系统管理";
            // btnAdminSave
            this.btnAdminSave.Location = new Point(432, 16);
            this.btnAdminSave.Name = "btnAdminSave";
            this.btnAdminSave.Size = new Size(88, 32);
            this.btnAdminSave.TabIndex = 4;
            this.btnAdminSave.Text = "保存更新";
            this.btnAdminSave.Click += new EventHandler(this.btnAdminSave_Click);
            // dgDep
            this.dgDep.DataMember = "";
            this.dgDep.HeaderForeColor = SystemColors.ControlText;
            this.dgDep.Location = new Point(56, 40);
            this.dgDep.Name = "dgDep";
            this.dgDep.Size = new Size(360, 128);
            this.dgDep.TabIndex = 3;
            this.dgDep.TableStyles.AddRange(new DataGridTableStyle[] { this.dgtsDep });
            // dgtsDep
            this.dgtsDep.DataGrid = this.dgDep;
            this.dgtsDep.GridColumnStyles.AddRange(new DataGridColumnStyle[] { this.colDepID, this.colDepName });
            this.dgtsDep.HeaderForeColor = SystemColors.ControlText;
            this.dgtsDep.MappingName = "Department";
            // colDepID
            this.colDepID.Format = "";
            this.colDepID.FormatInfo = null;
            this.colDepID.HeaderText = "系号";
            this.colDepID.MappingName = "ID";
            this.colDepID.Width = 75;
            // colDepName
            this.colDepName.Format = "";
            this.colDepName.FormatInfo = null;
            this.colDepName.HeaderText = "名称";
            this.colDepName.MappingName = "Name";
            this.colDepName.Width = 75;
            // Label9
            this.Label9.Location = new Point(56, 16);
            this.Label9.Name = "Label9";
            this.Label9.Size = new Size(168, 16);
            this.Label9.TabIndex = 2;
            this.Label9.Text = "系别信息管理：";
            // dgCls
            this.dgCls.DataMember = "";
            this.dgCls.HeaderForeColor = SystemColors.ControlText;
            this.dgCls.Location = new Point(56, 216);
            this.dgCls.Name = "dgCls";
            this.dgCls.Size = new Size(360, 128);
            this.dgCls.TabIndex = 1;
            this.dgCls.TableStyles.AddRange(new DataGridTableStyle[] { this.dgtsCls });
            // dgtsCls
            this.dgtsCls.DataGrid = this.dgCls;
            this.dgtsCls.GridColumnStyles.AddRange(new DataGridColumnStyle[] { this.colClsID, this.colClsDepID, this.colClsSubject });
            this.dgtsCls.HeaderForeColor = SystemColors.ControlText;
            this.dgtsCls.MappingName = "Class";
            // colClsID
            this.colClsID.Format = "";
            this.colClsID.FormatInfo = null;
            this.colClsID.HeaderText = "班号";
            this.colClsID.MappingName = "ID";
            this.colClsID.Width = 75;
            // colClsDepID
            this.colClsDepID.Format = "";
            this.colClsDepID.FormatInfo = null;
            this.colClsDepID.HeaderText = "系号";
            this.colClsDepID.MappingName = "DepID";
            this.colClsDepID.Width = 75;
            // colClsSubject
            this.colClsSubject.Format = "";
            this.colClsSubject.FormatInfo = null;
            this.colClsSubject.HeaderText = "学科";
            this.colClsSubject.MappingName = "Subject";
            this.colClsSubject.Width = 75;
            // Label8
            this.Label8.Location = new Point(56, 192);
            this.Label8.Name = "Label8";
            this.Label8.Size = new Size(104, 16);
            this.Label8.TabIndex = 0;
            this.Label8.Text = "班级信息管理：";
            // dsStu1
            this.dsStu1.DataSetName = "dsStu";
            this.dsStu1.Locale = new System.Globalization.CultureInfo("zh-CN");
            this.dsStu1.Namespace = "http://www.changeme.now/dsStu.xsd";
            // dsAdmin1
            this.dsAdmin1.DataSetName = "dsAdmin";
            this.dsAdmin1.Locale = new System.Globalization.CultureInfo("zh-CN");
            this.dsAdmin1.Namespace = "http://www.changeme.now/dsAdmin.xsd";
            // BdpConnection1
            this.BdpConnection1.ConnectionOptions = "transaction isolation=ReadCommitted;blobsize=1024";
            this.BdpConnection1.ConnectionString = "database=StuManage;hostname=dbserver.example;assembly=Borland.Data.Mssql,Version=2.0.0.0,Culture=neutral,PublicKeyToken=91d62ebb5b0d1b1b;vendorclient=sqloledb.dll;provider=MSSQL;username=sa;password=<password>";
            // daCls
            this.daCls.Active = false;
            this.daCls.DataSet = null;
            this.daCls.DataTable = null;
            this.daCls.DeleteCommand = this.bdpDeleteCommand1;
            this.daCls.InsertCommand = this.bdpInsertCommand1;
            this.daCls.SelectCommand = this.bdpSelectCommand1;
            this.daCls.StartRecord = 0;
            this.daCls.UpdateCommand = this.bdpUpdateCommand1;
            // bdpDeleteCommand1
            this.bdpDeleteCommand1.CommandOptions = null;
            this.bdpDeleteCommand1.CommandText = "DELETE FROM dbo.Class WHERE ID = ? AND DepID = ? AND Subject = ?";
            this.bdpDeleteCommand1.CommandType = CommandType.Text;
            this.bdpDeleteCommand1.Connection = this.BdpConnection1;
            this.bdpDeleteCommand1.ParameterCount = 3;
            this.bdpDeleteCommand1.Parameters.Add(new BdpParameter("IDOriginal", BdpType.String, CharSubType, 6, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Original, null));
            this.bdpDeleteCommand1.Parameters.Add(new BdpParameter("DepIDOriginal", BdpType.String, CharSubType, 2, ParameterDirection.Input, false, 0, 0, 0, "DepID", DataRowVersion.Original, null));
            this.bdpDeleteCommand1.Parameters.Add(new BdpParameter("SubjectOriginal", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Subject", DataRowVersion.Original, null));
            this.bdpDeleteCommand1.SchemaName = null;
            this.bdpDeleteCommand1.Transaction = null;
            this.bdpDeleteCommand1.UpdatedRowSource = UpdateRowSource.None;
            // bdpInsertCommand1
            this.bdpInsertCommand1.CommandOptions = null;
            this.bdpInsertCommand1.CommandText = "INSERT INTO dbo.Class (ID, DepID, Subject ) VALUES ( ?, ?, ?)";
            this.bdpInsertCommand1.CommandType = CommandType.Text;
            this.bdpInsertCommand1.Connection = this.BdpConnection1;
            this.bdpInsertCommand1.ParameterCount = 3;
            this.bdpInsertCommand1.Parameters.Add(new BdpParameter("ID", BdpType.String, CharSubType, 6, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Current, null));
            this.bdpInsertCommand1.Parameters.Add(new BdpParameter("DepID", BdpType.String, CharSubType, 2, ParameterDirection.Input, false, 0, 0, 0, "DepID", DataRowVersion.Current, null));
            this.bdpInsertCommand1.Parameters.Add(new BdpParameter("Subject", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Subject", DataRowVersion.Current, null));
            this.bdpInsertCommand1.SchemaName = null;
            this.bdpInsertCommand1.Transaction = null;
            this.bdpInsertCommand1.UpdatedRowSource = UpdateRowSource.None;
            // bdpSelectCommand1
            this.bdpSelectCommand1.CommandOptions = null;
            this.bdpSelectCommand1.CommandText = "SELECT * FROM dbo.Class";
            this.bdpSelectCommand1.CommandType = CommandType.Text;
            this.bdpSelectCommand1.Connection = this.BdpConnection1;
            this.bdpSelectCommand1.ParameterCount = 0;
            this.bdpSelectCommand1.SchemaName = null;
            this.bdpSelectCommand1.Transaction = null;
            this.bdpSelectCommand1.UpdatedRowSource = UpdateRowSource.None;
            // bdpUpdateCommand1
            this.bdpUpdateCommand1.CommandOptions = null;
            this.bdpUpdateCommand1.CommandText = "UPDATE dbo.Class SET ID = ?, DepID = ?, Subject = ? WHERE ID = ? AND DepID = ? AND Subject = ?";
            this.bdpUpdateCommand1.CommandType = CommandType.Text;
            this.bdpUpdateCommand1.Connection = this.BdpConnection1;
            this.bdpUpdateCommand1.ParameterCount = 6;
            this.bdpUpdateCommand1.Parameters.Add(new BdpParameter("ID", BdpType.String, CharSubType, 6, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Current, null));
            this.bdpUpdateCommand1.Parameters.Add(new BdpParameter("DepID", BdpType.String, CharSubType, 2, ParameterDirection.Input, false, 0, 0, 0, "DepID", DataRowVersion.Current, null));
            this.bdpUpdateCommand1.Parameters.Add(new BdpParameter("Subject", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Subject", DataRowVersion.Current, null));
            this.bdpUpdateCommand1.Parameters.Add(new BdpParameter("IDOriginal", BdpType.String, CharSubType, 6, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Original, null));
            this.bdpUpdateCommand1.Parameters.Add(new BdpParameter("DepIDOriginal", BdpType.String, CharSubType, 2, ParameterDirection.Input, false, 0, 0, 0, "DepID", DataRowVersion.Original, null));
            this.bdpUpdateCommand1.Parameters.Add(new BdpParameter("SubjectOriginal", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Subject", DataRowVersion.Original, null));
            this.bdpUpdateCommand1.SchemaName = null;
            this.bdpUpdateCommand1.Transaction = null;
            this.bdpUpdateCommand1.UpdatedRowSource = UpdateRowSource.None;
            // daDep
            this.daDep.Active = false;
            this.daDep.DataSet = null;
            this.daDep.DataTable = null;
            this.daDep.DeleteCommand = this.bdpDeleteCommand2;
            this.daDep.InsertCommand = this.bdpInsertCommand2;
            this.daDep.SelectCommand = this.bdpSelectCommand2;
            this.daDep.StartRecord = 0;
            this.daDep.UpdateCommand = this.bdpUpdateCommand2;
            // bdpDeleteCommand2
            this.bdpDeleteCommand2.CommandOptions = null;
            this.bdpDeleteCommand2.CommandText = "DELETE FROM dbo.Department WHERE ID = ? AND Name = ?";
            this.bdpDeleteCommand2.CommandType = CommandType.Text;
            this.bdpDeleteCommand2.Connection = this.BdpConnection1;
            this.bdpDeleteCommand2.ParameterCount = 2;
            this.bdpDeleteCommand2.Parameters.Add(new BdpParameter("IDOriginal", BdpType.String, CharSubType, 2, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Original, null));
            this.bdpDeleteCommand2.Parameters.Add(new BdpParameter("NameOriginal", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Name", DataRowVersion.Original, null));
            this.bdpDeleteCommand2.SchemaName = null;
            this.bdpDeleteCommand2.Transaction = null;
            this.bdpDeleteCommand2.UpdatedRowSource = UpdateRowSource.None;
            // bdpInsertCommand2
            this.bdpInsertCommand2.CommandOptions = null;
            this.bdpInsertCommand2.CommandText = "INSERT INTO dbo.Department (ID, Name ) VALUES ( ?, ?)";
            this.bdpInsertCommand2.CommandType = CommandType.Text;
            this.bdpInsertCommand2.Connection = this.BdpConnection1;
            this.bdpInsertCommand2.ParameterCount = 2;
            this.bdpInsertCommand2.Parameters.Add(new BdpParameter("ID", BdpType.String, CharSubType, 2, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Current, null));
            this.bdpInsertCommand2.Parameters.Add(new BdpParameter("Name", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Name", DataRowVersion.Current, null));
            this.bdpInsertCommand2.SchemaName = null;
            this.bdpInsertCommand2.Transaction = null;
            this.bdpInsertCommand2.UpdatedRowSource = UpdateRowSource.None;
            // bdpSelectCommand2
            this.bdpSelectCommand2.CommandOptions = null;
            this.bdpSelectCommand2.CommandText = "SELECT * FROM dbo.Department";
            this.bdpSelectCommand2.CommandType = CommandType.Text;
            this.bdpSelectCommand2.Connection = this.BdpConnection1;
            this.bdpSelectCommand2.ParameterCount = 0;
            this.bdpSelectCommand2.SchemaName = null;
            this.bdpSelectCommand2.Transaction = null;
            this.bdpSelectCommand2.UpdatedRowSource = UpdateRowSource.None;
            // bdpUpdateCommand2
            this.bdpUpdateCommand2.CommandOptions = null;
            this.bdpUpdateCommand2.CommandText = "UPDATE dbo.Department SET ID = ?, Name = ? WHERE ID = ? AND Name = ?";
            this.bdpUpdateCommand2.CommandType = CommandType.Text;
            this.bdpUpdateCommand2.Connection = this.BdpConnection1;
            this.bdpUpdateCommand2.ParameterCount = 4;
            this.bdpUpdateCommand2.Parameters.Add(new BdpParameter("ID", BdpType.String, CharSubType, 2, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Current, null));
            this.bdpUpdateCommand2.Parameters.Add(new BdpParameter("Name", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Name", DataRowVersion.Current, null));
            this.bdpUpdateCommand2.Parameters.Add(new BdpParameter("IDOriginal", BdpType.String, CharSubType, 2, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Original, null));
            this.bdpUpdateCommand2.Parameters.Add(new BdpParameter("NameOriginal", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Name", DataRowVersion.Original, null));
            this.bdpUpdateCommand2.SchemaName = null;
            this.bdpUpdateCommand2.Transaction = null;
            this.bdpUpdateCommand2.UpdatedRowSource = UpdateRowSource.None;
            // daStu
            this.daStu.Active = false;
            this.daStu.DataSet = null;
            this.daStu.DataTable = null;
            this.daStu.DeleteCommand = this.bdpDeleteCommand3;
            this.daStu.InsertCommand = this.bdpInsertCommand3;
            this.daStu.SelectCommand = this.bdpSelectCommand3;
            this.daStu.StartRecord = 0;
            this.daStu.UpdateCommand = this.bdpUpdateCommand3;
            // bdpDeleteCommand3
            this.bdpDeleteCommand3.CommandOptions = null;
            this.bdpDeleteCommand3.CommandText = "DELETE FROM dbo.Student WHERE ID = ? AND Name = ? AND Birth = ? AND ClsID = ? AND Dorm = ?";
            this.bdpDeleteCommand3.CommandType = CommandType.Text;
            this.bdpDeleteCommand3.Connection = this.BdpConnection1;
            this.bdpDeleteCommand3.ParameterCount = 5;
            this.bdpDeleteCommand3.Parameters.Add(new BdpParameter("IDOriginal", BdpType.String, CharSubType, 8, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Original, null));
            this.bdpDeleteCommand3.Parameters.Add(new BdpParameter("NameOriginal", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Name", DataRowVersion.Original, null));
            this.bdpDeleteCommand3.Parameters.Add(new BdpParameter("BirthOriginal", DateTimeType, BdpType.Unknown, 0, ParameterDirection.Input, false, 0, 0, 0, "Birth", DataRowVersion.Original, null));
            this.bdpDeleteCommand3.Parameters.Add(new BdpParameter("ClsIDOriginal", BdpType.String, CharSubType, 6, ParameterDirection.Input, false, 0, 0, 0, "ClsID", DataRowVersion.Original, null));
            this.bdpDeleteCommand3.Parameters.Add(new BdpParameter("DormOriginal", BdpType.String, CharSubType, 8, ParameterDirection.Input, false, 0, 0, 0, "Dorm", DataRowVersion.Original, null));
            this.bdpDeleteCommand3.SchemaName = null;
            this.bdpDeleteCommand3.Transaction = null;
            this.bdpDeleteCommand3.UpdatedRowSource = UpdateRowSource.None;
            // bdpInsertCommand3
            this.bdpInsertCommand3.CommandOptions = null;
            this.bdpInsertCommand3.CommandText = "INSERT INTO dbo.Student (ID, Name, Birth, ClsID, Dorm ) VALUES ( ?, ?, ?, ?, ?)";
            this.bdpInsertCommand3.CommandType = CommandType.Text;
            this.bdpInsertCommand3.Connection = this.BdpConnection1;
            this.bdpInsertCommand3.ParameterCount = 5;
            this.bdpInsertCommand3.Parameters.Add(new BdpParameter("ID", BdpType.String, CharSubType, 8, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Current, null));
            this.bdpInsertCommand3.Parameters.Add(new BdpParameter("Name", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Name", DataRowVersion.Current, null));
            this.bdpInsertCommand3.Parameters.Add(new BdpParameter("Birth", DateTimeType, BdpType.Unknown, 0, ParameterDirection.Input, false, 0, 0, 0, "Birth", DataRowVersion.Current, null));
            this.bdpInsertCommand3.Parameters.Add(new BdpParameter("ClsID", BdpType.String, CharSubType, 6, ParameterDirection.Input, false, 0, 0, 0, "ClsID", DataRowVersion.Current, null));
            this.bdpInsertCommand3.Parameters.Add(new BdpParameter("Dorm", BdpType.String, CharSubType, 8, ParameterDirection.Input, false, 0, 0, 0, "Dorm", DataRowVersion.Current, null));
            this.bdpInsertCommand3.SchemaName = null;
            this.bdpInsertCommand3.Transaction = null;
            this.bdpInsertCommand3.UpdatedRowSource = UpdateRowSource.None;
            // bdpSelectCommand3
            this.bdpSelectCommand3.CommandOptions = null;
            this.bdpSelectCommand3.CommandText = "SELECT * FROM dbo.Student";
            this.bdpSelectCommand3.CommandType = CommandType.Text;
            this.bdpSelectCommand3.Connection = this.BdpConnection1;
            this.bdpSelectCommand3.ParameterCount = 0;
            this.bdpSelectCommand3.SchemaName = null;
            this.bdpSelectCommand3.Transaction = null;
            this.bdpSelectCommand3.UpdatedRowSource = UpdateRowSource.None;
            // bdpUpdateCommand3
            this.bdpUpdateCommand3.CommandOptions = null;
            this.bdpUpdateCommand3.CommandText = "UPDATE dbo.Student SET ID = ?, Name = ?, Birth = ?, ClsID = ?, Dorm = ? WHERE ID = ? AND Name = ? AND Birth = ? AND ClsID = ? AND Dorm = ?";
            this.bdpUpdateCommand3.CommandType = CommandType.Text;
            this.bdpUpdateCommand3.Connection = this.BdpConnection1;
            this.bdpUpdateCommand3.ParameterCount = 10;
            this.bdpUpdateCommand3.Parameters.Add(new BdpParameter("ID", BdpType.String, CharSubType, 8, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Current, null));
            this.bdpUpdateCommand3.Parameters.Add(new BdpParameter("Name", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Name", DataRowVersion.Current, null));
            this.bdpUpdateCommand3.Parameters.Add(new BdpParameter("Birth", DateTimeType, BdpType.Unknown, 0, ParameterDirection.Input, false, 0, 0, 0, "Birth", DataRowVersion.Current, null));
            this.bdpUpdateCommand3.Parameters.Add(new BdpParameter("ClsID", BdpType.String, CharSubType, 6, ParameterDirection.Input, false, 0, 0, 0, "ClsID", DataRowVersion.Current, null));
            this.bdpUpdateCommand3.Parameters.Add(new BdpParameter("Dorm", BdpType.String, CharSubType, 8, ParameterDirection.Input, false, 0, 0, 0, "Dorm", DataRowVersion.Current, null));
            this.bdpUpdateCommand3.Parameters.Add(new BdpParameter("IDOriginal", BdpType.String, CharSubType, 8, ParameterDirection.Input, false, 0, 0, 0, "ID", DataRowVersion.Original, null));
            this.bdpUpdateCommand3.Parameters.Add(new BdpParameter("NameOriginal", BdpType.String, CharSubType, 20, ParameterDirection.Input, false, 0, 0, 0, "Name", DataRowVersion.Original, null));
            this.bdpUpdateCommand3.Parameters.Add(new BdpParameter("BirthOriginal", DateTimeType, BdpType.Unknown, 0, ParameterDirection.Input, false, 0, 0, 0, "Birth", DataRowVersion.Original, null));
            this.bdpUpdateCommand3.Parameters.Add(new BdpParameter("ClsIDOriginal", BdpType.String, CharSubType, 6, ParameterDirection.Input, false, 0, 0, 0, "ClsID", DataRowVersion.Original, null));
            this.bdpUpdateCommand3.Parameters.Add(new BdpParameter("DormOriginal", BdpType.String, CharSubType, 8, ParameterDirection.Input, false, 0, 0, 0, "Dorm", DataRowVersion.Original, null));
            this.bdpUpdateCommand3.SchemaName = null;
            this.bdpUpdateCommand3.Transaction = null;
            this.bdpUpdateCommand3.UpdatedRowSource = UpdateRowSource.None;
            // frmMain
            this.AutoScaleBaseSize = new Size(6, 14);
            this.ClientSize = new Size(544, 389);
            this.Controls.Add(this.TabControl1);
            this.Name = "frmMain";
            this.Text = "学生信息管理系统";
            this.Load += new EventHandler(this.frmMain_Load);
            this.TabControl1.ResumeLayout(false);
            this.TabPage1.ResumeLayout(false);
            ((ISupportInitialize)this.dgStu).EndInit();
            this.GroupBox1.ResumeLayout(false);
            this.TabPage2.ResumeLayout(false);
            this.GroupBox3.ResumeLayout(false);
            this.GroupBox2.ResumeLayout(false);
            this.TabPage3.ResumeLayout(false);
            ((ISupportInitialize)this.dgDep).EndInit();
            ((ISupportInitialize)this.dgCls).EndInit();
            ((ISupportInitialize)this.dsStu1).EndInit();
            ((ISupportInitialize)this.dsAdmin1).EndInit();
            ((ISupportInitialize)this.daCls).EndInit();
            ((ISupportInitialize)this.daDep).EndInit();
            ((ISupportInitialize)this.daStu).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Departments are sent before classes, so a new department reaches the database before
        /// class rows that refer to its ID. If the department update throws, classes are not sent;
        /// if the class update throws, department changes already sent stay in place.
        /// </summary>
        private void btnAdminSave_Click(object sender, EventArgs e)
        {
            try
            {
                this.daDep.Update(this.dsAdmin1.Tables["Department"]);
                this.daCls.Update(this.dsAdmin1.Tables["Class"]);
                System.Windows.Forms.MessageBox.Show("更新成功！");
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("是否删除该学生信息？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                DataTable students = this.dsStu1.Tables["Student"];
                // Position is -1 when the table is empty, so nothing is deleted then.
                if (this.myBind.Position >= 0)
                {
                    // The index is applied to DefaultView, the view the bindings use, so the row
                    // deleted is the one shown. The delete stays pending until btnStuSave sends
                    // it.
                    students.DefaultView[this.myBind.Position].Delete();
                }
            }
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            this.myBind.Position = 0;
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            // With an empty table this computes -1.
            this.myBind.Position = this.myBind.Count - 1;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // On an empty table Position and Count - 1 are both -1, so the message is shown rather
            // than moving.
            if (this.myBind.Position == (this.myBind.Count - 1))
            {
                System.Windows.Forms.MessageBox.Show("无后一条信息！");
            }
            else
            {
                this.myBind.Position++;
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (this.myBind.Position == 0)
            {
                System.Windows.Forms.MessageBox.Show("无前一条信息！");
            }
            else
            {
                this.myBind.Position--;
            }
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // Placeholder values let the new row be shown and edited at once. Birth gets today's
            // date as short-date text, which the row converts to the column's type.
            DataRow row = this.dsStu1.Tables["Student"].NewRow();
            row["ID"] = "New ID";
            row["Name"] = "New Name";
            row["Birth"] = DateTime.Now.ToShortDateString();
            row["ClsID"] = "";
            row["Dorm"] = "";
            this.dsStu1.Tables["Student"].Rows.Add(row);
            // Rows.Add appends, so the new row is the last one and the edit boxes move to it.
            this.myBind.Position = this.myBind.Count - 1;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            string sql = null;
            // Single quotes are doubled so the key stays inside the quoted LIKE pattern, e.g. a'b
            // becomes a''b. The key is wrapped in % on both sides, so any field containing it
            // matches, and an empty key matches every row.
            string key = this.txtKey.Text.Replace("'", "''");
            if (this.rbStuID.Checked)
            {
                sql = "SELECT * FROM Student WHERE ID LIKE '%" + key + "%'";
            }
            else
            {
                if (this.rbStuName.Checked)
                {
                    sql = "SELECT * FROM Student WHERE Name LIKE '%" + key + "%'";
                }
                else
                {
                    if (this.rbStuDorm.Checked)
                    {
                        sql = "SELECT * FROM Student WHERE Dorm LIKE '%" + key + "%'";
                    }
                }
            }
            // The new text stays on the adapter, so later StuDataBinding calls load only matching
            // rows until btnViewAll restores the full query.
            this.daStu.SelectCommand.CommandText = sql;
            this.StuDataBinding();
        }

        private void btnSelCls_Click(object sender, EventArgs e)
        {
            SelClass.frmSelClass selClass = new SelClass.frmSelClass();
            if (selClass.ShowDialog() == DialogResult.OK)
            {
                this.txtClsID.Text = selClass.ReturnValue;
                // Setting Text in code does not push the value into the row by itself, so
                // WriteValue copies it to ClsID now. Setting Text also fires txtClsID_TextChanged,
                // which fills in the department name.
                this.txtClsID.DataBindings["Text"].WriteValue();
            }
        }

        private void btnStuSave_Click(object sender, EventArgs e)
        {
            // EndCurrentEdit commits the pending edit in the bound boxes to the row before Update.
            // Without it, the last edit would not be sent.
            this.TabControl1.SelectedTab = this.TabPage1;
            try
            {
                this.myBind.EndCurrentEdit();
                // Update returns the number of rows the adapter reported as changed, which the
                // message shows.
                int rows = this.daStu.Update(this.dsStu1.Tables["Student"]);
                System.Windows.Forms.MessageBox.Show(rows.ToString() + "条信息更新成功！");
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message);
            }
        }

        private void btnViewAll_Click(object sender, EventArgs e)
        {
            this.daStu.SelectCommand.CommandText = "SELECT * FROM Student";
            this.StuDataBinding();
        }

        /// <summary>
        /// Fills both admin tables and relates Department.ID to Class.DepID. Relations are cleared
        /// first so a repeated call does not add a second relation with the same name. dgCls binds
        /// through the relation path, so it lists only the classes of the department selected in
        /// dgDep.
        /// </summary>
        internal void AdminSetRelation()
        {
            DataTable departments = this.dsAdmin1.Tables["Department"];
            DataTable classes = this.dsAdmin1.Tables["Class"];
            this.daDep.Fill(departments);
            this.daCls.Fill(classes);
            DataColumn departmentID = departments.Columns["ID"];
            DataColumn classDepID = classes.Columns["DepID"];
            DataRelation relation = new DataRelation("DepartmentClass", departmentID, classDepID);
            this.dsAdmin1.Relations.Clear();
            this.dsAdmin1.Relations.Add(relation);
            this.dgDep.DataSource = this.dsAdmin1;
            this.dgDep.DataMember = "Department";
            this.dgCls.DataSource = this.dsAdmin1;
            this.dgCls.DataMember = "Department.DepartmentClass";
        }

        private void dgStu_DoubleClick(object sender, EventArgs e)
        {
            this.TabControl1.SelectedTab = this.TabPage2;
        }

        protected override void Dispose(bool Disposing)
        {
            if ((Disposing && (this.Components != null)))
            {
                this.Components.Dispose();
            }
            base.Dispose(Disposing);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Admin data loads first, then students; myBind only exists after StuDataBinding.
            this.AdminSetRelation();
            this.StuDataBinding();
        }

        /// <summary>
        /// Clearing the table collection drops the old Student table, so Fill builds a fresh one
        /// from the current select text. Each control binding is cleared before being added again,
        /// since a second binding to the same property throws. myBind is taken last, from the new
        /// table, so it matches the bindings.
        /// </summary>
        internal void StuDataBinding()
        {
            this.dsStu1.Tables.Clear();
            this.daStu.Fill(this.dsStu1, "Student");
            DataTable students = this.dsStu1.Tables["Student"];
            this.dgStu.DataSource = students;
            this.txtStuID.DataBindings.Clear();
            this.txtStuID.DataBindings.Add("Text", students, "ID");
            this.txtStuName.DataBindings.Clear();
            this.txtStuName.DataBindings.Add("Text", students, "Name");
            this.dtpBirth.DataBindings.Clear();
            this.dtpBirth.DataBindings.Add("Value", students, "Birth");
            this.txtClsID.DataBindings.Clear();
            this.txtClsID.DataBindings.Add("Text", students, "ClsID");
            this.txtDorm.DataBindings.Clear();
            this.txtDorm.DataBindings.Add("Text", students, "Dorm");
            this.myBind = this.BindingContext[students];
        }

        /// <summary>
        /// Runs on every change of the box, including each keystroke and each move to another row.
        /// It finds the class's department through a join, and a class ID with no match empties
        /// txtDepName.
        /// </summary>
        private void txtClsID_TextChanged(object sender, EventArgs e)
        {
            this.BdpConnection1.Open();
            BdpCommand command = new BdpCommand();
            command.Connection = this.BdpConnection1;
            // Quotes in the class ID are doubled as in the search, so the value stays inside the
            // string literal.
            command.CommandText = "SELECT Department.Name FROM Class Inner Join Department ON Class.DepID=Department.ID WHERE Class.ID='" + this.txtClsID.Text.Replace("'", "''") + "'";
            BdpDataReader reader = command.ExecuteReader();
            if (reader.Read())
            {
                this.txtDepName.Text = reader.GetString(0);
            }
            else
            {
                this.txtDepName.Text = "";
            }
            this.BdpConnection1.Close();
        }

    }
}
