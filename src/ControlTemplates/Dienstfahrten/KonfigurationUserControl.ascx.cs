/*
 * Shows and saves the current user's settings record: name, personnel number and department are
 * required; order number, address and bank details are optional; a recipient user and a copy flag
 * are also kept. Page_Load stores the current web, hides every error and info label on each
 * request, and fills the fields only on the first request. menuUserControl also calls loadData
 * directly when it shows this section. The save handler resets an error counter, passes it by
 * reference to each helper validator, and writes through Konfiguration only if the counter is
 * still zero afterwards.
 */
namespace Dienstfahrten.ControlTemplates.Dienstfahrten
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Utilities;
    using global::Dienstfahrten.Klassen;
    using Dienstfahrten;
    using global::Dienstfahrten.Logging;

    public partial class KonfigurationUserControl : UserControl
    {
        #region private Klassenvariablen
        
        /// <summary>
        /// Set in Page_Load on every request; the save handler reads it, so Page_Load has to run
        /// before the click event.
        /// </summary>
        private SPWeb currentWeb;
        #endregion

        #region logging

        private Log log;

        #endregion

        #region private Instanzvariablen
        
            //Fehlervariable für die Prüfung, ob eingegebene Formularfelder inhaltlich so in
            //Ordnung sind, dass gespeichert werden kann
            private int _valiErrors;
        
        #endregion


        protected void Page_Load(object sender, EventArgs e)
        {
            //Aktuelle Website ermitteln
            currentWeb = SPContext.Current.Web;

            log = new Log();

			// Runs on postbacks too, so labels shown by an earlier save disappear unless the save
			// handler, which runs after Page_Load, shows them again.
			init();
			
            // On a postback the boxes already hold the posted input; reloading here would
            // overwrite the user's edits before btnSaveKonf_click reads them.
            if (!this.Page.IsPostBack)
            {
                loadData(currentWeb);
            }

        }

        /// <summary>
        /// The currentWeb parameter hides the field of the same name, so callers choose the web
        /// used for the lookup. getByUser returning null is treated as no stored record.
        /// </summary>
        public void loadData(SPWeb currentWeb)
        {
            Konfiguration konfig = new Konfiguration(currentWeb);
            konfig = (Konfiguration)konfig.getByUser(currentWeb.CurrentUser);

            if (konfig != null)
            {
                InputVorname.Text = konfig.Vorname;
                InputNachname.Text = konfig.Nachname;
                InputPersNum.Text = konfig.PersonalNummer.ToString();
                InputAbt.Text = konfig.Abteilung;
                InputPersNum.Text = konfig.PersonalNummer.ToString();

                //Optionale Felder
                if (konfig.Auftragsnummer != String.Empty)
                {
                    InputAuftrnr.Text = konfig.Auftragsnummer;
                }

                if (konfig.StrasseNummer != String.Empty)
                {
                    InputStrasseNummer.Text = konfig.StrasseNummer;
                }

                // A numeric value of 0 counts as not set and leaves the box empty instead of
                // showing "0". This matches the save handler, which stores 0 when these optional
                // boxes are left blank.
                if (konfig.PLZ != 0)
                {
                    InputPLZ.Text = konfig.PLZ.ToString();
                }

                if (konfig.Ort != String.Empty)
                {
                    InputOrt.Text = konfig.Ort;
                }

                if (konfig.Bank != String.Empty)
                {
                    InputBank.Text = konfig.Bank;
                }

                if (konfig.BLZ != 0)
                {
                    InputBLZ.Text = konfig.BLZ.ToString();
                }

                if (konfig.KtoNr != 0)
                {
                    InputKtoNr.Text = konfig.KtoNr.ToString();
                }

                // The checkbox is always overwritten, including with false.
                chbxKopie.Checked = konfig.Kopie;

                // The people editor takes the recipient's login name, which lets it resolve the
                // account again on the next save.
                if (konfig.Empfaenger != null)
                {
                    peopleEmpfaenger.CommaSeparatedAccounts = konfig.Empfaenger.LoginName;
                }
            }
            else
            {
                // With no stored record, the display name is split on commas. Only exactly three
                // parts are used: "A, B, C" gives Nachname "A", Vorname "B" and Abteilung "C"
                // after trimming. Any other count leaves all three boxes empty.
                string[] s = currentWeb.CurrentUser.Name.Split(',');
                if (s.Length == 3)
                {
                    InputVorname.Text = s[1].Trim();
                    InputNachname.Text = s[0].Trim();
                    InputAbt.Text = s[2].Trim();
                }


            }
        }

        private void init()
        {
            lblinputVornameError.Visible = false;
            lblinputNachnameError.Visible = false;
            lblinputPersNumError.Visible = false;
            lblinputStrasseNummerError.Visible = false;
            lblinputPersNumError.Visible = false;
            lblinputAbtError.Visible = false;
            lblinputPLZError.Visible = false;
            lblinputOrtError.Visible = false;
            lblinputBankError.Visible = false;
            lblinputBLZError.Visible = false;
            lblinputKtoNrError.Visible = false;
            lblinputEmpfaengerError.Visible = false;
            lblKonfInfo.Visible = false;
            lblinputAuftrnrError.Visible = false;
        }



        protected void btnVerschicken_click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The locals keep their defaults ("" or 0) for optional boxes that were left blank, and
        /// those defaults are what gets saved.
        /// </summary>
        protected void btnSaveKonf_click(object sender, EventArgs e)
        {
            string vorname = string.Empty;
            string nachname = string.Empty;
            int persnum = 0;
            string auftrnr = string.Empty;
            string abt = string.Empty;

            string strasse = string.Empty;
            int plz = 0;
            string ort = string.Empty;

            string bank = string.Empty;
            long blz = 0;
            long ktonr = 0;

            // The counter has to start at zero on each click, because the check further down only
            // tests whether any validator changed it.
            _valiErrors = 0;

            //Validierung der übergebenen Werte
            vorname = helper.validateTextBoxString(lblinputVornameError, InputVorname, ref _valiErrors);
            nachname = helper.validateTextBoxString(lblinputNachnameError, InputNachname, ref _valiErrors);
            persnum = helper.validateTextBoxInt(lblinputPersNumError, InputPersNum, ref _valiErrors);
            abt = helper.validateTextBoxString(lblinputAbtError, InputAbt, ref _valiErrors);

            // The recipient is resolved against currentWeb and is required, because it is
            // validated without first checking whether the box is empty.
            SPUser empfAdmin = helper.validateTextBoxUser(lblinputEmpfaengerError, peopleEmpfaenger, currentWeb, ref _valiErrors);

            //Optionale Felder
            if (InputAuftrnr.Text != String.Empty)
            {
                // Optional boxes are validated only when they are non-empty, so a blank optional
                // field never raises an error.
                auftrnr = helper.validateTextBoxString(lblinputAuftrnrError, InputAuftrnr, ref _valiErrors);
            }
            if (InputStrasseNummer.Text != String.Empty)
            {
                strasse = helper.validateTextBoxString(lblinputStrasseNummerError, InputStrasseNummer, ref _valiErrors);
            }
            if (InputPLZ.Text != String.Empty)
            {
                plz = helper.validateTextBoxInt(lblinputPLZError, InputPLZ, ref _valiErrors);
            }
            if (InputOrt.Text != String.Empty)
            {
                ort = helper.validateTextBoxString(lblinputOrtError, InputOrt, ref _valiErrors);
            }
            if(InputBank.Text != String.Empty)
            {
                bank = helper.validateTextBoxString(lblinputBankError, InputBank, ref _valiErrors);
            }
            if(InputBLZ.Text != String.Empty)
            {
                blz = helper.validateTextBoxLongInt(lblinputBLZError, InputBLZ, ref _valiErrors);
            }
            if(InputKtoNr.Text != String.Empty)
            {
                ktonr = helper.validateTextBoxLongInt(lblinputKtoNrError, InputKtoNr, ref _valiErrors);
            }

            bool kopie = chbxKopie.Checked;

            // If any validator changed the counter, nothing is written and lblKonfInfo stays
            // hidden. Only the error labels given to the validators can be visible.
            if (_valiErrors == 0)
            {
                //Änderungen speichern
                Konfiguration konfigObj = new Konfiguration(currentWeb);

                //Alten Stand holen, um auf SPListItem zugreifen zu können
                // The stored settings are read before saving; null means this is the user's first
                // save.
                Konfiguration konfigObjOld = (Konfiguration)konfigObj.getByUser(currentWeb.CurrentUser);

                // The arguments follow setKonfValues' parameter order (street, PLZ and Ort come
                // before the personnel number), not the order of the form, so a new field has to
                // be added in that position.
                konfigObj.setKonfValues(vorname, nachname, strasse, plz, ort, persnum, auftrnr,
                                            abt, bank, blz, ktonr, empfAdmin, kopie);

                // The message is chosen from the boolean result, using localized resource keys for
                // success and failure.
                bool gespeichert = konfigObj.saveToList();
                if(gespeichert)
                {
                    lblKonfInfo.Text = helper.GetLocalizedString("d_SpeichernErfolg");
                }
                else 
                {
                    lblKonfInfo.Text = helper.GetLocalizedString("d_SpeichernFehler");
                }

                lblKonfInfo.Visible = true;


                //Redirect nach Hauptübersichtsseite
                if (konfigObjOld == null && gespeichert)
                {
                    // After a successful first save the page is requested again without its query
                    // string, so the menu leaves the forced settings page. The info label set
                    // above is not seen after the redirect; a failed save stays to show it.
                    Response.Redirect(Request.Url.AbsolutePath);
                }
            }
        }
    }
}
