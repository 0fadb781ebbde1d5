<%@ Page Language="C#" Inherits="adminZ_WebOter_WebAwardNext" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>下期开奖设置</title><script src="admin.js"></script></head>
<body>
<form id="form1" runat="server">
<input type="hidden" name="DelWinNoRow" />
<h3><asp:Label ID="LabGameCaption" runat="server" /> 下期开奖设置　服务器时间：<span id="ServerDate" runat="server"></span></h3>
<asp:Label ID="labMsgbox" runat="server" ForeColor="Red" />
<table>
<tr><td>期号</td><td><asp:TextBox ID="Ttmwinno" runat="server" /></td></tr>
<tr><td>名称</td><td><asp:TextBox ID="TtmwinName" runat="server" /></td></tr>
<tr><td>开始时间</td><td><asp:TextBox ID="Ttmwinstart" runat="server" /> <input type="text" id="TtmwinstartTH" runat="server" size="2" />:<input type="text" id="TtmwinstartTM" runat="server" size="2" /></td></tr>
<tr><td>截止时间</td><td><asp:TextBox ID="Ttmwinend" runat="server" /> <input type="text" id="TtmwinendTH" runat="server" size="2" />:<input type="text" id="TtmwinendTM" runat="server" size="2" /></td></tr>
<tr><td>开奖时间</td><td><asp:TextBox ID="Ttmwindate" runat="server" /> <input type="text" id="TtmwindateTH" runat="server" size="2" />:<input type="text" id="TtmwindateTM" runat="server" size="2" /></td></tr>
<tr><td>开奖信息网址</td><td><input type="text" id="TxtUrlWinNoInfo" runat="server" /></td></tr>
<tr><td></td><td><asp:CheckBox ID="ChkAutoextPlayWin" runat="server" Text="自动计算派奖" /> <asp:CheckBox ID="ChkAutoextClearZreo" runat="server" Text="自动清零" /></td></tr>
<tr><td></td><td><asp:Button ID="ButData" runat="server" Text="保存下期设置" OnClick="ButData_Click" /> <input type="button" id="CmdCancel" runat="server" value="返回" onclick="history.back()" /></td></tr>
<tr><td>公告</td><td><asp:TextBox ID="Ttmwinmemo" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>管理信息</td><td><asp:TextBox ID="TtmManageMemo" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>修改时间</td><td><asp:TextBox ID="TManageDate" runat="server" ReadOnly="true" /></td></tr>
<tr><td></td><td><asp:Button ID="ButEssage" runat="server" Text="保存信息" OnClick="ButEssage_Click" /></td></tr>
</table>
<table>
<thead><tr><th>期号</th><th>名称</th><th>开奖时间</th><th>开始时间</th><th>截止时间</th><th>操作员</th><th>状态</th><th>操作</th></tr></thead>
<tbody id="MyTbody" runat="server"></tbody>
</table>
</form>
</body>
</html>
