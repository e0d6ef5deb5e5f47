/*
 * Client proxy for the HelloWorld SOAP operation at a fixed localhost address, sending
 * document/literal wrapped messages in the tempuri.org namespace. HelloWorld makes the call
 * synchronously, while BeginHelloWorld and EndHelloWorld split the same call into an asynchronous
 * pair joined by the returned IAsyncResult.
 */
using System;
using System.Web;
using System.Web.Services;
using static System.Decimal;
using static System.Math;
using Borland.Delphi;

namespace localhost.WebService1
{
  [System.Diagnostics.DebuggerStepThrough()]
  [System.ComponentModel.DesignerCategory("code")]
  [WebServiceBinding(Name="TWebService1Soap", Namespace="http://tempuri.org/")]
  public class TWebService1 : System.Web.Services.Protocols.SoapHttpClientProtocol
  {
    /// <summary>
    /// Every new proxy starts at this address, and callers may reassign Url before invoking.
    /// </summary>
    public TWebService1() => this.Url = "http://localhost/HelloWorld/WebService1.asmx";

    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HelloWorld", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public String HelloWorld()
    {
      object[] Results = this.Invoke( "HelloWorld", new object[] {});
      // The operation sends no arguments and reads one result, and the as cast yields null rather
      // than throwing when that result is not a string.
      return ( (Results[0]) as String);
    }

    public IAsyncResult BeginHelloWorld( AsyncCallback callback, Object asyncState ) => this.BeginInvoke( "HelloWorld", new object[] {}, callback, asyncState );

    public String EndHelloWorld( IAsyncResult asyncResult )
    {
      object[] results = this.EndInvoke( asyncResult);
      // Must receive the IAsyncResult from BeginHelloWorld, and the result is read the same way as
      // in HelloWorld.
      return ( (results[0]) as String);
    }

    static TWebService1() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(Unit).TypeHandle );

    [System.Runtime.InteropServices.ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTWebService1 : Borland.Delphi.System._TClass
    {
      public static MetaTWebService1 Instance;
      public MetaTWebService1() => FInstanceTypeHandle = typeof(TWebService1).TypeHandle;

      static MetaTWebService1()
      {
        // Creates the shared Instance, then ensures TWebService1's static constructor, and through
        // it the Unit class constructor, has run.
        Instance = new MetaTWebService1();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(TWebService1).TypeHandle );
      }

      public virtual Object __n44d8890f883820620ec58307() => new TWebService1();
    } // class MetaTWebService1
  }
}
