namespace Dienstfahrten.Dienstfahrten
{
    public partial class DienstfahrtenUserControl
    {
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::Microsoft.SharePoint.WebControls.SPGridView grdFavoriten;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.ImageButton Favorit;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::Microsoft.SharePoint.WebControls.DateTimeControl inputDatum;
        protected global::System.Web.UI.WebControls.Label lblinputDatumError;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.TextBox inputVon;
        protected global::System.Web.UI.WebControls.Label lblinputVonError;
        protected global::System.Web.UI.WebControls.Literal Literal14;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.TextBox inputNach;
        protected global::System.Web.UI.WebControls.Label lblinputNachError;
        protected global::System.Web.UI.WebControls.Literal Literal8;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.TextBox inputStreckeEinfach;
        protected global::System.Web.UI.WebControls.Label lblinputStreckeEinfachError;
        protected global::System.Web.UI.WebControls.Literal Literal9;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::System.Web.UI.WebControls.CheckBox cbxGesamt;
        protected global::System.Web.UI.WebControls.Label lblsaveDienstfahrtInfo;
        protected global::System.Web.UI.WebControls.ImageButton imgSaveDienstfahrt;
        protected global::System.Web.UI.WebControls.Literal Literal12;
        protected global::Microsoft.SharePoint.WebControls.SPGridView grdDienstfahrtenAktuell;
        protected global::System.Web.UI.WebControls.Literal Literal11;
        protected global::System.Web.UI.WebControls.Label lbldfSummierteStrecke;
        protected global::System.Web.UI.WebControls.Button btndfVerschicken;
        protected global::System.Web.UI.WebControls.Label lbldfbtnVerschickenInfo;
        protected global::System.Web.UI.WebControls.ImageButton imgbtnDelFavorit;
        protected global::System.Web.UI.WebControls.ImageButton imgbtnGetDienstfahrt;
    }
}
