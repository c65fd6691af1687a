<%@ Control Language="C#" AutoEventWireup="false" Inherits="DotNetNuke.UI.UserControls.UrlControl" %>
<%-- Stand-in for DotNetNuke's URL picker: a plain text box. --%>
<asp:TextBox ID="txtUrl" runat="server" Columns="60" />
