<%@ Page Language="C#" AutoEventWireup="false" Inherits="DotNetNuke.Framework.DefaultPage" %>
<%-- Stand-in for DotNetNuke's Default.aspx: the head the modules add to, the tabs and the content pane. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Site</title>
    <script type="text/javascript" src="/Resources/Shared/Scripts/jquery/jquery.min.js"></script>
    <style type="text/css">.tab { margin-right: 1em; }</style>
    <asp:PlaceHolder ID="CSS" runat="server" />
</head>
<body>
    <form id="Form" runat="server">
        <div class="tabs"><asp:PlaceHolder ID="TabLinks" runat="server" />
            <asp:TextBox ID="search" runat="server" /><asp:Button ID="btnSearch" runat="server" Text="Search" /></div>
        <asp:PlaceHolder ID="ContentPane" runat="server" />
    </form>
</body>
</html>
