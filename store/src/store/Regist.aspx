<%@ Page Language="C#" AutoEventWireup="false" ContentType="text/html; charset=utf-8" Inherits="Regist.TWebForm1" %>
<html>
<head><title>用户注册</title></head>
<body>
  <form runat="server">
    <p><asp:Label id="Label1" runat="server" Text="姓名：" /><asp:TextBox id="Name" runat="server" /></p>
    <p><asp:Label id="Label5" runat="server" Text="电邮：" /><asp:TextBox id="Email" runat="server" /></p>
    <p><asp:Label id="Label3" runat="server" Text="密码：" /><asp:TextBox id="PassWord" runat="server" TextMode="Password" /></p>
    <p><asp:Label id="Label4" runat="server" Text="确认密码：" /><asp:TextBox id="CkPwd" runat="server" TextMode="Password" /></p>
    <p><asp:Button id="Button1" runat="server" Text="注册" /> <asp:Button id="Button2" runat="server" Text="返回" /></p>
  </form>
</body>
</html>
