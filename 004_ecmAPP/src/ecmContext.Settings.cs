/*
 * Copies the commission configuration between the database and an XML settings file. Export reads
 * every table in ConfigurationTables into one DataSet and writes it with its schema. Import reads
 * such a file back, checks its version, and passes each known table, in list order, to ImportTable
 * inside one transaction. For each table with an identity, ImportTable records how each identity
 * in the file maps to one in the database, so later tables can rewrite the columns that refer to
 * it. A table must therefore come after every table its columns refer to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DG.DB;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>
        /// The configuration tables that a settings file (*.ecm) holds, in the order an import
        /// writes them: the table, its identity column (null for none), then "column=table" for
        /// each column that holds an identity of an earlier table (other values, as 0 for none,
        /// are kept).
        /// </summary>
        private static readonly string[][] ConfigurationTables =
        {
            new[] { "CTConfig", null },
            new[] { "CTCommissionCategories", null },
            new[] { "CTCommissionTypes", null },
            new[] { "CTSalesGroups", "GroupID" },
            new[] { "CTSalesGroupMembers", "MemberID", "GroupID=CTSalesGroups" },
            new[] { "CTInvoiceEligibilities", "InvoiceEligibilityID", "GroupID=CTSalesGroups" },
            new[] { "CTInvoiceModes", "InvoiceModeID", "GroupID=CTSalesGroups" },
            new[] { "CTCategoryMappings", null },
            new[] { "CTRateTables", null },
            new[] { "CTSalesRepRates", null },
            new[] { "CTSplitMembers", null },
            new[] { "CTSplitRates", null },
            new[] { "CTSalesTeams", "TeamID" },
            new[] { "CTSalesTeamMembers", "MemberID", "TeamID=CTSalesTeams" },
            new[] { "CTSalesTeamTargets", "TargetID", "MemberID=CTSalesTeamMembers" },
            new[] { "CTExternalActivities", "ExternalActivityID" },
            new[] { "CTCommissionRules", "RuleID", "ExternalActivityID=CTExternalActivities" },
            new[] { "CTCommissionRuleSalesReps", null, "RuleID=CTCommissionRules" },
            new[] { "CTCommissionRuleRates", "RuleRateID", "RuleID=CTCommissionRules" },
            new[] { "CTContractBaseDates", null },
            new[] { "CTContractAgeTables", "TableID" },
            new[] { "CTContractAgeRates", "RateID", "TableID=CTContractAgeTables" },
            new[] { "CTContractReassignments", "ReassignmentID" },
            new[] { "CTRecurringAdHocs", "RecurringAdHocID" }
        };

        /// <summary>Writes the configuration tables to a settings file (XML with its schema).</summary>
        public static void ExportConfigurationSettings(string fileName)
        {
            using (DataSet settings = new DataSet("ECMSettings"))
            {
                foreach (string[] table in ConfigurationTables)
                {
                    Results rs;
                    Connection.GetResults("SELECT * FROM " + table[0], out rs);
                    // Copy gives a table that belongs to no DataSet, which Tables.Add requires,
                    // and keeps the rows after CloseResults releases the results.
                    DataTable rows = rs._InternalRs.Tables[0].Copy();
                    Connection.CloseResults(rs);
                    // The name must be the configuration table's name so that the import can find
                    // the table with settings.Tables[name].
                    rows.TableName = table[0];
                    settings.Tables.Add(rows);
                }
                // WriteSchema keeps the column types in the file, so ReadXml with ReadSchema
                // restores them and AddParameter can choose each parameter's type from them.
                settings.WriteXml(fileName, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Replaces the configuration with that of a settings file, in one transaction; allowed
        /// only before any commission period is processed. Rows keep their identities where the
        /// database has them (the Default sales group stays 1), new ones follow into the columns
        /// that refer to them. problem names the tables that were not imported.
        /// </summary>
        public static void ImportConfigurationSettings(string fileName, ref string problem)
        {
            // This check runs before the file is read, so nothing is written once any period has
            // been processed.
            if (NumberOfCommissionPeriodsProcessed() != 0)
                throw new Exception("Configuration settings can only be imported before any commission period is processed!");

            DataSet settings = new DataSet();
            settings.ReadXml(fileName, XmlReadMode.ReadSchema);
            DataTable config = settings.Tables["CTConfig"];
            // The file needs exactly one CTConfig row whose trimmed Version equals SchemaVersion,
            // so a file of another version is rejected before the transaction starts.
            if (config == null || config.Rows.Count != 1 || Convert.ToString(config.Rows[0]["Version"]).Trim() != SchemaVersion)
                throw new Exception("The file holds no configuration settings of schema version " + SchemaVersion + "!");

            // ImportTable fills this: table name to a map from identities in the file to
            // identities in the database, which later tables read to rewrite their referring
            // columns.
            Dictionary<string, Dictionary<int, int>> identities = new Dictionary<string, Dictionary<int, int>>();
            Connection.BeginTrans("ImportSettings");
            try
            {
                // Tables go in ConfigurationTables order, not file order, so a referenced table's
                // map exists before a referring table looks it up; tables absent from the file
                // keep their rows.
                foreach (string[] table in ConfigurationTables.Where(t => settings.Tables.Contains(t[0])))
                    ImportTable(settings.Tables[table[0]], table, identities);
                Connection.CommitTrans("ImportSettings");
            }
            catch
            {
                // A failing statement undoes every table already written, and the exception goes
                // on to the caller with problem left unchanged.
                Connection.RollbackTrans("ImportSettings");
                throw;
            }

            List<string> problems = new List<string>();
            // These lists are built only after a successful commit; a file with exactly the listed
            // tables leaves problem as an empty string.
            string[] unknown = settings.Tables.Cast<DataTable>().Select(t => t.TableName).Where(n => !ConfigurationTables.Any(t => t[0] == n)).ToArray();
            string[] missing = ConfigurationTables.Select(t => t[0]).Where(n => !settings.Tables.Contains(n)).ToArray();
            if (unknown.Length > 0)
                problems.Add("Not imported, this program does not keep them: " + string.Join(", ", unknown) + ".");
            if (missing.Length > 0)
                problems.Add("Not in the file, so left as they were: " + string.Join(", ", missing) + ".");
            problem = string.Join(Environment.NewLine, problems);
        }

        /// <summary>
        /// Writes a table's rows from the file: a table without identity is replaced; in one with
        /// identity, the rows the database has are updated first (so no new identity meets one),
        /// the others inserted, and the rows the file lacks deleted.
        /// </summary>
        private static void ImportTable(DataTable rows, string[] table, Dictionary<string, Dictionary<int, int>> identities)
        {
            string identity = table[1];
            // A fresh map replaces any earlier one for this table, and it stays empty for a table
            // without an identity column.
            Dictionary<int, int> map = identities[table[0]] = new Dictionary<int, int>();
            HashSet<int> existing = new HashSet<int>();
            // The identity column is left out of every UPDATE and INSERT, so kept rows keep their
            // identities and the database assigns new ones.
            string[] columns = rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(c => c != identity).ToArray();
            SQLString sql = new SQLString();
            Results rs;
            if (identity == null)
            {
                // With no identity column there is nothing to match on, so all current rows are
                // deleted and each file row is inserted.
                sql.Append("DELETE FROM " + table[0]);
                ExecuteNonQuery("Import " + table[0], sql);
            }
            else
            {
                Connection.GetResults("SELECT " + identity + " FROM " + table[0], out rs);
                for (; rs.HasMoreRecords(); rs.MoveNext())
                    existing.Add(rs.FieldValueInt(identity));
                Connection.CloseResults(rs);
            }

            // OrderBy is stable, so the rows the database already has come first in file order,
            // followed by the new rows in file order.
            foreach (DataRow row in rows.Rows.Cast<DataRow>().OrderBy(r => identity != null && existing.Contains(Convert.ToInt32(r[identity])) ? 0 : 1))
            {
                // A table without an identity column gives id 0 for every row, which existing
                // never holds, so every row takes the INSERT path.
                int id = identity == null ? 0 : Convert.ToInt32(row[identity]);
                sql.Reset();
                if (existing.Contains(id))
                {
                    sql.Append("UPDATE " + table[0] + " SET " + string.Join(", ", columns.Select(c => c + " = [@" + c + "]")) + " WHERE " + identity + " = [@Identity]");
                    sql.addInt("@Identity", id);
                }
                else
                {
                    sql.Append("INSERT INTO " + table[0] + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", columns.Select(c => "[@" + c + "]")) + ")");
                }
                foreach (string column in columns)
                {
                    // For column GroupID, the entry "GroupID=CTSalesGroups" names the referenced
                    // table after the '='.
                    string reference = table.Skip(2).FirstOrDefault(r => r.StartsWith(column + "="));
                    object value = row[column];
                    // UpdaterID and LastUpdate are not taken from the file; they are set to the
                    // current application user and local time.
                    if (column == "UpdaterID")
                        value = DG.Environment.Common.AppUserName;
                    else if (column == "LastUpdate")
                        value = DateTime.Now;
                    else if (reference != null && identities[reference.Substring(column.Length + 1)].ContainsKey(Convert.ToInt32(value)))
                        value = identities[reference.Substring(column.Length + 1)][Convert.ToInt32(value)];
                    AddParameter(sql, "@" + column, value);
                }
                ExecuteNonQuery("Import " + table[0], sql);

                if (identity != null)
                    map[id] = existing.Contains(id) ? id : NewIdentity();
            }

            // Database rows whose identity no file row named are deleted; for a table without an
            // identity column, existing is empty and nothing happens.
            foreach (int id in existing.Where(i => !map.ContainsKey(i)))
            {
                sql.Reset();
                sql.Append("DELETE FROM " + table[0] + " WHERE " + identity + " = [@Identity]");
                sql.addInt("@Identity", id);
                ExecuteNonQuery("Import " + table[0], sql);
            }
        }

        private static int NewIdentity()
        {
            Results rs;
            // @@IDENTITY is the last identity value generated on this connection, here by the
            // INSERT that ImportTable has just run.
            Connection.GetResults("SELECT @@IDENTITY AS ID", out rs);
            int id = rs.FieldValueInt("ID");
            Connection.CloseResults(rs);
            return id;
        }

        /// <summary>Binds a value read from a settings file by its type (a bit may come as an integer).</summary>
        private static void AddParameter(SQLString sql, string name, object value)
        {
            // DBNull as string gives null, so a missing value is bound through addString as null.
            // Types not matched below, such as Int64 or Byte columns from the schema, go through
            // Convert.ToInt32, which throws OverflowException for a value outside the Int32 range.
            if (value == DBNull.Value || value is string)
                sql.addString(name, value as string);
            else if (value is DateTime)
                sql.addDate(name, (DateTime)value);
            else if (value is bool)
                sql.addBool(name, (bool)value);
            else if (value is decimal || value is double || value is float)
                sql.addDecimal(name, Convert.ToDecimal(value));
            else
                sql.addInt(name, Convert.ToInt32(value));
        }
    }
}
