<%@ Page Language="C#" Inherits="adminZ_WebOter_admin_EditChip" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改注单</title><script src="admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h4>注单 <asp:Label ID="TableTit" runat="server" />　会员 <asp:Label ID="DLParentAdminId" runat="server" /></h4>
<table>
<tr><td>类型</td><td><select id="SelectTm" runat="server"></select><input type="hidden" id="TxtItemValue" runat="server" /></td></tr>
<tr><td>注单内容</td><td><asp:TextBox ID="TxttmnoMemo" runat="server" /></td></tr>
<tr><td>号码值</td><td><asp:TextBox ID="TxttmnoValue" runat="server" /></td></tr>
<tr><td>金额</td><td><asp:TextBox ID="Txttmwinje" runat="server" /></td></tr>
</table>
<asp:Button ID="ButData" runat="server" Text="保存" OnClick="ButData_Click" />
</form>
</body>
</html>
