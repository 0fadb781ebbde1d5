<%@ Page Language="C#" Inherits="adminZ_WebOter_WebAwardDateSetup" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>开奖日期设置</title><script src="admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="LabGameCaption" runat="server" /> 开奖日期设置</h3>
<table>
<tr><td>期号</td><td><asp:TextBox ID="Ttmwinno" runat="server" /></td></tr>
<tr><td>名称</td><td><asp:TextBox ID="TtmwinName" runat="server" /></td></tr>
<tr><td>开始时间</td><td><asp:TextBox ID="Ttmwinstart" runat="server" /> <input type="text" id="TtmwinstartTH" runat="server" size="2" />:<input type="text" id="TtmwinstartTM" runat="server" size="2" /></td></tr>
<tr><td>截止时间</td><td><asp:TextBox ID="Ttmwinend" runat="server" /> <input type="text" id="TtmwinendTH" runat="server" size="2" />:<input type="text" id="TtmwinendTM" runat="server" size="2" /></td></tr>
<tr><td>开奖时间</td><td><asp:TextBox ID="Ttmwindate" runat="server" /> <input type="text" id="TtmwindateTH" runat="server" size="2" />:<input type="text" id="TtmwindateTM" runat="server" size="2" /></td></tr>
</table>
<asp:Button ID="ButData" runat="server" Text="保存" OnClick="ButData_Click" />
<input type="button" id="CmdCancel" runat="server" value="返回" onclick="history.back()" />
</form>
</body>
</html>
