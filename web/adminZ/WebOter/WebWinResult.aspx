<%@ Page Language="C#" Inherits="adminZ_WebOter_WebWinResult" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>历史开奖</title><script src="admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="LabGameCaption" runat="server" /> 历史开奖
<a id="CmdAddWinResul" runat="server" visible="false" href="javascript:location.href='webAwardRecordAdd_Sd.aspx'+location.search">补录开奖</a></h3>
<p>第 <select id="DDPage" runat="server" onchange="goPage(this.value)"></select> 页 / 共 <asp:Label ID="ContSumPage" runat="server" /> 页</p>
<table id="TableA" runat="server" border="1">
<tr><td rowspan="2">期数</td><td rowspan="2">日期</td><td colspan="7">开奖号码</td></tr>
<tr><td>百</td><td>十</td><td>个</td><td>和值</td><td>A</td><td>B</td><td>C</td></tr>
</table>
</form>
</body>
</html>
