using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace DGCommon.Process
{
    /// <summary>Makes the launcher through which the suite's applications start processes and add-ins.</summary>
    public static class DgProcessFactory
    {
        public static DgProcess Make()
        {
            return new DgProcess();
        }
    }

    public class DgProcess
    {
        public System.Diagnostics.Process ProcessStart(ProcessStartInfo info)
        {
            return System.Diagnostics.Process.Start(info);
        }

        /// <summary>Starts an add-in host with named parameters: --name=NAME, then --key=value for each parameter.</summary>
        public System.Diagnostics.Process LaunchAddIn(string path, string name, Dictionary<string, string> parameters)
        {
            StringBuilder args = new StringBuilder(Named("name", name));
            foreach (KeyValuePair<string, string> p in parameters)
                args.Append(' ').Append(Named(p.Key, p.Value));
            return ProcessStart(new ProcessStartInfo(path, args.ToString()));
        }

        private static string Named(string key, string value)
        {
            string arg = "--" + key + "=" + value;
            return arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0 ? arg : "\"" + arg.Replace("\"", "\\\"") + "\"";
        }
    }
}
