/*
 * Holds one settings record (Vorname through Kopie) for a user and moves it between these
 * properties and the list "Dienstfahrten Einstellungen" on a given web. The constructor binds the
 * list and fills defaults through setKonfValues. setValues accepts the 13 values by position and
 * assigns them only after validateData has checked their runtime types. saveToList finds the
 * current user's item with a CAML query on Author and either updates it or creates one, while
 * getByUser and getById load an item back into this same instance. Failures are written to Log,
 * and most are rethrown.
 */
using System;
using Microsoft.SharePoint;
using System.Security.Permissions;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;
using Dienstfahrten.ControlTemplates.Dienstfahrten;
using Dienstfahrten.Logging;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Security;
using System.Resources;
using System.Web;


namespace Dienstfahrten.Klassen
{
    class Konfiguration : IListenEintrag
    {
        public int ID { get; private set; }
        public string Vorname { get; private set; }
        public string Nachname { get; private set; }
        public string StrasseNummer { get; private set; }
        public int PLZ { get; private set; }
        public string Ort { get; private set; }
        public int PersonalNummer { get; private set; }
        public string Auftragsnummer { get; private set; }
        public string Abteilung { get; private set; }
        public string Bank { get; private set; }
        public Int64 BLZ { get; private set; }
        public Int64 KtoNr { get; private set; }
        public SPUser Empfaenger { get; private set; }
        public bool Kopie { get; private set; }
        /// <summary>
        /// Filled only by getById from the item's Author; setValues and saveToList do not touch it.
        /// </summary>
        public SPUser Benutzer { get; private set; }

        // for all
        public String ListName { get; private set; }
        /// <summary>
        /// The web, log and list set in the constructor are shared by every method below.
        /// </summary>
        public SPWeb currentWeb { get; private set; }
        public Log log { get; private set; }
        // for list actions
        public SPList currentList { get; private set; }

        public Konfiguration(SPWeb web)
        {
            ListName = "Dienstfahrten Einstellungen";

            // spweb Object für alle
            currentWeb = web;
            // init error log
            log = new Log();
            // get sp list
            currentList = currentWeb.Lists[ListName];
            
            // setze standard values
            this.setKonfValues(string.Empty, string.Empty, string.Empty, 0, string.Empty, 0, string.Empty, string.Empty, string.Empty, 0, 0, null, false);
        }

        public void setKonfValues(string vorname, string nachname, string strnr, int plz, string ort, int persnr, string auftrnr, string abt, string bank, Int64 blz, Int64 ktonr, SPUser empf, bool kopie)
        {
            // The typed parameters guarantee the exact boxed types that validateData compares
            // against; for example, a literal 0 for blz arrives as Int64, not Int32.
            this.setValues(vorname, nachname, strnr, plz, ort, persnr, auftrnr, abt, bank, blz, ktonr, empf, kopie);
        }

        /// <summary>
        /// Positions follow the order documented on validateData. A failed check is logged and
        /// rethrown before any assignment, so all properties stay unchanged.
        /// </summary>
        public void setValues(params  Object[] values)
        {
            try
            {
                if (!validateData(values))
                {
                    throw new Exception("Validation Error");
                }
                Vorname = (String)values[0];
                Nachname = (String)values[1];
                StrasseNummer = (String)values[2];
                PLZ = (Int32)values[3];
                Ort = (String)values[4];
                PersonalNummer = (Int32)values[5];
                Auftragsnummer = (String)values[6];
                Abteilung = (String)values[7];
                Bank = (String)values[8];
                BLZ = (Int64)values[9];
                KtoNr = (Int64)values[10];
                Empfaenger = (SPUser)values[11];
                Kopie = (Boolean)values[12];
            }
            catch (Exception ex){
                log.Error(ex);
                throw;
            }
        }
        // bestehenden Datensatz in der Datenbank aktualisieren
        public bool saveToList()
        {
            bool successful = false;
            try
            {
                //Validation
                if (!validateData(Vorname,Nachname,StrasseNummer,PLZ,Ort,PersonalNummer,Auftragsnummer,Abteilung,Bank,BLZ,KtoNr,Empfaenger,Kopie))
                {
                    throw new Exception("Validation Error");
                }
                SPListItem resToSave = null;
                SPListItemCollection spli = this.getKonfFromSPList(currentWeb.CurrentUser);
                // No match creates a new item and exactly one match is updated; more than one
                // match returns false without writing anything.
                if(spli == null || spli.Count > 1)
                {
                    return false;
                }
                if(spli.Count == 1)
                {
                    resToSave = this.currentList.GetItemById(spli[0].ID);
                }
                if (resToSave == null)
                {
                    resToSave = this.currentList.Items.Add();
                    // SystemUpdate stores the new item so that it receives its list ID, which the
                    // Title assignment below uses.
                    resToSave.SystemUpdate();
                }

                
                // Title is set to the item's own ID, for example 7 for item 7.
                resToSave["Title"] = resToSave.ID;
                resToSave["Vorname"] = this.Vorname;
                resToSave["Nachname"] = this.Nachname;
                resToSave["StrasseNummer"] = this.StrasseNummer;
                resToSave["PLZ"] = this.PLZ;
                resToSave["Ort"] = this.Ort;
                resToSave["PersonalNummer"] = this.PersonalNummer;
                resToSave["Auftragsnummer"] = this.Auftragsnummer;
                resToSave["Abteilung"] = this.Abteilung;
                resToSave["Bank"] = this.Bank;
                resToSave["BLZ"] = this.BLZ;
                resToSave["KtoNr"] = this.KtoNr;
                resToSave["Empfaenger"] = this.Empfaenger;
                resToSave["Kopie"] = this.Kopie;

                // A single Update writes all fields; unlike the SystemUpdate above, it records the
                // change as made by the current user.
                resToSave.Update();

                successful = true;
            }
            catch (Exception ex)
            {
                successful = false;
                log.Error(ex);
                throw;
            }
            return successful;
        }

        
		/// <summary>
		/// Loads the item into this instance and returns it. Missing strings become null, missing
		/// numbers 0, and a missing Kopie false.
		/// </summary>
		public Object getById(int id)
        {
            try
            {
                SPListItem konf = this.currentList.GetItemById(id);
                this.ID = konf.ID;
                this.Vorname = (konf["Vorname"] != null) ? konf["Vorname"].ToString() : null;
                this.Nachname = (konf["Nachname"] != null) ? konf["Nachname"].ToString() : null;
                this.StrasseNummer = (konf["StrasseNummer"] != null) ? konf["StrasseNummer"].ToString() : null;
                this.PLZ = (konf["PLZ"] != null) ? Convert.ToInt32((konf["PLZ"]).ToString()) : 0;
                this.Ort = (konf["Ort"] != null) ? konf["Ort"].ToString() : null;
                this.PersonalNummer = (konf["PersonalNummer"] != null) ? Convert.ToInt32((konf["PersonalNummer"]).ToString()) : 0;
                this.Auftragsnummer = (konf["Auftragsnummer"] != null) ? konf["Auftragsnummer"].ToString() : null;
                this.Abteilung = (konf["Abteilung"] != null) ? konf["Abteilung"].ToString() : null;
                this.Bank = (konf["Bank"] != null) ? konf["Bank"].ToString() : null;
                this.BLZ = (konf["BLZ"] != null) ? Convert.ToInt64((konf["BLZ"]).ToString()) : 0;
                this.KtoNr = (konf["KtoNr"] != null) ? Convert.ToInt64((konf["KtoNr"]).ToString()) : 0;
                this.Empfaenger = helper.getSPUserFromField("Empfaenger", konf);
                // The value is concatenated with an empty string before parsing, so a stored
                // boolean becomes "True" or "False", which Boolean.Parse accepts.
                this.Kopie = (konf["Kopie"] != null) ? Boolean.Parse((konf["Kopie"]) + "") : false;
                
                // Benutzer comes from the built-in Author field, the same field that
                // getKonfFromSPList matches on.
                this.Benutzer = helper.getSPUserFromFieldId(Microsoft.SharePoint.SPBuiltInFieldId.Author, konf);

            }
            catch (ArgumentException ex){
                log.Error(ex);
                return null;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;
            }

            return this;
        }

        public Object getByUser(SPUser user){
            SPListItemCollection spli = this.getKonfFromSPList(user);

            // Zero or several matching items both give null; only a single match is loaded.
            if (spli != null && spli.Count == 1)
            {
                return getById(spli[0].ID);
            }

            return null;
        }

        private SPListItemCollection getKonfFromSPList(SPUser user)
        {
            SPQuery query = new SPQuery();
            // Author is compared by display name, and SecurityElement.Escape encodes characters
            // such as & and < so the name cannot break the CAML XML.
            query.Query = string.Format(@"
                                <Where>
                                    <Eq>
                                        <FieldRef Name='Author' /><Value Type='User'>{0}</Value>
                                    </Eq>
                                </Where>", SecurityElement.Escape(user.Name));

            return this.currentList.GetItems(query);
        }

        /// <summary>
        /// Private values 
        /// 1 string vorname
        /// 2 string nachname
        /// 3 string strassennummer
        /// 4 int plz
        /// 5 string ort
        /// 6 int personalnummer
        /// 7 string auftragsnummer
        /// 8 string abteilung
        /// 9 string bank
        /// 10 long blz
        /// 11 long ktonr
        /// 12 SPUser empfaenger
        /// 13 bool kopie
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public bool validateData(params Object[] values)
        {
            // More than 13 values throw into the catch, and fewer than 13 fail at the first
            // missing index; both cases are logged and return false.
            bool pass = false;
            try
            {
                int failedState = 0;   
                if (values.Length > 13){
                    throw new IndexOutOfRangeException("Allowed size is 13");
                }
                // GetType is compared exactly, so a value of another numeric type fails, for
                // example a long in slot 3 or an int in slot 9.
                if (values[0] == null || values[0].GetType() != typeof(String))
                {
                    failedState++;
                }
                if (values[1] == null || values[1].GetType() != typeof(String))
                {
                    failedState++;
                }
                if (values[2] == null || values[2].GetType() != typeof(String))
                {
                    failedState++;
                }
                if (values[3] == null || values[3].GetType() != typeof(Int32))
                {
                    failedState++;
                }
                if (values[4] == null || values[4].GetType() != typeof(String))
                {
                    failedState++;
                }
                if (values[5] == null || values[5].GetType() != typeof(Int32))
                {
                    failedState++;
                }
                if (values[6] == null || values[6].GetType() != typeof(String))
                {
                    failedState++;
                }
                if (values[7] == null || values[7].GetType() != typeof(String))
                {
                    failedState++;
                }

                if (values[8] == null || values[8].GetType() != typeof(String))
                {
                    failedState++;
                }
                if (values[9] == null || values[9].GetType() != typeof(Int64))
                {
                    failedState++;
                }
                if (values[10] == null || values[10].GetType() != typeof(Int64))
                {
                    failedState++;
                }
                // Index 11, the Empfaenger, is not checked, so null passes there.
                if (values[12] == null || values[12].GetType() != typeof(Boolean))
                {
                    failedState++;
                }
                // Every mismatch adds one, and the record passes only when the count stays zero.
                pass = (failedState == 0);
            }
            catch (Exception ex){
                log.Error(ex);
                pass = false;
            }
            return pass;
        }
    }
}
