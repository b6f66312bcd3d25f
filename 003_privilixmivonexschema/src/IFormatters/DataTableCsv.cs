using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace privilix.mivonex.IFormatters.Csv
{
    /// <summary>
    /// Writes a table as character-separated values: a header line of the column titles, then a
    /// line per row (UTF-8, CRLF). The titles name the table's first columns in order (all of them,
    /// under their own names, without titles). A field holding the separator, a quote or a line
    /// break is quoted, its quotes doubled.
    /// </summary>
    public class DataTableCsv
    {
        private readonly List<string> _columns;
        private readonly char _separator;

        public DataTableCsv(List<string> columns, char separator)
        {
            _columns = columns;
            _separator = separator;
        }

        /// <summary>Writes the table to the stream, which stays open.</summary>
        public void Serialize(Stream stream, DataTable table)
        {
            List<string> titles = Titles(_columns, table);
            using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(true), 4096, true))
            {
                writer.NewLine = "\r\n";
                writer.WriteLine(Line(titles));
                foreach (DataRow row in table.Rows)
                {
                    List<string> fields = new List<string>();
                    for (int i = 0; i < titles.Count; i++)
                        fields.Add(Text(row[i]));
                    writer.WriteLine(Line(fields));
                }
            }
        }

        private string Line(List<string> fields)
        {
            List<string> quoted = new List<string>();
            foreach (string field in fields)
                quoted.Add(field.IndexOfAny(new[] { _separator, '"', '\r', '\n' }) < 0 ? field : "\"" + field.Replace("\"", "\"\"") + "\"");
            return string.Join(_separator.ToString(), quoted);
        }

        /// <summary>The titles given, as many as the table has columns; the column names when none are given.</summary>
        internal static List<string> Titles(List<string> columns, DataTable table)
        {
            List<string> titles = new List<string>();
            for (int i = 0; i < table.Columns.Count && (columns == null || i < columns.Count); i++)
                titles.Add(columns == null ? table.Columns[i].ColumnName : columns[i]);
            return titles;
        }

        /// <summary>A value as text: numbers in the invariant culture, dates as yyyy-MM-dd[ HH:mm:ss], null as "".</summary>
        internal static string Text(object value)
        {
            if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                return d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value is DBNull ? null : value, CultureInfo.InvariantCulture) ?? "";
        }
    }
}
