<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="MenuToolsBar" Src="~/adminZ/MWebOter/WebSetup/Pl/MenuToolsBar.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>开奖管理</title></head>
<body>
<uc:MenuToolsBar ID="MenuToolsBar1" runat="server" GameCaption="开奖管理" ItmeChooseName="D3WebAwardNext" />
</body>
</html>
