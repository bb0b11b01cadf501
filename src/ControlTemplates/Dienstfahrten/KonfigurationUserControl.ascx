<%@ Control Language="C#" AutoEventWireup="true" Inherits="Dienstfahrten.ControlTemplates.Dienstfahrten.KonfigurationUserControl, Dienstfahrten" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<div id="KonfigurationSeiteDiv" runat="server" visible="false">
    <h3 class="ms-standardheader"><asp:Literal ID="Literal4" runat="server" Text="Einstellungen" /></h3>
    <table>
        <tr><td colspan="2" class="ueberschrift"><asp:Literal ID="Literal1" runat="server" Text="Persönliche Daten" /></td></tr>
        <tr><td><asp:Literal ID="Literal2" runat="server" Text="Vorname *" /></td>
            <td><asp:TextBox ID="InputVorname" runat="server" /> <asp:Label ID="lblinputVornameError" runat="server" CssClass="fehler" Text="Bitte den Vornamen eingeben." /></td></tr>
        <tr><td><asp:Literal ID="Literal5" runat="server" Text="Nachname *" /><asp:Literal ID="Literal3" runat="server" /></td>
            <td><asp:TextBox ID="InputNachname" runat="server" /> <asp:Label ID="lblinputNachnameError" runat="server" CssClass="fehler" Text="Bitte den Nachnamen eingeben." /></td></tr>
        <tr><td><asp:Literal ID="Literal6" runat="server" Text="Personalnummer *" /><asp:Literal ID="Literal15" runat="server" /></td>
            <td><asp:TextBox ID="InputPersNum" runat="server" /> <asp:Label ID="lblinputPersNumError" runat="server" CssClass="fehler" Text="Bitte eine gültige Personalnummer eingeben." /></td></tr>
        <tr><td><asp:Literal ID="Literal7" runat="server" Text="Abteilung *" /><asp:Literal ID="Literal16" runat="server" /></td>
            <td><asp:TextBox ID="InputAbt" runat="server" /> <asp:Label ID="lblinputAbtError" runat="server" CssClass="fehler" Text="Bitte die Abteilung eingeben." /></td></tr>
        <tr><td><asp:Literal ID="Literal28" runat="server" Text="Auftragsnummer" /><asp:Literal ID="Literal31" runat="server" /></td>
            <td><asp:TextBox ID="InputAuftrnr" runat="server" /> <asp:Label ID="lblinputAuftrnrError" runat="server" CssClass="fehler" Text="Ungültige Auftragsnummer." /></td></tr>
        <tr><td colspan="2" class="ueberschrift"><asp:Literal ID="Literal32" runat="server" Text="Adresse" /><asp:Literal ID="Literal25" runat="server" /></td></tr>
        <tr><td><asp:Literal ID="Literal17" runat="server" Text="Straße und Hausnummer" /></td>
            <td><asp:TextBox ID="InputStrasseNummer" runat="server" /> <asp:Label ID="lblinputStrasseNummerError" runat="server" CssClass="fehler" Text="Ungültige Straße." /></td></tr>
        <tr><td><asp:Literal ID="Literal8" runat="server" Text="PLZ" /><asp:Literal ID="Literal18" runat="server" /></td>
            <td><asp:TextBox ID="InputPLZ" runat="server" /> <asp:Label ID="lblinputPLZError" runat="server" CssClass="fehler" Text="Bitte eine gültige PLZ eingeben." /></td></tr>
        <tr><td><asp:Literal ID="Literal9" runat="server" Text="Ort" /><asp:Literal ID="Literal19" runat="server" /></td>
            <td><asp:TextBox ID="InputOrt" runat="server" /> <asp:Label ID="lblinputOrtError" runat="server" CssClass="fehler" Text="Ungültiger Ort." /></td></tr>
        <tr><td colspan="2" class="ueberschrift"><asp:Literal ID="Literal10" runat="server" Text="Bankverbindung" /><asp:Literal ID="Literal26" runat="server" /></td></tr>
        <tr><td><asp:Literal ID="Literal20" runat="server" Text="Bank" /></td>
            <td><asp:TextBox ID="InputBank" runat="server" /> <asp:Label ID="lblinputBankError" runat="server" CssClass="fehler" Text="Ungültige Bank." /></td></tr>
        <tr><td><asp:Literal ID="Literal11" runat="server" Text="BLZ" /><asp:Literal ID="Literal21" runat="server" /></td>
            <td><asp:TextBox ID="InputBLZ" runat="server" /> <asp:Label ID="lblinputBLZError" runat="server" CssClass="fehler" Text="Bitte eine gültige BLZ eingeben." /></td></tr>
        <tr><td><asp:Literal ID="Literal12" runat="server" Text="Kontonummer" /><asp:Literal ID="Literal22" runat="server" /></td>
            <td><asp:TextBox ID="InputKtoNr" runat="server" /> <asp:Label ID="lblinputKtoNrError" runat="server" CssClass="fehler" Text="Bitte eine gültige Kontonummer eingeben." /></td></tr>
        <tr><td colspan="2" class="ueberschrift"><asp:Literal ID="Literal13" runat="server" Text="Versand" /><asp:Literal ID="Literal27" runat="server" /></td></tr>
        <tr><td><asp:Literal ID="Literal23" runat="server" Text="Empfänger (Konto) *" /></td>
            <td><SharePoint:PeopleEditor ID="peopleEmpfaenger" runat="server" /> <asp:Label ID="lblinputEmpfaengerError" runat="server" CssClass="fehler" Text="Bitte einen gültigen Empfänger eingeben." /></td></tr>
        <tr><td><asp:Literal ID="Literal14" runat="server" Text="Kopie an mich" /><asp:Literal ID="Literal24" runat="server" /></td>
            <td><asp:CheckBox ID="chbxKopie" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSave_konf" runat="server" Text="Speichern" OnClick="btnSaveKonf_click" />
    <asp:Label ID="lblKonfInfo" runat="server" CssClass="info" />
</div>
