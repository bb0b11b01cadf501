<%@ Control Language="C#" AutoEventWireup="true" Inherits="Dienstfahrten.Dienstfahrten.DienstfahrtenUserControl, Dienstfahrten" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<div id="DienstfahrtenSeiteDiv" runat="server" visible="false">
    <h3 class="ms-standardheader"><asp:Literal ID="Literal4" runat="server" Text="Favoriten" /></h3>
    <SharePoint:SPGridView ID="grdFavoriten" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" AllowSorting="true"
        OnRowDataBound="TemplateUpdate_grdFavoriten" OnPageIndexChanging="grdViewFavoriten_PageIndexChanging" OnSorting="gridViewFavoriten_Sorting">
        <Columns>
            <asp:TemplateField><ItemTemplate>
                <asp:ImageButton ID="imgbtnDelFavorit" runat="server" AlternateText="Favorit löschen" CommandName="btnDelFavorit" CommandArgument='<%# Eval("ID") %>' OnCommand="btnFavorit_click" />
            </ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Von" HeaderText="Von" SortExpression="Von" />
            <asp:BoundField DataField="Nach" HeaderText="Nach" SortExpression="Nach" />
            <asp:BoundField DataField="Einfach" HeaderText="Einfach (km)" SortExpression="Einfach" />
            <asp:BoundField DataField="Gesamt" HeaderText="Gesamt (km)" SortExpression="Gesamt" />
            <asp:TemplateField><ItemTemplate>
                <asp:ImageButton ID="imgbtnGetDienstfahrt" runat="server" AlternateText="Favorit laden" CommandName="btnGetDienstfahrt" CommandArgument='<%# Eval("ID") %>' OnCommand="btnFavorit_click" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </SharePoint:SPGridView>

    <h3 class="ms-standardheader"><asp:Literal ID="Literal1" runat="server" Text="Neue Dienstfahrt" />
        <asp:ImageButton ID="Favorit" runat="server" AlternateText="Als Favorit speichern" OnClick="btnSaveFavorit_click" /></h3>
    <table>
        <tr><td><asp:Literal ID="Literal2" runat="server" Text="Datum (TT.MM.JJJJ)" /></td>
            <td><SharePoint:DateTimeControl ID="inputDatum" runat="server" /> <asp:Label ID="lblinputDatumError" runat="server" CssClass="fehler" Text="Bitte ein Datum eingeben." /><asp:Literal ID="Literal10" runat="server" /></td></tr>
        <tr><td><asp:Literal ID="Literal3" runat="server" Text="Von" /></td>
            <td><asp:TextBox ID="inputVon" runat="server" /> <asp:Label ID="lblinputVonError" runat="server" CssClass="fehler" Text="Bitte den Startort eingeben." /><asp:Literal ID="Literal14" runat="server" /></td></tr>
        <tr><td><asp:Literal ID="Literal5" runat="server" Text="Nach" /></td>
            <td><asp:TextBox ID="inputNach" runat="server" /> <asp:Label ID="lblinputNachError" runat="server" CssClass="fehler" Text="Bitte das Ziel eingeben." /><asp:Literal ID="Literal8" runat="server" /></td></tr>
        <tr><td><asp:Literal ID="Literal6" runat="server" Text="Strecke einfach (km)" /></td>
            <td><asp:TextBox ID="inputStreckeEinfach" runat="server" /> <asp:Label ID="lblinputStreckeEinfachError" runat="server" CssClass="fehler" Text="Bitte eine Strecke in km größer 0 eingeben." /><asp:Literal ID="Literal9" runat="server" /></td></tr>
        <tr><td><asp:Literal ID="Literal7" runat="server" Text="Hin- und Rückfahrt" /></td>
            <td><asp:CheckBox ID="cbxGesamt" runat="server" /></td></tr>
    </table>
    <asp:ImageButton ID="imgSaveDienstfahrt" runat="server" AlternateText="Dienstfahrt speichern" OnClick="btnSaveDienstfahrt_click" />
    <asp:Label ID="lblsaveDienstfahrtInfo" runat="server" CssClass="info" />

    <h3 class="ms-standardheader"><asp:Literal ID="Literal12" runat="server" Text="Dienstfahrten des aktuellen Jahres" /></h3>
    <SharePoint:SPGridView ID="grdDienstfahrtenAktuell" runat="server" AutoGenerateColumns="false" OnRowDataBound="TemplateUpdate_grdDienstfahrtenAktuell">
        <Columns>
            <asp:TemplateField><ItemTemplate>
                <asp:ImageButton ID="imgbtnDelDienstfahrt" runat="server" AlternateText="Dienstfahrt löschen" CommandName="btndfDeleteDienstfahrt" CommandArgument='<%# Eval("ID") %>' OnCommand="btndfDeleteDienstfahrt_click" />
            </ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Datum" HeaderText="Datum" DataFormatString="{0:dd.MM.yyyy}" />
            <asp:BoundField DataField="Von" HeaderText="Von" />
            <asp:BoundField DataField="Nach" HeaderText="Nach" />
            <asp:BoundField DataField="Einfach" HeaderText="Einfach (km)" />
            <asp:BoundField DataField="Gesamt" HeaderText="Gesamt (km)" />
        </Columns>
    </SharePoint:SPGridView>
    <p><asp:Literal ID="Literal11" runat="server" Text="Summierte Strecke (km): " /><asp:Label ID="lbldfSummierteStrecke" runat="server" /></p>
    <asp:Button ID="btndfVerschicken" runat="server" OnClick="btnVerschicken_click" />
    <asp:Label ID="lbldfbtnVerschickenInfo" runat="server" CssClass="info" />
</div>
