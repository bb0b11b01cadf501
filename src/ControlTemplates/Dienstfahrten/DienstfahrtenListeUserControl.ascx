<%@ Control Language="C#" AutoEventWireup="true" Inherits="Dienstfahrten.ControlTemplates.Dienstfahrten.DienstfahrtenListeUserControl, Dienstfahrten" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<div id="DienstfahrtenListeSeiteDiv" runat="server" visible="false">
    <h3 class="ms-standardheader"><asp:Literal ID="Literal4" runat="server" Text="Zeitraum" /></h3>
    <div class="dfZeitraeume">
        <div id="ajDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton3" runat="server" Text="Aktuelles Jahr" CommandArgument="aj" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="aqDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton14" runat="server" Text="Aktuelles Quartal" CommandArgument="aq" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="amDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton19" runat="server" Text="Aktueller Monat" CommandArgument="am" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="q1Div" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton4" runat="server" Text="1. Quartal" CommandArgument="q1" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="q2Div" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton5" runat="server" Text="2. Quartal" CommandArgument="q2" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="q3Div" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton6" runat="server" Text="3. Quartal" CommandArgument="q3" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="q4Div" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton7" runat="server" Text="4. Quartal" CommandArgument="q4" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="hj1Div" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton8" runat="server" Text="1. Halbjahr" CommandArgument="hj1" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="hj2Div" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton9" runat="server" Text="2. Halbjahr" CommandArgument="hj2" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="q4vjDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton10" runat="server" Text="4. Quartal Vorjahr" CommandArgument="q4vj" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="vjDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton11" runat="server" Text="Vorjahr" CommandArgument="vj" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="q1njDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton12" runat="server" Text="1. Quartal Folgejahr" CommandArgument="q1nj" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="njDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton13" runat="server" Text="Folgejahr" CommandArgument="nj" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="janDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton1" runat="server" Text="Januar" CommandArgument="jan" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="febDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton2" runat="server" Text="Februar" CommandArgument="feb" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="mrzDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton15" runat="server" Text="März" CommandArgument="mrz" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="aprDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton16" runat="server" Text="April" CommandArgument="apr" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="maiDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton17" runat="server" Text="Mai" CommandArgument="mai" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="junDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton18" runat="server" Text="Juni" CommandArgument="jun" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="julDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton20" runat="server" Text="Juli" CommandArgument="jul" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="augDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton21" runat="server" Text="August" CommandArgument="aug" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="sepDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton22" runat="server" Text="September" CommandArgument="sep" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="oktDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton23" runat="server" Text="Oktober" CommandArgument="okt" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="novDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton24" runat="server" Text="November" CommandArgument="nov" OnCommand="DienstfahrtListeAuswahl_click" /></div>
        <div id="dezDiv" runat="server" class="ms-standardheader ms-WPTitle menubutton"><asp:LinkButton ID="LinkButton25" runat="server" Text="Dezember" CommandArgument="dez" OnCommand="DienstfahrtListeAuswahl_click" /></div>
    </div>
    <p><asp:Literal ID="Literal2" runat="server" Text="Von (TT.MM.JJJJ) " /><SharePoint:DateTimeControl ID="inputDatumStart" runat="server" />
        <asp:Literal ID="Literal3" runat="server" Text=" bis " /><SharePoint:DateTimeControl ID="inputDatumEnde" runat="server" />
        <asp:Button ID="btnSave_konf" runat="server" Text="Zeitraum anzeigen" OnClick="btnCustomDienstfahrtListeAuswahl_click" />
        <asp:Label ID="lblCustomZeitraumInfo" runat="server" CssClass="fehler" /></p>
    <p><asp:CheckBox ID="chbxVersand" runat="server" AutoPostBack="true" OnCheckedChanged="cbxVerschicktAuswahl_click" /><asp:Literal ID="Literal5" runat="server" Text="Verschickte anzeigen" /></p>
    <SharePoint:SPGridView ID="grdDienstfahrtListe" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" AllowSorting="true"
        OnRowDataBound="TemplateUpdate_grdDienstfahrtListe" OnPageIndexChanging="grdViewDienstfahrtListe_PageIndexChanging" OnSorting="gridViewDienstfahrt_Sorting">
        <Columns>
            <asp:BoundField DataField="Datum" HeaderText="Datum" DataFormatString="{0:dd.MM.yyyy}" SortExpression="Datum" />
            <asp:BoundField DataField="Von" HeaderText="Von" SortExpression="Von" />
            <asp:BoundField DataField="Nach" HeaderText="Nach" SortExpression="Nach" />
            <asp:BoundField DataField="Einfach" HeaderText="Einfach (km)" SortExpression="Einfach" />
            <asp:BoundField DataField="Gesamt" HeaderText="Gesamt (km)" SortExpression="Gesamt" />
            <asp:TemplateField HeaderText="Verschickt"><ItemTemplate>
                <asp:Image ID="imgVerschickt" runat="server" AlternateText="verschickt" Visible='<%# Eval("Verschickt") %>' />
                <asp:Image ID="imgNichtverschickt" runat="server" AlternateText="nicht verschickt" Visible='<%# !(bool)Eval("Verschickt") %>' />
            </ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate>
                <asp:ImageButton ID="imgbtnDelDienstfahrt" runat="server" AlternateText="Dienstfahrt löschen" CommandName="btnDeleteDienstfahrt" CommandArgument='<%# Eval("ID") %>' OnCommand="btnDeleteDienstfahrt_click" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </SharePoint:SPGridView>
    <p>Summierte Strecke (km): <asp:Label ID="lblSummierteStrecke" runat="server" /></p>
    <asp:HiddenField ID="hiddenZeitspanne" runat="server" />
    <asp:Button ID="btnVerschicken" runat="server" OnClick="btnVerschicken_click" />
    <asp:Label ID="lblbtnVerschickenInfo" runat="server" CssClass="info" />
</div>
