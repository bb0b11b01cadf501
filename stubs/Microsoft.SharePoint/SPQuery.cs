// Stand-in for SharePoint: a CAML query, evaluated for real on the stored rows. Only the elements
// the project writes: Where, And, Eq, Geq, Leq with FieldRef and Value of type Boolean, User,
// DateTime (date part only), Number or Text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPQuery
    {
        public string Query { get; set; }

        internal bool Passt(Dictionary<string, object> werte)
        {
            XElement where = XElement.Parse("<Query>" + Query + "</Query>").Element("Where");
            return where == null || Passt(where.Elements().Single(), werte);
        }

        private static bool Passt(XElement e, Dictionary<string, object> werte)
        {
            switch (e.Name.LocalName)
            {
                case "And":
                    // Like SharePoint, And takes exactly two conditions.
                    if (e.Elements().Count() != 2)
                    {
                        throw new InvalidOperationException("And needs exactly two conditions.");
                    }
                    return e.Elements().All(k => Passt(k, werte));
                case "Eq":
                case "Geq":
                case "Leq":
                    XElement value = e.Element("Value");
                    object wert;
                    // An empty value, or no value in the row, matches no comparison.
                    if (value.Value.Trim() == string.Empty || !werte.TryGetValue((string)e.Element("FieldRef").Attribute("Name"), out wert) || wert == null)
                    {
                        return false;
                    }
                    int vergleich = Vergleiche((string)value.Attribute("Type"), wert, value.Value.Trim());
                    return e.Name.LocalName == "Eq" ? vergleich == 0 : e.Name.LocalName == "Geq" ? vergleich >= 0 : vergleich <= 0;
                default:
                    throw new NotSupportedException("CAML element " + e.Name.LocalName + " is not supported.");
            }
        }

        private static int Vergleiche(string typ, object wert, string text)
        {
            switch (typ)
            {
                case "Boolean":
                    return Convert.ToBoolean(wert).CompareTo(text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase));
                case "User":
                    string name = wert.ToString();
                    return string.Compare(name.Substring(name.IndexOf(";#", StringComparison.Ordinal) + 2), text, StringComparison.OrdinalIgnoreCase);
                case "DateTime":
                    return ((DateTime)wert).Date.CompareTo(DateTime.ParseExact(text.Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture));
                case "Number":
                    return Convert.ToDouble(wert).CompareTo(double.Parse(text, CultureInfo.InvariantCulture));
                default:
                    return string.Compare(Convert.ToString(wert, CultureInfo.InvariantCulture), text, StringComparison.Ordinal);
            }
        }
    }
}
