namespace Dienstfahrten.ControlTemplates.Dienstfahrten
{
    public partial class menuUserControl
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dfDiv;
        protected global::System.Web.UI.WebControls.LinkButton Dienstfahrt_Menu;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dlDiv;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl konfDiv;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton2;
    }
}
