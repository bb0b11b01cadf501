/*
 * Lists Dienstfahrt entries in a grid for a chosen time span and can mail the entries of that span
 * to the recipient in the Konfiguration. The chosen span moves between postbacks as a short code
 * in hiddenZeitspanne, such as "am", "q1" or "custom". loadData, the menu handler
 * DienstfahrtListeAuswahl_click and the send handler each map that code to a DienstfahrtListe
 * query. Every grid bind passes the result through helper.sortiere with this control's ViewState,
 * where the sort handler keeps column and direction, and then writes the summed distance from
 * helper.berechneSummeDienstfahrtenKM. Page_Load must run first, because it sets currentWeb and
 * log and rebuilds listMenuDivs, which every handler uses.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dienstfahrten.ControlTemplates.Dienstfahrten;
using Dienstfahrten.Logging;
using Dienstfahrten.Klassen;

namespace Dienstfahrten.ControlTemplates.Dienstfahrten
{
    public partial class DienstfahrtenListeUserControl : UserControl
    {

        /// <summary>
        /// Computed once per control instance and placed between "~/_layouts/" and "images/" in
        /// TemplateUpdate_grdDienstfahrtListe, so a nonempty value must end with a slash to give a
        /// valid image path.
        /// </summary>
        public string SPversionPath = helper.getSharePointVersionPath();
       
        /// <summary>
        /// Set in Page_Load on every request; loadData and all event handlers run later in the page
        /// cycle and read it from here.
        /// </summary>
        private SPWeb currentWeb;
        /// <summary>
        /// Created in Page_Load; only btnDeleteDienstfahrt_click uses it, to record a failed
        /// delete.
        /// </summary>
        private Log log;

        /// <summary>
        /// Passed to setMenuAktiv together with the entry to mark; init fills it on each request,
        /// so it is null until Page_Load has run.
        /// </summary>
        private List<HtmlGenericControl> listMenuDivs;


        /// <summary>
        /// Postback event handlers run after this method, so currentWeb, log and listMenuDivs are
        /// ready for them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            currentWeb = SPContext.Current.Web;
            log = new Log();
            init();
            // Data is queried only on the first request and only when the page div is visible; on
            // a postback, the handler that fired rebinds the grid.
            if (DienstfahrtenListeSeiteDiv.Visible && !Page.IsPostBack)
            {
                //load data
                loadData(currentWeb);
            }
            
        }

        /// <summary>
        /// Rebinds the grid for the span held in hiddenZeitspanne and refreshes the send button
        /// label. An empty field means the current month. Any other code is handed to
        /// DienstfahrtListeAuswahl_click, which gets a null event argument and so reads the field
        /// itself. Sending, deleting, paging and sorting all call this method so that the grid
        /// shows the changed data, page or order.
        /// </summary>
        public void loadData(SPWeb currentWeb)
        {
            DienstfahrtListe dl = new DienstfahrtListe(currentWeb);
            List<object> list = new List<object>();
            // Reset to enabled here. The empty-field branch below and
            // DienstfahrtListeAuswahl_click switch it off for an empty result. For the "custom"
            // code neither path runs that check, so the button stays enabled.
            btnVerschicken.Enabled = true;
            // Example: with an empty field, the current month's entries are shown and the "am"
            // entry is marked. After a click on "q2" the field holds "q2", and the else branch
            // shows the second quarter instead.
            if (hiddenZeitspanne.Value  == String.Empty )
            {
                //Dienstfahrten des aktuellen MOnats
                list = dl.getListbyMonat(DateTime.Now.Month, DateTime.Now.Year,false, false,null);
                // helper.sortiere receives the ViewState that gridViewDienstfahrt_Sorting writes,
                // so a sort chosen earlier is kept across rebinds.
                grdDienstfahrtListe.DataSource = helper.sortiere(list, ViewState);
                grdDienstfahrtListe.DataBind();
                // Marks the same menu entry that the "am" code marks, because this branch runs the
                // same current-month query.
                menuUserControl.setMenuAktiv(amDiv, listMenuDivs);
                lblSummierteStrecke.Text = helper.berechneSummeDienstfahrtenKM(list);
                if (list.Count == 0)
                {
                    btnVerschicken.Enabled = false;
                }
            }else {
                DienstfahrtListeAuswahl_click(this, null);
            }
            // The label is rebuilt on every call from the configured recipient, so a changed
            // recipient appears after the next reload.
            Konfiguration k = new Konfiguration(currentWeb);
            k.getByUser(currentWeb.CurrentUser);
            // Only the label depends on Empfaenger here; btnVerschicken_click instead checks
            // whether getByUser returned null.
            if (k.Empfaenger != null)
            {
                btnVerschicken.Text = helper.GetLocalizedString("dl_SendeDaten") + " " + k.Empfaenger.Name;
            }
            else
            {
                btnVerschicken.Text = helper.GetLocalizedString("dl_keinEmpfaenger");
            }

        }    

        /// <summary>
        /// Rebuilt on every request because the list is not kept between postbacks. It must contain
        /// every menu div so that setMenuAktiv can switch all other entries off. The info labels
        /// start hidden, so only a handler running in this request can show a message. The date
        /// pickers are emptied on the first request only, so a custom range entered survives.
        /// </summary>
        private void init()
        {
            listMenuDivs = new List<HtmlGenericControl>();
            listMenuDivs.Add(ajDiv);
            listMenuDivs.Add(aqDiv);
            listMenuDivs.Add(q1Div);
            listMenuDivs.Add(q2Div);
            listMenuDivs.Add(q3Div);
            listMenuDivs.Add(q4Div);
            listMenuDivs.Add(hj1Div);
            listMenuDivs.Add(hj2Div);
            listMenuDivs.Add(q4vjDiv);
            listMenuDivs.Add(vjDiv);
            listMenuDivs.Add(q1njDiv);
            listMenuDivs.Add(njDiv);
            listMenuDivs.Add(amDiv);// seitenstart zeigt alle Dienstfahrten im aktuellen Monat an
            listMenuDivs.Add(janDiv);
            listMenuDivs.Add(febDiv);
            listMenuDivs.Add(mrzDiv);
            listMenuDivs.Add(aprDiv);
            listMenuDivs.Add(maiDiv);
            listMenuDivs.Add(junDiv);
            listMenuDivs.Add(julDiv);
            listMenuDivs.Add(augDiv);
            listMenuDivs.Add(sepDiv);
            listMenuDivs.Add(oktDiv);
            listMenuDivs.Add(novDiv);
            listMenuDivs.Add(dezDiv);
            
            lblbtnVerschickenInfo.Visible = false;
            lblCustomZeitraumInfo.Visible = false;

            if (!Page.IsPostBack)
            {
                inputDatumStart.SelectedDate = DateTime.MinValue;
                inputDatumEnde.SelectedDate = DateTime.MinValue;
            }
            
        }

        /// <summary>
        /// Mails the entries of the chosen span and, if the mail went out, marks each of them as
        /// sent. The span comes from hiddenZeitspanne, not from the grid. Every query passes both
        /// flags as false, so chbxVersand does not change what is mailed. Example: with "q3"
        /// stored, getListbyQuartal3(false, false, null) supplies the list handed to Mail.
        /// </summary>
        protected void btnVerschicken_click(object sender, EventArgs e)
        {
            Konfiguration k = new Konfiguration(currentWeb);
            // The returned object, not k, decides whether sending is attempted; if it is null, no
            // mail is sent.
            Konfiguration kn = (Konfiguration)k.getByUser(currentWeb.CurrentUser);
            string zeitraum = hiddenZeitspanne.Value;
            
            DienstfahrtListe dl = new DienstfahrtListe(currentWeb);

            List<object> l = new List<object>();
            DateTime start;
            DateTime ende;

            // Uses the same codes as DienstfahrtListeAuswahl_click. A code added there must also
            // be added here, or it reaches default and nothing is sent.
            switch (zeitraum)
            {
                case "aj":
                    l = dl.getListbyAktuellesJahr(false, false, null);
                    break;
                case "aq":
                    l = dl.getListbyAktuellesQuartal(false, false, null);
                    break;
                case "q1":
                    l = dl.getListbyQuartal1(false, false, null);
                    break;
                case "q2":
                    l = dl.getListbyQuartal2(false, false, null);
                    break;
                case "q3":
                    l = dl.getListbyQuartal3(false, false, null);
                    break;
                case "q4":
                    l = dl.getListbyQuartal4(false, false, null);
                    break;
                case "hj1":
                    l = dl.getListbyHalbjahr1(false, false, null);
                    break;
                case "hj2":
                    l = dl.getListbyHalbjahr2(false, false, null);
                    break;
                case "q4vj":
                    l = dl.getListbyQuartal4Vorjahr(false, false, null);
                    break;
                case "vj":
                    l = dl.getListbyVorjahr(false, false, null);
                    break;
                case "q1nj":
                    l = dl.getListbyQuartal1Folgejahr(false, false, null);
                    break;
                case "nj":
                    l = dl.getListbyFolgejahr(false, false, null);
                    break;
                case "am":
                    l = dl.getListbyMonat(DateTime.Now.Month, DateTime.Now.Year, false, false,null);
                    break;
                case "jan":
                    l = dl.getListbyMonat(1, DateTime.Now.Year, false, false,null);
                    break;
                case "feb":
                    l = dl.getListbyMonat(2, DateTime.Now.Year, false, false,null);
                    break;
                case "mrz":
                    l = dl.getListbyMonat(3, DateTime.Now.Year, false, false,null);
                    break;
                case "apr":
                    l = dl.getListbyMonat(4, DateTime.Now.Year, false, false,null);
                    break;
                case "mai":
                    l = dl.getListbyMonat(5, DateTime.Now.Year, false, false,null);
                    break;
                case "jun":
                    l = dl.getListbyMonat(6, DateTime.Now.Year, false, false,null);
                    break;
                case "jul":
                    l = dl.getListbyMonat(7, DateTime.Now.Year, false, false,null);
                    break;
                case "aug":
                    l = dl.getListbyMonat(8, DateTime.Now.Year, false, false,null);
                    break;
                case "sep":
                    l = dl.getListbyMonat(9, DateTime.Now.Year, false, false,null);
                    break;
                case "okt":
                    l = dl.getListbyMonat(10, DateTime.Now.Year, false, false,null);
                    break;
                case "nov":
                    l = dl.getListbyMonat(11, DateTime.Now.Year, false, false,null);
                    break;
                case "dez":
                    l = dl.getListbyMonat(12, DateTime.Now.Year,false, false,null);
                    break;
                // The picker dates are read again as posted with this request, so they are
                // validated again. On failure validiereCustomZeitraum shows its own message, and
                // clearing dl stops the send.
                case "custom":
                    start = DateTime.MinValue;
                    ende = DateTime.MinValue;
                    if (validiereCustomZeitraum())
                    {
                        start = inputDatumStart.SelectedDate;
                        ende = inputDatumEnde.SelectedDate;
                        l = dl.getListByDatum(start, ende, false, false,null);
                    }
                    else
                    {
                        dl = null;
                    }
                    break;
                default:
                    // An empty or unknown code clears dl, and the check below treats that as "do
                    // not send".
                    dl = null;
                    break;
            }
            
            bool success = false;
            // Sending needs both a configuration and a recognised span; l holds queried entries
            // only when dl is still set.
            if(kn != null && dl!=null){
                // The configuration and the entry list go to Mail, and the result of
                // createAndSendMail alone decides whether the entries are marked as sent.
                Mail m = new Mail(currentWeb,kn,l);
                success = m.createAndSendMail();
            }
            else
            {
                success = false;
            }
           

            // The message label is shown whatever the outcome; init hides it again on the next
            // request.
            lblbtnVerschickenInfo.Visible = true;
            if (success)
            {
                // Each element of l is cast to Dienstfahrt here, so the list queries must return
                // objects of that type.
                foreach (Dienstfahrt d in l)
                {
                    d.saveVerschicktToList(d.ID);
                }
                lblbtnVerschickenInfo.Text = helper.GetLocalizedString("dl_DatenGesendetErfolg");
            }
            else
            {
                // Every failure shows the no-recipient text, including a missing span or an
                // invalid custom range.
                lblbtnVerschickenInfo.Text = helper.GetLocalizedString("dl_keinEmpfaenger");
            }
            //reload data
            loadData(currentWeb);
        }

        #region Button Actions

        /// <summary>
        /// Re-runs the stored span with a null event argument, so the span is read from
        /// hiddenZeitspanne and the new checkbox state is applied.
        /// </summary>
        protected void cbxVerschicktAuswahl_click(Object sender, EventArgs e)
        {
            DienstfahrtListeAuswahl_click(this, null);
        }

        /// <summary>
        /// Works like cbxVerschicktAuswahl_click: rebuilds the grid for the stored span with the
        /// current checkbox state.
        /// </summary>
        void Check_Clicked(Object sender, EventArgs e)
        {
            DienstfahrtListeAuswahl_click(this, null);  
        }

        /// <summary>
        /// Shows entries between the two picker dates and stores "custom" as the span, so later
        /// reloads and the send handler use these dates again. Invalid input returns early, leaving
        /// the grid unchanged and the validator's message visible. Unlike the menu handler, this
        /// method marks no menu entry and does not change whether the send button is enabled.
        /// </summary>
        protected void btnCustomDienstfahrtListeAuswahl_click(Object sender, EventArgs e)
        {
            DateTime start = DateTime.MinValue;
            DateTime ende = DateTime.MinValue;
            if (validiereCustomZeitraum())
            {
                start = inputDatumStart.SelectedDate;
                ende = inputDatumEnde.SelectedDate;
            }
            else
            {
                return;
            }
            
            bool showVerschickte = chbxVersand.Checked;

            DienstfahrtListe dl = new DienstfahrtListe(currentWeb);
            List<object> l = dl.getListByDatum(start, ende,false, false,null);
            if (showVerschickte)
            {
                // With the checkbox set, the query with the second flag true is appended, so the
                // grid and the sum below cover both result sets together.
                l.AddRange(dl.getListByDatum(start, ende,false, true,null));
            }
            grdDienstfahrtListe.DataSource = helper.sortiere(l, ViewState);
            grdDienstfahrtListe.DataBind();
            // Stored so that later reloads, such as paging, sorting or deleting, come back here
            // through DienstfahrtListeAuswahl_click.
            hiddenZeitspanne.Value = "custom";
            lblSummierteStrecke.Text = helper.berechneSummeDienstfahrtenKM(l);
        }

        /// <summary>
        /// Returns true only when both pickers hold a date and the start lies strictly before the
        /// end. DateTime.MinValue is the "no date" marker that init sets on the first request. A
        /// missing end and an end not after the start show the same message. Example: start and end
        /// with equal values fail at the final comparison.
        /// </summary>
        private bool validiereCustomZeitraum()
        {
            DateTime start = DateTime.MinValue;
            if (inputDatumStart.SelectedDate == DateTime.MinValue)
            {
                lblCustomZeitraumInfo.Visible = true;
                lblCustomZeitraumInfo.Text = helper.GetLocalizedString("dl_ErrorZeitStart");
                return false;
            }
            else
            {
                start = inputDatumStart.SelectedDate;
            }

            DateTime ende = DateTime.MinValue;
            if (inputDatumEnde.SelectedDate == DateTime.MinValue)
            {
                lblCustomZeitraumInfo.Visible = true;
                lblCustomZeitraumInfo.Text = helper.GetLocalizedString("dl_ErrorZeitEnde");
                return false;
            }
            else
            {
                ende = inputDatumEnde.SelectedDate;

            }

            if (start >= ende)
            {
                lblCustomZeitraumInfo.Visible = true;
                lblCustomZeitraumInfo.Text = helper.GetLocalizedString("dl_ErrorZeitEnde");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Binds the grid for a span code and marks that code's menu entry. The code comes from a
        /// menu link's command argument. With a null or empty argument it falls back to
        /// hiddenZeitspanne, which is how loadData and the checkbox handlers re-run the last span.
        /// If neither holds a code, nothing is bound.
        /// </summary>
        protected void DienstfahrtListeAuswahl_click(Object sender, CommandEventArgs e)
        {
            string zeitraum = string.Empty;
            if (e == null || (e != null && e.CommandArgument.ToString() == String.Empty))
            {
                if (hiddenZeitspanne.Value != String.Empty)
                {
                    zeitraum = hiddenZeitspanne.Value;
                }
            }
            else
            {
                zeitraum = e.CommandArgument.ToString();
            }
            
            if (zeitraum != String.Empty)
            {
                DienstfahrtListe dl = new DienstfahrtListe(currentWeb);
                // For each span, the first query passes the checkbox state as the second flag.
                // When the box is checked, the same query with that flag false is appended. So
                // checked shows both sets and unchecked shows only the flag-false set. Example:
                // "q1" with the box checked runs getListbyQuartal1(false, true, null) and then
                // getListbyQuartal1(false, false, null).
                bool showVerschickte = chbxVersand.Checked;
                List<object> l = new List<object>();

                switch (zeitraum)
                {
                    case "aj":
                        l = dl.getListbyAktuellesJahr(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyAktuellesJahr(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(ajDiv, listMenuDivs);
                        break;
                    case "aq":
                        l = dl.getListbyAktuellesQuartal(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyAktuellesQuartal(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(aqDiv, listMenuDivs);
                        break;
                    case "q1":
                        l = dl.getListbyQuartal1(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyQuartal1(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(q1Div, listMenuDivs);

                        break;
                    case "q2":
                        l = dl.getListbyQuartal2(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyQuartal2(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(q2Div, listMenuDivs);

                        break;
                    case "q3":
                        l = dl.getListbyQuartal3(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyQuartal3(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(q3Div, listMenuDivs);
                        break;
                    case "q4":
                        l = dl.getListbyQuartal4(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyQuartal4(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(q4Div, listMenuDivs);
                        break;
                    case "hj1":
                        l = dl.getListbyHalbjahr1(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyHalbjahr1(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(hj1Div, listMenuDivs);
                        break;
                    case "hj2":
                        l = dl.getListbyHalbjahr2(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyHalbjahr2(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(hj2Div, listMenuDivs);
                        break;
                    case "q4vj":
                        l = dl.getListbyQuartal4Vorjahr(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyQuartal4Vorjahr(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(q4vjDiv, listMenuDivs);
                        break;
                    case "vj":
                        l = dl.getListbyVorjahr(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyVorjahr(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(vjDiv, listMenuDivs);
                        break;
                    case "q1nj":
                        l = dl.getListbyQuartal1Folgejahr(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyQuartal1Folgejahr(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(q1njDiv, listMenuDivs);
                        break;
                    case "nj":
                        l = dl.getListbyFolgejahr(false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyFolgejahr(false, false,null));
                        }
                        menuUserControl.setMenuAktiv(njDiv, listMenuDivs);
                        break;
                    case "am":
                        l = dl.getListbyMonat(DateTime.Now.Month, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(DateTime.Now.Month, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(amDiv, listMenuDivs);// seitenstart zeigt alle Dienstfahrten im aktuellen Monat an
                        break;
                    case "jan":
                        l = dl.getListbyMonat(1, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(1, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(janDiv, listMenuDivs);
                        break;
                    case "feb":
                        l = dl.getListbyMonat(2, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(2, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(febDiv, listMenuDivs);
                        break;
                    case "mrz":
                        l = dl.getListbyMonat(3, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(3, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(mrzDiv, listMenuDivs);
                        break;
                    case "apr":
                        l = dl.getListbyMonat(4, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(4, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(aprDiv, listMenuDivs);
                        break;
                    case "mai":
                        l = dl.getListbyMonat(5, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(5, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(maiDiv, listMenuDivs);
                        break;
                    case "jun":
                        l = dl.getListbyMonat(6, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(6, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(junDiv, listMenuDivs);
                        break;
                    case "jul":
                        l = dl.getListbyMonat(7, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(7, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(julDiv, listMenuDivs);
                        break;
                    case "aug":
                        l = dl.getListbyMonat(8, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(8, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(augDiv, listMenuDivs);
                        break;
                    case "sep":
                        l = dl.getListbyMonat(9, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(9, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(sepDiv, listMenuDivs);
                        break;
                    case "okt":
                        l = dl.getListbyMonat(10, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(10, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(oktDiv, listMenuDivs);
                        break;
                    case "nov":
                        l = dl.getListbyMonat(11, DateTime.Now.Year, false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(11, DateTime.Now.Year, false, false,null));
                        }
                        menuUserControl.setMenuAktiv(novDiv, listMenuDivs);
                        break;
                    case "dez":
                        l = dl.getListbyMonat(12, DateTime.Now.Year,false, showVerschickte,null);
                        if (showVerschickte)
                        {
                            l.AddRange(dl.getListbyMonat(12, DateTime.Now.Year,false, false,null));
                        }
                        menuUserControl.setMenuAktiv(dezDiv, listMenuDivs);
                        break;
                    // The custom range has its own handler, which binds the grid and stores
                    // "custom". Returning here skips the binding and the send-button update below.
                    case "custom":
                        btnCustomDienstfahrtListeAuswahl_click(null, null);
                        return;
                    // An unrecognised code shows the current year without the append step. The
                    // code is still stored in hiddenZeitspanne below, and btnVerschicken_click has
                    // no such fallback, so it sends nothing for that code.
                    default:
                        l = dl.getListbyAktuellesJahr(false, showVerschickte,null);
                        //taucht nur zur Sicherheit auf und lädt immer die aktuelle DIenstfahhrtliste vom aktuellen Jahr
                        menuUserControl.setMenuAktiv(ajDiv, listMenuDivs);
                        break;
                }

                //bind to grid
                grdDienstfahrtListe.DataSource = helper.sortiere(l, ViewState);
                grdDienstfahrtListe.DataBind();
                // Stored after binding, so paging, sorting and sending later use the span now
                // shown.
                hiddenZeitspanne.Value = zeitraum;
                lblSummierteStrecke.Text = helper.berechneSummeDienstfahrtenKM(l);
                // The send button follows the shown result: it is disabled when the list is empty.
                if (l.Count == 0)
                {
                    btnVerschicken.Enabled  = false;
                }
                else
                {
                    btnVerschicken.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Deletes the entry whose ID is the row's command argument, then reloads the current span.
        /// A non-numeric argument or a failing delete is caught and logged, and in that case the
        /// grid is not reloaded.
        /// </summary>
        protected void btnDeleteDienstfahrt_click(Object sender, CommandEventArgs e)
        {
            if (e.CommandName == "btnDeleteDienstfahrt" && e.CommandArgument.ToString() != string.Empty)
            {
                try
                {
                    int ID = Int32.Parse(e.CommandArgument.ToString());
                    Dienstfahrt d = new Dienstfahrt(currentWeb);
                    d.deleteById(ID);
                    loadData(currentWeb);

                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }
        #endregion

        #region Grid Handling
        
        /// <summary>
        /// Stores the new page index and binds the grid again, so the page is shown.
        /// </summary>
        protected void grdViewDienstfahrtListe_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            grdDienstfahrtListe.PageIndex = e.NewPageIndex;
            // loadData reads the span from hiddenZeitspanne, so the new page belongs to the span
            // already shown.
            loadData(currentWeb);
        }

        /// <summary>
        /// Keeps the sort column and direction in ViewState and binds the grid again in that
        /// order. Clicking the same column again flips
        /// the direction. Clicking a new column starts ascending. Example: "Datum" asc, then
        /// "Datum" again gives desc, then "KM" gives asc.
        /// </summary>
        protected void gridViewDienstfahrt_Sorting(Object sender, GridViewSortEventArgs e)
        {
           
            string sortExpression = String.Empty;
            if (this.ViewState["SortExpression"] != null)
            {
                sortExpression = this.ViewState["SortExpression"].ToString();
            }

            SortDirection sortDirection = SortDirection.Ascending;
            if (this.ViewState["SortDirection"] != null)
                sortDirection = (SortDirection)ViewState["SortDirection"];

            SortDirection newSortDirection = SortDirection.Ascending;

            if (e.SortExpression == sortExpression)
                newSortDirection = ((sortDirection == SortDirection.Ascending) ? SortDirection.Descending : SortDirection.Ascending);

            // Written before loadData so that helper.sortiere, which gets this ViewState on every
            // bind, already sees the new column and direction.
            this.ViewState["SortExpression"] = e.SortExpression;
            this.ViewState["SortDirection"] = newSortDirection;
            loadData(currentWeb);
        }

        /// <summary>
        /// Sets the ImageUrl of imgVerschickt, imgNichtverschickt and imgbtnDelDienstfahrt on each
        /// data row; header, footer and pager rows are skipped.
        /// </summary>
        protected void TemplateUpdate_grdDienstfahrtListe(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Controls are found by fixed cell index: 5 for both status images and 6 for the
                // delete button. Reordering the grid columns therefore means changing these
                // indexes, and a control not found in its cell is left without an image.
                System.Web.UI.WebControls.Image img = (System.Web.UI.WebControls.Image)e.Row.Cells[5].FindControl("imgVerschickt");
                if (img != null)
                {
                    img.ImageUrl = "~/_layouts/" + SPversionPath + "images/Dienstfahrten/tick.png";

                }
                 System.Web.UI.WebControls.Image img2 = (System.Web.UI.WebControls.Image)e.Row.Cells[5].FindControl("imgNichtverschickt");
                if (img2 != null)
                {
                    img2.ImageUrl = "~/_layouts/" + SPversionPath + "images/Dienstfahrten/no-sign.png";

                }
                ImageButton ibtn = (ImageButton)e.Row.Cells[6].FindControl("imgbtnDelDienstfahrt");
                if (ibtn != null)
                {
                    ibtn.ImageUrl = "~/_layouts/" + SPversionPath + "images/Dienstfahrten/close-tab.png";

                }
            }
        }

        #endregion
      
}

}
