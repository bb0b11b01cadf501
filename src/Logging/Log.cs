using System;
using System.Globalization;
using System.Threading;
using Microsoft.SharePoint.Administration;
namespace Dienstfahrten.Logging
{
    /// <summary>
    /// Provides functions to log information into a custom or the default trace log.
    /// </summary>
    internal sealed partial class Log : SPDiagnosticsServiceBase
    {
        #region "Private Fields"

        /// <summary>
        /// Category names for the lookups in Write. They must equal the names registered in
        /// ProvideAreas; DEBUG deliberately maps to the "Verbose" category.
        /// </summary>
        private const string INFO = "Info";
        private const string WARNING = "Warning";
        private const string ERROR = "Error";
        private const string DEBUG = "Verbose";
        /// <summary>
        /// Every convenience method below writes with event id 0; only a direct call to Write can
        /// pass another id.
        /// </summary>
        private const uint DEFAULT_ID = 0;
        private const string PRODUCTNAME = "Fernwald Monitor";

        /// <summary>
        /// The service registers under the product name plus " Logging Service". The area in
        /// ProvideAreas uses the product name alone, and Write looks entries up by that.
        /// </summary>
        public const string SERVICENAME = PRODUCTNAME + " Logging Service";

        #endregion

        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of <see cref="Log"/> class for the local farm.
        /// </summary>
        /// <exception cref="System.UnauthorizedAccessException">The user does not have sufficient
        /// permissions.</exception>
        public Log() : base(SERVICENAME, SPFarm.Local) { }

        #endregion

        #region "Public Methods"

        #region "Log Information"


        /// <summary>
        /// Logs the specified message with the level <b>Information</b> to the custom trace log.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public void Info(string message)
        {
            this.Write(Log.Level.Info, Log.DEFAULT_ID, message);
        }

        /// <summary>
        /// Logs the specified formatted message with the level <b>Information</b> to the custom
        /// trace log.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The arguments.</param>
        public void Info(string format, params object[] args)
        {
            // The message is formatted with the current culture, so numbers and dates follow the
            // request's culture. A placeholder index beyond args throws FormatException before
            // anything is written.
            this.Write(Log.Level.Info, Log.DEFAULT_ID,
                       string.Format(CultureInfo.CurrentCulture, format, args));
        }

        #endregion

        #region "Log Warning"

        /// <summary>
        /// Logs the specified message with the level <b>Warning</b> to the custom trace log.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public void Warning(string message)
        {
            this.Write(Log.Level.Warning, Log.DEFAULT_ID, message);
        }

        /// <summary>
        /// Logs the specified formatted message with the level <b>Warning</b> to the custom
        /// trace log.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The arguments.</param>
        public void Warning(string format, params object[] args)
        {
            this.Write(Log.Level.Warning, Log.DEFAULT_ID,
                       string.Format(CultureInfo.CurrentCulture, format, args));
        }

        #endregion

        #region "Log Error"

        /// <summary>
        /// Logs the specified message with the level <b>Error</b> to the custom trace log.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public void Error(string message)
        {
            this.Write(Log.Level.Error, Log.DEFAULT_ID, message);
        }

        /// <summary>
        /// Logs the specified exception with the level <b>Error</b> to the custom trace log.
        /// </summary>
        /// <param name="exception">The exception to log.</param>
        public void Error(Exception exception)
        {
            // A null exception writes no entry at all.
            if (exception != null)
            {
                this.Write(Log.Level.Error, Log.DEFAULT_ID, exception.ToString());
            }
        }

        /// <summary>
        /// Logs the specified formatted message with the level <b>Error</b> to the custom trace
        /// log.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The arguments.</param>
        public void Error(string format, params object[] args)
        {
            this.Write(Log.Level.Error, Log.DEFAULT_ID,
                       string.Format(CultureInfo.CurrentCulture, format, args));
        }

        #endregion

        #region "Log Debug"

        /// <summary>
        /// Logs the specified message with the level <b>Debug</b> to the custom trace log.
        /// </summary>
        /// <param name="message">The message to log.</param>
        public void Debug(string message)
        {
            this.Write(Log.Level.Verbose, Log.DEFAULT_ID, message);
        }

        /// <summary>
        /// Logs the specified formatted message with the level <b>Debug</b> to the custom trace
        /// log.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The arguments.</param>
        public void Debug(string format, params object[] args)
        {
            this.Write(Log.Level.Verbose, Log.DEFAULT_ID,
                       string.Format(CultureInfo.CurrentCulture, format, args));
        }
        #endregion

        /// <summary>
        /// Logs the specified message as a trace with the event identifier and level to the custom
        /// log categorie.
        /// </summary>
        /// <param name="level">The level of the log entry.</param>
        /// <param name="id">The event id.</param>
        /// <param name="message">The message to log.</param>
        /// <exception cref="System.NotSupportedException">The <paramref name="level"/> parameter is
        /// invalid.</exception>
        /// <exception cref="System.UnauthorizedAccessException">The user does not have sufficient
        /// permissions.</exception>
        public void Write(Level level, uint id, string message)
        {
            SPDiagnosticsCategory category = null;

            // Each level maps to exactly one category of the single area from ProvideAreas.
            switch (level)
            {
                case Level.Info:
                    category = this.Areas[Log.PRODUCTNAME].Categories[Log.INFO];
                    break;
                case Level.Warning:
                    category = this.Areas[Log.PRODUCTNAME].Categories[Log.WARNING];
                    break;
                case Level.Error:
                    category = this.Areas[Log.PRODUCTNAME].Categories[Log.ERROR];
                    break;
                case Level.Verbose:
                    category = this.Areas[Log.PRODUCTNAME].Categories[Log.DEBUG];
                    break;
                default:
                    // Only the four levels handled above are accepted; any other Level value
                    // throws instead of writing.
                    throw new NotSupportedException("Level \"" + level + "\" is not supported.");
            }

            // The trace severity comes from the category, not the level name. For example, Info
            // and Debug both trace at TraceSeverity.Verbose, and Error traces at Unexpected.
            this.WriteTrace(id, category, category.TraceSeverity, message, null);
        }

        #endregion

        #region "Protected Methods"
        /// <summary>
        /// Returns a list of diagonstic resource areas provided by this solution.
        /// </summary>
        /// <returns>An enumerable list of diagnostic areas.</returns>
        protected override System.Collections.Generic.IEnumerable<SPDiagnosticsArea>
            ProvideAreas()
        {
            // One area with four categories, whose names are the constants used by Write. Error is
            // raised only to EventSeverity.Warning in the event log, and Warning is traced as
            // Monitorable.
            SPDiagnosticsArea[] areas = new SPDiagnosticsArea[]
                {
                    new SPDiagnosticsArea(Log.PRODUCTNAME, new SPDiagnosticsCategory[]
                        {
                            new SPDiagnosticsCategory(Log.INFO, TraceSeverity.Verbose,
                                                      EventSeverity.Information),
                            new SPDiagnosticsCategory(Log.WARNING, TraceSeverity.Monitorable,
                                                      EventSeverity.Warning),
                            new SPDiagnosticsCategory(Log.ERROR, TraceSeverity.Unexpected,
                                                      EventSeverity.Warning),
                            new SPDiagnosticsCategory(Log.DEBUG, TraceSeverity.Verbose,
                                                      EventSeverity.Verbose)
                        })
                };

            return areas;
        }
        #endregion
    }
}
