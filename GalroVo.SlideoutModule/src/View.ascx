<%@ Control Language="C#" AutoEventWireup="true" Inherits="GalroVo.SlideoutModule.View" %>
<asp:Label ID="lblMessage" runat="server" CssClass="Normal" />
<asp:Panel ID="plHiddenInMobile" runat="server" Visible="false">
    <style type="text/css">@media (max-width: 767px) { #slideout<%= ModuleId %> { display: none; } }</style>
</asp:Panel>
<div id="slideout<%= ModuleId %>" class="slideout-panel slideout-<%= SettingsrblPanelPosition %>"
    style="position: fixed; z-index: 1000; top: <%= Top %>px; <%= SettingsrblPanelPosition %>: -<%= PanelWidth %>px; width: <%= PanelWidth %>px; height: <%= PanelHeight %>px;">
    <div class="slideout-content" style="height: 100%; overflow: auto;">
        <asp:Panel ID="plLicense" runat="server">
            <asp:PlaceHolder ID="phContent" runat="server" />
        </asp:Panel>
        <asp:Literal ID="litLicense" runat="server" />
    </div>
    <div class="slideout-handle" style="position: absolute; top: 0; <%= SettingsrblPanelPosition %>: 100%; cursor: pointer;">
        <asp:Image ID="imgExpandIcon" runat="server" AlternateText="" />
    </div>
</div>
<script type="text/javascript">
    jQuery(function ($) {
        var panel = $("#slideout<%= ModuleId %>"), side = "<%= SettingsrblPanelPosition %>";
        var width = <%= PanelWidth %>, speed = <%= SettingstxtSlideoutSpeed %>, open = <%= SettingscbExpandedInDefault %>;
        if (open) {
            panel.css(side, 0);
        }
        panel.children(".slideout-handle").on("click", function () {
            var position = {};
            position[side] = open ? -width : 0;
            open = !open;
            panel.stop().animate(position, speed);
        });
    });
</script>
