<%@ Control Language="C#" Inherits="adminZ_MWebOter_WebSetup_Pl_MenuToolsBar" %>
<style>.ClickChipChooseClose { font-weight: bold; background: #ffcc66; }</style>
<h3><asp:Label ID="LabGameCaption" runat="server" /></h3>
<p>福彩：
<a id="D3WebAwardNext" runat="server" href="~/adminZ/WebOter/WebAwardNext.aspx?gt=d3">下期设置</a> |
<a id="D3WebAwardDateSetup" runat="server" href="~/adminZ/WebOter/WebAwardDateSetup.aspx?gt=d3">开奖日期</a> |
<a id="D3webstartaward" runat="server" href="~/adminZ/WebOter/webstartaward.aspx?gt=d3">开奖摇珠</a> |
<a id="D3webstartwin" runat="server" href="~/adminZ/WebOter/webstartwin.aspx?gt=d3">计算派奖</a> |
<a id="D3WebWinResult" runat="server" href="~/adminZ/WebOter/WebWinResult.aspx?gt=d3">历史开奖</a> |
<a id="D3webAwardRecordAdd_Sd" runat="server" href="~/adminZ/WebOter/webAwardRecordAdd_Sd.aspx?gt=d3">补录开奖</a> |
<a id="D3ztoday_chip_list" runat="server" href="~/adminZ/WebOter/ztoday_chip_list.aspx?gt=d3">今日注单</a></p>
<p>體彩：
<a id="P3WebAwardNext" runat="server" href="~/adminZ/WebOter/WebAwardNext.aspx?gt=p3">下期设置</a> |
<a id="P3WebAwardDateSetup" runat="server" href="~/adminZ/WebOter/WebAwardDateSetup.aspx?gt=p3">开奖日期</a> |
<a id="P3webstartaward" runat="server" href="~/adminZ/WebOter/webstartaward.aspx?gt=p3">开奖摇珠</a> |
<a id="P3webstartwin" runat="server" href="~/adminZ/WebOter/webstartwin.aspx?gt=p3">计算派奖</a> |
<a id="P3WebWinResult" runat="server" href="~/adminZ/WebOter/WebWinResult.aspx?gt=p3">历史开奖</a> |
<a id="P3webAwardRecordAdd_Sd" runat="server" href="~/adminZ/WebOter/webAwardRecordAdd_Sd.aspx?gt=p3">补录开奖</a> |
<a id="P3ztoday_chip_list" runat="server" href="~/adminZ/WebOter/ztoday_chip_list.aspx?gt=p3">今日注单</a></p>
