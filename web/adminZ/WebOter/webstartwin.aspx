<%@ Page Language="C#" Inherits="adminZ_WebOter_webstartwin" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>计算派奖</title><script src="admin.js"></script></head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="LabGameCaption" runat="server" /> 计算派奖</h3>
<table id="Table1" runat="server">
<tr><td id="TD1" runat="server" colspan="3"></td></tr>
<tr><td><asp:TextBox ID="TextBox1" runat="server" Width="30" /></td><td><asp:TextBox ID="TextBox2" runat="server" Width="30" /></td><td><asp:TextBox ID="TextBox3" runat="server" Width="30" /></td></tr>
</table>
<table id="TableA" runat="server">
<tr><td>和值</td><td><asp:TextBox ID="TmSum" runat="server" Width="30" /></td><td>A</td><td><asp:TextBox ID="TmZmAXa" runat="server" Width="30" /></td><td>B</td><td><asp:TextBox ID="TmZmBXa" runat="server" Width="30" /></td><td>C</td><td><asp:TextBox ID="TmZmCXa" runat="server" Width="30" /></td></tr>
<tr><td id="Msgbox" runat="server" colspan="8"></td></tr>
</table>
<asp:Button ID="ButDataWin" runat="server" Text="计算派奖" OnClick="ButDataWin_Click" />
</form>
</body>
</html>
