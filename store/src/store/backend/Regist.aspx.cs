/*
 * Registers a new customer: the first button validates the form, stores the name, email address
 * and a salted password hash in the Customers table, then redirects to the login page; the second
 * button returns to Default.aspx. HashPassword is shared with the login page, which recovers the
 * salt from the stored value and recomputes the hash to compare.
 */
namespace Regist {
  using System;
  using System.Configuration;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Data.SqlClient;
  [Borland.Delphi.TUnitName("Regist")]
  public class TWebForm1 : System.Web.UI.Page {
    private void InitializeComponent() {    
      this.Button1.Click += new System.EventHandler(this.Button1_Click);
      this.Button2.Click += new System.EventHandler(this.Button2_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.TextBox Name;
    protected System.Web.UI.WebControls.Label Label5;
    protected System.Web.UI.WebControls.TextBox Email;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.TextBox PassWord;
    protected System.Web.UI.WebControls.Label Label4;
    protected System.Web.UI.WebControls.TextBox CkPwd;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button Button2;

    private void Button2_Click(object sender, System.EventArgs e) {
      Response.Redirect("Default.aspx");
    }

    private void Button1_Click(object sender, System.EventArgs e) {
      System.Data.SqlClient.SqlConnection SqlConnection1;
      System.Data.SqlClient.SqlCommand SqlCommand1;
      System.String strConnection;
      System.String strInsert;
      byte[] salt;
      strConnection = ConfigurationSettings.AppSettings["ConnectionString"];
      SqlConnection1 = new System.Data.SqlClient.SqlConnection(strConnection);
      // Checks run in the order name, email, password, confirmation; the first failure writes a
      // message and returns with nothing inserted.
      if (string.CompareOrdinal(Name.Text, "") == 0) {
        Response.Write("姓名不能为空!");
        return;
      }
      if (string.CompareOrdinal(Email.Text, "") == 0) {
        Response.Write("电邮不能为空!");
        return;
      }
      if (string.CompareOrdinal(PassWord.Text, "") == 0) {
        Response.Write("密码不能为空!");
        return;
      }
      // The confirmation must match the password exactly, case included.
      if (string.CompareOrdinal(PassWord.Text, CkPwd.Text) != 0) {
        Response.Write("密码不一致!");
        return;
      }
      strInsert = "insert into Customers(FullName,EmailAddress,Password) values(@FullName,@EmailAddress,@Password)";
      SqlCommand1 = new System.Data.SqlClient.SqlCommand(strInsert, SqlConnection1);
      SqlCommand1.Parameters.AddWithValue("@FullName", Name.Text);
      SqlCommand1.Parameters.AddWithValue("@EmailAddress", Email.Text);
      // A fresh 16-byte random salt per registration, so equal passwords are stored as different
      // strings.
      salt = new byte[16];
      new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(salt);
      SqlCommand1.Parameters.AddWithValue("@Password", HashPassword(PassWord.Text, salt));
      SqlConnection1.Open();
      SqlCommand1.ExecuteNonQuery();
      SqlConnection1.Close();
      Response.Redirect("LoginPage.aspx");
    }
    
    // The stored password: its 16-byte salt, then the PBKDF2-SHA256 hash of the password with that salt, in base64.
    internal static System.String HashPassword(System.String password, byte[] salt) {
      // 16 salt bytes plus 32 derived bytes; 48 bytes encode to a 64-character base64 string with
      // no padding.
      byte[] stored = new byte[48];
      // Callers pass a 16-byte salt; the derived key is written from offset 16, so any longer salt
      // would be overwritten.
      salt.CopyTo(stored, 0);
      // 100,000 PBKDF2 iterations with SHA-256, taking 32 bytes; login gets identical parameters
      // by calling this same method.
      new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt, 100000, System.Security.Cryptography.HashAlgorithmName.SHA256).GetBytes(32).CopyTo(stored, 16);
      return System.Convert.ToBase64String(stored);
    }
    
    private void Page_Load(object sender, System.EventArgs e) {
    }
    
    protected override void OnInit(System.EventArgs e) {
      this.InitializeComponent();
      base.OnInit(e);
    }
    /// <summary>
    /// Forces the static initializer of Regist.Units.Regist to run before this page class is used.
    /// </summary>
    static TWebForm1() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Regist.Units.Regist).TypeHandle);
    }
    public TWebForm1() : base() {
    }
  }
}
