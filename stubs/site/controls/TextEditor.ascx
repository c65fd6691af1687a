<%@ Control Language="C#" AutoEventWireup="false" Inherits="DotNetNuke.UI.UserControls.TextEditor" %>
<%-- Stand-in for DotNetNuke's HTML editor: a plain text box. --%>
<asp:TextBox ID="txtDesktopHTML" runat="server" TextMode="MultiLine" Rows="12" Columns="80" />
