/*
 * Web part that builds the trip pages out of four user controls. It registers a stylesheet and a
 * script include under /_layouts, then loads the menu, configuration, trip and trip-list controls.
 * The menu is given references to the other three and to the web part's own control collection.
 * All four are added before the menu loads its data from the current web. A failure anywhere on
 * that path is logged and a hint label is shown instead.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Dienstfahrten.ControlTemplates.Dienstfahrten;
using System.Web.UI.WebControls;
using Dienstfahrten.Logging;
using Dienstfahrten.Klassen;
using static Dienstfahrten.Klassen.helper;

namespace Dienstfahrten.Dienstfahrten
{
    [ToolboxItemAttribute(false)]
    public class Dienstfahrten : System.Web.UI.WebControls.WebParts.WebPart, IPostBackEventHandler
    {
        //A SharePoit Version abhängiger Pfad
        private string SPversionPath = getSharePointVersionPath();
        /// <summary>
        /// Paths passed to Page.LoadControl in CreateChildControls. The control at each path must
        /// be of the type it is cast to there, or the cast fails and the hint label appears.
        /// </summary>
        public string _dienstfahrt = getSharePointVersionControltemplatePath("Dienstfahrten/Dienstfahrten/DienstfahrtenUserControl.ascx");
        public string _dienstfahrtListe = getSharePointVersionControltemplatePath("Dienstfahrten/DienstfahrtenListeUserControl.ascx");
        public string _konfiguration = getSharePointVersionControltemplatePath("Dienstfahrten/KonfigurationUserControl.ascx");
        public string _menu = getSharePointVersionControltemplatePath("Dienstfahrten/menuUserControl.ascx");

        private string loadUserControl;

        /// <summary>
        /// Erstellt die Kindsteuerelemente der Webpart-Instanz.
        /// </summary>
        protected override void CreateChildControls()

        {
            Microsoft.SharePoint.WebControls.CssRegistration.Register("/_layouts/" + SPversionPath + "Dienstfahrten/dienstfahrten.css");
            ClientScriptManager scriptmanager = Page.ClientScript;

            // The key "DalveTra" keeps the script include to a single registration per page when
            // more than one instance of the web part renders.
            if (!scriptmanager.IsClientScriptIncludeRegistered("DalveTra"))
            {
                scriptmanager.RegisterClientScriptInclude("DalveTra", "/_layouts/" + SPversionPath + "Dienstfahrten/DalveTra.js");
            }
            
            #region test Listen für Fehler
            // Creating Konfiguration and Dienstfahrt looks the lists up. Any exception in this
            // block, including from loading the controls, is logged and replaced by the hint label.
            try
            {
                Konfiguration konf = new Konfiguration(SPContext.Current.Web);
                Dienstfahrt df = new Dienstfahrt(SPContext.Current.Web);

                #region daten Laden
                menuUserControl menuControl;
                KonfigurationUserControl konfControl;
                DienstfahrtenUserControl dfControl;
                DienstfahrtenListeUserControl dlControl;


                menuControl =(menuUserControl) Page.LoadControl(_menu);
                konfControl = (KonfigurationUserControl)Page.LoadControl(_konfiguration);
                dlControl = (DienstfahrtenListeUserControl)Page.LoadControl(_dienstfahrtListe);
                dfControl = (DienstfahrtenUserControl)Page.LoadControl(_dienstfahrt);
            
                // The menu gets the web part's live ControlCollection and the same three control
                // instances that are added to the page below.
                menuControl.menuControl = this.Controls;
                menuControl.konfControl = konfControl;
                menuControl.dfControl = dfControl;
                menuControl.dlControl = dlControl;

                this.Controls.Add(menuControl);
                this.Controls.Add(konfControl);
                this.Controls.Add(dfControl);
                this.Controls.Add(dlControl);
                menuControl.loadData(SPContext.Current.Web);
                #endregion
            }
            catch (Exception ex)
            {
                new Log().Error(ex);
                // Controls added before the failure stay in the collection, so if loadData throws,
                // the four controls remain and the label is appended after them.
                this.Controls.Add(new Label { Text = "No Dienstfahrten SharePoint list(s) found. Please activate Site-Feature 'Dienstfahrten Listen'!" });
            }
            #endregion

            
        }
        /// <summary>
        /// Only the argument "test" has an effect, storing the configuration control path in
        /// loadUserControl; any other argument is ignored.
        /// </summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument == "test")
            {
                loadUserControl = _konfiguration;
            }
        }



        

    }
}
