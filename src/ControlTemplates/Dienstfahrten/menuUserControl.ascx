<%@ Control Language="C#" AutoEventWireup="true" Inherits="Dienstfahrten.ControlTemplates.Dienstfahrten.menuUserControl, Dienstfahrten" %>
<div class="dfMenu">
    <div id="dfDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton">
        <asp:LinkButton ID="Dienstfahrt_Menu" runat="server" Text="Dienstfahrt erfassen" CommandName="menuCommand" CommandArgument="dienstfahrt" OnCommand="menuButton_click" />
    </div>
    <div id="dlDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton">
        <asp:LinkButton ID="LinkButton1" runat="server" Text="Dienstfahrtenliste" CommandName="menuCommand" CommandArgument="liste" OnCommand="menuButton_click" />
    </div>
    <div id="konfDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton">
        <asp:LinkButton ID="LinkButton2" runat="server" Text="Einstellungen" CommandName="menuCommand" CommandArgument="konf" OnCommand="menuButton_click" />
    </div>
</div>
