<%@ Control Language="C#" AutoEventWireup="true" Inherits="GalroVo.SlideoutModule.OptionSettings" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="dnn" TagName="URL" Src="~/controls/URLControl.ascx" %>
<table class="galrovo-form">
    <tr>
        <td><dnn:Label ID="lblPanelPosition" runat="server" ResourceKey="lblPanelPosition" /></td>
        <td>
            <asp:RadioButtonList ID="rblPanelPosition" runat="server" RepeatDirection="Horizontal">
                <asp:ListItem Value="left">Left</asp:ListItem>
                <asp:ListItem Value="right">Right</asp:ListItem>
            </asp:RadioButtonList>
        </td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblPanelWidth" runat="server" ResourceKey="lblPanelWidth" /></td>
        <td><asp:TextBox ID="txtPanelWidth" runat="server" /> px</td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblPanelHeight" runat="server" ResourceKey="lblPanelHeight" /></td>
        <td><asp:TextBox ID="txtPanelHeight" runat="server" /> px</td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblTop" runat="server" ResourceKey="lblTop" /></td>
        <td><asp:TextBox ID="txtTop" runat="server" /> px</td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblSlideoutSpeed" runat="server" ResourceKey="lblSlideoutSpeed" /></td>
        <td><asp:TextBox ID="txtSlideoutSpeed" runat="server" /> ms</td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblExpandIcon" runat="server" ResourceKey="lblExpandIcon" /></td>
        <td><dnn:URL ID="ucExpandIcon" runat="server" /><asp:Image ID="imgExpandIcon" runat="server" AlternateText="" /></td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblExpandedInDefault" runat="server" ResourceKey="lblExpandedInDefault" /></td>
        <td><asp:CheckBox ID="cbExpandedInDefault" runat="server" /></td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblHiddenModuleInMobileDevice" runat="server" ResourceKey="lblHiddenModuleInMobileDevice" /></td>
        <td><asp:CheckBox ID="cbHiddenModuleInMobileDevice" runat="server" /></td>
    </tr>
    <tr>
        <td><dnn:Label ID="lblStyle" runat="server" ResourceKey="lblStyle" /></td>
        <td><asp:TextBox ID="txtStyle" runat="server" TextMode="MultiLine" Rows="10" Columns="70" /></td>
    </tr>
</table>
<asp:LinkButton ID="lbSave" runat="server" CssClass="galrovo-button" OnClick="lbSave_Click"><asp:Image ID="Image4" runat="server" ImageUrl="Images/save.png" AlternateText="" /><asp:Label ID="Label1" runat="server" Text="Save" /></asp:LinkButton>
