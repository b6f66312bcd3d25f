using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DG.DB;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>The ECM schema version (CTConfig.Version) that this program runs on.</summary>
        public const string SchemaVersion = "4.5";

        /// <summary>The host's tables that ECM reads.</summary>
        private static readonly string[] CoreTables =
        {
            "ARCustomers", "ARInvoices", "ARInvoiceDetails", "ARReceipts", "ARReceiptDetails",
            "GLBranches", "ICCategories", "ICItems", "SHAgents"
        };

        /// <summary>
        /// Checks the ECM tables of the company database. Without them it offers to install them
        /// (frmSchemaLoad); OK only when the schema is there and of this program's version.
        /// </summary>
        public static SchemaStatus SchemaValidated(Icon appIcon)
        {
            string version = InstalledSchemaVersion();
            if (version == null)
            {
                if (frmSchemaLoad.Init(SqlServerVersion(), appIcon) != DialogResult.OK)
                    return SchemaStatus.NotInstalled;
                version = InstalledSchemaVersion();
                if (version == null)
                    return SchemaStatus.NotInstalled;
            }
            if (version != SchemaVersion)
            {
                MessageBox.Show("The ECM schema of this company is version " + version + "; this program needs version " + SchemaVersion + ".",
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return SchemaStatus.OutOfDate;
            }
            return SchemaStatus.OK;
        }

        /// <summary>The installed schema version, or null when the ECM tables are missing.</summary>
        private static string InstalledSchemaVersion()
        {
            Results rs = null;
            SQLString sql = new SQLString();
            sql.Append("SELECT Version FROM CTConfig");
            try
            {
                return Connection.ExecuteSQLStringWithRs(sql, out rs) ? rs.FieldValueString("Version").Trim() : null;
            }
            catch
            {
                return null;
            }
            finally
            {
                Connection.CloseResults(rs);
            }
        }

        /// <summary>The database server's major version.</summary>
        private static int SqlServerVersion()
        {
            Results rs;
            int version = 0;
            if (Connection.GetResults("SELECT @@VERSION AS Version", out rs))
            {
                Match m = Regex.Match(rs.FieldValueString("Version"), @"(\d+)\.\d+\.\d+");
                if (m.Success)
                    version = Int32.Parse(m.Groups[1].Value);
            }
            Connection.CloseResults(rs);
            return version;
        }

        /// <summary>Checks that the host's tables that ECM reads are in the company database.</summary>
        public static bool CoreSchemaValidated()
        {
            foreach (string table in CoreTables)
            {
                Results rs = null;
                try
                {
                    Connection.GetResults("SELECT COUNT(*) FROM " + table, out rs);
                }
                catch
                {
                    MessageBox.Show("The company database has no " + table + " table; ECM cannot run on it.",
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                finally
                {
                    Connection.CloseResults(rs);
                }
            }
            return true;
        }

        /// <summary>Runs a statement; a failure throws with the step's description.</summary>
        private static void ExecuteNonQuery(string description, SQLString sql)
        {
            try
            {
                Connection.ExecuteSQLString(sql);
            }
            catch (Exception ex)
            {
                throw new Exception(description + ": " + ex.Message, ex);
            }
        }

        /// <summary>The first processed commission period, 0 when none is.</summary>
        public static int FirstCommissionPeriodProcessed()
        {
            return ProcessedPeriod("MIN");
        }

        /// <summary>The last processed commission period, 0 when none is.</summary>
        public static int LastCommissionPeriodProcessed()
        {
            return ProcessedPeriod("MAX");
        }

        private static int ProcessedPeriod(string aggregate)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT " + aggregate + "(CommissionPeriod) AS Period FROM CTCommissionPeriods");
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            int period = rs.NZFieldValueInt("Period");
            Connection.CloseResults(rs);
            return period;
        }
    }
}
