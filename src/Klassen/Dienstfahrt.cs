/*
 * Represents one trip of the list "Dienstfahrten Liste" and moves it between object properties and
 * list items. The constructor binds the web and list and sets defaults through
 * setDienstfahrtValues, setValues and validateData. saveToList runs the same seven-value check on
 * the current properties before writing a new item. getById fills the properties from an existing
 * item and returns the object itself. Errors are logged and rethrown, except that validateData
 * answers false and getById answers null on an ArgumentException.
 */
using Dienstfahrten.Logging;
using Microsoft.SharePoint;
using System;

namespace Dienstfahrten.Klassen
{
    class Dienstfahrt : IListenEintrag
    {
        public int ID { get; private set; }
        public DateTime? Datum { get; private set; }
        public string Von { get; private set; }
        public string Nach { get; private set; }
        public int Einfach { get; private set; }
        public int Gesamt { get; private set; }
        public bool Favorit { get; private set; }
        public bool Verschickt { get; private set; }
        public SPUser Benutzer { get; private set; }

        public string ListName { get; private set; }

        public SPWeb currentWeb { get; private set; }

        public Log log { get; private set; }

        public SPList currentList { get; private set; }

        public Dienstfahrt(SPWeb web)
        {
            ListName = "Dienstfahrten Liste";
            currentWeb = web;
            log = new Log();
            // The list is looked up by title at construction, so a web without this list makes
            // creating the object fail.
            currentList = currentWeb.Lists[ListName];
            // These defaults pass validation: new DateTime() is a boxed DateTime and string.Empty
            // is a non-null string. As a result, Datum starts as the default DateTime, not null.
            setDienstfahrtValues(new DateTime(), string.Empty, string.Empty, 0, 0, false, false);
            

        }

        public void setDienstfahrtValues(DateTime datum, string von, string nach, int einfach, int gesamt, bool fav, bool verschickt)
        {
            setValues(datum, von, nach, einfach, gesamt, fav, verschickt);
        }

        /// <summary>
        /// values must hold exactly seven items in the order date, from, to, one-way km, total km,
        /// favourite, sent. Any mismatch is logged and thrown as a generic "Validation Error"
        /// before any property changes.
        /// </summary>
        public void setValues(params object[] values)
        {
            try
            {

                if (!validateData(values))
                {
                    throw new Exception("Validation Error");
                }

                Datum = (DateTime?)values[0];
                Von = values[1].ToString();
                Nach = values[2].ToString();
                Einfach = (int)values[3];
                Gesamt = (int)values[4];
                Favorit = (bool)values[5];
                Verschickt = (bool)values[6];
            }
            catch (Exception e)
            {
                log.Error(e);
                throw;
            }
        }

        public bool saveToList()
        {
            bool result = false;
            try
            {
                // Datum is a DateTime?, which boxes to a plain DateTime when it has a value and to
                // null when it has none, so an unset date fails the check.
                if (!validateData(Datum, Von, Nach, Einfach, Gesamt, Favorit, Verschickt))
                {
                    throw new Exception("Validation Error");
                }


                    // SystemUpdate saves the new item first so that listItem.ID holds the id the
                    // list assigned, which then becomes the Title. The field values are written by
                    // the following Update.
                    SPListItem listItem = currentList.Items.Add();
                    listItem.SystemUpdate();

                    listItem["Title"] = listItem.ID;
               
                    listItem["Datum"] = Datum;
                    listItem["Von"] = Von;
                    listItem["Nach"] = Nach;
                    listItem["Einfach"] = Einfach;
                    listItem["Gesamt"] = Gesamt;
                    listItem["Favorit"] = Favorit;
                    listItem["Verschickt"] = Verschickt;
                    listItem.Update();
                    result = true;
            }
            catch (Exception e)
            {
                result = false;
                log.Error(e);
                throw;
            }
             return result;
        }

        /// <summary>
        /// setz ein Dienstfahrt Objekt mit den Werten aus der Dienstliste
        /// </summary>
        /// <param name="id"></param>
        /// <returns>Die Dienstfahrt(this)</returns>
        public object getById(int id)
        {
            try
            {
                // Overwrites this object's properties and returns the object itself. Empty fields
                // become new DateTime(), null, 0 and false, and the item's author becomes
                // Benutzer.
                SPListItem listItem = currentList.GetItemById(id);

                ID = listItem.ID;
                // The date is read back through its string form with DateTime.Parse, so parsing
                // follows the current culture.
                Datum = listItem["Datum"] != null ? DateTime.Parse(listItem["Datum"].ToString()) : new DateTime();
                Von = listItem["Von"] != null ? listItem["Von"].ToString() : null;
                Nach = listItem["Nach"] != null ? listItem["Nach"].ToString() : null;
                Einfach = listItem["Einfach"] != null ? Convert.ToInt32(listItem["Einfach"].ToString()) : 0;
                Gesamt = listItem["Gesamt"] != null ? Convert.ToInt32(listItem["Gesamt"].ToString()) : 0;
                Favorit = listItem["Favorit"] != null ? Boolean.Parse(listItem["Favorit"] + string.Empty) : false;
                Verschickt = listItem["Verschickt"] != null ? Boolean.Parse(listItem["Verschickt"] + string.Empty) : false;

                Benutzer = Klassen.helper.getSPUserFromFieldId(Microsoft.SharePoint.SPBuiltInFieldId.Author, listItem);


                return this;
            }
            catch (ArgumentException e)
            {
                log.Error(e);
                return null;
            }
            catch (Exception e)
            {
                log.Error(e);
                throw;
            }
        }

        public bool deleteById(int id)
        {
            try
            {
                // Returns true or throws; it never returns false.
                SPListItem listItem = currentList.GetItemById(id);
                listItem.Delete();
                return true;
            }
            catch (Exception e)
            {
                log.Error(e);
                throw;
            }

        }

        /// <summary>
        /// Prüft ob die Paramenter mit den Listnspalten übereinstimmen
        /// datum = DateTime;
        /// von = String;
        /// nach = string;
        /// einfach = int;
        /// gesamt = int;
        /// fav = bool;
        /// verschickt = bool;
        /// </summary>
        /// <param name="values">object[](</param>
        /// <returns>bool</returns>
        public bool validateData(params object[] values)
        {

            // Only a call with exactly seven values can return true: more than seven throws inside
            // the try, and fewer makes an index fail, both ending in a logged false. Example:
            // (DateTime.Now, "A", "B", 10, 20, false, false) gives true, while 10L as the fourth
            // value gives failedState 1 and false.
            bool result = false;
            try
            {
                int failedState = 0;
                if (values.Length > 7)
                {
                    throw new IndexOutOfRangeException("Allowed size is 7");
                }
                 // Types must match exactly and null counts as a failure, so a null Von or Nach,
                 // or a long or double distance, is rejected.
                 if (values[0] == null || values[0].GetType() != typeof(DateTime)) { failedState++; }
                if (values[1] == null || values[1].GetType() != typeof(string)) { failedState++; }
                if (values[2] == null || values[2].GetType() != typeof(string)) { failedState++; }
                if (values[3] == null || values[3].GetType() != typeof(int)) { failedState++; }
                if (values[4] == null || values[4].GetType() != typeof(int)) { failedState++; }
                if (values[5] == null || values[5].GetType() != typeof(bool)) { failedState++; }
                if (values[6] == null || values[6].GetType() != typeof(bool)) { failedState++; }

                result = failedState == 0;
            }
            catch (Exception e)
            {
                log.Error(e);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Loads an existing trip and stores it, with its date, as a new favourite item, leaving
        /// the original unchanged.
        /// </summary>
        public void saveFavoritToList(int id)
        {
            // The copy keeps the loaded Verschickt value and gets a new id and Title from
            // saveToList.
            getById( id);
            Favorit = true;
            saveToList();
        }

        /// <summary>
        /// Changes the existing item in place with Update, unlike saveFavoritToList, and leaves
        /// this object's Verschickt property as it was. Failures are neither caught nor logged.
        /// </summary>
        public void saveVerschicktToList(int id)
        {
            SPListItem listItem = currentList.GetItemById(id);
                listItem["Verschickt"] = true;
                listItem.Update();
        }
    }
}
