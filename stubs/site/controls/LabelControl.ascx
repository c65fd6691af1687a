<%@ Control Language="C#" AutoEventWireup="false" Inherits="DotNetNuke.UI.UserControls.LabelControl" %>
<%-- Stand-in for DotNetNuke's label: the text of its ResourceKey. --%>
<asp:Label ID="lblLabel" runat="server" CssClass="SubHead" />
