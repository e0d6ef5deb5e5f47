/*
 * Shows a dialog for picking a department and then one of its classes, and hands back the class
 * ID. On load it fills the Department and Class tables of the dataset through two adapters sharing
 * one connection, then links them by department ID. The department list is bound to the Department
 * table. Each change of department rebinds the class list to that department's child rows. OK
 * copies the chosen class ID into ReturnValue, and both buttons close the dialog when it is shown
 * modally through their DialogResult.
 */
namespace SelClass
{
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Borland.Data.Common;
using Borland.Data.Provider;

[Borland.Delphi.TUnitName("SelClass")]
public class frmSelClass : System.Windows.Forms.Form
{
    private System.ComponentModel.Container Components;
    private System.Windows.Forms.ComboBox cbClsName;
    private System.Windows.Forms.ComboBox cbDepName;
    private Borland.Data.Provider.BdpConnection BdpConnection1;
    private Borland.Data.Provider.BdpDataAdapter daCls;
    private Borland.Data.Provider.BdpCommand bdpSelectCommand1;
    private Borland.Data.Provider.BdpCommand bdpInsertCommand1;
    private Borland.Data.Provider.BdpCommand bdpUpdateCommand1;
    private Borland.Data.Provider.BdpCommand bdpDeleteCommand1;
    private Borland.Data.Provider.BdpDataAdapter daDep;
    private Borland.Data.Provider.BdpCommand bdpSelectCommand2;
    private Borland.Data.Provider.BdpCommand bdpInsertCommand2;
    private Borland.Data.Provider.BdpCommand bdpUpdateCommand2;
    private Borland.Data.Provider.BdpCommand bdpDeleteCommand2;
    private dsAdminUnit.dsAdmin dsAdmin1;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Label Label1;
    private System.Windows.Forms.Label Label2;
    /// <summary>
    /// Stays null until OK is clicked, and becomes null again if no class is selected, for example
    /// for a department with no classes.
    /// </summary>
    public string ReturnValue;

    private void InitializeComponent()
    {
        this.cbClsName = new System.Windows.Forms.ComboBox();
        this.cbDepName = new System.Windows.Forms.ComboBox();
        this.BdpConnection1 = new Borland.Data.Provider.BdpConnection();
        this.daCls = new Borland.Data.Provider.BdpDataAdapter();
        this.bdpDeleteCommand1 = new Borland.Data.Provider.BdpCommand();
        this.bdpInsertCommand1 = new Borland.Data.Provider.BdpCommand();
        this.bdpSelectCommand1 = new Borland.Data.Provider.BdpCommand();
        this.bdpUpdateCommand1 = new Borland.Data.Provider.BdpCommand();
        this.daDep = new Borland.Data.Provider.BdpDataAdapter();
        this.bdpDeleteCommand2 = new Borland.Data.Provider.BdpCommand();
        this.bdpInsertCommand2 = new Borland.Data.Provider.BdpCommand();
        this.bdpSelectCommand2 = new Borland.Data.Provider.BdpCommand();
        this.bdpUpdateCommand2 = new Borland.Data.Provider.BdpCommand();
        this.dsAdmin1 = new dsAdminUnit.dsAdmin();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.Label1 = new System.Windows.Forms.Label();
        this.Label2 = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize) (this.daCls)).BeginInit();
        ((System.ComponentModel.ISupportInitialize) (this.daDep)).BeginInit();
        ((System.ComponentModel.ISupportInitialize) (this.dsAdmin1)).BeginInit();
        this.SuspendLayout();
        this.cbClsName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbClsName.Location = new System.Drawing.Point(24, 104);
        this.cbClsName.Name = "cbClsName";
        this.cbClsName.Size = new System.Drawing.Size(208, 20);
        this.cbClsName.TabIndex = 9;
        this.cbDepName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbDepName.Location = new System.Drawing.Point(24, 40);
        this.cbDepName.Name = "cbDepName";
        this.cbDepName.Size = new System.Drawing.Size(208, 20);
        this.cbDepName.TabIndex = 8;
        this.BdpConnection1.ConnectionOptions = "transaction isolation=ReadCommitted;blobsize=1024";
        this.BdpConnection1.ConnectionString = "database=StuManage;hostname=dbhost.example;assembly=Borland.Data.Mssql,Version=2.0.0.0,Cult" +
            "ure=neutral,PublicKeyToken=91d62ebb5b0d1b1b;vendorclient=sqloledb.dll;provider=" +
            "MSSQL;username=sa;password=<password>";
        this.daCls.Active = false;
        this.daCls.DataSet = null;
        this.daCls.DataTable = null;
        this.daCls.DeleteCommand = this.bdpDeleteCommand1;
        this.daCls.InsertCommand = this.bdpInsertCommand1;
        this.daCls.SelectCommand = this.bdpSelectCommand1;
        this.daCls.StartRecord = 0;
        this.daCls.UpdateCommand = this.bdpUpdateCommand1;
        this.bdpDeleteCommand1.CommandOptions = null;
        this.bdpDeleteCommand1.CommandText = "DELETE FROM dbo.Class WHERE ID = ? AND DepID = ? AND Subject = ?";
        this.bdpDeleteCommand1.CommandType = System.Data.CommandType.Text;
        this.bdpDeleteCommand1.Connection = this.BdpConnection1;
        this.bdpDeleteCommand1.ParameterCount = ((System.Int16) (3));
        this.bdpDeleteCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("IDOriginal", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 6, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "ID", System.Data.DataRowVersion.Original, null));
        this.bdpDeleteCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("DepIDOriginal", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 2, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "DepID", System.Data.DataRowVersion.Original, null));
        this.bdpDeleteCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("SubjectOriginal", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 20, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "Subject", System.Data.DataRowVersion.Original, null));
        this.bdpDeleteCommand1.SchemaName = null;
        this.bdpDeleteCommand1.Transaction = null;
        this.bdpDeleteCommand1.UpdatedRowSource = System.Data.UpdateRowSource.None;
        this.bdpInsertCommand1.CommandOptions = null;
        this.bdpInsertCommand1.CommandText = "INSERT INTO dbo.Class (ID, DepID, Subject ) VALUES ( ?, ?, ?)";
        this.bdpInsertCommand1.CommandType = System.Data.CommandType.Text;
        this.bdpInsertCommand1.Connection = this.BdpConnection1;
        this.bdpInsertCommand1.ParameterCount = ((System.Int16) (3));
        this.bdpInsertCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("ID", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 6, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "ID", System.Data.DataRowVersion.Current, null));
        this.bdpInsertCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("DepID", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 2, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "DepID", System.Data.DataRowVersion.Current, null));
        this.bdpInsertCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("Subject", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 20, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "Subject", System.Data.DataRowVersion.Current, null));
        this.bdpInsertCommand1.SchemaName = null;
        this.bdpInsertCommand1.Transaction = null;
        this.bdpInsertCommand1.UpdatedRowSource = System.Data.UpdateRowSource.None;
        this.bdpSelectCommand1.CommandOptions = null;
        this.bdpSelectCommand1.CommandText = "SELECT * FROM dbo.Class";
        this.bdpSelectCommand1.CommandType = System.Data.CommandType.Text;
        this.bdpSelectCommand1.Connection = this.BdpConnection1;
        this.bdpSelectCommand1.ParameterCount = ((System.Int16) (0));
        this.bdpSelectCommand1.SchemaName = null;
        this.bdpSelectCommand1.Transaction = null;
        this.bdpSelectCommand1.UpdatedRowSource = System.Data.UpdateRowSource.None;
        this.bdpUpdateCommand1.CommandOptions = null;
        this.bdpUpdateCommand1.CommandText = "UPDATE dbo.Class SET ID = ?, DepID = ?, Subject = ? WHERE ID = ? AND DepID = ? AND" +
            " Subject = ?";
        this.bdpUpdateCommand1.CommandType = System.Data.CommandType.Text;
        this.bdpUpdateCommand1.Connection = this.BdpConnection1;
        this.bdpUpdateCommand1.ParameterCount = ((System.Int16) (6));
        this.bdpUpdateCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("ID", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 6, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "ID", System.Data.DataRowVersion.Current, null));
        this.bdpUpdateCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("DepID", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 2, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "DepID", System.Data.DataRowVersion.Current, null));
        this.bdpUpdateCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("Subject", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 20, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "Subject", System.Data.DataRowVersion.Current, null));
        this.bdpUpdateCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("IDOriginal", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 6, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "ID", System.Data.DataRowVersion.Original, null));
        this.bdpUpdateCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("DepIDOriginal", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 2, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "DepID", System.Data.DataRowVersion.Original, null));
        this.bdpUpdateCommand1.Parameters.Add(new Borland.Data.Common.BdpParameter("SubjectOriginal", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 20, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "Subject", System.Data.DataRowVersion.Original, null));
        this.bdpUpdateCommand1.SchemaName = null;
        this.bdpUpdateCommand1.Transaction = null;
        this.bdpUpdateCommand1.UpdatedRowSource = System.Data.UpdateRowSource.None;
        this.daDep.Active = false;
        this.daDep.DataSet = null;
        this.daDep.DataTable = null;
        this.daDep.DeleteCommand = this.bdpDeleteCommand2;
        this.daDep.InsertCommand = this.bdpInsertCommand2;
        this.daDep.SelectCommand = this.bdpSelectCommand2;
        this.daDep.StartRecord = 0;
        this.daDep.UpdateCommand = this.bdpUpdateCommand2;
        this.bdpDeleteCommand2.CommandOptions = null;
        this.bdpDeleteCommand2.CommandText = "DELETE FROM dbo.Department WHERE ID = ? AND Name = ?";
        this.bdpDeleteCommand2.CommandType = System.Data.CommandType.Text;
        this.bdpDeleteCommand2.Connection = this.BdpConnection1;
        this.bdpDeleteCommand2.ParameterCount = ((System.Int16) (2));
        this.bdpDeleteCommand2.Parameters.Add(new Borland.Data.Common.BdpParameter("IDOriginal", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 2, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "ID", System.Data.DataRowVersion.Original, null));
        this.bdpDeleteCommand2.Parameters.Add(new Borland.Data.Common.BdpParameter("NameOriginal", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 20, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "Name", System.Data.DataRowVersion.Original, null));
        this.bdpDeleteCommand2.SchemaName = null;
        this.bdpDeleteCommand2.Transaction = null;
        this.bdpDeleteCommand2.UpdatedRowSource = System.Data.UpdateRowSource.None;
        this.bdpInsertCommand2.CommandOptions = null;
        this.bdpInsertCommand2.CommandText = "INSERT INTO dbo.Department (ID, Name ) VALUES ( ?, ?)";
        this.bdpInsertCommand2.CommandType = System.Data.CommandType.Text;
        this.bdpInsertCommand2.Connection = this.BdpConnection1;
        this.bdpInsertCommand2.ParameterCount = ((System.Int16) (2));
        this.bdpInsertCommand2.Parameters.Add(new Borland.Data.Common.BdpParameter("ID", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 2, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "ID", System.Data.DataRowVersion.Current, null));
        this.bdpInsertCommand2.Parameters.Add(new Borland.Data.Common.BdpParameter("Name", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 20, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "Name", System.Data.DataRowVersion.Current, null));
        this.bdpInsertCommand2.SchemaName = null;
        this.bdpInsertCommand2.Transaction = null;
        this.bdpInsertCommand2.UpdatedRowSource = System.Data.UpdateRowSource.None;
        this.bdpSelectCommand2.CommandOptions = null;
        this.bdpSelectCommand2.CommandText = "SELECT * FROM dbo.Department";
        this.bdpSelectCommand2.CommandType = System.Data.CommandType.Text;
        this.bdpSelectCommand2.Connection = this.BdpConnection1;
        this.bdpSelectCommand2.ParameterCount = ((System.Int16) (0));
        this.bdpSelectCommand2.SchemaName = null;
        this.bdpSelectCommand2.Transaction = null;
        this.bdpSelectCommand2.UpdatedRowSource = System.Data.UpdateRowSource.None;
        this.bdpUpdateCommand2.CommandOptions = null;
        this.bdpUpdateCommand2.CommandText = "UPDATE dbo.Department SET ID = ?, Name = ? WHERE ID = ? AND Name = ?";
        this.bdpUpdateCommand2.CommandType = System.Data.CommandType.Text;
        this.bdpUpdateCommand2.Connection = this.BdpConnection1;
        this.bdpUpdateCommand2.ParameterCount = ((System.Int16) (4));
        this.bdpUpdateCommand2.Parameters.Add(new Borland.Data.Common.BdpParameter("ID", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 2, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "ID", System.Data.DataRowVersion.Current, null));
        this.bdpUpdateCommand2.Parameters.Add(new Borland.Data.Common.BdpParameter("Name", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 20, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "Name", System.Data.DataRowVersion.Current, null));
        this.bdpUpdateCommand2.Parameters.Add(new Borland.Data.Common.BdpParameter("IDOriginal", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 2, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "ID", System.Data.DataRowVersion.Original, null));
        this.bdpUpdateCommand2.Parameters.Add(new Borland.Data.Common.BdpParameter("NameOriginal", Borland.Data.Common.BdpType.String, Borland.Data.Common.BdpType.stFixed, 20, System.Data.ParameterDirection.Input, false, ((System.Byte) (0)), ((System.Byte) (0)), 0, "Name", System.Data.DataRowVersion.Original, null));
        this.bdpUpdateCommand2.SchemaName = null;
        this.bdpUpdateCommand2.Transaction = null;
        this.bdpUpdateCommand2.UpdatedRowSource = System.Data.UpdateRowSource.None;
        this.dsAdmin1.DataSetName = "dsAdmin";
        this.dsAdmin1.Locale = new System.Globalization.CultureInfo("zh-CN");
        this.dsAdmin1.Namespace = "http://www.changeme.now/dsAdmin.xsd";
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Location = new System.Drawing.Point(256, 24);
        this.btnOK.Name = "btnOK";
        this.btnOK.TabIndex = 10;
        this.btnOK.Text = "确定";
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(256, 64);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.TabIndex = 11;
        this.btnCancel.Text = "取消";
        this.Label1.Location = new System.Drawing.Point(24, 16);
        this.Label1.Name = "Label1";
        this.Label1.Size = new System.Drawing.Size(96, 16);
        this.Label1.TabIndex = 12;
        this.Label1.Text = "系别：";
        this.Label2.Location = new System.Drawing.Point(24, 80);
        this.Label2.Name = "Label2";
        this.Label2.Size = new System.Drawing.Size(96, 16);
        this.Label2.TabIndex = 13;
        this.Label2.Text = "班级：";
        this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
        this.ClientSize = new System.Drawing.Size(346, 183);
        this.Controls.Add(this.Label2);
        this.Controls.Add(this.Label1);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.cbClsName);
        this.Controls.Add(this.cbDepName);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Name = "frmSelClass";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "选择班级";
        this.Load += new System.EventHandler(this.frmSelClass_Load);
        ((System.ComponentModel.ISupportInitialize) (this.daCls)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this.daDep)).EndInit();
        ((System.ComponentModel.ISupportInitialize) (this.dsAdmin1)).EndInit();
        this.ResumeLayout(false);

   }

    /// <summary>
    /// The relation must exist before the first class-list rebind, since CreateChildView looks it
    /// up by name.
    /// </summary>
    private void frmSelClass_Load(object sender, System.EventArgs e)
    {
         // 建立父子表间的关系
         AdminSetRelation();

         // Mono's ComboBox binds to a list, not to a path through a DataSet: the classes follow the department here
         cbDepName.DataSource = dsAdmin1.Tables["Department"];
         cbDepName.DisplayMember = "Name";
         cbDepName.ValueMember = "ID";
         cbClsName.DisplayMember = "Subject";
         cbClsName.ValueMember = "ID";
         // The handler is attached after DataSource is set, so the initial selection does not
         // raise it; the direct call below fills the class list once.
         cbDepName.SelectedIndexChanged += new System.EventHandler(this.cbDepName_SelectedIndexChanged);
         cbDepName_SelectedIndexChanged(cbDepName, EventArgs.Empty);
    }

    private void cbDepName_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // SelectedItem is null when the Department table has no rows, and the class list is then
        // cleared.
        DataRowView department = cbDepName.SelectedItem as DataRowView;
        cbClsName.DataSource = department != null ? department.CreateChildView("DepartmentClass") : null;
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
        ReturnValue = cbClsName.SelectedValue != null ? cbClsName.SelectedValue.ToString() : null;
    }

    protected override void Dispose(bool Disposing)
    {
        if (Disposing)
        {
            if (Components != null)
            {
                Components.Dispose();
            }
        }
        base.Dispose(Disposing);
    }

    /// <summary>
    /// By default the new relation also adds a foreign-key constraint, so a Class row whose DepID
    /// has no matching Department ID makes Add throw. Clear keeps a repeated call from adding a
    /// second relation with the same name.
    /// </summary>
    internal void AdminSetRelation()
    {
      DataTable dtDep = dsAdmin1.Tables["Department"];
      DataTable dtCls = dsAdmin1.Tables["Class"];

      daDep.Fill(dtDep);
      daCls.Fill(dtCls);
      DataColumn depID = dtDep.Columns["ID"];
      DataColumn clsDepID = dtCls.Columns["DepID"];
      DataRelation depClass = new DataRelation("DepartmentClass", depID, clsDepID);
      this.dsAdmin1.Relations.Clear();
      this.dsAdmin1.Relations.Add(depClass);
    }


    public frmSelClass()
    {
        InitializeComponent();
    }
    static frmSelClass()
    {
        // Makes the static constructor of SelClass.Units.SelClass run before this form is first
        // used.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SelClass.Units.SelClass).TypeHandle);
    }
}

} // namespace SelClass
