/*
 * Shared static helpers for the Dienstfahrten pages. Each validate method reads a TextBox or
 * PeopleEditor, makes the given error label visible and adds one to a caller's error counter
 * passed by ref, so several fields can be checked before the counter is inspected once. Other
 * helpers read an SPUser from a list user field by name or ID, look up strings in the dienstfahrt
 * global resource, total the Gesamt values of Dienstfahrt rows, sort grid rows by ViewState, and
 * build the version-dependent _layouts and control template prefixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;
using System.Web;
using Microsoft.SharePoint.Administration;
using System.Data;
using System.Globalization;

namespace Dienstfahrten.Klassen
{
    public static class helper
    {
        public static string validateTextBoxString(Label lblError, TextBox input, ref int _valiErrors)
        {
            // Only a completely empty text fails; whitespace such as " " is returned unchanged.
            if (input.Text == String.Empty)
            {
                lblError.Visible = true;
                _valiErrors += 1;
                return String.Empty;
            }
            else
            {
                return input.Text;
            }
        }
        public static Int32 validateTextBoxInt(Label lblError, TextBox input, ref int _valiErrors)
        {
            Int32 num = 0;
            // Both a parse failure and zero count as errors: "abc" returns 0 with the counter
            // raised, "0" does the same, and "42" returns 42. Negative numbers pass.
            try
            {
                num = Int32.Parse(input.Text);
                if (num == 0)
                {
                    lblError.Visible = true;
                    _valiErrors += 1;
                }  
            }
            catch (Exception ex)
            {
                lblError.Visible = true;
                _valiErrors += 1;
            }
            return num;
        }
        public static Int64 validateTextBoxLongInt(Label lblError, TextBox input, ref int _valiErrors)
        {
            // Same rules as the Int32 variant, for values that need 64 bits.
            Int64 num = 0;
            try
            {
                num = Int64.Parse(input.Text);
                if (num == 0)
                {
                    lblError.Visible = true;
                    _valiErrors += 1;
                }
            }
            catch (Exception ex)
            {
                lblError.Visible = true;
                _valiErrors += 1;
            }
            return num;
        }
        public static SPUser validateTextBoxUser(Label lblError, PeopleEditor input, SPWeb web, ref int _valiErrors)
        {
            string[] accounts = null;
            SPUser resp = null;

            // An invalid editor, an unresolved account or an exception each count as one error and
            // return null.
            if(input.IsValid)
            {
                accounts = input.CommaSeparatedAccounts.Split(',');
                try
                {
                    // Each non-empty account is ensured on the web, and the last one wins: for
                    // "a,b" the result is the user for b. The empty check skips the entry left
                    // after a trailing comma.
                    for(int i = 0; i < accounts.Length; i++)
                    {
                        string currentAccount = accounts[i];
                        if (!string.IsNullOrEmpty(currentAccount))
                        {
                            // Versucht, den Benutzer auf der aktuellen Website zu finden
                            resp = web.EnsureUser(currentAccount);
                        }
                    }
                    if (resp == null)
                    {
                        lblError.Visible = true;
                        _valiErrors += 1;
                    }
                }
                catch(Exception ex) {
                    lblError.Visible = true;
                    _valiErrors += 1;
                    resp = null;
                }
            }
            else
            {
                lblError.Visible = true;
                _valiErrors += 1;
                resp = null;
            }
            return resp;
        }
        // try to localize Sharepoint text with global resource
        public static string GetLocalizedString(string key)
        {
            try
            {
                // A missing entry makes the lookup return null so ToString throws, and a missing
                // resource file also ends in an exception; either way the key itself is returned
                // as the text.
                return HttpContext.GetGlobalResourceObject("dienstfahrt", key, CultureInfo.CurrentCulture).ToString();
            }
            catch { 
                return key; 
            }
        }

        // get SP user from user field
        public static SPUser getSPUserFromField(string fieldName, SPListItem spListItem)
        {
            SPUser spUser = null;
            try
            {
                // An empty name, a field that is not a user field, or an empty value gives null.
                if (fieldName != string.Empty)
                {
                    var field = spListItem.Fields[fieldName] as SPFieldUser;
                    if (field != null && spListItem[fieldName] != null)
                    {
                        var fieldValue = field.GetFieldValue(spListItem[fieldName].ToString()) as SPFieldUserValue;
                        if (fieldValue != null)
                        {
                            spUser = fieldValue.User;
                        }
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            return spUser;
        }

        // get SP user from user field
        public static SPUser getSPUserFromFieldId(Guid fieldId, SPListItem spListItem)
        {
            SPUser spUser = null;
            try
            {
                // Same lookup as getSPUserFromField, keyed by field ID; Guid.Empty gives null.
                if (fieldId != Guid.Empty)
                {
                    var field = spListItem.Fields[fieldId] as SPFieldUser;
                    if (field != null && spListItem[fieldId] != null)
                    {
                        var fieldValue = field.GetFieldValue(spListItem[fieldId].ToString()) as SPFieldUserValue;
                        if (fieldValue != null)
                        {
                            spUser = fieldValue.User;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return spUser;
        }

        public static string berechneSummeDienstfahrtenKM(List<Object> df)
        {
            Int32 sum = 0;
            // The foreach casts each element to Dienstfahrt, so a row of another type throws
            // InvalidCastException; an empty list gives "0".
            foreach (Dienstfahrt currentDienstfahrt in df)
            {
                sum = sum + currentDienstfahrt.Gesamt;
            }
            return sum.ToString();
        }

        /// <summary>
        /// Sortiert die Zeilen nach der im ViewState gespeicherten Spalte (SortExpression) und
        /// Richtung (SortDirection); ohne gespeicherte Spalte bleibt die Reihenfolge.
        /// </summary>
        public static List<Object> sortiere(List<Object> liste, System.Web.UI.StateBag viewState)
        {
            if (viewState["SortExpression"] == null)
            {
                return liste;
            }
            // DataBinder.Eval reads the stored column by name on each row through reflection, so
            // the expression may also be a property path such as "A.B".
            Func<Object, Object> spalte = o => System.Web.UI.DataBinder.Eval(o, viewState["SortExpression"].ToString());
            // A missing or Ascending direction falls through to ascending order. Sorting returns a
            // new list, whereas the unsorted case returns the same instance.
            if ((SortDirection?)viewState["SortDirection"] == SortDirection.Descending)
            {
                return liste.OrderByDescending(spalte).ToList();
            }
            return liste.OrderBy(spalte).ToList();
        }

        public enum Seite
        {
            dienstfahrt = 0,
            dienstfahrtListe = 1,
            konfiguration = 2
        }

        /// <summary>
        /// On a 2013 or later farm, a site still in 2010 look (UIVersion 4) uses the unversioned
        /// folders of the 14 hive, otherwise "15/"; older farms get an empty prefix as well.
        /// </summary>
        public static string getSharePointVersionPath()
        {
            string spPath = string.Empty;
            if (SPFarm.Local.BuildVersion.Major >= 15)
            {
                // SPContext.Current must be set, so this works only during a SharePoint request.
                if (SPContext.Current.Web.UIVersion == 4)
                {
                    spPath = string.Empty;
                }
                else
                {
                    spPath = "15/";
                }
            }
            return spPath;
        }

        public static string getSharePointVersionControltemplatePath(string path)
        {
            // Example: on a site whose UIVersion is not 4 on a farm of major build 15,
            // "Dienstfahrten/X.ascx" becomes "~/_CONTROLTEMPLATES/15/Dienstfahrten/X.ascx"; with
            // the empty prefix the 15/ segment is absent.
            return "~/_CONTROLTEMPLATES/" + helper.getSharePointVersionPath() + path;
        }
    }
}
