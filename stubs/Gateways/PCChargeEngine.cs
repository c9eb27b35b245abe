// Stand-in for the PCCharge charge engine, the program that PCCharge hands requests to through
// files. It watches its folder (Folder, named as "atomic path" by the tests' and the example's
// "storage commander.ini"), into which it puts DTD/stnd.xdr from the copy beside it; it takes
// user1.inx, shows user1.pro while it works and answers user1.oux with result, auth_code, TROUTD,
// ticket, avs_code and cvv2_code. It decides from the request: a sale, credit or pre-authorization
// needs a card (track 2, else the keyed number and MMYY expiry) that passes the Luhn check with an
// expiry not in the past; a void sale needs a sale it captured for that account, ticket and amount
// and did not void yet; batch and report commands need transactions in the open batch, and a settle
// or close-all then closes it. TROUTDs are issued in turn, ticket numbers echoed from the request.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace Gateways
{
    static class PCChargeEngine
    {
        public const string Folder = "/tmp/velsatro-pccharge";

        class Transaction
        {
            public int Command;
            public string Account, Ticket, Amount;
            public bool Voided;
        }

        static readonly List<Transaction> batch = new List<Transaction>();
        static readonly Random random = new Random();
        static int lastTroutd;

        public static void Register()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "DTD"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DTD", "stnd.xdr"), Path.Combine(Folder, "DTD", "stnd.xdr"), true);
            new Thread(Watch) { IsBackground = true }.Start();
        }

        static void Watch()
        {
            string inx = Path.Combine(Folder, "user1.inx"), pro = Path.Combine(Folder, "user1.pro");
            string oux = Path.Combine(Folder, "user1.oux"), part = oux + ".part";
            while (true)
            {
                Thread.Sleep(50);
                if (!File.Exists(inx))
                {
                    continue;
                }
                DataSet request = new DataSet();
                try
                {
                    request.ReadXml(inx);
                }
                catch (Exception)
                {
                    // still being written: taken on a later look
                    continue;
                }
                File.WriteAllText(pro, "processing user1.inx");
                File.Delete(inx);

                DataSet reply = Answer(request.Tables.Count > 0 && request.Tables[0].Rows.Count > 0 ? request.Tables[0].Rows[0] : null);
                reply.WriteXml(part);
                File.Delete(oux);
                File.Move(part, oux);
                File.Delete(pro);
            }
        }

        static DataSet Answer(DataRow r)
        {
            string result, auth = "", troutd = "", avs = "", cvv = "";
            string account = Field(r, "ACCT_NUM"), expiry = Field(r, "EXP_DATE"), ticket = Field(r, "TICKET_NUM"), amount = Field(r, "TRANS_AMOUNT").Trim();
            Match track = Regex.Match(Field(r, "TRACK_DATA"), "^;?([0-9]+)=([0-9]{2})([0-9]{2})");
            if (track.Success)
            {
                account = track.Groups[1].Value;
                expiry = track.Groups[3].Value + track.Groups[2].Value;
            }
            int command;
            int.TryParse(Field(r, "COMMAND"), out command);

            switch (command)
            {
                case 1: // sale
                case 2: // credit
                case 4: // pre-authorization
                    string done = command == 4 ? "APPROVED" : "CAPTURED";
                    result = Cards.Luhn(account) && !Cards.Expired(expiry) ? done : "NOT " + done;
                    // AVS is looked at for keyed cards by the address parts sent; the request has no CVV2 field.
                    string zip = Field(r, "ZIP_CODE"), street = Field(r, "STREET");
                    avs = track.Success ? "0" : zip != "" && street != "" ? "Y" : zip != "" ? "Z" : street != "" ? "A" : "0";
                    cvv = "P";
                    break;
                case 3: // void sale
                    Transaction sale = batch.FirstOrDefault(t => t.Command == 1 && !t.Voided && t.Account == account && t.Ticket == ticket && t.Amount == amount);
                    result = sale != null ? "CAPTURED" : "NOT CAPTURED";
                    if (sale != null)
                    {
                        sale.Voided = true;
                    }
                    break;
                case 24: case 25: case 26: case 80: case 81: case 82: case 83: case 84: // batch and reports
                    result = batch.Count > 0 ? "APPROVED" : "NO TRANSACTIONS";
                    if (command == 25 || command == 26)
                    {
                        batch.Clear();
                    }
                    return Reply(result, "", "", ticket, "", "");
                default:
                    return Reply("INVALID COMMAND " + command, "", "", ticket, "", "");
            }

            if (!result.StartsWith("NOT "))
            {
                troutd = (++lastTroutd).ToString();
                auth = random.Next(1000000).ToString("D6");
                batch.Add(new Transaction { Command = command, Account = account, Ticket = ticket, Amount = amount });
            }
            return Reply(result, auth, troutd, ticket, avs, cvv);
        }

        static DataSet Reply(params string[] values)
        {
            DataSet reply = new DataSet("XML_FILE");
            DataTable table = reply.Tables.Add("XML_REPLY");
            foreach (string column in new[] { "result", "auth_code", "TROUTD", "ticket", "avs_code", "cvv2_code" })
            {
                table.Columns.Add(column);
            }
            table.Rows.Add(values);
            return reply;
        }

        static string Field(DataRow r, string column)
        {
            return r != null && r.Table.Columns.Contains(column) ? r[column].ToString() : "";
        }

    }
}
