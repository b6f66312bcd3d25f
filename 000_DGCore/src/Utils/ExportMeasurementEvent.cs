using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using privilix.mivonex.schema;

namespace DG.Utils.UI
{
    /// <summary>
    /// Measures the use of list exports: each export is recorded as an Event (code = the
    /// measurement's name, agent = the user, when = the time in UTC, one item per detail) on a
    /// line of JSON in the local log LogFile. Texts are fitted to the Event's StringLength rules.
    /// </summary>
    public class ExportMeasurementEvent
    {
        private readonly Event _event;

        /// <summary>The local log: ExportMeasurements.log in the user's local application data folder DG.</summary>
        public static string LogFile
        {
            get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "DG", "ExportMeasurements.log"); }
        }

        public ExportMeasurementEvent(string name, DateTime whenUtc, string user)
        {
            _event = Fitted(new Event { code = name, when = whenUtc, agent = user });
        }

        public void Log(string appSource, string company, string dialogType, string filterName, string fileName)
        {
            string[,] details = { { "appSource", appSource }, { "company", company }, { "dialogType", dialogType }, { "filterName", filterName }, { "fileName", fileName } };
            for (int i = 0; i < details.GetLength(0); i++)
                _event.AddItem(Fitted(new Event { code = details[i, 0], value = details[i, 1] }));

            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            File.AppendAllText(LogFile, JsonConvert.SerializeObject(_event, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DateFormatString = "yyyy-MM-ddTHH:mm:ssZ" }) + System.Environment.NewLine);
        }

        /// <summary>Cuts texts longer than their StringLength to it; a text shorter than its minimum is left out.</summary>
        private static Event Fitted(Event e)
        {
            foreach (PropertyInfo p in typeof(Event).GetProperties())
            {
                StringLengthAttribute rule = p.GetCustomAttribute<StringLengthAttribute>();
                string text = rule == null ? null : (string)p.GetValue(e);
                if (text != null)
                    p.SetValue(e, text.Length < rule.MinimumLength ? null : text.Substring(0, Math.Min(text.Length, rule.MaximumLength)));
            }
            return e;
        }
    }
}
