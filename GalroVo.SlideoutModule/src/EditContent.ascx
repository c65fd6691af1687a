<%@ Control Language="C#" AutoEventWireup="true" Inherits="GalroVo.SlideoutModule.EditContent" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register TagPrefix="dnn" TagName="TextEditor" Src="~/controls/TextEditor.ascx" %>
<table class="galrovo-form">
    <tr>
        <td><dnn:Label ID="lblDisplayType" runat="server" ResourceKey="lblDisplayType" /></td>
        <td>
            <asp:RadioButtonList ID="rblDisplayType" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblDisplayType_SelectedIndexChanged">
                <asp:ListItem Value="0">HTML</asp:ListItem>
                <asp:ListItem Value="1">Module</asp:ListItem>
            </asp:RadioButtonList>
        </td>
    </tr>
    <tr id="trHtml" runat="server">
        <td><dnn:Label ID="lblContent" runat="server" ResourceKey="lblContent" /></td>
        <td><dnn:TextEditor ID="rtxtContent" runat="server" /></td>
    </tr>
</table>
<asp:Panel ID="plModule" runat="server">
    <table class="galrovo-form">
        <tr>
            <td><dnn:Label ID="lblTabName" runat="server" ResourceKey="lblTabName" /></td>
            <td><asp:DropDownList ID="drpTabName" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpTabName_SelectedIndexChanged" /></td>
        </tr>
        <tr>
            <td><dnn:Label ID="lblModuleName" runat="server" ResourceKey="lblModuleName" /></td>
            <td><asp:DropDownList ID="drpModuleName" runat="server" /></td>
        </tr>
    </table>
</asp:Panel>
<asp:LinkButton ID="lbSave" runat="server" CssClass="galrovo-button" OnClick="lbSave_Click"><asp:Image ID="Image4" runat="server" ImageUrl="Images/save.png" AlternateText="" /><asp:Label ID="Label1" runat="server" Text="Save" /></asp:LinkButton>
