/*
 * Builds a trip report as an HTML email and sends it with SPUtility.SendEmail. createAndSendMail
 * fills mailTo, subject and body in that order, from the Konfiguration and the trip list, and then
 * sends. sendMail sends whatever those three properties hold at that moment, so they must be set
 * first, either by the create methods or directly. The body has one table row per trip and a
 * closing total of the total distances.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;

namespace Dienstfahrten.Klassen
{
    class Mail
    {
        public string mailTo { get; set; }
        public string subject { get; set; }
        public string body { get; set; }
        private SPWeb _currentWeb;
        private bool _htmlTags;
        private bool _htmlencode;
        private Konfiguration _konf { get; set; }
        private List<object> _dl { get; set; }

        public Mail(SPWeb web, Konfiguration konf, List<object> dl, bool htmlTags, bool htmlencode)
        {
            _currentWeb = web;
            _htmlTags = htmlTags;
            _htmlencode = htmlencode;
            _dl = dl;
            _konf = konf;
        }

        /// <summary>
        /// Leaves both HTML flags false, but createBody sets them itself. Only a mail sent through
        /// sendMail without createBody goes out with both flags false.
        /// </summary>
        public Mail(SPWeb web, Konfiguration konf, List<object> dl)
        {
            _currentWeb = web;
            _dl = dl;
            _konf = konf;
        }

        public bool createAndSendMail()
        {
            createMailTo();
            createSubject();
            createBody();
            return SPUtility.SendEmail(_currentWeb, _htmlTags, _htmlencode, mailTo, subject, body);
        }

        public bool sendMail()
        {
            return SPUtility.SendEmail(_currentWeb, _htmlTags, _htmlencode, mailTo, subject, body);
        }

        public string createSubject()
        { 
            if (_konf != null)
            {
                    // Needs Benutzer to be set; the subject ends with today's date formatted as
                    // dd.MM.yyyy.
                    subject = "Dienstfahrtabrechnung von " + _konf.Benutzer.Name + " vom " + DateTime.Now.ToString("dd.MM.yyyy");
            }
            else
            {
                subject = string.Empty;
            }
            return subject;
        }
        public string createMailTo()
        {
            if(_konf != null)
            {
                // The result is the recipient's address followed by ";". With Kopie set, the
                // user's own address and another ";" are appended, so the user gets a copy.
                mailTo = _konf.Empfaenger.Email + ";";
                if (_konf.Kopie)
                {
                    mailTo = mailTo + _konf.Benutzer.Email + ";";
                }
                return mailTo;
            }
                // Without a configuration, mailTo becomes an empty string.
                return mailTo = string.Empty;
        }

        public string createBody()
        {

            // Turns HTML tags on and encoding off, overriding the constructor flags, because the
            // body is already HTML whose values went through htmlText.
            _htmlTags = true;
            _htmlencode = false;

                // Unlike createSubject and createMailTo, this reads _konf without a null check, so
                // it needs a configuration.
                body = @"<html><head><style type=""text/css"">    body {        background-color: #fff;        color: #444;        font-size: 12px;        font-family: Arial, Helvetica, sans-serif;    }    table{        /* width: 100%; */        color: #444;        font-size: 12px;    }    th{        border-bottom: 1px solid #787878;        padding: 2px 3px 2px 3px;        color: #1d577e;        text-align: left;        font-weight: bold;    }    .ueberschrift{        padding: 2px 3px 2px 3px;        color: #1d577e;        text-align: left;        font-weight: bold;    }    .contentWrapper, .header{        width: 958px;        padding-left: 10px;        padding-top: 10px;    }        </style>        <title>Dienstfahrten&uuml;bersicht für " + htmlText(_konf.Vorname) + " " + htmlText(_konf.Nachname) + @"</title></head><body>    <div class=""wrapper"">        <div class=""header"">            <div class=""headerText"">	            <h2>Dienstfahrten&uuml;bersicht für: <span style=""font-style: italic;"">" + htmlText(_konf.Vorname) + " " + htmlText(_konf.Nachname) + @"</span></h2><br>            </div>        </div>        <div class=""contentWrapper"">            <table>	            <tr><td class=""ueberschrift"">Name:</td><td>" + htmlText(_konf.Vorname) + " " + htmlText(_konf.Nachname) + @"</td></tr>	            <tr><td class=""ueberschrift"">Personalnummer:</td><td>" + htmlText(_konf.PersonalNummer) + @"</td></tr>	            <tr><td class=""ueberschrift"">Abteilung:</td><td>" + htmlText(_konf.Abteilung) + @"</td></tr>";
                // Optional rows appear only when their data is present. Order number and street
                // appear when non-empty, and postcode with city when PLZ is not 0. The bank block
                // appears only when Bank is set and both BLZ and KtoNr are non-zero.
                if (_konf.Auftragsnummer != string.Empty && _konf.Auftragsnummer != null)
                        body = body + @"	            <tr><td class=""ueberschrift"">Auftragsnummer:</td><td>" + htmlText(_konf.Auftragsnummer) + @"</td></tr>";
                if (_konf.StrasseNummer != string.Empty && _konf.StrasseNummer != null)
                    body = body + @"	            <tr><td class=""ueberschrift"">Adresse:</td><td>" + htmlText(_konf.StrasseNummer) + @"</td></tr>";
                if (_konf.PLZ != 0)
                    body = body + @"	            <tr><td class=""ueberschrift"">&nbsp;</td><td>" + htmlText(_konf.PLZ) + @" " + htmlText(_konf.Ort) + @"</td></tr>";
                if (_konf.Bank != string.Empty && _konf.Bank != null && _konf.BLZ != 0 && _konf.KtoNr != 0)
                    body = body + @"	            <tr><td class=""ueberschrift"">&nbsp;</td><td>&nbsp;</td></tr>	            <tr><td class=""ueberschrift"">Bank:</td><td>" + htmlText(_konf.Bank) + @"</td></tr>	            <tr><td class=""ueberschrift"">BLZ:</td><td>" + htmlText(_konf.BLZ) + @"</td></tr>	            <tr><td class=""ueberschrift"">Kontonummer:</td><td  >" + htmlText(_konf.KtoNr) + @"</td></tr>";
                body = body + @"           </table>            <br /><br />            <table style=""width: 700px;"">	            <tr>	            <th width=""100px"">Datum<br /></th>	            <th width=""200px"">Von<br /></th>	            <th width=""200px"">Nach<br /></th>	            <th width=""100px"">Strecke<br />(einfach)</th>	            <th width=""100px"">Strecke<br />(gesamt)</th>	            </tr>";
                int km = 0;
                    // Every element of _dl is cast to Dienstfahrt, so the list must hold only such
                    // objects.
                    foreach (Dienstfahrt df in _dl)
                    {
                        // A trip without a date shows the default DateTime. The distances are
                        // integers and are written without encoding.
                        body = body + @"<tr><td>" + df.Datum.GetValueOrDefault().ToString("dd.MM.yyyy") + "</td><td>" + htmlText(df.Von) + "</td><td>" + htmlText(df.Nach) + "</td><td>" + df.Einfach +" km" + "</td><td>" + df.Gesamt.ToString() + " km" + "</td></tr>";
                        // The total adds Gesamt, not Einfach: trips with 20 and 35 km in Gesamt
                        // give 55 km in the closing row.
                        km = km + df.Gesamt;
                    }
                    body = body + @"            </table>            <table style=""font-family: Arial, Times, serif; width: 700px;"">	            <tr>	            <th width=""600px"" colspan=""5"">&nbsp;</th>	            </tr>	            <tr>	            <td width=""100px"" colspan=""4"" style=""text-align: right;"">Summierte Strecke: &nbsp;&nbsp;</td>	            <td width=""100px""><strong>" + km.ToString() + @" km</strong></td>	            </tr>            </table>        </div>    </div>    </body></html>";
            return body;
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string and numbers such as PLZ into text
        /// before encoding.
        /// </summary>
        private static string htmlText(object value)
        {
            return SPHttpUtility.HtmlEncode(Convert.ToString(value));
        }
    }
}
