/*
 * Reads the current user's trips from the list "Dienstfahrten Liste" and returns them as
 * Dienstfahrt objects in lists typed as object. The period methods compute a first and last day
 * from quarters, months or years and pass them to getListByDatum, which builds a CAML date-range
 * fragment. getListbyParam wraps any fragment in a Where clause that also filters on Favorit,
 * Verschickt and the author. It runs the query with elevated privileges and loads each hit through
 * Dienstfahrt.getById. getList reads every item with no filter.
 */
using Dienstfahrten.Logging;
using Microsoft.SharePoint;
using System;
using System.Collections.Generic;

namespace Dienstfahrten.Klassen
{
    public class DienstfahrtListe : IListe
    {
        #region properties
        private Log log;
        public string ListName { get; private set; }

        public SPWeb currentWeb { get; private set; }

        public SPList currentList { get; private set; }

        public List<object> ObjList { get; private set; }

        #endregion

        #region constructor
        public DienstfahrtListe(SPWeb web)
        {
            ListName = "Dienstfahrten Liste";
            currentWeb = web;
            log = new Log();
            // Looked up by title, so construction fails when the web has no list of this name.
            currentList = currentWeb.Lists[ListName];
        }
        #endregion

        #region public methods
        /// <summary>
        /// Each item is loaded again through a new Dienstfahrt and getById, one lookup per item,
        /// and a null result from getById is added as it is.
        /// </summary>
        public List<object> getList()
        {
            List<object> list = new List<object>();
            foreach (SPListItem listitem in currentList.Items)
            {
                list.Add(new Dienstfahrt(currentWeb).getById(listitem.ID));
            }

            return list;
        }

        /// <summary>
        /// The first two strings are the flags, compared case-sensitively with "True", so "true"
        /// counts as false; the remaining strings are CAML fragments. Example: ("True", "False",
        /// frag) gives favorit true, verschickt false and the single fragment frag. Fewer than two
        /// strings throws IndexOutOfRangeException.
        /// </summary>
        public List<object> getListbyParam(params string[] pquery)
        {
            bool favorit = pquery[0] == "True";
            bool verschickt = pquery[1] == "True";
            List<string> queryList = new List<string>();
            for (int i = 2; i < pquery.Length; i++)
            {
                queryList.Add(pquery[i]);
            }
            return getListbyParam(favorit, verschickt, queryList.ToArray());
        }
        #endregion

        #region private methods
        public List<object> getListbyParam(bool favorit, bool verschickt, params string[] pquery)
        {
            // Fragments are joined without separators and the result becomes the second child of
            // the innermost And, so together they must form exactly one CAML element.
            string query = string.Empty;
            foreach (string q in pquery)
            {
                query += q;
            }

            SPQuery rs = new SPQuery();


            if (query != string.Empty)
            {
                // Booleans are written as 1 or 0, and the author is matched on the current user's
                // display name, escaped by SecurityElement.Escape so characters such as & or <
                // stay valid XML. The name is read here, before elevation, so the filter uses the
                // calling user and not the elevated account.
                rs.Query = string.Format(@"
                                            <Where>
                                                <And>  
                                                    <Eq>
				                                        <FieldRef Name='Favorit' /><Value Type='Boolean'>{0}</Value>
			                                        </Eq>
                                                    <And>
			                                            <Eq>
				                                            <FieldRef Name='Verschickt' /><Value Type='Boolean'>{1}</Value>
			                                            </Eq>
                                                        <And>
		                                                    <Eq>
			                                                    <FieldRef Name='Author' /><Value Type='User'>{2}</Value>
		                                                    </Eq>
                                                            {3}
                                                        </And>
                                                    </And>
                                                </And>
                                            </Where>", favorit ? "1" : "0", verschickt ? "1" : "0", System.Security.SecurityElement.Escape(currentWeb.CurrentUser.Name), query);

            }
            else
            {

                // With no fragment, the Author condition becomes the second child of the inner
                // And, which keeps every And at two conditions.
                rs.Query = string.Format(@"
                                            <Where>
                                                <And>  
                                                    <Eq>
				                                        <FieldRef Name='Favorit' /><Value Type='Boolean'>{0}</Value>
			                                        </Eq>
                                                    <And>
			                                            <Eq>
				                                            <FieldRef Name='Verschickt' /><Value Type='Boolean'>{1}</Value>
			                                            </Eq>
		                                                <Eq>
			                                                <FieldRef Name='Author' /><Value Type='User'>{2}</Value>
		                                                </Eq>
                                                    </And>
                                                </And>
                                            </Where>", favorit ? "1" : "0", verschickt ? "1" : "0", System.Security.SecurityElement.Escape(currentWeb.CurrentUser.Name));
            }

            List<object> ResultList = new List<object>();



            // A new SPSite and SPWeb are opened inside the delegate because only objects created
            // there carry the elevated rights, and the using blocks dispose both. The query itself
            // runs elevated, but each hit is loaded through currentWeb, the caller's own web.
            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                using (SPSite site = new SPSite(currentWeb.Site.ID))
                {
                    using (SPWeb web = site.OpenWeb(currentWeb.ID))
                    {
                        SPList currentlist = web.Lists[ListName];
                        SPListItemCollection items = currentlist.GetItems(rs);
                        if (items != null && items.Count > 0)
                        {
                            foreach (SPListItem item in items)
                            {
                                ResultList.Add(new Dienstfahrt(currentWeb).getById(item.ID));
                            }
                        }

                    }
                }
            });


            return ResultList;
        }
        /// <summary>
        /// Both bounds are inclusive, and only the yyyy-MM-dd part of start and ende goes into the
        /// query.
        /// </summary>
        public List<object> getListByDatum(DateTime start, DateTime ende, bool favorit, bool verschickt, string pquery)
        {
            string query = string.Format(@"
                                        <And>
                                            <Geq>
                                                <FieldRef Name='Datum' />
                                                <Value Type='DateTime'>{0}</Value>
                                            </Geq>
                                            <Leq>
                                                <FieldRef Name='Datum' />
                                                <Value Type='DateTime'>{1}</Value>
                                            </Leq>
                                        </And>", start.ToString("yyyy-MM-dd"), ende.ToString("yyyy-MM-dd"));
            // An extra fragment gets its own And with the date range, so the joined fragments
            // form one single element.
            if (!string.IsNullOrEmpty(pquery))
            {
                query = "<And>" + query + pquery + "</And>";
            }

            return getListbyParam(favorit, verschickt, query);
        }

        public List<object> getListByQuartal(int quartal1, int quartal2, int jahr, bool favorit, bool verschickt, string pquery)
        {
            // Covers the first day of quartal1 through the last day of quartal2 in one year; for
            // (1, 2) that is month 1 day 1 to the last day of month 6. If quartal1 comes after
            // quartal2, the start lies after the end and no item can match.
            DateTime dStart = QuarterStart(quartal1, jahr);
            DateTime dEnde = QuarterEnd(quartal2, jahr);

            return getListByDatum(dStart, dEnde, favorit, verschickt, pquery);




        }
        public List<object> getListbyMonat(int monat, int jahr, bool favorit, bool verschickt, string pquery)
        {
            DateTime dStart = new DateTime(jahr, monat, 1);
            // The first day of the next month minus one day is the month's last day, so month 2
            // ends on day 29 in a leap year. A month outside 1 to 12 makes the DateTime
            // constructor throw.
            DateTime dEnde = dStart.AddMonths(1).AddDays(-1);
            return getListByDatum(dStart, dEnde, favorit, verschickt, pquery);
        }

        public List<object> getListbyAktuellesQuartal(bool favorit, bool verschickt, string pquery)
        {
            // Maps the month to its quarter by integer division: month 5 gives (5 - 1) / 3 + 1 =
            // 2, and month 12 gives 4.
            int quartal = (DateTime.Now.Month - 1) / 3 + 1;
            return getListByQuartal(quartal, quartal, DateTime.Now.Year, favorit, verschickt, pquery);
        }

        /// <summary>
        /// The fixed periods from here on are all relative to the current year: single quarters,
        /// the last quarter of the previous year, the first quarter of the next year, half-years as
        /// quarters 1 to 2 or 3 to 4, and whole years as quarters 1 to 4.
        /// </summary>
        public List<object> getListbyQuartal1(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(1, 1, DateTime.Now.Year, favorit, verschickt, pquery);
        }

        public List<object> getListbyQuartal2(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(2, 2, DateTime.Now.Year, favorit, verschickt, pquery);

        }

        public List<object> getListbyQuartal3(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(3, 3, DateTime.Now.Year, favorit, verschickt, pquery);
        }

        public List<object> getListbyQuartal4(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(4, 4, DateTime.Now.Year, favorit, verschickt, pquery);
        }

        public List<object> getListbyQuartal4Vorjahr(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(4, 4, DateTime.Now.Year - 1, favorit, verschickt, pquery);
        }

        public List<object> getListbyQuartal1Folgejahr(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(1, 1, DateTime.Now.Year + 1, favorit, verschickt, pquery);
        }

        public List<object> getListbyHalbjahr1(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(1, 2, DateTime.Now.Year, favorit, verschickt, pquery);
        }

        public List<object> getListbyHalbjahr2(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(3, 4, DateTime.Now.Year, favorit, verschickt, pquery);
        }

        public List<object> getListbyAktuellesJahr(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(1, 4, DateTime.Now.Year, favorit, verschickt, pquery);
        }

        public List<object> getListbyFolgejahr(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(1, 4, DateTime.Now.Year + 1, favorit, verschickt, pquery);
        }

        public List<object> getListbyVorjahr(bool favorit, bool verschickt, string pquery)
        {
            return getListByQuartal(1, 4, DateTime.Now.Year - 1, favorit, verschickt, pquery);
        }

        public List<object> getFavorites(string pquery)
        {
            // Returns favourites not yet sent. A null or empty pquery joins to an empty string, so
            // only the base filter on flags and author is used.
            return getListbyParam(true, false, pquery);
        }

        #endregion
        #region quartals berechnung
        //Finding the start date of any quarter for a given year in .NET
        public DateTime QuarterStart(int quarter, int year)
        {
            if (quarter >= 1 && quarter <= 4 &&
                year >= 0 && year <= 9999)
            {
                // quarter * 3 - 2 gives the quarter's first month: 1, 4, 7 or 10 for quarters 1 to
                // 4.
                int startMonthOfQuarter = quarter * 3 - 2;
                return new DateTime(year, startMonthOfQuarter, 1);
            }
            else
            {
                throw new ArgumentException(
                    "Das Quartal muss eine Zahl zwischen 1 und 4 und das Jahr eine Zahl zwischen 0 und 9999 sein");
            }
        }

        //Finding the end date of any quarter for any year
        public DateTime QuarterEnd(int quarter, int year)
        {
            if (quarter >= 1 && quarter <= 4 &&
                year >= 0 && year <= 9999)
            {
                int startMonthOfQuarter = quarter * 3 - 2;
                DateTime quarterStartDate = new DateTime(year, startMonthOfQuarter, 1);
                // Three months after the quarter's first day, minus one day, is its last day, so
                // quarter 1 ends on the last day of month 3 and quarter 4 on day 31 of month 12.
                return quarterStartDate.AddMonths(3).AddDays(-1);
            }
            else
            {
                throw new ArgumentException(
                    "Das Quartal muss eine Zahl zwischen 1 und 4 und das Jahr eine Zahl zwischen 0 und 9999 sein");
            }
        }
        #endregion
    }
}
