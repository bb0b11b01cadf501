/*
 * Builds the Dienstfahrten list page. CreateChildControls registers the stylesheet and the
 * DalveTra script under a version-dependent _layouts prefix, then loads the list user control and
 * makes its list section visible.
 */
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using Dienstfahrten.ControlTemplates.Dienstfahrten;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.ComponentModel;
using Microsoft.SharePoint.Utilities;
using Dienstfahrten.Klassen;

namespace Dienstfahrten.DienstfahrtenListeWebPart
{
    [ToolboxItemAttribute(false)]
    public class DienstfahrtenListeWebPart : WebPart
    {
        protected override void CreateChildControls()
        {
            CssRegistration.Register("/_layouts/" + SPversionPath + "Dienstfahrten/dienstfahrten.css");

            // load scrip in Page header
            ClientScriptManager cs = Page.ClientScript;

            // The include is registered under one key per page, so several instances of this web
            // part add the script only once.
            if (!cs.IsClientScriptIncludeRegistered("DalveTra"))
            {
                cs.RegisterClientScriptInclude("DalveTra", "/_layouts/" + SPversionPath + "Dienstfahrten/DalveTra.js");
            }

            DienstfahrtenListeUserControl dfl = (DienstfahrtenListeUserControl)Page.LoadControl(_dienstfahrtListe);
            dfl.DienstfahrtenListeSeiteDiv.Visible = true;
            Controls.Add(dfl);
        }
        /// <summary>
        /// Both fields are set when the web part is constructed, and they read SPContext.Current
        /// through helper, so the part needs a SharePoint request context.
        /// </summary>
        private string SPversionPath = helper.getSharePointVersionPath();
        public string _dienstfahrtListe = helper.getSharePointVersionControltemplatePath("Dienstfahrten/DienstfahrtenListeUserControl.ascx");
    }
}
