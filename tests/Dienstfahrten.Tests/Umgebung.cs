/*
 * Gives each test a fresh host. The constructor points it at a new temporary folder for mail and
 * trace output, defines three accounts (including the signed-in user and a site administrator) and
 * activates the lists feature from the source tree. Helpers create and save trips and settings
 * through the domain classes, so tests state only the values that matter. Parallel runs are turned
 * off because the host is configured through static calls.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using Dienstfahrten.Klassen;
using Microsoft.SharePoint;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dienstfahrten.Tests
{
    /// <summary>
    /// Jeder Test bekommt eine neue Website auf dem SharePoint-Stand-in mit aktiviertem Feature
    /// "Dienstfahrten Listen", angemeldet als "mmuster".
    /// </summary>
    public abstract class Umgebung
    {
        /// <summary>
        /// xUnit builds a new instance per test, so the Guid gives each test its own mail and trace
        /// files.
        /// </summary>
        protected readonly string Ordner = Path.Combine(Path.GetTempPath(), "df-tests-" + Guid.NewGuid().ToString("N"));

        protected Umgebung()
        {
            Directory.CreateDirectory(Ordner);
            // Accounts are separated by ';', and each one is login|display name|mail address.
            SPHost.Configure(new NameValueCollection
            {
                { "SP.Users", "mmuster|Muster, Max, IT|max@example.org;eerika|Empfänger, Erika, Personal|erika@example.org;admin|Admin|admin@example.org" },
                { "SP.CurrentUser", "mmuster" },
                { "SP.SiteAdministrators", "admin" },
                { "SP.MailPickupDirectory", Path.Combine(Ordner, "mail") },
                { "SP.TraceLog", Path.Combine(Ordner, "trace.log") }
            });
            string wurzel = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries until a folder containing src/Features is found. If
            // none exists, GetDirectoryName finally returns null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(wurzel, "src", "Features")))
            {
                wurzel = Path.GetDirectoryName(wurzel.TrimEnd(Path.DirectorySeparatorChar));
            }
            SPHost.ActivateFeature(Path.Combine(wurzel, "src", "Features", "DienstfahrtenListen", "Feature.xml"));
        }

        protected static SPWeb Web
        {
            get { return SPContext.Current.Web; }
        }

        internal static Dienstfahrt Fahrt(DateTime datum, string von, int einfach, int gesamt, bool favorit = false)
        {
            Dienstfahrt df = new Dienstfahrt(Web);
            // The destination is always "Nach " plus the origin, and the last flag is always
            // false.
            df.setDienstfahrtValues(datum, von, "Nach " + von, einfach, gesamt, favorit, false);
            df.saveToList();
            return df;
        }

        internal static Konfiguration Einstellungen(string abteilung, bool kopie)
        {
            Konfiguration k = new Konfiguration(Web);
            k.setKonfValues("Max", "Muster", "Weg 1", 12345, "Ort", 42, string.Empty, abteilung, string.Empty, 0, 0, Web.EnsureUser("eerika"), kopie);
            k.saveToList();
            // The entry is read back by the current user instead of returning k, so tests see what
            // was stored.
            return (Konfiguration)new Konfiguration(Web).getByUser(Web.CurrentUser);
        }
    }
}
