/*
 * An ASP.NET SOAP service with a single web method that returns a fixed greeting. The
 * localhost.WebService1 unit class only makes sure the System unit's class constructor has run.
 */
using System;
using System.Web;
using System.Web.Services;
using Borland.Delphi;

namespace WebService1
{
  // The HelloWorld service behind the proxy localhost.WebService1.TWebService1.
  [WebService(Namespace="http://tempuri.org/")]
  [WebServiceBinding(Name="TWebService1Soap", Namespace="http://tempuri.org/")]
  public class TWebService1 : System.Web.Services.WebService
  {
    [WebMethod]
    public String HelloWorld() => "Hello World";
  }
}

namespace localhost.WebService1
{
  public class Unit
  {
    static Unit() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(Borland.Delphi.Units.System).TypeHandle );
  }
}
