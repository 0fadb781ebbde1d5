<%@ Page Language="C#" Inherits="adminZ_WebOter_webstartaward" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>开奖摇珠</title><script src="admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="LabGameCaption" runat="server" /> 开奖摇珠</h3>
<table id="Table1" runat="server">
<tr><td colspan="3"></td></tr>
<tr><td><asp:TextBox ID="TextBox1" runat="server" Width="30" /></td><td><asp:TextBox ID="TextBox2" runat="server" Width="30" /></td><td><asp:TextBox ID="TextBox3" runat="server" Width="30" /></td></tr>
</table>
<p>和值 <asp:TextBox ID="TmSum" runat="server" Width="30" /> A <asp:TextBox ID="TmZmAXa" runat="server" Width="30" /> B <asp:TextBox ID="TmZmBXa" runat="server" Width="30" /> C <asp:TextBox ID="TmZmCXa" runat="server" Width="30" />
<asp:TextBox ID="TmNoN" runat="server" Text="0" style="display:none" /></p>
<p><asp:Button ID="Ball0" runat="server" Text="0" CommandName="0" OnCommand="bA_Command" />
<asp:Button ID="Ball1" runat="server" Text="1" CommandName="1" OnCommand="bA_Command" />
<asp:Button ID="Ball2" runat="server" Text="2" CommandName="2" OnCommand="bA_Command" />
<asp:Button ID="Ball3" runat="server" Text="3" CommandName="3" OnCommand="bA_Command" />
<asp:Button ID="Ball4" runat="server" Text="4" CommandName="4" OnCommand="bA_Command" />
<asp:Button ID="Ball5" runat="server" Text="5" CommandName="5" OnCommand="bA_Command" />
<asp:Button ID="Ball6" runat="server" Text="6" CommandName="6" OnCommand="bA_Command" />
<asp:Button ID="Ball7" runat="server" Text="7" CommandName="7" OnCommand="bA_Command" />
<asp:Button ID="Ball8" runat="server" Text="8" CommandName="8" OnCommand="bA_Command" />
<asp:Button ID="Ball9" runat="server" Text="9" CommandName="9" OnCommand="bA_Command" /></p>
<p><asp:Button ID="TmCancel" runat="server" Text="取消" OnClick="TmCancel_Click" /> <asp:Button ID="TmOk" runat="server" Text="完成" OnClick="TmOk_Click" /></p>
</form>
</body>
</html>
