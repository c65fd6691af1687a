<%@ Control Language="C#" AutoEventWireup="true" Inherits="GalroVo.SlideoutModule.License" %>
<table class="galrovo-form">
    <tr>
        <td class="SubHead"><asp:Label ID="lblCurrentStatus" runat="server" Text="Current Status:" /></td>
        <td><asp:Literal ID="lblCurrentStatusShow" runat="server" /></td>
    </tr>
    <tr>
        <td class="SubHead"><asp:Label ID="lblInvoiceNumber" runat="server" Text="Invoice Number:" /></td>
        <td>
            <asp:TextBox ID="txtInvoiceNumber" runat="server" />
            <asp:Button ID="lbActive" runat="server" Text="Activate" OnClick="lbActive_Click" />
        </td>
    </tr>
</table>
