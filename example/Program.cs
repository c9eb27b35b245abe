/*
 * Runs a two-part demonstration. First it creates a units table through DbData and passes two rows
 * in a keyed DataTable to WriteData. It then reads the rows back in unit order, prints them and
 * shows them in a window that a timer closes. Last, it sends one card sale through the processor
 * for the chosen ChargeEngine and prints the outcome.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Velsatro.Data;
using Velsatro.Financial.Processing;

namespace Example
{
    /// <summary>
    /// A caller's use of the libraries: reads a table from MariaDB through DbData and shows it,
    /// then makes one card sale with the charge engine named on the command line (PayMoverII by
    /// default).
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            DbData db = new DbData(DatabaseEngineType.MySQL, "localhost", "velsatro", "velsatro", "velsatro");
            db.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS units (unit VARCHAR(10) PRIMARY KEY, size VARCHAR(10), rent DECIMAL(9, 2))");
            DataTable units = new DataTable("units");
            units.Columns.Add("unit", typeof(string));
            units.Columns.Add("size", typeof(string));
            units.Columns.Add("rent", typeof(decimal));
            units.PrimaryKey = new[] { units.Columns["unit"] };
            units.Rows.Add("A101", "5x10", 49.95m);
            units.Rows.Add("B204", "10x10", 89.00m);
            db.WriteData(units);

            DataTable read = db.GetDataTable("SELECT unit, size, rent FROM units ORDER BY unit");
            foreach (DataRow row in read.Rows)
            {
                Console.WriteLine("{0}\t{1}\t{2}", row["unit"], row["size"], row["rent"]);
            }

            DisplayData.ShowData(read);
            // This is the Windows Forms timer, which ticks only while a message loop runs.
            // Application.Run below starts that loop with no form, and the Tick after 3000 ms
            // calls Application.Exit, so the ShowData window stays up for about three seconds
            // before the sale part starts.
            Timer close = new Timer { Interval = 3000 };
            close.Tick += (s, e) => Application.Exit();
            close.Start();
            Application.Run();
            Console.WriteLine("Window shown: {0}", read.TableName);

            // Enum.Parse with ignoreCase set accepts a name in any case, so "paymoverii" gives
            // ChargeEngine.PayMoverII. A name that is no ChargeEngine member throws
            // ArgumentException.
            ChargeEngine engine = args.Length > 0 ? (ChargeEngine)Enum.Parse(typeof(ChargeEngine), args[0], true) : ChargeEngine.PayMoverII;
            IProcessor processor = ProcessorBase.ProcessorByType(engine);
            processor.Merchant = "EXAMPLE-MERCHANT";
            // Next's upper bound is exclusive, so the order id runs from 1 to int.MaxValue - 1.
            processor.OrderId = new Random().Next(1, int.MaxValue);
            processor.Amount = 49.95m;
            processor.m_creditCard.Account = "4111111111111111";
            processor.m_creditCard.ExpDate = "1230";
            processor.m_creditCard.Name = "Jane Doe";
            processor.SendSaleRequest();
            // ProcessResponse runs only when WaitForResponse returns true, but the line below
            // prints the response fields in either case.
            if (processor.WaitForResponse())
            {
                processor.ProcessResponse();
            }
            Console.WriteLine("{0} sale of {1}: {2}, approval code '{3}' ({4})", engine, processor.Amount,
                processor.m_Response, processor.m_sApprovalCode, processor.m_sResponseText);
        }
    }
}
