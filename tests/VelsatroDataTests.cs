/*
 * Checks the data layer against a live MySQL database and, for the other engines, against driver
 * names written into the registry's ODBC driver list. Each database test calls Table, which drops
 * and recreates its own table with two known rows, so no test depends on another's data. Reads,
 * commands and WriteData are checked by reading the table back with SQL. SQL text for FoxPro,
 * Access and SQL Server is compared as strings. The display test runs forms on its own STA thread
 * and hands any failure back through a captured variable.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Velsatro.Data;
using Xunit;

public class VelsatroDataTests
{
    /// <summary>
    /// Registry key under which BuildsSqlTextPerEngine registers the driver names for the non-MySQL
    /// engines and removes them again in its finally block.
    /// </summary>
    const string Drivers = @"HKEY_LOCAL_MACHINE\SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers";

    /// <summary>
    /// Every MySQL test uses this local server, database and account, so that server must be
    /// running with this login.
    /// </summary>
    static DbData MySql()
    {
        return new DbData(DatabaseEngineType.MySQL, "localhost", "velsatro", "velsatro", "velsatro");
    }

    /// <summary>
    /// Dropping first lets the test rerun after an earlier run left the table behind. Row 1 (Ann,
    /// paid) and row 2 (Bob, unpaid) are the data the assertions count on.
    /// </summary>
    static DbData Table(string name)
    {
        DbData db = MySql();
        db.ExecuteNonQuery("DROP TABLE IF EXISTS " + name);
        Assert.True(db.ExecuteNonQuery("CREATE TABLE " + name + " (id INT PRIMARY KEY, name VARCHAR(20), paid BIT)"));
        Assert.True(db.ExecuteNonQuery("INSERT INTO " + name + " VALUES (1, 'Ann', 1), (2, 'Bob', 0)"));
        return db;
    }

    [Fact]
    public void ReadsWithGivenSql()
    {
        DbData db = Table("dt_read");
        DataSet ds = db.GetDataSet("SELECT * FROM dt_read ORDER BY id");
        Assert.Equal(2, ds.Tables[0].Rows.Count);
        DataTable tbl = db.GetDataTable("SELECT name FROM dt_read WHERE paid = 1");
        Assert.Equal("Ann", tbl.Rows.Cast<DataRow>().Single()["name"]);
        Assert.Equal("Bob", db.GetFirstRow("SELECT * FROM dt_read WHERE id = 2")["name"]);
        // A query with no rows gives null from GetFirstRow and GetDataTable, not an empty row or
        // table, so callers must check for null.
        Assert.Null(db.GetFirstRow("SELECT * FROM dt_read WHERE id = 3"));
        Assert.Null(db.GetDataTable("SELECT * FROM dt_read WHERE id = 3"));
        Assert.Equal(2L, Convert.ToInt64(db.GetScalarValue("SELECT COUNT(*) FROM dt_read")));
        // A scalar query that matches nothing gives null, not DBNull.
        Assert.Null(db.GetScalarValue("SELECT name FROM dt_read WHERE id = 3"));
    }

    [Fact]
    public void RunsCommands()
    {
        DbData db = Table("dt_cmd");
        Assert.True(db.ExecuteNonQuery("UPDATE dt_cmd SET name = 'Cy' WHERE id = 1"));
        Assert.Equal("Cy", db.GetScalarValue("SELECT name FROM dt_cmd WHERE id = 1"));
        // A failing command returns false instead of throwing.
        Assert.False(db.ExecuteNonQuery("UPDATE no_such_table SET x = 1"));
        Assert.True(db.DeleteAllRowsFrom("dt_cmd"));
        // GetDataSet also gives null once the table is empty.
        Assert.Null(db.GetDataSet("SELECT * FROM dt_cmd"));
    }

    [Fact]
    public void WritesDataUpdatingByKeyAndAddingColumns()
    {
        DbData db = Table("dt_write");
        DataTable tbl = db.GetDataTable("SELECT * FROM dt_write ORDER BY id");
        // WriteData needs the table name and a primary key. A table read back by query gets both
        // by hand here; dt_nokey shows that a table without a key is refused.
        tbl.TableName = "dt_write";
        tbl.PrimaryKey = new[] { tbl.Columns["id"] };
        // The note column does not exist in the database table. Reading it back after WriteData
        // shows the column was added.
        tbl.Columns.Add("note", typeof(string)).MaxLength = 30;
        // The apostrophe checks that string values are quoted with the quote doubled.
        tbl.Rows[0]["name"] = "O'Neil";
        tbl.Rows[0]["note"] = "moved";
        tbl.Rows.Add(3, "Dee", true, "new");
        db.WriteData(tbl);
        DataTable after = db.GetDataTable("SELECT id, name, note FROM dt_write ORDER BY id");
        Assert.Equal(new object[] { 1, "O'Neil", "moved" }, after.Rows[0].ItemArray);
        // Row 2 was not touched, so its new note column reads back as NULL.
        Assert.Equal(DBNull.Value, after.Rows[1]["note"]);
        Assert.Equal(new object[] { 3, "Dee", "new" }, after.Rows[2].ItemArray);

        // Clone copies the columns, name and key but no rows.
        DataTable more = tbl.Clone();
        more.Rows.Add(4, "Eve", false, "insert only");
        db.WriteData(more, true);
        DataSet ds = new DataSet();
        DataTable again = tbl.Clone();
        again.Rows.Add(4, "Eve", true, "from the set");
        ds.Tables.Add(again);
        // Row 4 already exists after the insert above, so writing the set updates it. The count
        // stays at 4.
        db.WriteData(ds);
        Assert.Equal("from the set", db.GetScalarValue("SELECT note FROM dt_write WHERE id = 4"));
        Assert.Equal(4L, Convert.ToInt64(db.GetScalarValue("SELECT COUNT(*) FROM dt_write")));
    }

    [Fact]
    public void WriteDataCreatesTheTableWritesNumbersUnderAnyCultureAndReportsAFailedRow()
    {
        DbData db = MySql();
        db.ExecuteNonQuery("DROP TABLE IF EXISTS dt_new");
        DataTable tbl = new DataTable("dt_new");
        tbl.Columns.Add("id", typeof(int));
        tbl.Columns.Add("rent", typeof(decimal));
        tbl.Columns.Add("name", typeof(string));
        tbl.PrimaryKey = new[] { tbl.Columns["id"] };
        tbl.Rows.Add(1, 49.95m, "Ann");
        // de-DE writes decimals with a comma. Reading back 49.95 shows the value reached SQL
        // independently of the thread culture.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            db.WriteData(tbl);
        }
        finally
        {
            // Restoring the culture in finally keeps the change from leaking into later code on
            // this thread.
            Thread.CurrentThread.CurrentCulture = culture;
        }
        Assert.Equal(49.95m, db.GetScalarValue("SELECT rent FROM dt_new WHERE id = 1"));

        // A row with only its key to set is left as it is, and the rows after it are written.
        tbl.Rows[0]["rent"] = DBNull.Value;
        tbl.Rows[0]["name"] = DBNull.Value;
        tbl.Rows.Add(2, 5m, "Bob");
        db.WriteData(tbl);
        // Ann is still stored, so the key-only row 1 was skipped and row 2 was still inserted
        // after it.
        Assert.Equal("Ann,Bob", db.GetScalarValue("SELECT GROUP_CONCAT(name ORDER BY id) FROM dt_new"));

        // This value is meant not to fit the rent column that the first write created. The failure
        // only has to surface as some exception, hence ThrowsAny.
        tbl.Rows.Add(3, 1000000000000m, "Cy");
        Assert.ThrowsAny<Exception>(() => db.WriteData(tbl));
    }

    [Fact]
    public void WriteDataRefusesTableWithoutKey()
    {
        DbData db = Table("dt_nokey");
        // The DataTable from GetDataTable has no PrimaryKey set, so both overloads refuse it. The
        // row's key is changed first so that any write would show in the ids.
        DataTable tbl = db.GetDataTable("SELECT * FROM dt_nokey WHERE id = 1");
        tbl.TableName = "dt_nokey";
        tbl.Rows[0]["id"] = 3;
        Assert.Throws<DataException>(() => db.WriteData(tbl));
        Assert.Throws<DataException>(() => db.WriteData(tbl, false));
        // Ids 1 and 2 are unchanged, so neither refused call wrote anything.
        Assert.Equal("1,2", db.GetScalarValue("SELECT GROUP_CONCAT(id ORDER BY id) FROM dt_nokey"));
    }

    [Fact]
    public void BuildsSqlTextPerEngine()
    {
        string[] drivers = { "Microsoft Visual FoxPro Driver", "Microsoft Access Driver (*.mdb)", "SQL Server Native Client 10.0" };
        foreach (string driver in drivers)
        {
            // Registers the three drivers so the FoxPro, Access and SQL Server constructors below
            // can be built. MissingDriverThrows expects IOException without them.
            Registry.SetValue(Drivers, driver, "Installed");
        }
        try
        {
            DateTime when = new DateTime(2024, 2, 3, 4, 5, 6);
            DbData fox = new DbData(DatabaseEngineType.FoxPro, @"/tmp/data", "", "");
            DbData access = new DbData(DatabaseEngineType.MSAccess, @"/tmp/data/file.mdb", "", "");
            DbData sql = new DbData(DatabaseEngineType.SQL, "server", "db", "sa", "pw");
            DbData my = MySql();
            // Expected forms: FoxPro with time gives {yyyy-MM-dd HH:mm:ss}. Access date-only uses
            // the current culture's short date inside #. SQL Server gives an ISO date in quotes.
            // MySQL with the third flag gives the short date plus the time.
            Assert.Equal("{2024-02-03 04:05:06}", fox.WrapDateStringForSql(when, true));
            Assert.Equal("#" + when.ToShortDateString() + "#", access.WrapDateStringForSql(when, false));
            Assert.Equal("'2024-02-03'", sql.WrapDateStringForSql(when, false));
            Assert.Equal("'" + when.ToShortDateString() + " 04:05:06'", my.WrapDateStringForSql(when, true, true));
            // The string overloads trim surrounding spaces before wrapping.
            Assert.Equal("#1/2/2020#", access.WrapDateStringForSql(" 1/2/2020 "));
            Assert.Equal("{1/2/2020}", fox.WrapDateStringForSql("1/2/2020"));
            Assert.Equal("-1", access.ConvertBooleanToSqlString(true));
            Assert.Equal("0", fox.ConvertBooleanToSqlString(false));
            // Parsing differs by engine: "TRUE" gives false for MySQL, while "yes" for Access and
            // "1" for SQL Server give true.
            Assert.True(access.ConvertSqlStringToBoolean("yes"));
            Assert.False(my.ConvertSqlStringToBoolean("TRUE"));
            Assert.True(sql.ConvertSqlStringToBoolean("1"));

            DataTable tbl = new DataTable("people");
            tbl.Columns.Add("id", typeof(int));
            tbl.Columns.Add("name", typeof(string));
            tbl.Columns.Add("paid", typeof(bool));
            tbl.Columns.Add("born", typeof(DateTime));
            tbl.Columns.Add("note", typeof(string));
            tbl.PrimaryKey = new[] { tbl.Columns["id"] };
            // The name has a trailing space and an apostrophe, and note is null.
            DataRow row = tbl.Rows.Add(7, "O'Hara ", true, when, DBNull.Value);
            // The insert leaves out the null note column, trims and quotes the name, writes true
            // as -1 and the date between # marks. The update sets every non-key, non-null column
            // and selects the row by id.
            Assert.Equal("INSERT INTO people (id, name, paid, born) VALUES (7, 'O''Hara', -1, #2024-02-03 04:05:06#)", access.CreateInsertStatement(row));
            Assert.Equal("UPDATE people SET name='O''Hara', paid=1, born='2024-02-03 04:05:06' WHERE ((id)=(7))", sql.CreateUpdateStatement(row));
        }
        finally
        {
            // Removes only the values this test added. With false, DeleteValue does not throw when
            // a value is already gone.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI\ODBC Drivers", true))
            {
                foreach (string driver in drivers)
                {
                    key.DeleteValue(driver, false);
                }
            }
        }
    }

    [Fact]
    public void MissingDriverThrows()
    {
        // Expects IOException when the FoxPro driver is not listed in the registry.
        Assert.Throws<IOException>(() => new DbData(DatabaseEngineType.FoxPro, @"/tmp/data", "", ""));
    }

    [Fact]
    public void ShowsDataInWindowsAndNullInAnErrorBox()
    {
        DataSet ds = new DataSet();
        ds.Tables.Add(new DataTable("first"));
        ds.Tables.Add(new DataTable("second"));
        ds.Tables[0].Columns.Add("a");
        ds.Tables[0].Columns.Add("b");
        ds.Tables[0].Columns.Add("c");
        ds.Tables[0].Rows.Add("x", "y", "z");
        ds.Tables[0].Rows.Add("x2", "y2", "z2");
        // Collects the titles of the windows the timer closes, separated by semicolons.
        string boxes = "";
        Exception failure = null;
        // WinForms needs an STA thread. Assertions inside the thread would not fail the test
        // directly, so any exception is stored in failure and checked after Join.
        Thread ui = new Thread(() =>
        {
            try
            {
                DisplayData.ShowData(ds);
                DisplayData.ShowData(ds.Tables[0]);
                // Two open forms after both calls show that ShowData returned without waiting for
                // its window to close.
                Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
                Assert.Equal(2, forms.Length);
                Assert.All(forms, f => Assert.Equal(new System.Drawing.Size(800, 600), f.Size));
                // The DataSet form holds a tab control with one page per table, titled by table
                // name. The single-table form puts a grid bound to the table itself on one page.
                TabControl tabs = (TabControl)forms[0].Controls[0];
                Assert.Equal(new[] { "first", "second" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                DataGridView grid = (DataGridView)((TabControl)forms[1].Controls[0]).TabPages[0].Controls[0];
                Assert.Same(ds.Tables[0], grid.DataSource);
                // DoEvents lets the grid bind before its rows and columns are counted.
                Application.DoEvents();
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal(3, grid.Columns.Count);
                foreach (Form f in forms)
                {
                    f.Close();
                }
                // A null argument shows a modal error box that blocks the call. A timer on the
                // same thread closes every open form every 200 ms and records its title.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        boxes += box.Text + ";";
                        box.Close();
                    }
                };
                timer.Start();
                DisplayData.ShowData((DataSet)null);
                DisplayData.ShowData((DataTable)null);
                timer.Stop();
            }
            catch (Exception ex)
            {
                failure = ex;
            }
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        // The 60-second limit makes a box that never closes fail the test instead of hanging it.
        Assert.True(ui.Join(60000));
        Assert.Null(failure);
        Assert.Equal("Velsatro.Data;Velsatro.Data.DisplayData;", boxes);
    }
}
