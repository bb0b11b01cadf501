// Stand-in for SharePoint: the farm and its diagnostics service. WriteTrace appends a line to the
// trace log that the setting SP.TraceLog names, else to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Microsoft.SharePoint.Administration
{
    public sealed class SPFarm
    {
        private static readonly SPFarm local = new SPFarm();

        public static SPFarm Local
        {
            get { return local; }
        }

        /// <summary>A 2013 farm.</summary>
        public Version BuildVersion
        {
            // In this stub the build number is fixed, unlike SharePoint, where BuildVersion
            // reports the build that is installed on the farm.
            get { return new Version(15, 0, 4569, 1000); }
        }
    }

    public enum TraceSeverity
    {
        Unexpected,
        Monitorable,
        Verbose
    }

    public enum EventSeverity
    {
        Warning,
        Information,
        Verbose
    }

    public class SPDiagnosticsCategory
    {
        /// <summary>
        /// The event severity is dropped in this stub, unlike SharePoint, where the category keeps
        /// it.
        /// </summary>
        public SPDiagnosticsCategory(string name, TraceSeverity traceSeverity, EventSeverity eventSeverity)
        {
            Name = name;
            TraceSeverity = traceSeverity;
        }

        public string Name { get; private set; }
        public TraceSeverity TraceSeverity { get; private set; }
        public SPDiagnosticsArea Area { get; internal set; }
    }

    public class SPDiagnosticsArea
    {
        public SPDiagnosticsArea(string name, IEnumerable<SPDiagnosticsCategory> categories)
        {
            Name = name;
            Categories = categories.ToDictionary(c => c.Name);
            foreach (SPDiagnosticsCategory c in Categories.Values)
            {
                c.Area = this;
            }
        }

        public string Name { get; private set; }
        public Dictionary<string, SPDiagnosticsCategory> Categories { get; private set; }
    }

    public abstract class SPDiagnosticsServiceBase
    {
        private static readonly object sperre = new object();
        private Dictionary<string, SPDiagnosticsArea> areas;

        protected SPDiagnosticsServiceBase(string name, SPFarm farm)
        {
        }

        public Dictionary<string, SPDiagnosticsArea> Areas
        {
            get { return areas ?? (areas = ProvideAreas().ToDictionary(a => a.Name)); }
        }

        protected abstract IEnumerable<SPDiagnosticsArea> ProvideAreas();

        /// <summary>
        /// In this stub the output is written as it stands and data is never applied, unlike
        /// SharePoint, where data fills the placeholders of output.
        /// </summary>
        public void WriteTrace(uint id, SPDiagnosticsCategory category, TraceSeverity severity, string output, params object[] data)
        {
            string zeile = string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                category.Area.Name, category.Name, severity, id, output.Replace("\r", " ").Replace("\n", " "));
            string datei = SPHost.Setting("SP.TraceLog");
            lock (sperre)
            {
                if (string.IsNullOrEmpty(datei))
                {
                    Console.Error.WriteLine(zeile);
                }
                else
                {
                    File.AppendAllText(datei, zeile + Environment.NewLine);
                }
            }
        }
    }
}
