<%@ Page Language="C#" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>开奖管理 - 登录</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>帐号</td><td><asp:TextBox ID="TxtAdminId" runat="server" /></td></tr>
<tr><td>密码</td><td><asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" /></td></tr>
<tr><td></td><td><asp:Button ID="ButLogin" runat="server" Text="登录" OnClick="ButLogin_Click" /> <asp:Label ID="LabMsg" runat="server" ForeColor="Red" /></td></tr>
</table>
</form>
</body>
</html>
