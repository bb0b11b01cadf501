using Microsoft.SharePoint.Administration;
using System.Web;
using System.Net.Mail;
using Microsoft.SharePoint;


namespace Dienstfahrten.Logging
{
    /// <summary>
    /// Der Error Typ, ob Fehler, von einer Information oder Warnung
    /// </summary>
    enum Level { Info, Warning, Error, Verbose };
   
}
