<%@ Page Language="C#" AutoEventWireup="false" ContentType="text/html; charset=utf-8" Inherits="Default.TWebForm1" %>
<html>
<head><title>网上商店</title></head>
<body>
  <h1>网上商店</h1>
</body>
</html>
