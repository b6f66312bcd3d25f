using System;

namespace DG.DB.Utils
{
    /// <summary>Helpers that write values as T-SQL literals.</summary>
    public static class Basic
    {
        /// <summary>The ID that stands for "no record".</summary>
        public const int IDNull = -1;

        public static string SQLQuotedString(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        /// <summary>The date without its time, as an ODBC date literal, which every date format setting reads.</summary>
        public static string SQLQuotedDateOnlyString(DateTime value)
        {
            return "{d '" + value.ToString("yyyy-MM-dd") + "'}";
        }
    }
}
