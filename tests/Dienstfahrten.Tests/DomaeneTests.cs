/*
 * Runs the trip, settings and mail classes end to end against a new site for each test. Each test
 * creates trips through the base class helper, reads them back through DienstfahrtListe queries
 * (by year, month, quarter or an extra CAML condition) and checks which entries come back. Further
 * tests cover rejected input, the single settings entry per user, the generated mail with its
 * recipients and kilometre total, the item permissions and the trace log line.
 */
using System;
using System.IO;
using System.Linq;
using Dienstfahrten.Klassen;
using Dienstfahrten.Logging;
using Microsoft.SharePoint;
using Xunit;

namespace Dienstfahrten.Tests
{
    public class DomaeneTests : Umgebung
    {
        /// <summary>
        /// Taken from the clock, so the year-relative queries below always target the year the
        /// trips were stored in.
        /// </summary>
        private static readonly int Jahr = DateTime.Now.Year;

        [Fact]
        public void Dienstfahrt_wird_gespeichert_und_im_aktuellen_Jahr_gelesen()
        {
            Fahrt(new DateTime(Jahr, 3, 4), "Kassel", 35, 70);

            // With both flags false, favourites and trips already sent are left out. Single also
            // proves that no other entry is returned.
            Dienstfahrt df = (Dienstfahrt)new DienstfahrtListe(Web).getListbyAktuellesJahr(false, false, null).Single();

            Assert.Equal(new DateTime(Jahr, 3, 4), df.Datum);
            Assert.Equal("Kassel", df.Von);
            Assert.Equal(70, df.Gesamt);
            // The owner comes from the account signed in by the base class, not from anything
            // passed to saveToList.
            Assert.Equal("mmuster", df.Benutzer.LoginName);
        }

        [Fact]
        public void Favoriten_und_verschickte_Fahrten_bleiben_getrennt()
        {
            Fahrt(new DateTime(Jahr, 1, 10), "Favorit", 5, 5, true);
            Fahrt(new DateTime(Jahr, 1, 11), "Offen", 6, 6);
            Dienstfahrt verschickt = Fahrt(new DateTime(Jahr, 1, 12), "Verschickt", 7, 7);
            verschickt.saveVerschicktToList(3);
            new Dienstfahrt(Web).saveFavoritToList(2);
            DienstfahrtListe liste = new DienstfahrtListe(Web);

            // The favourite query returns the favourite and the open trip but not the sent one, in
            // the order they were created here.
            Assert.Equal(new[] { "Favorit", "Offen" }, liste.getFavorites(string.Empty).Cast<Dienstfahrt>().Select(d => d.Von));
            // The second flag splits the year query: false yields only the open trip, true only
            // the sent one, and the favourite appears in neither.
            Assert.Equal("Offen", ((Dienstfahrt)liste.getListbyAktuellesJahr(false, false, null).Single()).Von);
            Assert.Equal("Verschickt", ((Dienstfahrt)liste.getListbyAktuellesJahr(false, true, null).Single()).Von);
        }

        [Fact]
        public void Fahrten_anderer_Benutzer_werden_nie_geliefert()
        {
            // The trip is stored while the other account is signed in, then the session switches
            // back. The year query must therefore filter by the current user.
            SPHost.SignIn("eerika");
            Fahrt(new DateTime(Jahr, 2, 1), "Fremd", 9, 9);
            SPHost.SignIn("mmuster");

            Assert.Empty(new DienstfahrtListe(Web).getListbyAktuellesJahr(false, false, null));
        }

        [Fact]
        public void Zeitraeume_schliessen_beide_Grenzen_ein()
        {
            Fahrt(new DateTime(Jahr, 2, 1), "Monatsanfang", 1, 1);
            // DaysInMonth makes this 28 or 29 depending on Jahr, so the month's last day is hit in
            // leap years too.
            Fahrt(new DateTime(Jahr, 2, DateTime.DaysInMonth(Jahr, 2)), "Monatsende", 2, 2);
            Fahrt(new DateTime(Jahr, 3, 1), "Maerz", 3, 3);
            // These are the days just outside the current year, one on each side. The
            // previous-year Q4 and next-year Q1 queries must each find only their own day.
            Fahrt(new DateTime(Jahr - 1, 12, 31), "Vorjahr", 4, 4);
            Fahrt(new DateTime(Jahr + 1, 1, 1), "Folgejahr", 5, 5);
            DienstfahrtListe liste = new DienstfahrtListe(Web);

            // Month 2 returns both the 1st and the last day, so the range includes both ends,
            // while March 1 is left out.
            Assert.Equal(new[] { "Monatsanfang", "Monatsende" }, liste.getListbyMonat(2, Jahr, false, false, null).Cast<Dienstfahrt>().Select(d => d.Von));
            // Quarter 1 runs from January to March, so March 1 is included along with both
            // February trips.
            Assert.Equal(new[] { "Monatsanfang", "Monatsende", "Maerz" }, liste.getListbyQuartal1(false, false, null).Cast<Dienstfahrt>().Select(d => d.Von));
            Assert.Equal("Vorjahr", ((Dienstfahrt)liste.getListbyQuartal4Vorjahr(false, false, null).Single()).Von);
            Assert.Equal("Folgejahr", ((Dienstfahrt)liste.getListbyQuartal1Folgejahr(false, false, null).Single()).Von);
            // Quarter 2 (April to June) holds no trip here.
            Assert.Empty(liste.getListbyQuartal2(false, false, null));
        }

        [Fact]
        public void Zusaetzliche_Bedingung_schraenkt_die_Abfrage_ein()
        {
            Fahrt(new DateTime(Jahr, 6, 1), "Kassel", 1, 1);
            Fahrt(new DateTime(Jahr, 6, 2), "Fulda", 2, 2);
            // A CAML Eq fragment on the Von field. It is passed as the extra condition that
            // narrows each query below.
            string vonKassel = "<Eq><FieldRef Name='Von' /><Value Type='Text'>Kassel</Value></Eq>";
            DienstfahrtListe liste = new DienstfahrtListe(Web);

            // getListbyParam takes the two flags as the strings "False" rather than bools. With
            // the condition, only the Kassel trip of the two is returned.
            Assert.Equal("Kassel", ((Dienstfahrt)liste.getListbyParam("False", "False", vonKassel).Single()).Von);
            Assert.Equal("Kassel", ((Dienstfahrt)liste.getListbyMonat(6, Jahr, false, false, vonKassel).Single()).Von);
        }

        [Fact]
        public void Ungueltiges_Quartal_wird_abgelehnt()
        {
            DienstfahrtListe liste = new DienstfahrtListe(Web);

            // A quarter outside 1 to 4 raises ArgumentException: here 0 as the start quarter, and
            // 5 for QuarterEnd.
            Assert.Throws<ArgumentException>(() => liste.getListByQuartal(0, 4, Jahr, false, false, null));
            Assert.Throws<ArgumentException>(() => liste.QuarterEnd(5, Jahr));
        }

        [Fact]
        public void Ungueltige_Werte_werden_nicht_gespeichert()
        {
            Dienstfahrt df = new Dienstfahrt(Web);

            // validateData reports false for these values instead of throwing, setValues with a
            // null third argument throws, and getById for an id never saved returns null.
            Assert.False(df.validateData(DateTime.Now, "a", "b", 1L, 1, false, false));
            Assert.ThrowsAny<Exception>(() => df.setValues(DateTime.Now, "a", null, 1, 1, false, false));
            Assert.Null(df.getById(99));
        }

        [Fact]
        public void Einstellungen_werden_einmal_angelegt_dann_geaendert_und_nach_Benutzer_gefunden()
        {
            Einstellungen("IT", false);
            Konfiguration k = Einstellungen("Vertrieb", true);

            // Saving settings twice for the same user leaves a single list item, which holds the
            // values from the second call.
            Assert.Equal(1, Web.Lists["Dienstfahrten Einstellungen"].Items.Count);
            Assert.Equal("Vertrieb", k.Abteilung);
            Assert.True(k.Kopie);
            Assert.Equal("eerika", k.Empfaenger.LoginName);
            SPHost.SignIn("eerika");
            // The other account owns no settings entry, so looking it up by user yields null even
            // though it is the recipient.
            Assert.Null(new Konfiguration(Web).getByUser(Web.CurrentUser));
        }

        [Fact]
        public void Mail_geht_an_Empfaenger_mit_Kopie_und_Kilometersumme()
        {
            // The department contains & and angle brackets so that their HTML escaping in the body
            // can be checked.
            Konfiguration k = Einstellungen("F&E <Labor>", true);
            Fahrt(new DateTime(Jahr, 5, 5), "Bonn", 40, 40);
            Fahrt(new DateTime(Jahr, 5, 6), "Köln", 25, 25);
            Mail mail = new Mail(Web, k, new DienstfahrtListe(Web).getListbyAktuellesJahr(false, false, null));

            Assert.True(mail.createAndSendMail());

            // With Kopie set, the recipient comes first and the sender's own address is appended,
            // each followed by a semicolon.
            Assert.Equal("erika@example.org;max@example.org;", mail.mailTo);
            // Only the prefix is checked, because the text after "vom" varies.
            Assert.StartsWith("Dienstfahrtabrechnung von Muster, Max, IT vom ", mail.subject);
            // The two trips add up to 40 + 25 = 65 km.
            Assert.Contains("<strong>65 km</strong>", mail.body);
            Assert.Contains("F&amp;E &lt;Labor&gt;", mail.body);
            // Sending writes exactly one .eml file into the pickup folder that the base class set
            // up.
            Assert.Single(Directory.GetFiles(Path.Combine(Ordner, "mail"), "*.eml"));
        }

        [Fact]
        public void Ohne_Kopie_geht_die_Mail_nur_an_den_Empfaenger()
        {
            Konfiguration k = Einstellungen("IT", false);

            // Without Kopie only the recipient is listed. The trip list can stay empty because
            // only the address line is checked.
            Assert.Equal("erika@example.org;", new Mail(Web, k, new System.Collections.Generic.List<object>()).createMailTo());
        }

        [Fact]
        public void Eintraege_erhalten_eigene_Berechtigungen_fuer_Admins_und_Autor()
        {
            Fahrt(new DateTime(Jahr, 4, 4), "Gießen", 10, 10);
            Einstellungen("IT", false);
            SPList einstellungen = Web.Lists["Dienstfahrten Einstellungen"];
            // ein Eintrag, der direkt in der Liste angelegt wird
            einstellungen.Items.Add().Update();

            // A trip, a settings entry saved through Konfiguration and one added straight to the
            // list must all end up with the same unique permissions.
            foreach (SPListItem item in new[] { Web.Lists["Dienstfahrten Liste"].GetItemById(1), einstellungen.GetItemById(1), einstellungen.GetItemById(2) })
            {
                Assert.True(item.HasUniqueRoleAssignments);
                string rechte = string.Join(" ", item.RoleAssignments.Cast<SPRoleAssignment>().Select(r =>
                    r.LoginName + ":" + string.Join(",", r.RoleDefinitionBindings.Cast<SPRoleDefinition>().Select(d => d.Name))));
                // The expected order is the author with Contribute, the settings recipient with no
                // role, then the site administrator with Full Control.
                Assert.Equal("mmuster:Contribute eerika: admin:Full Control", rechte);
            }
        }

        [Fact]
        public void Fehler_erreichen_das_Trace_Log()
        {
            // The error becomes one tab-separated line in the configured trace file, carrying the
            // level, the category and the exception text.
            new Log().Error(new InvalidOperationException("Kaputt"));

            string zeile = File.ReadAllLines(Path.Combine(Ordner, "trace.log")).Single();
            Assert.Contains("Fernwald Monitor\tError\tUnexpected\t0\tSystem.InvalidOperationException: Kaputt", zeile);
        }
    }
}
