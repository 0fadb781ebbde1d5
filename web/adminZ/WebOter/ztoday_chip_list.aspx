<%@ Page Language="C#" Inherits="adminZ_WebOter_ztoday_chip_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>今日注单</title><script src="admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="LabGameCaption" runat="server" /> 今日注单</h3>
<p>第 <select id="DDPage" runat="server" onchange="goPage(this.value)"></select> 页 / 共 <asp:Label ID="ContSumPage" runat="server" /> 页
　刷新 <select id="retime" runat="server" onchange="clearTimeout(window.rt); if (this.value > 0) window.rt = setTimeout('location.reload()', this.value * 1000)"><option value="0">不刷新</option><option value="30">30秒</option><option value="60">60秒</option></select> <asp:Label ID="LabReftime" runat="server" /></p>
<table id="TableA" runat="server" border="1">
<tr><td>会员</td><td>注单号</td><td>彩类</td><td>注单</td><td>级别</td><td>类型</td><td>金额</td><td>可赢</td></tr>
</table>
</form>
</body>
</html>
