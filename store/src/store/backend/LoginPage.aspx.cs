/*
 * Authenticates a customer for the store back end: the second button checks the entered name and
 * password against the Customers table, and the first button sends the visitor to registration.
 * The check reuses Regist.TWebForm1.HashPassword, so stored passwords must be in the layout that
 * method produces. On success the customer's ID goes into session state and the browser is
 * redirected to Default.aspx.
 */
namespace LoginPage {
  using System;
  using System.Configuration;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Data.SqlClient;
  [Borland.Delphi.TUnitName("LoginPage")]
  public class TWebForm1 : System.Web.UI.Page {
    private void InitializeComponent() {    
      this.Button2.Click += new System.EventHandler(this.Button2_Click);
      this.Button1.Click += new System.EventHandler(this.Button1_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.TextBox txtAdmin;
    protected System.Web.UI.WebControls.TextBox txtPassword;
    
    private void Button1_Click(object sender, System.EventArgs e) {
      this.Response.Redirect("Regist.aspx");
    }
    
    private void Button2_Click(object sender, System.EventArgs e) {
      System.Data.SqlClient.SqlConnection SqlConnection1;
      System.Data.SqlClient.SqlDataReader DataReader;
      System.Data.SqlClient.SqlCommand SqlCommand1;
      System.String cust;
      System.String pwd;
      byte[] salt;
      System.String strConnection;
      strConnection = ConfigurationSettings.AppSettings["ConnectionString"];
      SqlConnection1 = new System.Data.SqlClient.SqlConnection(strConnection);
      // Both fields must be non-empty; the first empty one writes a message and returns before the
      // connection is opened.
      if (string.CompareOrdinal(txtAdmin.Text, "") == 0) {
        base.Response.Write("用户名为空!");
        return;
      }
      else if (string.CompareOrdinal(txtPassword.Text, "") == 0) {
        base.Response.Write("密码为空!");
        return;
      }
      SqlCommand1 = new System.Data.SqlClient.SqlCommand("select CustomerID,Password from Customers where FullName=@FullName", SqlConnection1);
      SqlCommand1.Parameters.AddWithValue("@FullName", txtAdmin.Text);
      SqlConnection1.Open();
      DataReader = SqlCommand1.ExecuteReader();
      // Only the first row returned for the name is checked; no row means an unknown user.
      if (DataReader.Read()==false) {
        base.Response.Write("没用这个用户");
        SqlConnection1.Close();
        return;
      }
      else {
        cust = DataReader["CustomerID"].ToString();
        pwd = DataReader["Password"].ToString();
        // The stored value decodes to 48 bytes with the salt first, so shrinking the array to 16
        // leaves exactly the salt used at registration.
        salt = System.Convert.FromBase64String(pwd);
        System.Array.Resize(ref salt, 16);
        // Hashing the typed password with that salt rebuilds the whole base64 string, so a correct
        // password gives an exact ordinal match.
        if (string.CompareOrdinal(Regist.TWebForm1.HashPassword(txtPassword.Text, salt), pwd) != 0) {
          base.Response.Write("密码有错");
          SqlConnection1.Close();
          return;
        }
        SqlConnection1.Close();
        Session["CustomerID"] = cust;
        base.Response.Redirect("Default.aspx");
      }
    }
    
    private void Page_Load(object sender, System.EventArgs e) {
    }
    
    /// <summary>
    /// Handlers are wired before base.OnInit so they are attached before Load and click events
    /// fire.
    /// </summary>
    protected override void OnInit(System.EventArgs e) {
      this.InitializeComponent();
      base.OnInit(e);
    }
    static TWebForm1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LoginPage.Units.LoginPage).TypeHandle);
    }
    public TWebForm1() : base() {
    }
  }
}
