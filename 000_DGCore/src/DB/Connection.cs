/*
 * Keeps one shared database connection, made through SqlServer's factory and held by a singleton
 * created on first use, and reaches it through static methods. Statements pass through
 * CreateCommand, which translates the text, applies the current timeout and joins the open
 * transaction. Fill then loads the whole result into a DataSet wrapped in Results. SQLString
 * stores text with [@Name] tokens; CommandText turns them into @Name, and Bind adds each stored
 * value as a parameter. Named transactions share one DbTransaction, nesting through numbered
 * savepoints. OpenConnection must succeed before any statement, or commands throw
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace DG.DB
{
    /// <summary>
    /// The application's one database connection: SQL text and SQLString statements, named
    /// transactions that nest (the inner ones as savepoints), and scripts of GO batches.
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// Set by the first GetInstance call; every static member works on this one object.
        /// </summary>
        private static Connection _instance;

        private DbConnection _connection;
        private DbTransaction _transaction;
        /// <summary>
        /// Names of the open transactions in nesting order: index 0 is the DbTransaction itself,
        /// and index n &gt; 0 is the savepoint "trn".
        /// </summary>
        private readonly List<string> _transactionNames = new List<string>();
        /// <summary>
        /// In seconds; applied to each command CreateCommand makes afterwards.
        /// </summary>
        private int _commandTimeout = 30;
        private string _server, _database, _user, _password, _appName;

        public static Connection GetInstance()
        {
            if (_instance == null)
                _instance = new Connection();
            return _instance;
        }

        /// <summary>The connection string of the open connection, with each non-null argument in place of its part.</summary>
        public string GetConnectionString(string server, string database, string user, string password, string appName)
        {
            // A null argument keeps the stored part, so GetConnectionString(null, "Other", null,
            // null, null) differs from the open one only in its database.
            return SqlServer.ConnectionString(server ?? _server, database ?? _database, user ?? _user, password ?? _password, appName ?? _appName);
        }

        public static bool OpenConnection(string server, string database, string user, string password, string appName)
        {
            Connection c = GetInstance();
            // Drops any previous connection and transaction state first, so a failed open leaves
            // no connection rather than the old one.
            CloseConnections();
            c._server = server;
            c._database = database;
            c._user = user;
            c._password = password;
            c._appName = appName;
            try
            {
                // All arguments null: the string is built from the parts just stored. Any
                // exception while opening or preparing the session makes the result false.
                c._connection = CreateDbConnection(c.GetConnectionString(null, null, null, null, null));
            }
            catch
            {
                c._connection = null;
                return false;
            }
            return true;
        }

        /// <summary>Opens a separate connection of the same kind from a connection string.</summary>
        public static DbConnection CreateDbConnection(string connectionString)
        {
            DbConnection connection = SqlServer.Factory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            // Runs for every connection made here, including separate ones that callers own.
            SqlServer.PrepareSession(connection);
            return connection;
        }

        public static void ChangeDatabase(string database, bool keep)
        {
            Connection c = GetInstance();
            // Goes through Open, so this throws when no connection is open; _database is updated
            // afterwards so later connection strings name the new database.
            c.Open.ChangeDatabase(database);
            c._database = database;
        }

        public static void CloseConnections()
        {
            Connection c = GetInstance();
            // Forgets the transaction names and reference, so the next BeginTrans starts a fresh
            // DbTransaction.
            c._transactionNames.Clear();
            c._transaction = null;
            if (c._connection != null)
            {
                c._connection.Dispose();
                c._connection = null;
            }
        }

        /// <summary>Sets the timeout in seconds of the statements that follow and returns the previous one.</summary>
        public static int SetCommandTimeout(int seconds)
        {
            Connection c = GetInstance();
            int previous = c._commandTimeout;
            c._commandTimeout = seconds;
            return previous;
        }

        private DbConnection Open
        {
            get
            {
                if (_connection == null)
                    throw new InvalidOperationException("There is no open database connection!");
                return _connection;
            }
        }

        private DbCommand CreateCommand(string sql)
        {
            DbCommand cmd = Open.CreateCommand();
            cmd.CommandText = SqlServer.Translate(sql);
            cmd.CommandTimeout = _commandTimeout;
            // Null when no transaction is open; otherwise statements between BeginTrans and its
            // commit or rollback run inside it.
            cmd.Transaction = _transaction;
            return cmd;
        }

        private DbCommand CreateCommand(SQLString sql)
        {
            // CommandText has already turned [@Name] into @Name, matching the parameter names Bind
            // adds.
            return Bind(CreateCommand(sql.CommandText), sql);
        }

        private static DbCommand Bind(DbCommand cmd, SQLString sql)
        {
            foreach (KeyValuePair<string, object> p in sql.Parameters)
            {
                DbParameter parameter = cmd.CreateParameter();
                parameter.ParameterName = p.Key;
                // A null value is sent as DBNull.Value so it reaches SQL as NULL.
                parameter.Value = p.Value ?? DBNull.Value;
                cmd.Parameters.Add(parameter);
            }
            return cmd;
        }

        private static bool Fill(DbCommand cmd, out Results rs)
        {
            DataSet ds = new DataSet();
            // The adapter reads every row into the DataSet before the command is disposed, so the
            // Results need no open reader.
            using (cmd)
            {
                DbDataAdapter adapter = SqlServer.Factory.CreateDataAdapter();
                adapter.SelectCommand = cmd;
                adapter.Fill(ds);
            }
            rs = new Results(ds);
            return rs.HasMoreRecords();
        }

        /// <summary>Runs a query; true when it returned at least one row. SQL errors throw.</summary>
        public static bool GetResults(string sql, out Results rs)
        {
            return Fill(GetInstance().CreateCommand(sql), out rs);
        }

        public static bool ExecuteSQLStringWithRs(SQLString sql, out Results rs)
        {
            return Fill(GetInstance().CreateCommand(sql), out rs);
        }

        /// <summary>Runs a query on another connection than the application's.</summary>
        internal static bool ExecuteSQLStringWithRs(DbConnection connection, SQLString sql, out Results rs)
        {
            // Unlike CreateCommand, this keeps the command's own timeout and joins no transaction
            // of the application connection.
            DbCommand cmd = connection.CreateCommand();
            cmd.CommandText = SqlServer.Translate(sql.CommandText);
            return Fill(Bind(cmd, sql), out rs);
        }

        /// <summary>Runs a statement and returns the number of rows it changed. SQL errors throw.</summary>
        public static int ExecuteSQLString(SQLString sql)
        {
            using (DbCommand cmd = GetInstance().CreateCommand(sql))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static void CloseResults(Results rs)
        {
            if (rs != null)
                rs.Close();
        }

        /// <summary>
        /// Runs a script whose batches are separated by lines holding only GO. Stops at the first
        /// failing batch and returns false with its message in msgs.
        /// </summary>
        public static bool RunScriptFromString(string script, ref string msgs)
        {
            StringBuilder batch = new StringBuilder();
            // The appended GO flushes the last batch. Splitting on '\n' leaves '\r', which Trim
            // removes for the GO test: "A\r\nGO\r\nB" runs "A\r\n" and then "B\n".
            foreach (string line in (script + "\nGO").Split('\n'))
            {
                if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                {
                    // Blank batches, such as those between two GO lines, are skipped. Batches run
                    // before a failure stay run, since no transaction is opened here.
                    if (batch.ToString().Trim().Length > 0)
                    {
                        try
                        {
                            using (DbCommand cmd = GetInstance().CreateCommand(batch.ToString()))
                            {
                                cmd.ExecuteNonQuery();
                            }
                        }
                        catch (Exception ex)
                        {
                            msgs = ex.Message;
                            return false;
                        }
                    }
                    batch.Length = 0;
                }
                else
                {
                    batch.Append(line).Append('\n');
                }
            }
            return true;
        }

        #region Named transactions

        public static void BeginTrans(string name)
        {
            Connection c = GetInstance();
            // The outermost BeginTrans opens the real transaction; nested ones set a savepoint
            // numbered by the current depth.
            if (c._transaction == null)
                c._transaction = c.Open.BeginTransaction();
            else
                c.Savepoint("SAVEPOINT", c._transactionNames.Count);
            c._transactionNames.Add(name);
        }

        public static void CommitTrans(string name)
        {
            Connection c = GetInstance();
            // LastIndexOf: a name used at several depths resolves to the innermost one.
            int level = c.Level(name);
            if (level == 0)
            {
                // Committing level 0 commits everything, inner savepoints included, and clears all
                // names.
                c._transaction.Commit();
                c.EndTransaction();
            }
            else
            {
                c.Savepoint("RELEASE SAVEPOINT", level);
                // Drops this level and any deeper ones still open. Names [A, B, C] with
                // CommitTrans("B") release tr1 and leave [A].
                c._transactionNames.RemoveRange(level, c._transactionNames.Count - level);
            }
        }

        public static void RollbackTrans(string name)
        {
            Connection c = GetInstance();
            int level = c.Level(name);
            if (level == 0)
            {
                c._transaction.Rollback();
                c.EndTransaction();
            }
            else
            {
                // Undoes the work since savepoint trn but keeps the outer transaction open.
                c.Savepoint("ROLLBACK TO SAVEPOINT", level);
                c._transactionNames.RemoveRange(level, c._transactionNames.Count - level);
            }
        }

        private int Level(string name)
        {
            // Throws for a name that is not open, including any name when no transaction is open.
            int level = _transactionNames.LastIndexOf(name);
            if (level < 0)
                throw new InvalidOperationException("No open transaction named " + name + "!");
            return level;
        }

        private void Savepoint(string verb, int level)
        {
            // Built as text through CreateCommand, so it is also translated and runs inside the
            // transaction, e.g. "RELEASE SAVEPOINT tr2".
            using (DbCommand cmd = CreateCommand(verb + " tr" + level.ToString()))
            {
                cmd.ExecuteNonQuery();
            }
        }

        private void EndTransaction()
        {
            // Both commit and rollback at level 0 end here, leaving the connection with no
            // transaction.
            _transaction.Dispose();
            _transaction = null;
            _transactionNames.Clear();
        }

        #endregion
    }

    /// <summary>
    /// SQL text with [@Name] tokens whose values are bound as real parameters.
    /// </summary>
    public class SQLString
    {
        private readonly StringBuilder _text = new StringBuilder();
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public void Append(string text)
        {
            _text.Append(text);
        }

        public void Reset()
        {
            _text.Length = 0;
            _parameters.Clear();
        }

        public void addString(string name, string value) { Add(name, value); }
        public void addInt(string name, int value) { Add(name, value); }
        public void addDecimal(string name, decimal value) { Add(name, value); }
        public void addDouble(string name, double value) { Add(name, value); }
        public void addBool(string name, bool value) { Add(name, value); }
        public void addDate(string name, DateTime value) { Add(name, value); }

        private void Add(string name, object value)
        {
            // "ID" and "@ID" are the same parameter; adding a name again replaces its value.
            _parameters[name.StartsWith("@") ? name : "@" + name] = value;
        }

        internal IEnumerable<KeyValuePair<string, object>> Parameters { get { return _parameters; } }

        internal string CommandText
        {
            // "WHERE ID = [@ID]" becomes "WHERE ID = @ID"; only bracketed tokens of word
            // characters are changed.
            get { return Regex.Replace(_text.ToString(), @"\[(@\w+)\]", "$1"); }
        }

        public override string ToString()
        {
            // Returns the text with its [@Name] tokens as appended, not the CommandText form.
            return _text.ToString();
        }
    }
}
