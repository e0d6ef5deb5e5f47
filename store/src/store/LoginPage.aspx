<%@ Page Language="C#" AutoEventWireup="false" ContentType="text/html; charset=utf-8" Inherits="LoginPage.TWebForm1" %>
<html>
<head><title>用户登录</title></head>
<body>
  <form runat="server">
    <p>用户名：<asp:TextBox id="txtAdmin" runat="server" /></p>
    <p>密&nbsp;&nbsp;码：<asp:TextBox id="txtPassword" runat="server" TextMode="Password" /></p>
    <p><asp:Button id="Button2" runat="server" Text="登录" /> <asp:Button id="Button1" runat="server" Text="注册" /></p>
  </form>
</body>
</html>
