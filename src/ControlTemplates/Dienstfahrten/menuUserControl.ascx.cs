/*
 * Switches between three sections, the trip form, the trip list and the settings form, by showing
 * one section div and marking its menu div as active. The three page-control properties have to be
 * set before loadData, because init, which only loadData calls, reads their section divs into the
 * two lists. Those lists must be filled on each request before setSeite or the click handler uses
 * them. Users without a stored settings record are kept on the settings section both on load and
 * on every menu click.
 */
namespace Dienstfahrten.ControlTemplates.Dienstfahrten
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Klassen;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Utilities;
    using Dienstfahrten;
    using global::Dienstfahrten.Logging;

    public partial class menuUserControl : UserControl
    {
        #region Klasseneigenschaften
        public ControlCollection menuControl { get; set; }
        /// <summary>
        /// Dereferenced by init and setSeite, so it has to be assigned before loadData.
        /// </summary>
        public KonfigurationUserControl konfControl { get; set; }
        public global::Dienstfahrten.Dienstfahrten.DienstfahrtenUserControl dfControl { get; set; }
        public DienstfahrtenListeUserControl dlControl { get; set; }
        #endregion

        #region Private Instanzvariablen
        private SPWeb currentWeb;
        #endregion

        #region logging

        private Log log;

        #endregion

        /// <summary>
        /// Filled in the order trip, list, settings; setMenuAktiv uses this list to reset the class
        /// of every menu div.
        /// </summary>
        private List<HtmlGenericControl> menuDivs;
        /// <summary>
        /// Holds the section divs in the same order, so setSeite can hide all of them before
        /// showing one.
        /// </summary>
        private List<HtmlGenericControl> seitenDivs;

        protected void Page_Load(object sender, EventArgs e)
        {
            //Aktuelle Website ermitteln
            currentWeb = SPContext.Current.Web;

            log = new Log();
        }

        private void init()
        {
            menuDivs = new List<HtmlGenericControl>();
            menuDivs.Add(dfDiv);
            menuDivs.Add(dlDiv);
            menuDivs.Add(konfDiv);

            seitenDivs = new List<HtmlGenericControl>();
            seitenDivs.Add(dfControl.DienstfahrtenSeiteDiv);
            seitenDivs.Add(dlControl.DienstfahrtenListeSeiteDiv);
            seitenDivs.Add(konfControl.KonfigurationSeiteDiv);
        }

        public void loadData(SPWeb currentWeb)
        {
            init();
            //Wenn User noch nicht in Config gepflegt ist, redirect zur Config-Seite
            Konfiguration konfig = new Konfiguration(currentWeb);
            // No stored settings for the user means the settings page is forced and highlighted.
            // Otherwise the trip page is the start page; a postback keeps the page the user is on.
            konfig = (Konfiguration)konfig.getByUser(currentWeb.CurrentUser);
            if (konfig == null)
            {
                // Going through setSeite also calls konfControl.loadData, which fills the settings
                // form even on a postback.
                setSeite(helper.Seite.konfiguration); 
                setMenuAktiv(konfDiv, menuDivs);
            }
            else if (!Page.IsPostBack)
            {
                setSeite(helper.Seite.dienstfahrt);
                setMenuAktiv(dfDiv, menuDivs);
            }
          
        }

        /// <summary>
        /// Hides every section first, so exactly one section is visible afterwards. Any value not
        /// listed, like konfiguration, shows the settings form and reloads its data from the
        /// context web.
        /// </summary>
        public void setSeite(helper.Seite seite)
        {
            SPWeb currentWeb = SPContext.Current.Web;

            foreach (HtmlGenericControl div in seitenDivs)
            {
                div.Visible = false;
            }

            switch (seite)
            {
                case helper.Seite.dienstfahrt:                    
                    dfControl.DienstfahrtenSeiteDiv.Visible = true;
                    break;
                case helper.Seite.dienstfahrtListe:
                    dlControl.DienstfahrtenListeSeiteDiv.Visible = true;
                    break;
                case helper.Seite.konfiguration:
                    konfControl.KonfigurationSeiteDiv.Visible = true;
                    konfControl.loadData(currentWeb);
                    break;
                default:
                    konfControl.KonfigurationSeiteDiv.Visible = true;
                    konfControl.loadData(currentWeb);
                    break;
            }
        }

        /// <summary>
        /// Every div in the list is first reset to the base class, and then " aktiv" is appended to
        /// the chosen one. For a div in the list the result is "ms-standardheader ms-WPTitle
        /// menubutton aktiv". A div outside the list gets " aktiv" added to whatever class it
        /// already had.
        /// </summary>
        public static void setMenuAktiv(HtmlGenericControl aktiv, List<HtmlGenericControl> liste)
        {
            foreach (HtmlGenericControl div in liste)
            {
                div.Attributes["class"] = "ms-standardheader ms-WPTitle menubutton";
            }
            aktiv.Attributes["class"] = aktiv.Attributes["class"] + " aktiv";
        }

        /// <summary>
        /// Other command names and empty arguments are ignored, and the current section and menu
        /// state stay as they are.
        /// </summary>
        protected void menuButton_click(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "menuCommand" && e.CommandArgument.ToString() != String.Empty)
            {
                //Wenn User noch nicht in Config gepflegt ist, redirect zur Config-Seite
                Konfiguration konfig = new Konfiguration(currentWeb);
                konfig = (Konfiguration)konfig.getByUser(currentWeb.CurrentUser);
                // The stored record is looked up again on every click, so a user without one
                // cannot reach another section.
                if (konfig == null)
                {
                     setSeite(helper.Seite.konfiguration); 
                     setMenuAktiv(konfDiv, menuDivs);
                }
                else
                {
                    string commandArg = e.CommandArgument.ToString();
                    switch (commandArg)
                    {
                        case "dienstfahrt":
                        
                            setMenuAktiv(dfDiv, menuDivs);
                            setSeite(helper.Seite.dienstfahrt);
                            break;
                        case "liste":
                            setMenuAktiv(dlDiv, menuDivs);
                            setSeite(helper.Seite.dienstfahrtListe);
                            // Only the list section loads its data here, each time its menu button
                            // is clicked.
                            dlControl.loadData(currentWeb);
                            break;
                        case "konf":
                            setMenuAktiv(konfDiv, menuDivs);
                            setSeite(helper.Seite.konfiguration);
                            break;
                        default:
                            // An unknown argument marks the settings menu as active but leaves the
                            // visible section unchanged.
                            setMenuAktiv(konfDiv, menuDivs);
                            break;
                    }
                }
            }
        }
    }
}
