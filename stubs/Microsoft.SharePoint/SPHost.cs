// Stand-in for SharePoint: what the host farm provides around the project's code, set up by the
// host (the example site or a test): the user directory, the signed-in account (sign-in stand-in),
// the site administrators, the mail pickup folder, the trace log and the activation of a feature.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public static class SPHost
    {
        private static readonly XNamespace sp = "http://schemas.microsoft.com/sharepoint/";
        private static NameValueCollection settings = new NameValueCollection();
        private static string angemeldet;
        internal static SPSite Site;
        internal static List<SPUser> Users = new List<SPUser>();

        /// <summary>
        /// Starts a new, empty site. Settings: SP.Users ("login|display name|e-mail" separated by
        /// ';'), SP.CurrentUser, SP.SiteAdministrators (logins separated by ';'),
        /// SP.MailPickupDirectory, SP.MailFrom, SP.TraceLog.
        /// </summary>
        public static void Configure(NameValueCollection werte)
        {
            settings = new NameValueCollection(werte);
            Users = new List<SPUser>();
            foreach (string eintrag in Liste(Setting("SP.Users")))
            {
                string[] teile = eintrag.Split('|');
                Users.Add(new SPUser(Users.Count + 1, teile[0].Trim(), teile[1].Trim(), teile.Length > 2 ? teile[2].Trim() : string.Empty));
            }
            angemeldet = Setting("SP.CurrentUser");
            Site = new SPSite();
        }

        /// <summary>The account that the following calls run as.</summary>
        public static void SignIn(string login)
        {
            angemeldet = login;
        }

        internal static string Setting(string key)
        {
            return settings[key];
        }

        internal static IEnumerable<string> Liste(string wert)
        {
            return (wert ?? string.Empty).Split(';').Select(s => s.Trim()).Where(s => s != string.Empty);
        }

        internal static SPUser CurrentUser
        {
            get { return FindUser(angemeldet); }
        }

        internal static SPUser FindUser(string login)
        {
            return Users.Find(u => string.Equals(u.LoginName, login, StringComparison.OrdinalIgnoreCase));
        }

        internal static bool IsAdministrator(SPUser user)
        {
            return Liste(Setting("SP.SiteAdministrators")).Any(l => string.Equals(l, user.LoginName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Activates a web-scoped feature on the site's web from its Feature.xml: creates each
        /// ListInstance with the fields of its CustomSchema and binds the Receivers to their lists.
        /// </summary>
        public static void ActivateFeature(string featureXml)
        {
            string ordner = Path.GetDirectoryName(Path.GetFullPath(featureXml));
            List<XElement> elemente = new List<XElement>();
            foreach (XElement manifest in XDocument.Load(featureXml).Descendants(sp + "ElementManifest"))
            {
                string datei = Path.GetFullPath(Path.Combine(ordner, manifest.Attribute("Location").Value.Replace('\\', '/')));
                XElement wurzel = XDocument.Load(datei).Root;
                wurzel.SetAttributeValue("Ordner", Path.GetDirectoryName(datei));
                elemente.Add(wurzel);
            }
            SPWeb web = Site.RootWeb;
            foreach (XElement wurzel in elemente)
            {
                foreach (XElement instanz in wurzel.Elements(sp + "ListInstance"))
                {
                    SPList list = web.Lists.Add((string)instanz.Attribute("Title"), (string)instanz.Attribute("Url"));
                    XDocument schema = XDocument.Load(Path.Combine((string)wurzel.Attribute("Ordner"), (string)instanz.Attribute("CustomSchema")));
                    foreach (XElement feld in schema.Descendants(sp + "Field"))
                    {
                        list.Fields.Add(new Guid((string)feld.Attribute("ID")), (string)feld.Attribute("Name"), (string)feld.Attribute("Type"));
                    }
                }
            }
            foreach (XElement receivers in elemente.SelectMany(w => w.Elements(sp + "Receivers")))
            {
                SPList list = web.Lists.ByUrl((string)receivers.Attribute("ListUrl"));
                foreach (XElement r in receivers.Elements(sp + "Receiver"))
                {
                    Type typ = Type.GetType((string)r.Element(sp + "Class") + ", " + (string)r.Element(sp + "Assembly"), true);
                    list.Receivers.Add(new KeyValuePair<string, Type>((string)r.Element(sp + "Type"), typ));
                }
            }
        }
    }
}
