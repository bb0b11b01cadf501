using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.WebControls;

namespace Dienstfahrten.ControlTemplates.Dienstfahrten
{
    public partial class DienstfahrtenListeUserControl
    {
        public HtmlGenericControl DienstfahrtenListeSeiteDiv;
        protected Literal Literal4;
        protected HtmlGenericControl ajDiv;
        protected LinkButton LinkButton3;
        protected HtmlGenericControl aqDiv;
        protected LinkButton LinkButton14;
        protected HtmlGenericControl amDiv;
        protected LinkButton LinkButton19;
        protected HtmlGenericControl q1Div;
        protected LinkButton LinkButton4;
        protected HtmlGenericControl q2Div;
        protected LinkButton LinkButton5;
        protected HtmlGenericControl q3Div;
        protected LinkButton LinkButton6;
        protected HtmlGenericControl q4Div;
        protected LinkButton LinkButton7;
        protected HtmlGenericControl hj1Div;
        protected LinkButton LinkButton8;
        protected HtmlGenericControl hj2Div;
        protected LinkButton LinkButton9;
        protected HtmlGenericControl q4vjDiv;
        protected LinkButton LinkButton10;
        protected HtmlGenericControl vjDiv;
        protected LinkButton LinkButton11;
        protected HtmlGenericControl q1njDiv;
        protected LinkButton LinkButton12;
        protected HtmlGenericControl njDiv;
        protected LinkButton LinkButton13;
        protected HtmlGenericControl janDiv;
        protected LinkButton LinkButton1;
        protected HtmlGenericControl febDiv;
        protected LinkButton LinkButton2;
        protected HtmlGenericControl mrzDiv;
        protected LinkButton LinkButton15;
        protected HtmlGenericControl aprDiv;
        protected LinkButton LinkButton16;
        protected HtmlGenericControl maiDiv;
        protected LinkButton LinkButton17;
        protected HtmlGenericControl junDiv;
        protected LinkButton LinkButton18;
        protected HtmlGenericControl julDiv;
        protected LinkButton LinkButton20;
        protected HtmlGenericControl augDiv;
        protected LinkButton LinkButton21;
        protected HtmlGenericControl sepDiv;
        protected LinkButton LinkButton22;
        protected HtmlGenericControl oktDiv;
        protected LinkButton LinkButton23;
        protected HtmlGenericControl novDiv;
        protected LinkButton LinkButton24;
        protected HtmlGenericControl dezDiv;
        protected LinkButton LinkButton25;
        protected Literal Literal2;
        protected DateTimeControl inputDatumStart;
        protected Literal Literal3;
        protected DateTimeControl inputDatumEnde;
        protected Button btnSave_konf;
        protected Label lblCustomZeitraumInfo;
        protected Literal Literal5;
        protected CheckBox chbxVersand;
        protected SPGridView grdDienstfahrtListe;
        protected Label lblSummierteStrecke;
        protected HiddenField hiddenZeitspanne;
        protected Button btnVerschicken;
        protected Label lblbtnVerschickenInfo;
    }
}
