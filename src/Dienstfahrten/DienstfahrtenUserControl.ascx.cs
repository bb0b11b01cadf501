using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Dienstfahrten.Klassen;
using Dienstfahrten.Logging;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint;

namespace Dienstfahrten.Dienstfahrten
{
    public partial class DienstfahrtenUserControl : UserControl
    {
        public HtmlGenericControl DienstfahrtenSeiteDiv;

        private SPWeb currentWeb;
        //neues Logfile erstellen:
        private Log log;
        //ermittelt die Anzahl an Validierungsfehlern bei dem Neuanlegen
        private int _valiErrors = 0;

        // <summary>
        // Page_Load die zuerst beim Laden der Seite ausgefuehrte Methode
        // </summary>
        // <param name="sender"></param>
        // <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //aktuellen sharepoint context holen
            this.currentWeb = SPContext.Current.Web;
            log = new Log();

            // init runs on every request, including postbacks, so error labels and info texts
            // start hidden; the date field is set to today on the first request only.
            init();
            //load data
            if (!Page.IsPostBack) {
                loadData(currentWeb);
            }
        }

        // <summary>
        // loadData
        // </summary>
        // <param name="currentWeb">SPWeb</param>

        public void loadData(SPWeb currentWeb)
        {
            //Favoriten laden
            DienstfahrtListe favTable = new DienstfahrtListe(currentWeb);
            grdFavoriten.DataSource = helper.sortiere(favTable.getFavorites(string.Empty), ViewState);
            grdFavoriten.DataBind();          //füllt die GridView per ViewState
            //DienstfahrtenAktuell laden
            DienstfahrtListe dfTable = new DienstfahrtListe(currentWeb);

            // The same rows feed the grid, the kilometre total and the send button state, so all
            // three always agree after a reload.
            List<object> datensaetze = dfTable.getListbyAktuellesJahr(false, false, string.Empty);
            grdDienstfahrtenAktuell.DataSource = datensaetze;
            grdDienstfahrtenAktuell.DataBind();

            lbldfSummierteStrecke.Text = helper.berechneSummeDienstfahrtenKM(datensaetze);

            //ist nichts gewaehlt ist der button disabled
            if (datensaetze.Count > 0)
            {
                btndfVerschicken.Enabled = true;
                Konfiguration cfg = new Konfiguration(currentWeb);
                cfg.getByUser(currentWeb.CurrentUser);
                // The button text names the configured recipient; without one the button is still
                // enabled but says that no recipient is set.
                if (cfg.Empfaenger != null)
                {
                    btndfVerschicken.Text = helper.GetLocalizedString("dl_SendeDaten") + " " + cfg.Empfaenger.Name;
                }
                else
                {
                    btndfVerschicken.Text = helper.GetLocalizedString("dl_keinEmpfaenger");
                }
            }
            else
            {
                btndfVerschicken.Enabled = false;

            }
        }
        
        /// <summary>
        /// init für den Controller. Hier werden alle Initialisierungen des Controllers ausgeführt.
        /// Diese Methode wird in der Page_Load Methode aufgerufen
        /// </summary>
        private void init() {
            lblinputDatumError.Visible = false;
            lblsaveDienstfahrtInfo.Visible = false;
            lblinputVonError.Visible = false;
            lblinputNachError.Visible = false;
            lblinputStreckeEinfachError.Visible = false;
            if (!Page.IsPostBack)
            {
                inputDatum.SelectedDate = DateTime.Now;
            }

            lbldfbtnVerschickenInfo.Visible = false;
            // SPversionPath is a field initializer, so it is already set before Page_Load calls
            // init.
            imgSaveDienstfahrt.ImageUrl = "~/_layouts/" + SPversionPath + "images/Dienstfahrten/download.png";
            Favorit.ImageUrl = "~/_layouts/" + SPversionPath + "images/Dienstfahrten/favorite.png";
        }

        #region <<<<<<<<<     Button Bereich    >>>>>>>>>>>>>>
        protected void btnFavorit_click(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            // An empty command argument would make Int32.Parse throw, so it is skipped before the
            // try.
            if (e.CommandArgument.ToString() != String.Empty)
            {
                try{
                    int id = Int32.Parse(e.CommandArgument.ToString());

                    Dienstfahrt respItem = new Dienstfahrt(currentWeb);

                    if (e.CommandName == "btnGetDienstfahrt") {
                        respItem = (Dienstfahrt)respItem.getById(id);
                        inputVon.Text = respItem.Von;
                        inputNach.Text = respItem.Nach;
                        inputStreckeEinfach.Text = respItem.Einfach.ToString();

                        // A round trip is one whose total is greater than its one-way distance.
                        if (respItem.Gesamt > respItem.Einfach) {
                            cbxGesamt.Checked = true;
                        }
                        else {
                            cbxGesamt.Checked = false;
                        }
                    }

                    //loeschen
                    if (e.CommandName == "btnDelFavorit") {

                        respItem.deleteById(id);

                    }
                    //ergebnis wieder laden
                    loadData(currentWeb);
                }
                catch (Exception ex) {
                    // Parse or list errors are only logged; the page keeps its previous state with
                    // no message to the user.
                    log.Error(ex);
                }
            }
        }

        protected void btnSaveFavorit_click(object sender, System.EventArgs e) {
            //speichert die Dienstfahrt als Favorit
            saveDienstfahrt(true);
            // Bei Eingabefehlern bleiben die Eingaben stehen.
            if (_valiErrors > 0) {
                return;
            }

            //initialisierung der Felder
            inputDatum.SelectedDate = DateTime.Now;
            inputVon.Text = string.Empty;
            inputNach.Text = string.Empty;
            inputStreckeEinfach.Text = string.Empty;
            cbxGesamt.Checked = false;
        }

        protected void btnSaveDienstfahrt_click(object sender, System.EventArgs e) {
            //speichert die Dienstfahrt
            saveDienstfahrt(false);
            // Bei Eingabefehlern bleiben die Eingaben stehen.
            if (_valiErrors > 0) {
                return;
            }

            //initialisierung der Felder
            inputDatum.SelectedDate = DateTime.Now;
            inputVon.Text = string.Empty;
            inputNach.Text = string.Empty;
            inputStreckeEinfach.Text = string.Empty;
            cbxGesamt.Checked = false;
        }
        /// <summary>
        /// speichert die Eingaben als neue Dienstfahrt der Liste. Falls die Checkbox Favorit gewaehlt ist, wird die Dienstfahrt als Favorit gespeichert
        /// </summary>
        /// <param name="fav">Boolean ob die Dienstfahrt als Favorit gespeichert werden soll</param>
        private void saveDienstfahrt(bool fav)
        {
            //alle Validierungsfehler auf 0 setzen
            _valiErrors = 0;
                
            // Stays at DateTime.MinValue when the date is empty, but then the error count blocks
            // the save.
            DateTime inputDate = new DateTime();

            if (!inputDatum.IsDateEmpty)
            {
                inputDate = inputDatum.SelectedDate;               
            }
            else
            {
                lblinputDatumError.Visible = true;
                _valiErrors++;
            }
            
            string inputString_Von = helper.validateTextBoxString(lblinputVonError, inputVon, ref _valiErrors);
            
            string inputString_Nach = helper.validateTextBoxString(lblinputNachError, inputNach, ref _valiErrors);

            int inputIntEinfach = helper.validateTextBoxInt(lblinputStreckeEinfachError, inputStreckeEinfach, ref _valiErrors);

            // Without the checkbox the one-way distance is also the total; with it the total is
            // doubled, e.g. 35 km one way gives 70 km.
            int inputIntGesamt = inputIntEinfach;
            if (cbxGesamt.Checked)
            {
                inputIntGesamt = inputIntEinfach*2;
            }

            //wenn Eingaben fehlerhalft sind:
            if (_valiErrors > 0) {
                return;
            }

            Dienstfahrt savedDienstfahrt = new Dienstfahrt(currentWeb);           
            savedDienstfahrt.setDienstfahrtValues(inputDate, inputString_Von, inputString_Nach, inputIntEinfach, inputIntGesamt, fav, false);
            // saveToList reports failure by its return value, shown to the user in the info label
            // below.
            bool saveResult = savedDienstfahrt.saveToList();

            if (saveResult == true) {
                lblsaveDienstfahrtInfo.Text = helper.GetLocalizedString("d_SpeichernErfolg");
            }
            else {
                lblsaveDienstfahrtInfo.Text = helper.GetLocalizedString("d_SpeichernFehler"); 
            }
            //info text  anzeigen
            lblsaveDienstfahrtInfo.Visible = true;
            //reload data
            loadData(currentWeb);

        }
        /// <summary>
        /// Click EventHandler für das Verschicken der per Mausklick ausgewählten Dienstfahrten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnVerschicken_click(object sender, System.EventArgs e)
        {
            //Konfiguration prüfen ob ein Empfaenger vorhanden ist
            Konfiguration kfg = new Konfiguration(currentWeb);
            Konfiguration cfgTmp = (Konfiguration)kfg.getByUser(currentWeb.CurrentUser);
            //richtige Dienstfahrten zusammenstellen
            DienstfahrtListe dfliste = new DienstfahrtListe(currentWeb);
            //getliste holt immer nur die Dienstfahrten die dieses Jahr, nicht verschickt und nicht favorit ist
            List<object> datensaetze = dfliste.getListbyAktuellesJahr(false, false, null);
            bool emailCheck = false;
            // dfliste was just constructed and is never null here; the real gate is a
            // configuration found for the current user.
            if (cfgTmp != null && dfliste != null)
            {
                //Mail erstellen und verschicken
                Mail verschickeMail = new Mail(currentWeb, cfgTmp, datensaetze);
                emailCheck = verschickeMail.createAndSendMail();
            }
            else
            {
                emailCheck = false;
            }
            
            //infotext setzen 
            lbldfbtnVerschickenInfo.Visible = true;
            if (emailCheck == true)
            {
                //in der Liste die als verschickt markieren
                foreach (Dienstfahrt temp in datensaetze)
                {
                    // Rows are marked as sent only after createAndSendMail reported success, so a
                    // failed mail leaves them unsent to be picked up again by the next send.
                    temp.saveVerschicktToList(temp.ID);
                }
                lbldfbtnVerschickenInfo.Text = helper.GetLocalizedString("dl_DatenGesendetErfolg");
            }
            else
            {
                // Any failed send, whether no configuration or a failed mail, shows the same
                // no-recipient text.
                lbldfbtnVerschickenInfo.Text = helper.GetLocalizedString("dl_keinEmpfaenger");
            }
            //treibt ein Neuladen der Seite an
            loadData(currentWeb);
        }
        /// <summary>
        /// Click EventHandler für das entfernen von Dienstfahrten aus der Liste
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btndfDeleteDienstfahrt_click(object sender, System.Web.UI.WebControls.CommandEventArgs e)
        {
            //nur wenn die richtige Information im EventHandler ankam
            if (e.CommandName == "btndfDeleteDienstfahrt" && e.CommandArgument.ToString()!=String.Empty )
            {
                try {
                    int id = Int32.Parse(e.CommandArgument.ToString());
                    Dienstfahrt dftemp = new Dienstfahrt(currentWeb);
                    //loeschen
                    dftemp.deleteById(id);
                    //ergebnis wieder laden
                    loadData(currentWeb);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }        
        }
        #endregion

        /// <summary>
        /// Seitenwechsel in der Tabelle Favoriten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void grdViewFavoriten_PageIndexChanging(object sender,
                                        GridViewPageEventArgs e)
        {
            // Set new page index.
            grdFavoriten.PageIndex = e.NewPageIndex;
            
            // Refresh the GridView.
            loadData(currentWeb);
        }
        /// <summary>
        /// 
        /// event handler for the list view GridFavoriten sorting
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gridViewFavoriten_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
        {
            //get saved sorting information from the viewstate
            string sortColumn = string.Empty;
            if (this.ViewState["SortExpression"] != null)
            {
                sortColumn = this.ViewState["SortExpression"].ToString();
            }
            SortDirection sortDirection = SortDirection.Ascending;
            if (this.ViewState["SortDirection"] != null)
            {
                sortDirection = (SortDirection)this.ViewState["SortDirection"];
            }
            SortDirection setDirection = System.Web.UI.WebControls.SortDirection.Ascending;
            // Clicking the same column again flips the direction; a new column always starts
            // ascending.
            if (e.SortExpression == sortColumn)
            {
                //set sorting direction
                setDirection = sortDirection == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
            }

            //save search criteria in viewstate
            this.ViewState["SortExpression"] = e.SortExpression;
            this.ViewState["SortDirection"] = setDirection;
            // Refresh the GridView in the new order.
            loadData(currentWeb);
        }


        /// <summary>
        /// establish additonal buttons in Favorites ListView
        /// 1. Image refresh
        /// 2. Image delFavorit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TemplateUpdate_grdFavoriten(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //Images ersetzen
                ImageButton img = (ImageButton)e.Row.Cells[0].FindControl("imgbtnDelFavorit");
                if (img != null)
                {
                    img.ImageUrl = "~/_layouts/" + SPversionPath + "images/Dienstfahrten/close-tab.png";
                }
                ImageButton img1 = (ImageButton)e.Row.Cells[5].FindControl("imgbtnGetDienstfahrt");
                if (img1 != null)
                {
                    img1.ImageUrl = "~/_layouts/" + SPversionPath + "images/Dienstfahrten/refresh.png";
                }
            }
        }
        /// <summary>
        /// establish additonal buttons in DienstfahrtenAktuell ListView
        /// 1. imgbtnDelDienstfahrt delete Dienstfahrt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TemplateUpdate_grdDienstfahrtenAktuell(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //Images
                ImageButton img = (ImageButton)e.Row.Cells[0].FindControl("imgbtnDelDienstfahrt");
                if (img != null){
                    img.ImageUrl = "~/_layouts/" + SPversionPath + "images/Dienstfahrten/close-tab.png";
                }
            }
        }
        //versio of actual sharepoint server
        public string SPversionPath = helper.getSharePointVersionPath();
    }

}
