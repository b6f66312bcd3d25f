/*
 * Checks a value such as a password against the hash kept in CoProtectedData. TestValue reads the
 * stored hash for the trimmed key and category, hashes the given value with Hash, and compares the
 * two hex texts. Instance hands out one shared object, made on first use.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using DG.DB;

namespace DG.Common
{
    public class DGProtectedDataValue
    {
        public enum enmCategory
        {
            Password = 1
        }
    }

    /// <summary>
    /// Values such as passwords kept in the company database as SHA-256 hashes of the
    /// upper-cased key, a colon and the value (CoProtectedData).
    /// </summary>
    public class DGProtectedData
    {
        public enum RequestContext
        {
            DBAction
        }

        private static DGProtectedData _instance;

        public static DGProtectedData Instance
        {
            get { return _instance ?? (_instance = new DGProtectedData()); }
        }

        /// <summary>True when the value matches the one kept for the key and category.</summary>
        public bool TestValue(RequestContext context, string objectKey, DGProtectedDataValue.enmCategory category, string userID, string value)
        {
            SQLString sql = new SQLString();
            Results rs;
            sql.Append("SELECT ValueHash FROM CoProtectedData WHERE ObjectKey = [@Key] AND CategoryID = [@Category]");
            sql.addString("@Key", objectKey.Trim());
            sql.addInt("@Category", (int)category);
            bool found = Connection.ExecuteSQLStringWithRs(sql, out rs);
            // No row found means no match; the compare ignores case, so stored hex in either case
            // matches.
            bool matches = found && string.Equals(rs.FieldValueString("ValueHash"), Hash(objectKey, value), StringComparison.OrdinalIgnoreCase);
            Connection.CloseResults(rs);
            return matches;
        }

        private static string Hash(string objectKey, string value)
        {
            using (SHA256 sha = SHA256.Create())
            {
                // Key " ab " and value "x" hash "AB:x"; a null value hashes as "".
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(objectKey.Trim().ToUpperInvariant() + ":" + (value ?? "")));
                StringBuilder sb = new StringBuilder();
                // Two lowercase hex digits per byte give 64 characters.
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
