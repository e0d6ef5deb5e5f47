/*
 * Renders a page that calls the HelloWorld web service synchronously during Load and writes the
 * reply, wrapped in a size-6 font tag, straight into the response. OnInit attaches Page_Load
 * before the base page initialises.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using localhost.WebService1;
using static System.Decimal;
using static System.Math;
using Borland.Delphi;

namespace WebForm1
{
  public class TWebForm1: System.Web.UI.Page
  {
    void InitializeComponent() => this.Load +=  (new EventHandler(Page_Load));

    void Page_Load(  Object sender, EventArgs e )
    {
      localhost.WebService1.TWebService1 ws;
      ws = new localhost.WebService1.TWebService1();
      String msg = "<font size=6>";
      // The page waits here for the service reply, and a null reply concatenates as empty text.
      msg = msg + ws.HelloWorld();
      msg = msg + "</font>";
      this.Response.Write( msg );
    }

    protected override void OnInit( EventArgs e )
    {
      this.InitializeComponent();
      base.OnInit( e );
    }

    /// <summary>
    /// Makes sure the Unit type's class constructor has run before TWebForm1 is used.
    /// </summary>
    static TWebForm1() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(Unit).TypeHandle );

    [System.Runtime.InteropServices.ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTWebForm1 : Borland.Delphi.System._TClass
    {
      public static MetaTWebForm1 Instance;
      public MetaTWebForm1() => FInstanceTypeHandle = typeof(TWebForm1).TypeHandle;

      static MetaTWebForm1()
      {
        Instance = new MetaTWebForm1();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(TWebForm1).TypeHandle );
      }

      public virtual Object __n44d8890f883820620ec58307() => new TWebForm1();
    } // class MetaTWebForm1
  }
}
