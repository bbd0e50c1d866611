// Stand-in for WMI (System.Management), which Mono has but answers with NotImplementedException.
// Only what the program calls: a searcher from a query string or a SelectQuery, Get(), the
// collection's Count and enumeration, and ManagementObject's indexer. It answers from this
// machine: Win32_Process from /proc (ProcessID, ParentProcessID), Win32_SystemDriver from the
// kernel's modules in /sys/module (Name), filtered by the query's one equality condition.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class SelectQuery
    {
        public SelectQuery(string className) { ClassName = className; }
        public string ClassName { get; private set; }
        public string Condition { get; set; }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;
        internal ManagementObject(Dictionary<string, object> properties) { this.properties = properties; }
        /// <summary>
        /// An unknown property name throws KeyNotFoundException from the dictionary here, where WMI
        /// throws ManagementException.
        /// </summary>
        public object this[string propertyName] { get { return properties[propertyName]; } }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> objects;
        internal ManagementObjectCollection(List<ManagementObject> objects) { this.objects = objects; }
        public int Count { get { return objects.Count; } }
        public IEnumerator GetEnumerator() { return objects.GetEnumerator(); }
        /// <summary>
        /// Dispose does nothing here; in WMI it releases the collection's objects.
        /// </summary>
        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string className;
        private readonly string condition;

        public ManagementObjectSearcher(string queryString)
        {
            // Only "select * from Class" with an optional where clause parses. A WQL property list
            // such as "select Name from Win32_Process", which WMI accepts, throws
            // ArgumentException here.
            Match m = Regex.Match(queryString, @"^\s*select\s+\*\s+from\s+(\w+)(?:\s+where\s+(.*))?$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new ArgumentException("Invalid query: " + queryString);
            className = m.Groups[1].Value;
            condition = m.Groups[2].Value;
        }

        public ManagementObjectSearcher(SelectQuery query)
        {
            className = query.ClassName;
            condition = query.Condition;
        }

        public ManagementObjectCollection Get()
        {
            IEnumerable<Dictionary<string, object>> rows;
            if (className.Equals("Win32_Process", StringComparison.OrdinalIgnoreCase))
                rows = Processes();
            else if (className.Equals("Win32_SystemDriver", StringComparison.OrdinalIgnoreCase))
                rows = Directory.GetDirectories("/sys/module").Select(d => new Dictionary<string, object> { { "Name", Path.GetFileName(d) } });
            else
                throw new ArgumentException("Invalid class: " + className);

            if (!string.IsNullOrEmpty(condition))
            {
                Match m = Regex.Match(condition, @"^\s*(\w+)\s*=\s*'?([^']*)'?\s*$");
                if (!m.Success) throw new ArgumentException("Invalid condition: " + condition);
                string name = m.Groups[1].Value, value = m.Groups[2].Value;
                rows = rows.Where(r => r.Any(p => p.Key.Equals(name, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(Convert.ToString(p.Value), value, StringComparison.OrdinalIgnoreCase)));
            }
            return new ManagementObjectCollection(rows.Select(r => new ManagementObject(r)).ToList());
        }

        private static IEnumerable<Dictionary<string, object>> Processes()
        {
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                uint pid;
                if (!uint.TryParse(Path.GetFileName(dir), out pid)) continue;
                string stat;
                try { stat = File.ReadAllText(dir + "/stat"); } catch (IOException) { continue; } catch (UnauthorizedAccessException) { continue; }
                // The fields after the command name in parentheses: state, then the parent's pid.
                string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                yield return new Dictionary<string, object> { { "ProcessID", pid }, { "ParentProcessID", uint.Parse(fields[1]) } };
            }
        }

        public void Dispose() { }
    }
}
