<%@ Page Language="C#" Inherits="adminZ_WebOter_webAwardRecordAdd_Sd" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>补录开奖</title><script src="admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="LabGameCaption" runat="server" /> 补录开奖</h3>
<table>
<tr><td>期号</td><td><asp:TextBox ID="Ttmwinno" runat="server" /></td></tr>
<tr><td>开奖日期</td><td><asp:TextBox ID="Ttmwindate" runat="server" /></td></tr>
<tr><td>名称</td><td><asp:TextBox ID="TtmwinName" runat="server" /></td></tr>
<tr><td>开奖号码</td><td><asp:TextBox ID="TextBox1" runat="server" Width="30" onkeyup="count_digits()" /> <asp:TextBox ID="TextBox2" runat="server" Width="30" onkeyup="count_digits()" /> <asp:TextBox ID="TextBox3" runat="server" Width="30" onkeyup="count_digits()" />
<asp:TextBox ID="TmNoN" runat="server" Text="0" style="display:none" /></td></tr>
</table>
<asp:Button ID="TmOk" runat="server" Text="写入" OnClick="TmOk_Click" />
</form>
</body>
</html>
