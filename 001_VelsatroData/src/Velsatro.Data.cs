/*
 * Runs SQL text against FoxPro, Access, MySQL or SQL Server data through one connection and one
 * command that every method shares. Construction splits the path, builds an engine-specific
 * connection string, checks the ODBC driver registry, then creates the matching connection and
 * command. Reads set the shared command text, wrap it in a fresh adapter, fill a DataSet and
 * return null when nothing came back; ClearCommandAndAdapter then resets the shared state.
 * WriteData first makes the target table and its columns exist, then looks up each row by primary
 * key and issues an INSERT or an UPDATE built as literal SQL text.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Velsatro.Data {

    /// <summary>
    /// Holds the settings for one data source plus a single live connection, command and adapter
    /// that every query and write reuses in turn, so two calls cannot run on one instance at once
    /// without one overwriting the other's CommandText.
    /// </summary>
    public class DbData {

        /// <summary>
        /// Chooses the connection classes, the connection string format, the date and boolean
        /// literals and the column types used when creating tables.
        /// </summary>
        private DatabaseEngineType thisEngine;
        /// <summary>
        /// For FoxPro and Access this is a folder; for MySQL and SQL Server it holds the server
        /// name and goes into Server= or Data Source=.
        /// </summary>
        private string thisDataPath;
        /// <summary>
        /// For Access this is the .mdb file name joined to the folder; for MySQL and SQL Server it
        /// is the database name. The FoxPro connection string never uses it.
        /// </summary>
        private string thisDataFile;
        private string thisWorkGroup;
        private string thisUserId;
        private string thisPassword;
        /// <summary>
        /// Rebuilt by CreateConnectionString from the fields above; the connection object is
        /// created from it, so changing a field only takes effect after CreateConnAndComm runs
        /// again.
        /// </summary>
        private string thisConnectionString;
        /// <summary>
        /// Created in CreateConnAndComm and opened and closed per call; WriteData keeps it open
        /// across its whole row loop.
        /// </summary>
        private DbConnection thisConnection;
        /// <summary>
        /// The one command all queries use; its CommandText is overwritten by each call and cleared
        /// afterwards.
        /// </summary>
        private DbCommand thisCommand;
        /// <summary>
        /// Built fresh by SetAdapter around thisCommand before each Fill and set to null by
        /// ClearCommandAndAdapter.
        /// </summary>
        private DataAdapter thisAdapter;

        /// <summary>
        /// Opens a FoxPro folder with empty credentials; the path has no file extension, so
        /// SetDirAndFilePath treats it all as the folder.
        /// </summary>
        public DbData()
            : this(DatabaseEngineType.FoxPro, @"C:\Velsatro\Storage Commander", "", "") {
        }

        /// <summary>
        /// Forwards with an empty workgroup to the path-based constructor; the argument order (path
        /// first, then engine) is what selects that overload rather than the server/database one.
        /// </summary>
        public DbData(DatabaseEngineType engine, string dataPath, string id, string pwd)
            : this(dataPath, engine, "", id, pwd) {
        }
        /// <summary>
        /// Lower-case names that NeedsBrackets wraps in square brackets; lookups lower-case the
        /// name first, so "Date" and "DATE" both match.
        /// </summary>
        List<string> kws = new List<string>(new string[] { "desc", "date", "number", "key" });

        /// <summary>
        /// The path may name a folder or a file; after trimming, one trailing backslash is removed
        /// before it is split into folder and file. Any driver check failure throws IOException
        /// from CreateConnAndComm.
        /// </summary>
        public DbData(string dataPath, DatabaseEngineType engine, string workgroup, string id, string pwd) {
            this.thisEngine = engine;
            this.thisUserId = id.Trim();
            this.thisPassword = pwd.Trim();
            this.thisWorkGroup = workgroup.Trim();
            // Example: " C:\Data\shop.mdb " trims to "C:\Data\shop.mdb", has no trailing
            // backslash, and splits into folder "C:\Data" and file "shop.mdb".
            SetDirAndFilePath(RemoveTrailingBackSlash(dataPath.Trim()));
            CreateConnectionString();
            CreateConnAndComm();
        }

        /// <summary>
        /// For server engines: the server goes into the data path field and the database into the
        /// data file field. The workgroup field stays unset here.
        /// </summary>
        public DbData(DatabaseEngineType engine, string server, string database, string id, string pwd) {
            this.thisEngine = engine;
            this.thisDataFile = database.Trim();
            this.thisDataPath = server.Trim();
            this.thisUserId = id.Trim();
            this.thisPassword = pwd.Trim();
            CreateConnectionString();
            CreateConnAndComm();
        }

        public DatabaseEngineType DatabaseEngine {
            get {
                return this.thisEngine;
            }
            // Every setter below stores the value and then rebuilds the connection string,
            // connection and command; if the driver check throws, the new value is already stored.
            set {
                this.thisEngine = value;
                CreateConnAndComm();
            }
        }

        public string DataFile {
            get {
                return this.thisDataFile;
            }
            set {
                this.thisDataFile = value;
                CreateConnAndComm();
            }
        }

        public string DataFolder {
            get {
                return this.thisDataPath;
            }
            set {
                this.thisDataPath = value;
                CreateConnAndComm();
            }
        }

        public string Password {
            get {
                return this.thisPassword;
            }
            set {
                this.thisPassword = value;
                CreateConnAndComm();
            }
        }

        public string UserId {
            get {
                return this.thisUserId;
            }
            set {
                this.thisUserId = value;
                CreateConnAndComm();
            }
        }

        public string WorkGroup {
            get {
                return this.thisWorkGroup;
            }
            set {
                this.thisWorkGroup = value;
                CreateConnAndComm();
            }
        }

        /// <summary>
        /// Writes to the Windows event log under the given source; any failure, such as a source
        /// that cannot be written, is swallowed so logging never raises into the caller.
        /// </summary>
        private void WriteToLog(string src, string msg, EventLogEntryType type) {
            try {
                EventLog.WriteEntry(src, msg, type);
            } catch {
                //eat it
            }
        }
        /// <summary>
        /// Only AddColumn passes names through this; example: column "Key" becomes "[Key]", while
        /// "Name" is returned unchanged.
        /// </summary>
        private string NeedsBrackets(string name) {
            //returns name in brackets if it is a keyword in Access, otherwise returns original, unmodified name
            if (kws.Contains(name.ToLower())) {
                return String.Format("[{0}]", name);
            } else {
                return name;
            } 
        }
        /// <summary>
        /// Removes only one trailing backslash: "C:\Data\" becomes "C:\Data", but "C:\Data\\"
        /// becomes "C:\Data\". The result is always trimmed.
        /// </summary>
        private string RemoveTrailingBackSlash(string pathString) {
            if (pathString.Trim().EndsWith(@"\")) {
                return pathString.Trim().Remove(pathString.Trim().LastIndexOf(@"\")).Trim();
            } else {
                return pathString.Trim();
            }
        }

        /// <summary>
        /// Looks up the ODBC driver list in the registry, where each installed driver is a value
        /// whose data is "Installed"; returns false when the key or value is absent.
        /// </summary>
        private bool IsDriverInstalled(DatabaseEngineType engine) {
            bool returnValue = false;
            string regKey = string.Empty;
            string driverKey = string.Empty;

            // Produces the full key path beginning with the HKEY_LOCAL_MACHINE hive name, which
            // Registry.GetValue requires.
            regKey = String.Format(@"{0}\SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers", Registry.LocalMachine.Name);

            switch (engine) {
                case DatabaseEngineType.FoxPro:
                    driverKey = "Microsoft Visual FoxPro Driver";
                    break;
                case DatabaseEngineType.MSAccess:
                    driverKey = "Microsoft Access Driver (*.mdb)";
                    break;
                case DatabaseEngineType.MySQL:
                    driverKey = "MySQL ODBC 5.1 Driver";
                    break;
                case DatabaseEngineType.SQL:
                    driverKey = "SQL Server Native Client 10.0";
                    break;
            }
            // Check for most recent driver
            returnValue = (string)Registry.GetValue(regKey, driverKey, string.Empty) == "Installed";
            // Just checks for presence of 1 of 3 different 2005/2008 drivers, here we are checking for older MS SQL Server drivers
            if (!returnValue && DatabaseEngineType.SQL == engine) {
                // For SQL Server the three driver names are tried in order, and the first one
                // present ends the search. The check reads the ODBC list even though SQL Server is
                // reached through SqlConnection.
                driverKey = "SQL Native Client";
                returnValue = (string)Registry.GetValue(regKey, driverKey, string.Empty) == "Installed";
                if (!returnValue) {
                    driverKey = "SQL Server";
                    returnValue = (string)Registry.GetValue(regKey, driverKey, string.Empty) == "Installed";
                }
            }
            return returnValue;
        }

        /// <summary>
        /// A path with a backslash and an extension becomes folder plus file; a path with a
        /// backslash but no extension is all folder; a path without a backslash, such as a bare
        /// server name, is stored as the folder with an empty file.
        /// </summary>
        private void SetDirAndFilePath(string pathString) {
            if (pathString.Contains(Path.DirectorySeparatorChar.ToString())) {
                //consider to be a real path
                if (Path.HasExtension(pathString)) {
                    this.thisDataPath = Path.GetDirectoryName(pathString);
                    this.thisDataFile = Path.GetFileName(pathString);
                } else {
                    this.thisDataPath = pathString;
                    this.thisDataFile = string.Empty;
                }
            } else {
                this.thisDataPath = pathString.Trim();
                this.thisDataFile = string.Empty;
            }
        }

        /// <summary>
        /// Fills thisConnectionString from the current engine and fields; an unrecognised engine
        /// leaves the previous string in place.
        /// </summary>
        private void CreateConnectionString() {
            switch (this.thisEngine) {
                case DatabaseEngineType.FoxPro:
                    // Points the FoxPro driver at the folder of free .dbf tables; exclusive=Yes
                    // opens tables exclusively and deleted=Yes hides rows marked for deletion.
                    this.thisConnectionString = String.Format("Driver=Microsoft Visual FoxPro Driver;sourcedb={0};sourcetype=DBF;exclusive=Yes;backgroundfetch=No;collate=Machine;null=No;deleted=Yes;", this.thisDataPath);
                    break;
                case DatabaseEngineType.MSAccess:
                    // dbq joins folder and file, as in "C:\Data\shop.mdb"; the systemdb part is
                    // added only when a workgroup is set, giving for example
                    // "pagetimeout=5;systemdb=C:\Data\sys.mdw;uid=...".
                    this.thisConnectionString = String.Format(@"Driver=Microsoft Access Driver (*.mdb, *.accdb);dbq={0}\{1};defaultdir={0};driverid=25;fil=MS Access;maxbuffersize=2048;pagetimeout=5{2};uid={3};pwd={4};",
                    this.thisDataPath, this.thisDataFile, this.thisWorkGroup == string.Empty ? "" : String.Format(";systemdb={0}", thisWorkGroup), this.thisUserId, this.thisPassword);
                    break;
                case DatabaseEngineType.MySQL:
                    // Here the data path field holds the server and the data file field holds the
                    // database name.
                    this.thisConnectionString = String.Format(@"Driver=MySQL ODBC 5.1 Driver;Server={0};Database={1};User={2};Password={3};",
                    this.thisDataPath, this.thisDataFile, this.thisUserId, this.thisPassword);
                    break;
                case DatabaseEngineType.SQL:
                    // Uses SqlClient syntax rather than an ODBC Driver= string, matching the
                    // SqlConnection created for this engine.
                    this.thisConnectionString = String.Format(@"Data Source={0};Initial Catalog={1};User Id={2};Password={3};Connection Timeout=120",
                    this.thisDataPath, this.thisDataFile, this.thisUserId, this.thisPassword);
                    break;
                default:
                    break;
            }
        }

        // This method will ensure the correct type of connection and command
        // to the data source specified by the connection string.
        // Called by the constructors and updators to the database source.
        private void CreateConnAndComm() {
            // Rebuilt first so that a property change reaches the new connection object.
            this.CreateConnectionString();

            // The ODBC registry is checked for every engine before any connection object is made;
            // without a listed driver the constructor or setter throws instead of leaving a usable
            // instance.
            if (IsDriverInstalled(this.thisEngine)) {
                switch (this.thisEngine) {
                    case DatabaseEngineType.FoxPro:
                    case DatabaseEngineType.MSAccess:
                    case DatabaseEngineType.MySQL:
                        this.thisConnection = new OdbcConnection(this.thisConnectionString);
                        // An empty command text is set now; each query method fills it in before
                        // executing.
                        this.thisCommand = new OdbcCommand("", (OdbcConnection)this.thisConnection);
                        break;
                    case DatabaseEngineType.SQL:
                        this.thisConnection = new SqlConnection(this.thisConnectionString);
                        this.thisCommand = new SqlCommand("", (SqlConnection)this.thisConnection);
                        // Applies to every SqlCommand execution and Fill through this instance;
                        // the connection string separately sets a 120 second connection timeout.
                        this.thisCommand.CommandTimeout = 120; // seconds - default is way too small (was timing out during queries)
                        break;
                    default:
                        break;
                }
            } else {
                throw new IOException("The driver for this database connect is missing.");
            }
        }

        // Ensures the instance of the adapter object is correct
        // by DatabaseEngine property.
        private void SetAdapter() {
            switch (this.thisEngine) {
                case DatabaseEngineType.FoxPro:
                case DatabaseEngineType.MSAccess:
                case DatabaseEngineType.MySQL:
                    this.thisAdapter = new OdbcDataAdapter((OdbcCommand)this.thisCommand);
                    break;
                case DatabaseEngineType.SQL:
                    this.thisAdapter = new SqlDataAdapter((SqlCommand)this.thisCommand);
                    break;
                default:
                    break;
            }
        }

        // Helper function to add a where clause to an sql data
        // modification statement based on the ocurrence of a primary key
        private string GetWhereClause(DataRow row) {
            string returnString = string.Empty;
            DataColumn[] keys = row.Table.PrimaryKey;
            if (keys.GetLength(0) > 0) {
                string wc = "";
                foreach (DataColumn col in keys) {
                    switch (col.DataType.ToString()) {
                        case "System.String":
                            // Single quotes are doubled so the value stays inside its quoted
                            // literal.
                            wc = wc + string.Format("({0})=('{1}') AND ", col.ColumnName.Trim(), ((string)row[col]).Replace("'", "''").Trim());
                            break;
                        case "System.Boolean":
                            wc = wc + string.Format("({0})=({1}) AND ", col.ColumnName.Trim(), this.ConvertBooleanToSqlString((bool)row[col]));
                            break;
                        case "System.DateTime":
                            // Dates are compared without their time part, because time is passed
                            // as false.
                            wc = wc + string.Format("({0})=({1}) AND ", col.ColumnName.Trim(), this.WrapDateStringForSql((DateTime)row[col], false));
                            break;
                        case "System.Guid":
                            // The "B" format gives 38 characters: 32 hex digits, 4 hyphens and
                            // surrounding braces.
                            wc = wc + string.Format("({0})=('{1}') AND ", col.ColumnName.Trim(), ((Guid)row[col]).ToString("B"));
                            break;
                        default:
                            // Invariant culture keeps a decimal point rather than a locale comma,
                            // so 12.5 is written as 12.5.
                            wc = wc + string.Format("({0})=({1}) AND ", col.ColumnName.Trim(), Convert.ToString(row[col], CultureInfo.InvariantCulture).Trim());
                            break;
                    }
                }
                // Cuts the text from the last " AND " onward, dropping the separator left after
                // the final key column.
                wc = wc.Remove(wc.LastIndexOf(" AND "));
                returnString = string.Format(" WHERE ({0})", wc.Trim());
            }
            return returnString;
        }

        /// <summary>
        /// Removes the named columns from the table passed in and returns that same table, so the
        /// caller's table loses them too.
        /// </summary>
        private DataTable StripReplicationColumns(DataTable tbl) {
            string[] repCols = new string[] { "s_ColLineage", "s_Generation", "s_Lineage" };
            foreach (string col in repCols) {
                if (tbl.Columns.Contains(col)) {
                    tbl.Columns.Remove(col);
                }
            }
            return tbl;
        }

        /// <summary>
        /// Removes the columns from the row's parent table, not only from this row, so every row of
        /// that table loses them.
        /// </summary>
        private DataRow StripReplicationColumns(DataRow row) {
            string[] repCols = new string[] { "s_ColLineage", "s_Generation", "s_Lineage" };
            foreach (string col in repCols) {
                if (row.Table.Columns.Contains(col)) {
                    row.Table.Columns.Remove(col);
                }
            }
            return row;
        }

        // Determines if the table exists or not.  Used for insert
        // and update operations.
        private bool TableExists(DataTable tbl) {
            bool returnValue = false;
            string sql = "";
            switch (this.DatabaseEngine) {
                case DatabaseEngineType.FoxPro:
                    // determine based upon the file existing
                    returnValue = File.Exists(string.Format(@"{0}\{1}.dbf", this.thisDataPath, tbl.TableName.Trim()));
                    break;
                case DatabaseEngineType.MSAccess:
                    // determine based upon the table existing
                    // method of determination from http://msdn.microsoft.com/en-us/library/bb177401.aspx
                    sql = String.Format(@"SELECT COUNT(*) FROM MSysObjects WHERE (((Type)=(1)) AND ((Name)=('{0}')))", tbl.TableName.Trim().Replace("'", "''"));
                    // GetScalarValue returns null on error or DBNull, and Convert.ToInt32(null) is
                    // 0, so those cases read as "table missing".
                    returnValue = Convert.ToInt32(this.GetScalarValue(sql)) > 0;
                    break;
                case DatabaseEngineType.MySQL:
                    // determine based upon the table existing via a show tables command
                    sql = String.Format(@"SHOW TABLES FROM {0} LIKE '{1}'", this.DataFile, tbl.TableName.Trim().Replace("'", "''"));
                    DataTable found = this.GetDataTable(sql);
                    returnValue = (found != null && found.Rows.Count > 0);
                    break;
                case DatabaseEngineType.SQL:
                    // determine based upon the table existing via a count on information_schema
                    sql = String.Format("SELECT Count(*) FROM information_schema.tables WHERE ((table_name)=('{0}'))", tbl.TableName.Trim().Replace("'", "''"));
                    returnValue = Convert.ToInt32(this.GetScalarValue(sql)) > 0;
                    break;
            }
            return returnValue;
        }

        // If table does not exist, it creates it before additonal attempts to work with the data
        // A table needs a column, so it is created with its first key column; ColumnsExist adds the rest.
        private void CreateTable(DataTable tbl) {
            // Assume that the table does not exist
            try {
                // Example: table "Units" with Int32 key "Key" on SQL Server runs "CREATE TABLE
                // Units ([Key] INT)".
                this.AddColumn(tbl.PrimaryKey[0], "CREATE TABLE {0} ({1} {2})");
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        // Ensures that all columns exist within the table specified
        // using the DataTable object, tbl.
        private bool ColumnsExist(DataTable tbl) {
            bool returnValue = false;
            // When GetSchema returns null (the read failed), every column is sent to AddColumn,
            // including ones that may already exist, and those failures are logged.
            DataTable schema = this.GetSchema(tbl);
            foreach (DataColumn col in tbl.Columns) {
                // Test if column exisits, if not add it
                if (schema != null) {
                    if (!schema.Columns.Contains(col.ColumnName)) {
                        AddColumn(col);
                    }
                } else {
                    AddColumn(col);
                }
            }
            returnValue = true;
            return returnValue;
        }

        // Called when trying to add a needed column to a table, or to create the table with it.
        // Will resolve database specific data types based upon
        // 'engine type'.
        private void AddColumn(DataColumn col, string addTemplateString = "ALTER TABLE {0} ADD {1} {2}") {
            string dataType = "";
            switch (col.DataType.FullName.Trim()) {
                case "System.String":
                    // MaxLength above 255 gives a memo or TEXT column; 1 to 255 gives a sized
                    // column, such as VARCHAR(80) for MaxLength 80 on SQL Server; the DataColumn
                    // default of -1 falls to the 50-character case.
                    if (col.MaxLength > 255) {
                        switch (this.DatabaseEngine) {
                            case DatabaseEngineType.FoxPro:
                            case DatabaseEngineType.MSAccess:
                                dataType = "MEMO";
                                break;
                            case DatabaseEngineType.MySQL:
                            case DatabaseEngineType.SQL:
                                dataType = "TEXT";
                                break;
                        }
                    } else if (col.MaxLength > 0) {
                        switch (this.DatabaseEngine) {
                            case DatabaseEngineType.MSAccess:
                            case DatabaseEngineType.MySQL:
                                dataType = string.Format("TEXT({0})", col.MaxLength.ToString());
                                break;
                            case DatabaseEngineType.FoxPro:
                                dataType = string.Format("CHARACTER({0})", col.MaxLength.ToString());
                                break;
                            case DatabaseEngineType.SQL:
                                dataType = string.Format("VARCHAR({0})", col.MaxLength.ToString());
                                break;
                        }
                    } else {
                        switch (this.DatabaseEngine) {
                            case DatabaseEngineType.MSAccess:
                            case DatabaseEngineType.MySQL:
                                dataType = "TEXT(50)";
                                break;
                            case DatabaseEngineType.FoxPro:
                                dataType = "CHARACTER(50)";
                                break;
                            case DatabaseEngineType.SQL:
                                dataType = "VARCHAR(50)";
                                break;
                        }
                    }
                    break;
                // All three integer widths map to the same engine integer type.
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                    switch (this.DatabaseEngine) {
                        case DatabaseEngineType.FoxPro:
                        case DatabaseEngineType.MSAccess:
                        case DatabaseEngineType.MySQL:
                            dataType = "INTEGER";
                            break;
                        case DatabaseEngineType.SQL:
                            dataType = "INT";
                            break;
                    }
                    break;
                case "System.Decimal":
                    switch (this.DatabaseEngine) {
                        case DatabaseEngineType.MSAccess:
                            dataType = "NUMERIC";
                            break;
                        case DatabaseEngineType.MySQL:
                        case DatabaseEngineType.SQL:
                            // 15 digits with 5 after the point, so the largest whole part is 10
                            // digits.
                            dataType = "DECIMAL(15, 5)";
                            break;
                        case DatabaseEngineType.FoxPro:
                            dataType = "NUMERIC(15, 5)";
                            break;
                    }
                    break;
                case "System.DateTime":
                    switch (this.DatabaseEngine) {
                        case DatabaseEngineType.FoxPro:
                        case DatabaseEngineType.MSAccess:
                        case DatabaseEngineType.MySQL:
                        case DatabaseEngineType.SQL:
                            dataType = "DATETIME";
                            break;
                    }
                    break;
                case "System.Boolean":
                    switch (this.DatabaseEngine) {
                        case DatabaseEngineType.FoxPro:
                        case DatabaseEngineType.MSAccess:
                            dataType = "LOGICAL";
                            break;
                        case DatabaseEngineType.MySQL:
                        case DatabaseEngineType.SQL:
                            dataType = "BIT";
                            break;
                    }
                    break;
                // 38 characters fits the braced "B" text that inserts and where clauses write for
                // Guid values.
                case "System.Guid":
                    switch (this.DatabaseEngine) {
                        case DatabaseEngineType.MSAccess:
                            dataType = "GUID";
                            break;
                        case DatabaseEngineType.MySQL:
                            dataType = "TEXT(38)";
                            break;
                        case DatabaseEngineType.SQL:
                            dataType = "UNIQUEIDENTIFIER";
                            break;
                        case DatabaseEngineType.FoxPro:
                            dataType = "CHARACTER(38)";
                            break;
                    }
                    break;
                // CreateInsertStatement writes byte arrays as Base64 text in quotes.
                case "System.Byte[]":
                    switch (this.DatabaseEngine) {
                        case DatabaseEngineType.MSAccess:
                        case DatabaseEngineType.SQL:
                            dataType = "IMAGE";
                            break;
                        case DatabaseEngineType.FoxPro:
                        case DatabaseEngineType.MySQL:
                            dataType = "BLOB";
                            break;
                    }
                    break;
                default:
                    // An unmapped type leaves the type empty, so the statement ends after the
                    // column name, as in "ALTER TABLE Units ADD Photo".
                    dataType = "";
                    break;
            }
            try {
                // Table and column names pass through NeedsBrackets here, so a column named "desc"
                // is added as "[desc]".
                this.ExecuteNonQuery( String.Format(addTemplateString, NeedsBrackets(col.Table.TableName.Trim()), NeedsBrackets(col.ColumnName.Trim()), dataType.Trim()).Trim());
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
                Console.WriteLine(String.Format("Error adding column: {0} to {1}", col.ColumnName.Trim(), col.Table.TableName.Trim()));
            }
        }

        // Determines if the table exists and has the needed columns.
        // If table doesn't exist, it creates the table.  If a column
        // is missing, it creates that column.
        // Called immediatly prior to write operations.
        private void EnsureCompleteTableSchema(DataTable tbl) {
            if (!this.TableExists(tbl)) {
                this.CreateTable(tbl);
            }
            this.ColumnsExist(tbl);
        }

        // Uses the provided sql query to return a DataSet object based upon data returned from the database.
        public DataSet GetDataSet(string sqlQuery) {
            DataSet dataset = new DataSet(); ;
            this.thisCommand.CommandText = sqlQuery;
            this.SetAdapter();
            try {
                // Fill opens the connection itself when it is closed; the finally block closes it
                // again in either case.
                this.thisAdapter.Fill(dataset);
            } catch (Exception ex) {
                WriteToLog( "Velsatro.Data", ex.Message, EventLogEntryType.Error);
                WriteToLog( "Velsatro.Data", this.thisCommand.CommandText, EventLogEntryType.Information);
            } finally {
                this.thisConnection.Close();
            }
            this.ClearCommandAndAdapter();
            // Only the first table's rows are checked: a result whose first table is empty returns
            // null even if later tables have rows.
            if (dataset.Tables.Count > 0) {
                if (dataset.Tables[0].Rows.Count > 0) {
                    return dataset;
                } else {
                    return null;
                }
            } else {
                return null;
            }
        }

        // Uses the provided sql query to return a DataTable object based upon data returned from the database.
        public DataTable GetDataTable(string sqlQuery) {
            DataTable returnTable = null;
            DataSet dataset = new DataSet(); ;
            this.thisCommand.CommandText = sqlQuery;
            this.SetAdapter();
            try {
                this.thisAdapter.Fill(dataset);
            } catch (Exception ex) {
                WriteToLog( "Velsatro.Data", ex.Message, EventLogEntryType.Error);
                WriteToLog( "Velsatro.Data", this.thisCommand.CommandText, EventLogEntryType.Information);
            } finally {
                this.thisConnection.Close();
            }

            if (dataset.Tables.Count > 0) {
                if (dataset.Tables[0].Rows.Count > 0) {
                    returnTable = StripReplicationColumns(dataset.Tables[0]);
                } else {
                    returnTable = null;
                }
            } else {
                returnTable = null;
            }

            this.ClearCommandAndAdapter();
            return returnTable;
        }

        // Uses the provided sql query to return a DataRow object (first row from the query) based upon data returned from the database.
        public DataRow GetFirstRow(string sqlQuery) {
            DataRow returnRow = null;
            DataSet dataset = new DataSet(); ;
            this.thisCommand.CommandText = sqlQuery;
            this.SetAdapter();

            try {
                this.thisAdapter.Fill(dataset);
            } catch (Exception ex) {
                WriteToLog( "Velsatro.Data", ex.Message, EventLogEntryType.Error);
                WriteToLog( "Velsatro.Data", this.thisCommand.CommandText, EventLogEntryType.Information);
            } finally {
                this.thisConnection.Close();
            }

            if (dataset.Tables.Count > 0) {
                if (dataset.Tables[0].Rows.Count > 0) {
                    // Removing the columns through the row alters its parent table, which the
                    // returned row still belongs to.
                    returnRow = StripReplicationColumns(dataset.Tables[0].Rows[0]);
                } else {
                    returnRow = null;
                }
            } else {
                returnRow = null;
            }

            this.ClearCommandAndAdapter();
            return returnRow;
        }

        // Uses the provided sql query to return a single object based upon data returned from the database
        public object GetScalarValue(string sqlQuery) {
            object returnValue = null;
            this.thisCommand.CommandText = sqlQuery;

            try {
                this.thisConnection.Open();
                returnValue = this.thisCommand.ExecuteScalar();
                this.thisConnection.Close();
            } catch (Exception ex) {
                WriteToLog( "Velsatro.Data", ex.Message, EventLogEntryType.Error);
                WriteToLog( "Velsatro.Data", this.thisCommand.CommandText, EventLogEntryType.Information);
            } finally {
                this.thisConnection.Close();
            }

            this.thisCommand.CommandText = "";
            // DBNull is mapped to null, so a NULL result and a failed query both return null.
            if (returnValue != null && returnValue != DBNull.Value) {
                return returnValue;
            } else {
                return null;
            }
        }

        // Uses the provided sql command to execute an operation against the database.  Returns true or false based upon success or failure.
        public bool ExecuteNonQuery(string sqlCommand) {
            this.thisCommand.CommandText = sqlCommand;
            try {
                this.thisConnection.Open();
                this.thisCommand.ExecuteNonQuery();
                this.thisConnection.Close();
            } catch (Exception ex) {
                WriteToLog( "Velsatro.Data", ex.Message, EventLogEntryType.Error);
                WriteToLog( "Velsatro.Data", this.thisCommand.CommandText, EventLogEntryType.Information);
                // Returning here skips the reset below, so the failed text stays in CommandText
                // until the next call overwrites it.
                return false;
            } finally {
                this.thisConnection.Close();
            }

            this.thisCommand.CommandText = "";
            return true;
        }

        // Helper function to resolve boolean data types.  Passes back appropriate
        // representation for the database type used.
        public string ConvertBooleanToSqlString(bool forSql) {
            switch (this.thisEngine) {
                case DatabaseEngineType.MSAccess:
                    if (forSql) {
                        return "-1";
                    }
                    else {
                        return "0";
                    }
                case DatabaseEngineType.FoxPro:
                case DatabaseEngineType.MySQL:
                case DatabaseEngineType.SQL:
                    return forSql ? "1" : "0";
                default:
                    if (forSql) {
                        return "1";
                    } else {
                        return "0";
                    }
            }
        }

        /// <summary>
        /// For Access, "-1", "yes", "true" and "on" in any case count as true; FoxPro, MySQL and
        /// SQL Server accept only "1"; any other text is false.
        /// </summary>
        public bool ConvertSqlStringToBoolean(string fromSql) {
            switch (this.thisEngine) {
                case DatabaseEngineType.MSAccess:
                    // A null input passes the "-1" test and then reaches ToUpper, which throws
                    // NullReferenceException for Access and for the default branch.
                    if (fromSql == "-1" || fromSql.ToUpper() == "YES" || fromSql.ToUpper() == "TRUE" || fromSql.ToUpper() == "ON") {
                        return true;
                    } else {
                        return false;
                    }
                case DatabaseEngineType.FoxPro:
                case DatabaseEngineType.MySQL:
                case DatabaseEngineType.SQL:
                    if (fromSql == "1") {
                        return true;
                    } else {
                        return false;
                    }
                default:
                    if (fromSql.ToUpper() == "TRUE") {
                        return true;
                    } else {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Wraps already formatted text in the engine's date delimiters: braces for FoxPro, # for
        /// Access, single quotes otherwise.
        /// </summary>
        public string WrapDateStringForSql(string dateString) {
            switch (this.thisEngine) {
                case DatabaseEngineType.FoxPro:
                    // In a format string "{{" and "}}" produce literal braces, so this yields "{"
                    // + text + "}".
                    return string.Format("{{{0}}}", dateString.Trim());
                case DatabaseEngineType.MSAccess:
                    return string.Format("#{0}#", dateString.Trim());
                case DatabaseEngineType.MySQL:
                case DatabaseEngineType.SQL:
                default:
                    return string.Format("'{0}'", dateString.Trim());
            }
        }

        /// <summary>
        /// Passes slash as false, so MySQL and SQL Server get ISO-style text.
        /// </summary>
        public string WrapDateStringForSql(DateTime date, bool time) {
            return WrapDateStringForSql(date, time, false);
        }

        /// <summary>
        /// time adds the hour part; slash swaps ISO text for the current culture's short date, but
        /// only for MySQL, SQL Server and the default branch.
        /// </summary>
        public string WrapDateStringForSql(DateTime date, bool time, bool slash) {
            if (time) {
                switch (this.thisEngine) {
                    case DatabaseEngineType.FoxPro:
                        return string.Format("{{{0}}}", date.ToString("yyyy-MM-dd HH:mm:ss"));
                    case DatabaseEngineType.MSAccess:
                        return string.Format("#{0}#", date.ToString("yyyy-MM-dd HH:mm:ss"));
                    case DatabaseEngineType.MySQL:
                    case DatabaseEngineType.SQL:
                    default:
                        if (slash) {
                            // ToShortDateString follows the thread's current culture, so the same
                            // date produces different text on machines with different regional
                            // settings.
                            return string.Format("'{0}'", string.Format("{0} {1}", date.ToShortDateString(), date.ToString("HH:mm:ss")));
                        } else {
                            return string.Format("'{0}'", date.ToString("yyyy-MM-dd HH:mm:ss"));
                        }
                }
            } else {
                switch (this.thisEngine) {
                    case DatabaseEngineType.FoxPro:
                        // Date-only FoxPro and Access literals also use the culture-dependent
                        // short date rather than a fixed pattern.
                        return string.Format("{{{0}}}", date.ToShortDateString());
                    case DatabaseEngineType.MSAccess:
                        return string.Format("#{0}#", date.ToShortDateString());
                    case DatabaseEngineType.MySQL:
                    case DatabaseEngineType.SQL:
                    default:
                        if (slash) {
                            return string.Format("'{0}'", date.ToShortDateString());
                        } else {
                            return string.Format("'{0}'", date.ToString("yyyy-MM-dd"));
                        }
                }
            }
        }

        /// <summary>
        /// Upserts every row: the table must have a primary key, is brought to the needed schema,
        /// then each row is looked up by key and inserted or updated over one open connection.
        /// There is no transaction, so rows written before an error stay written.
        /// </summary>
        public void WriteData(DataTable tbl) {
            DataSet dataset = new DataSet();
            if (tbl.PrimaryKey.Length == 0) {
                throw new DataException("Table must have a primary key defined.");
            }
            DataRow existingRow;
            string sql = "";
            // The caller's table loses its replication columns too, because the same instance is
            // returned.
            tbl = StripReplicationColumns(tbl);
            this.EnsureCompleteTableSchema(tbl);
            try {
                // Opened once for all rows; Fill leaves an already open connection open, so the
                // loop does not reopen it per row.
                this.thisConnection.Open();
                foreach (DataRow row in tbl.Rows) {
                    sql = string.Format("SELECT * FROM {0} {1}", tbl.TableName.Trim(), this.GetWhereClause(row)).Trim();
                    this.thisCommand.CommandText = sql;
                    this.SetAdapter();
                    try {
                        // A failed lookup is only printed, leaving the DataSet empty, so the row
                        // is then treated as new and inserted.
                        this.thisAdapter.Fill(dataset);
                    } catch (Exception ex) {
                        Console.WriteLine(ex.Message);
                    }
                    if (dataset.Tables.Count > 0) {
                        if (dataset.Tables[0].Rows.Count > 0) {
                            existingRow = StripReplicationColumns(dataset.Tables[0].Rows[0]);
                        } else {
                            existingRow = null;
                        }
                    } else {
                        existingRow = null;
                    }
                    if (existingRow == null) {
                        // Insert
                        this.thisCommand.CommandText = this.CreateInsertStatement(row);
                        // This runs the command directly rather than through this class's
                        // ExecuteNonQuery, so a database error throws to the outer catch and stops
                        // the remaining rows.
                        this.thisCommand.ExecuteNonQuery();
                    } else {
                        // Update, unless the row has nothing to set
                        this.thisCommand.CommandText = this.CreateUpdateStatement(row);
                        if (this.thisCommand.CommandText.Length > 0) {
                            this.thisCommand.ExecuteNonQuery();
                        }
                    }
                    this.ClearCommandAndAdapter();
                    // Clearing the tables is needed because Fill would otherwise append the next
                    // row's match into the same table, and Rows[0] would still be the previous
                    // row's result.
                    dataset.Tables.Clear();
                    existingRow = null;
                }
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
                // The error is printed and rethrown; the finally block closes the connection
                // either way.
                throw;
            } finally {
                this.thisConnection.Close();
            }
        }

        /// <summary>
        /// With insert_only true every row is inserted with no key lookup, so a row whose key
        /// already exists makes the INSERT fail and stops the loop; with false it behaves like the
        /// single-argument overload.
        /// </summary>
        public void WriteData(DataTable tbl, bool insert_only) {

            DataSet dataset = new DataSet();
            DataRow existingRow = null;
            if (tbl.PrimaryKey.Length == 0) {
                throw new DataException("Table must have a primary key defined.");
            }
            string sql = "";
            tbl = StripReplicationColumns(tbl);
            this.EnsureCompleteTableSchema(tbl);
            try {
                this.thisConnection.Open();
                foreach (DataRow row in tbl.Rows) {
                    if (!insert_only) {
                        sql = string.Format("SELECT * FROM {0} {1}", tbl.TableName.Trim(), this.GetWhereClause(row)).Trim();
                        this.thisCommand.CommandText = sql;
                        this.SetAdapter();
                        try {
                            this.thisAdapter.Fill(dataset);
                        } catch (Exception ex) {
                            Console.WriteLine(ex.Message);
                        }
                        if (dataset.Tables.Count > 0) {
                            if (dataset.Tables[0].Rows.Count > 0) {
                                existingRow = StripReplicationColumns(dataset.Tables[0].Rows[0]);
                            } else {
                                existingRow = null;
                            }
                        } else {
                            existingRow = null;
                        }
                        if (existingRow == null) {
                            // Insert
                            this.thisCommand.CommandText = this.CreateInsertStatement(row);
                            this.thisCommand.ExecuteNonQuery();
                        } else {
                            // Update, unless the row has nothing to set
                            this.thisCommand.CommandText = this.CreateUpdateStatement(row);
                            if (this.thisCommand.CommandText.Length > 0) {
                                this.thisCommand.ExecuteNonQuery();
                            }
                        }
                        this.ClearCommandAndAdapter();
                        dataset.Tables.Clear();
                        existingRow = null;
                    } else {
                        this.thisCommand.CommandText = this.CreateInsertStatement(row);
                        this.thisCommand.ExecuteNonQuery();
                    }

                }
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
                throw;
            } finally {
                this.thisConnection.Close();
            }
        }

        // Uses a DataSet object to add and/or update all tables and records to the provided database location.
        public void WriteData(DataSet ds) {
            foreach (DataTable tbl in ds.Tables) {
                this.WriteData(tbl);
            }
        }

        // Used to quickly erase and replace all rows of a database table
        public bool DeleteAllRowsFrom(string tableName) {
            string sql = string.Format("DELETE FROM {0}", tableName.Trim());
            bool result = false;
            switch (this.thisEngine) {
                case DatabaseEngineType.FoxPro:
                    // Deleted rows only get tagged for deletion rather than being physically removed.
                    // The whole point of this method is to remove every record from a table, so we need to make sure the 
                    // deleted rows are removed (via PACK) in addition to the "normal" DELETE FROM query.
                    try {
                        if (this.ExecuteNonQuery(sql)) {
                            // PACK runs only after the DELETE succeeded. It needs the table opened
                            // exclusively, which the exclusive=Yes setting in the FoxPro
                            // connection string provides.
                            result = this.ExecuteNonQuery("PACK " + tableName.Trim());
                        }
                    } catch {
                        result = false;
                    }
                    break;
                case DatabaseEngineType.MSAccess:
                case DatabaseEngineType.MySQL:
                case DatabaseEngineType.SQL:
                default:
                    result = this.ExecuteNonQuery(sql);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Lists only columns whose value is not DBNull, so omitted columns get the database
        /// default. Example for Access: Id = 7, Name = "Bay 'A'", Active = true gives "INSERT INTO
        /// Units (Id, Name, Active) VALUES (7, 'Bay ''A''', -1)".
        /// </summary>
        public string CreateInsertStatement(DataRow row) {
            string template = "INSERT INTO {0} ({1}) VALUES ({2})";
            string table = row.Table.TableName.Trim();
            string cols = "";
            string values = "";
            foreach (DataColumn col in row.Table.Columns) {
                if (!(row[col] == DBNull.Value)) {
                    cols = cols + string.Format("{0}, ", col.ColumnName.Trim());
                    switch (col.DataType.Name) {
                        case "String":
                            values = values + string.Format("'{0}', ", ((string)row[col]).Replace("'", "''").Trim());
                            break;
                        case "Boolean":
                            // Booleans become the engine literal from ConvertBooleanToSqlString,
                            // so true is -1 on Access and 1 elsewhere.
                            values = values + string.Format("{0}, ", this.ConvertBooleanToSqlString((bool)row[col]));
                            break;
                        case "DateTime":
                            // Inserts keep the time of day, because time is passed as true.
                            values = values + string.Format("{0}, ", this.WrapDateStringForSql((DateTime)row[col], true));
                            break;
                        case "Guid":
                            values = values + string.Format("'{0}', ", ((Guid)row[col]).ToString("B"));
                            break;
                        case "Byte[]":
                            // Binary data is written as quoted Base64 text rather than raw bytes.
                            values = values + string.Format("'{0}', ", Convert.ToBase64String((Byte[])row[col]).Replace("'", "''"));
                            break;
                        default:
                            values = values + string.Format("{0}, ", Convert.ToString(row[col], CultureInfo.InvariantCulture).Replace("'", "''").Trim());
                            break;

                    }
                }
            }
            // Each value added a trailing ", ", which these two lines cut at the last comma. If
            // every column is DBNull, LastIndexOf returns -1 and Remove throws
            // ArgumentOutOfRangeException.
            cols = cols.Remove(cols.LastIndexOf(","));
            values = values.Remove(values.LastIndexOf(","));
            return string.Format(template, table, cols, values);
        }

        /// <summary>
        /// Sets every non-key, non-DBNull column and matches the row by its key. Example: key Id =
        /// 7 and Name = "X" give "UPDATE Units SET Name='X' WHERE ((Id)=(7))"; a DBNull value is
        /// left untouched in the database rather than set to NULL.
        /// </summary>
        public string CreateUpdateStatement(DataRow row) {
            string template = "UPDATE {0} SET {1}{2}";
            string table = row.Table.TableName.Trim();
            string values = "";
            string where = "";
            bool brk = false;
            foreach (DataColumn col in row.Table.Columns) {
                // Compares trimmed names against each key column; brk carries the match out of the
                // inner loop and is reset before the next column.
                foreach (DataColumn pk in col.Table.PrimaryKey) {
                    if (pk.ColumnName.Trim() == col.ColumnName.Trim()) {
                        brk = true;
                        break;
                    }
                }
                if (brk) {
                    brk = false;
                    continue;
                }
                if (!(row[col] == DBNull.Value)) {
                    switch (col.DataType.Name) {
                        case "String":
                            values = values + string.Format("{0}='{1}', ", col.ColumnName.Trim(), ((string)row[col]).Replace("'", "''").Trim());
                            break;
                        case "Boolean":
                            values = values + string.Format("{0}={1}, ", col.ColumnName.Trim(), this.ConvertBooleanToSqlString((bool)row[col]));
                            break;
                        case "DateTime":
                            values = values + string.Format("{0}={1}, ", col.ColumnName.Trim(), this.WrapDateStringForSql((DateTime)row[col], true));
                            break;
                        case "Guid":
                            values = values + string.Format("{0}='{1}', ", col.ColumnName.Trim(), ((Guid)row[col]).ToString("B"));
                            break;
                        case "Byte[]":
                            values = values + string.Format("{0}='{1}', ", col.ColumnName.Trim(), Convert.ToBase64String((Byte[])row[col]).Replace("'", "''"));
                            break;
                        default:
                            values = values + string.Format("{0}={1}, ", col.ColumnName.Trim(), Convert.ToString(row[col], CultureInfo.InvariantCulture).Replace("'", "''").Trim());
                            break;
                    }
                }
            }
            // With every non-key column null, or every column a key, there is nothing to set.
            if (values.Length == 0) {
                return string.Empty;
            }
            // Where the WHERE text is empty, for a table without a key, the statement has no WHERE
            // clause.
            values = values.Remove(values.LastIndexOf(","));
            where = this.GetWhereClause(row);
            return string.Format(template, table, values, where).Trim();
        }

        /// <summary>
        /// Reads one row ordered by the first column, then clears it, so only the column layout is
        /// returned; null means the read failed, for example because the table does not exist.
        /// </summary>
        public DataTable GetSchema(DataTable tbl) {
            DataSet ds = new DataSet();
            this.thisCommand.CommandText = string.Format("SELECT TOP 1 {0}.* FROM {0} ORDER BY {1}", tbl.TableName.Trim(), tbl.Columns[0].ColumnName.Trim());
            this.SetAdapter();
            try {
                this.thisAdapter.Fill(ds);
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
            } finally {
                this.thisConnection.Close();
            }
            DataTable schema = null;
            if (ds.Tables.Count > 0) {
                schema = ds.Tables[0];
                // Clear removes the rows but keeps the columns, which is all that ColumnsExist
                // compares.
                schema.Clear();
            }
            this.ClearCommandAndAdapter();
            return schema;
        }

        /// <summary>
        /// Same as the DataTable overload, but takes the table name directly and reads without an
        /// ORDER BY.
        /// </summary>
        public DataTable GetSchema(string tablename) {
            DataSet ds = new DataSet();
            this.thisCommand.CommandText = string.Format("SELECT TOP 1 {0}.* FROM {0}", tablename.Trim());
            this.SetAdapter();
            try {
                this.thisAdapter.Fill(ds);
            } catch (Exception ex) {
                Console.WriteLine(ex.Message);
            } finally {
                this.thisConnection.Close();
            }
            DataTable schema = null;
            if (ds.Tables.Count > 0) {
                schema = ds.Tables[0];
                schema.Clear();
            }
            this.ClearCommandAndAdapter();
            return schema;
        }

        /// <summary>
        /// Leaves the connection and command in place for reuse; the adapter is dropped so the next
        /// SetAdapter builds a new one for the current engine.
        /// </summary>
        private void ClearCommandAndAdapter() {
            this.thisCommand.CommandText = "";
            this.thisAdapter = null;
        }

        /// <summary>
        /// Lists each setting on its own tab-indented line, including the password and the full
        /// connection string exactly as stored.
        /// </summary>
        public override string ToString() {
            return string.Format("DbData:\r\n\tDatabase Type: {0}\r\n\tDatabase Path: {1}\r\n\tDatabase: {2}\r\n\tUser Id: {3}\r\n\tPassword: {4}\r\n\tConnection String: {5}", this.DatabaseEngine.ToString(), this.DataFolder, this.DataFile, this.UserId, this.Password, this.thisConnectionString);            
        }
    }
}
