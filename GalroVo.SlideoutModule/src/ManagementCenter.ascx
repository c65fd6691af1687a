<%@ Control Language="C#" AutoEventWireup="true" Inherits="GalroVo.SlideoutModule.ManagementCenter" %>
<asp:PlaceHolder ID="phScript" runat="server" />
<div class="galrovo-mc">
    <div class="galrovo-mc-header">
        <span class="Head"><asp:Literal ID="litModuleTitle" runat="server" /></span>
        <span class="Normal">Version <asp:Literal ID="litModuleVersion" runat="server" /></span>
        <asp:HyperLink ID="hyUpdate" runat="server" Visible="false" Target="_blank">Update to <asp:Label ID="lblVersion" runat="server" /></asp:HyperLink>
        <asp:LinkButton ID="lbBack" runat="server" CssClass="galrovo-button" CausesValidation="false" OnClick="lbBack_Click"><asp:Label ID="lblBack" runat="server" Text="Back" /></asp:LinkButton>
    </div>
    <asp:Label ID="lblMessage" runat="server" CssClass="galrovo-message" />
    <div class="ui-tabs ui-widget ui-widget-content ui-corner-all">
        <ul class="ui-tabs-nav ui-helper-reset ui-helper-clearfix ui-widget-header ui-corner-all">
            <asp:Literal ID="LiJqueryTabs" runat="server" />
        </ul>
        <asp:Repeater ID="rpJqueryPanels" runat="server" OnItemDataBound="rpJqueryPanels_OnItemDataBound">
            <ItemTemplate>
                <asp:Literal ID="LiContainer" runat="server" />
                <asp:PlaceHolder ID="phContainer" runat="server" />
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </div>
</div>
