/*
 * Puts the test database into a known seeded state and opens the program's shared connection on
 * it. FindRoot walks up from the test binaries to the folder holding stubs/db.sh. Reset closes old
 * connections, runs the seed script, sets the Common login values, connects and switches to the
 * company database, and can load the embedded schema through frmSchemaLoad. Scalar, Exec and
 * Payable then use that same static Connection, so Reset must run first. Tests run one at a time
 * because they all share this connection and database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using DG.DB;
using DG.Environment;
using ecmAPP;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ecmTests
{
    /// <summary>
    /// The database stand-in in a known state, and the program's connection opened on it as
    /// Program.PrepDBConnection opens it (the licence check comes first in the program and stays
    /// in force; tests begin behind it).
    /// </summary>
    public static class TestDb
    {
        public static readonly string Root = FindRoot();

        public static string Server
        {
            get { return "127.0.0.1," + (System.Environment.GetEnvironmentVariable("ECM_DB_PORT") ?? "3307"); }
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // If no ancestor holds the script, GetDirectoryName eventually returns null and
            // Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "stubs", "db.sh")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>Reseeds the host databases and connects; with the schema, installs it through frmSchemaLoad.</summary>
        public static void Reset(bool withSchema = true)
        {
            // Closes every open connection first, so none of them stays open while the databases
            // are reseeded.
            Connection.CloseConnections();
            Process p = Process.Start(new ProcessStartInfo("bash", "stubs/db.sh seed") { WorkingDirectory = Root, UseShellExecute = false });
            p.WaitForExit();
            // A nonzero exit from the seed step stops the reset before any connection is made.
            if (p.ExitCode != 0)
                throw new InvalidOperationException("stubs/db.sh seed failed");

            Common.SqlServerName = Server;
            Common.SqlUserName = "coexecutive";
            Common.AppUserName = "ADMIN";
            Common.Company = "DEMO";
            Common.CompanyDatabase = "ECMDEMO";
            if (!Connection.OpenConnection(Server, Common.SystemDatabaseName, Common.SqlUserName, "", "ecmTests"))
                throw new InvalidOperationException("no database at " + Server + " (stubs/db.sh start)");
            Connection.ChangeDatabase(Common.CompanyDatabase, true);
            // Sets the static _instance field to null, so a configuration cached by an earlier
            // test does not carry over.
            typeof(ecmConfiguration).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            if (withSchema)
            {
                using (frmSchemaLoad form = Ui.New<frmSchemaLoad>(null, SchemaScript(), 10))
                {
                    form.Show();
                    // Any message box shown while OK runs counts as a failed schema load, and its
                    // first text becomes the exception message.
                    List<string> shown = Ui.Messages(() => Ui.Click(form, "btnOK"));
                    if (shown.Count > 0)
                        throw new InvalidOperationException(shown[0]);
                }
            }
        }

        public static string SchemaScript()
        {
            using (Stream s = typeof(ecmContext).Assembly.GetManifestResourceStream("ecmAPP.ECM_Schema.sql"))
                return new StreamReader(s).ReadToEnd();
        }

        public static int Scalar(string sql)
        {
            Results rs;
            Connection.GetResults(sql, out rs);
            // Reads the first column of the first row by its column name, and returns 0 when the
            // query yields no rows.
            int value = rs.HasMoreRecords() ? rs.NZFieldValueInt(rs._InternalRs.Tables[0].Columns[0].ColumnName) : 0;
            Connection.CloseResults(rs);
            return value;
        }

        /// <summary>A processed payable of a source line, with its base data line, in 202612.</summary>
        public static void Payable(int invoiceID, int salesRepID, decimal amount, ecmContext.CommissionStatus state)
        {
            // StateID takes the enum's integer value, and the line is fixed at period 202612 with
            // detail ordinal 1.
            Exec("INSERT INTO CTBaseData (ActualPeriod, InvoiceID, DetailOrdinal, TransactionType, CommissionTypeID, SalesRepID, QualifierID, Quantity, Revenue, Cost, StateID, UpdaterID, LastUpdate) "
               + "VALUES (202612, " + invoiceID + ", 1, 'INV', 1, " + salesRepID + ", 1, 1, 1000, 500, " + (int)state + ", 'ADMIN', CURRENT_TIMESTAMP)");
            // MAX(BaseDataID) links the payable to the base data row inserted just above.
            Exec("INSERT INTO CTCommissionPayables (BaseDataID, ActualPeriod, InvoiceID, DetailOrdinal, SalesRepID, CommissionTypeID, PayableTypeID, CategoryID, Description, Commissionable, Rate, Amount, UserEntered, StateID, UpdaterID, LastUpdate) "
               + "SELECT MAX(BaseDataID), 202612, " + invoiceID + ", 1, " + salesRepID + ", 1, 20, 1, 'Line', 1000, 0.05, " + amount + ", 0, " + (int)state + ", 'ADMIN', CURRENT_TIMESTAMP FROM CTBaseData");
        }

        public static void Exec(string sql)
        {
            // Exec passes the SQL text through unchanged, so callers build the literal values into
            // it themselves.
            SQLString s = new SQLString();
            s.Append(sql);
            Connection.ExecuteSQLString(s);
        }
    }
}
