using Microsoft.SharePoint.Administration;
using System.Web;
using System.Net.Mail;
using Microsoft.SharePoint;


namespace Dienstfahrten.Logging
{
    internal sealed partial class Log
    {
    /// <summary>
    /// Der Error Typ, ob Fehler, von einer Information oder Warnung
    /// </summary>
    public enum Level { Info, Warning, Error, Verbose };
    }
   
}
