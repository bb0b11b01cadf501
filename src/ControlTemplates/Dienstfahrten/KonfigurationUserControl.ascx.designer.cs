namespace Dienstfahrten.ControlTemplates.Dienstfahrten
{
    public partial class KonfigurationUserControl
    {
        public global::System.Web.UI.HtmlControls.HtmlGenericControl KonfigurationSeiteDiv;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.TextBox InputVorname;
        protected global::System.Web.UI.WebControls.Label lblinputVornameError;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.TextBox InputNachname;
        protected global::System.Web.UI.WebControls.Label lblinputNachnameError;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.Literal Literal15;
        protected global::System.Web.UI.WebControls.TextBox InputPersNum;
        protected global::System.Web.UI.WebControls.Label lblinputPersNumError;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::System.Web.UI.WebControls.Literal Literal16;
        protected global::System.Web.UI.WebControls.TextBox InputAbt;
        protected global::System.Web.UI.WebControls.Label lblinputAbtError;
        protected global::System.Web.UI.WebControls.Literal Literal28;
        protected global::System.Web.UI.WebControls.Literal Literal31;
        protected global::System.Web.UI.WebControls.TextBox InputAuftrnr;
        protected global::System.Web.UI.WebControls.Label lblinputAuftrnrError;
        protected global::System.Web.UI.WebControls.Literal Literal32;
        protected global::System.Web.UI.WebControls.Literal Literal25;
        protected global::System.Web.UI.WebControls.Literal Literal17;
        protected global::System.Web.UI.WebControls.TextBox InputStrasseNummer;
        protected global::System.Web.UI.WebControls.Label lblinputStrasseNummerError;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::System.Web.UI.WebControls.Literal Literal18;
        protected global::System.Web.UI.WebControls.TextBox InputPLZ;
        protected global::System.Web.UI.WebControls.Label lblinputPLZError;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::System.Web.UI.WebControls.Literal Literal19;
        protected global::System.Web.UI.WebControls.TextBox InputOrt;
        protected global::System.Web.UI.WebControls.Label lblinputOrtError;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::System.Web.UI.WebControls.Literal Literal26;
        protected global::System.Web.UI.WebControls.Literal Literal20;
        protected global::System.Web.UI.WebControls.TextBox InputBank;
        protected global::System.Web.UI.WebControls.Label lblinputBankError;
        protected global::System.Web.UI.WebControls.Literal Literal11;
        protected global::System.Web.UI.WebControls.Literal Literal21;
        protected global::System.Web.UI.WebControls.TextBox InputBLZ;
        protected global::System.Web.UI.WebControls.Label lblinputBLZError;
        protected global::System.Web.UI.WebControls.Literal Literal12;
        protected global::System.Web.UI.WebControls.Literal Literal22;
        protected global::System.Web.UI.WebControls.TextBox InputKtoNr;
        protected global::System.Web.UI.WebControls.Label lblinputKtoNrError;
        protected global::System.Web.UI.WebControls.Literal Literal13;
        protected global::System.Web.UI.WebControls.Literal Literal27;
        protected global::System.Web.UI.WebControls.Literal Literal23;
        protected global::Microsoft.SharePoint.WebControls.PeopleEditor peopleEmpfaenger;
        protected global::System.Web.UI.WebControls.Label lblinputEmpfaengerError;
        protected global::System.Web.UI.WebControls.Literal Literal14;
        protected global::System.Web.UI.WebControls.Literal Literal24;
        protected global::System.Web.UI.WebControls.CheckBox chbxKopie;
        protected global::System.Web.UI.WebControls.Button btnSave_konf;
        protected global::System.Web.UI.WebControls.Label lblKonfInfo;
    }
}
