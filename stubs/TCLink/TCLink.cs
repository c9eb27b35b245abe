// Stand-in for the TrustCommerce TCLink COM library (its interop assembly, namespace TCLINKCOMLib):
// only the TClink interface and TClinkClass members that the TrustCommerce processor calls. No
// registry here serves it, so the gateway's answer is decided in-process from the name/value pairs
// pushed: missing, extra or badly formed fields give status=baddata with error and offenders, a
// card that fails the Luhn check or has expired is declined, and the transaction ids (with their
// amounts) and billing ids (with their cards) it issues are remembered while the process runs;
// ids it never issued, or a transaction already voided, are refused.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TCLINKCOMLib
{
    public interface TClink
    {
        void PushNameValue(string nameValue);
        void Submit();
        string get_GetResponse(string name);
    }

    /// <summary>
    /// Only custid's digits and the password's presence are checked here, so any pair passes,
    /// whereas the real TrustCommerce gateway refuses credentials that do not match an account.
    /// </summary>
    public class TClinkClass : TClink
    {
        private class Card
        {
            public string cc, exp, name, address1, zip;
        }

        private class Transaction
        {
            public string action, amount;
            public bool voided;
        }

        private static readonly object sync = new object();
        private static readonly Dictionary<string, Card> billingIds = new Dictionary<string, Card>();
        private static readonly Dictionary<string, Transaction> transactions = new Dictionary<string, Transaction>();
        private static readonly Random random = new Random();
        private static long nextTransaction = 1;

        // Fields each action takes besides custid, password and action.
        private static readonly Dictionary<string, string[]> actionFields = new Dictionary<string, string[]>
        {
            { "sale", new[] { "amount", "cc", "exp", "cvv", "track1", "track2", "billingid", "encryptedtrack", "name", "address1", "zip", "type" } },
            { "preauth", new[] { "amount", "cc", "exp", "cvv", "track1", "track2", "billingid", "encryptedtrack", "name", "address1", "zip", "type" } },
            { "store", new[] { "cc", "exp", "name", "address1", "zip" } },
            { "void", new[] { "transid" } }
        };

        private readonly Dictionary<string, string> request = new Dictionary<string, string>();
        private readonly Dictionary<string, string> response = new Dictionary<string, string>();

        public void PushNameValue(string nameValue)
        {
            int split = nameValue == null ? -1 : nameValue.IndexOf('=');
            if (split > 0)
            {
                request[nameValue.Substring(0, split).Trim().ToLowerInvariant()] = nameValue.Substring(split + 1);
            }
        }

        public string get_GetResponse(string name)
        {
            string value;
            return response.TryGetValue(name, out value) ? value : string.Empty;
        }

        public void Submit()
        {
            response.Clear();
            lock (sync)
            {
                Decide();
            }
        }

        private string Field(string name)
        {
            string value;
            return request.TryGetValue(name, out value) ? value.Trim() : string.Empty;
        }

        private void BadData(string error, params string[] offenders)
        {
            response["status"] = "baddata";
            response["error"] = error;
            response["offenders"] = string.Join(",", offenders);
        }

        private void Decline(string declineType)
        {
            response["status"] = "decline";
            response["declinetype"] = declineType;
        }

        private void Decide()
        {
            string[] missing = new[] { "custid", "password", "action" }.Where(f => Field(f).Length == 0).ToArray();
            if (missing.Length > 0)
            {
                BadData("missingfields", missing);
                return;
            }
            if (!Field("custid").All(char.IsDigit))
            {
                BadData("badformat", "custid");
                return;
            }
            string action = Field("action").ToLowerInvariant();
            // Only sale, preauth, store and void are known here, so other actions the real TCLink
            // takes, such as credit and postauth, get baddata in this stub.
            if (!actionFields.ContainsKey(action))
            {
                BadData("badformat", "action");
                return;
            }
            string[] extra = request.Keys.Where(k => k != "custid" && k != "password" && k != "action" && !actionFields[action].Contains(k)).ToArray();
            if (extra.Length > 0)
            {
                BadData("extrafields", extra);
                return;
            }

            if (action == "void")
            {
                Void();
            }
            else if (action == "store")
            {
                Store();
            }
            else
            {
                Charge(action);
            }
        }

        private void Void()
        {
            string transid = Field("transid");
            Transaction original;
            if (transid.Length == 0)
            {
                BadData("missingfields", "transid");
            }
            else if (!transactions.TryGetValue(transid, out original) || original.action == "void" || original.voided)
            {
                BadData("badformat", "transid");
            }
            else
            {
                original.voided = true;
                response["status"] = "accepted";
                response["transid"] = NewTransaction("void", original.amount);
            }
        }

        private void Store()
        {
            Card card = new Card { cc = Field("cc"), exp = Field("exp"), name = Field("name"), address1 = Field("address1"), zip = Field("zip") };
            if (!CheckCard(card))
            {
                return;
            }
            string billingId;
            do
            {
                billingId = new string(Enumerable.Range(0, 6).Select(i => "ABCDEFGHJKLMNPQRSTUVWXYZ23456789"[random.Next(32)]).ToArray());
            }
            while (billingIds.ContainsKey(billingId));
            billingIds[billingId] = card;
            response["status"] = "approved";
            response["billingid"] = billingId;
        }

        private void Charge(string action)
        {
            string amount = Field("amount");
            if (amount.Length == 0)
            {
                BadData("missingfields", "amount");
                return;
            }
            if (!amount.All(char.IsDigit) || amount.Length > 8 || (action == "sale" && long.Parse(amount) == 0))
            {
                BadData("badformat", "amount");
                return;
            }
            string[] sources = new[] { "cc", "track1", "track2", "billingid" }.Where(f => Field(f).Length > 0).ToArray();
            if (sources.Length == 0)
            {
                BadData("missingfields", "cc", "exp");
                return;
            }
            if (sources.Length > 1)
            {
                BadData("extrafields", sources.Skip(1).ToArray());
                return;
            }
            string cvv = Field("cvv");
            if (request.ContainsKey("cvv") && (cvv.Length < 3 || cvv.Length > 4 || !cvv.All(char.IsDigit)))
            {
                BadData("badformat", "cvv");
                return;
            }
            string type = Field("type");
            if (request.ContainsKey("type") && type != "moto" && type != "ecommerce")
            {
                BadData("badformat", "type");
                return;
            }
            string encrypted = Field("encryptedtrack");
            if (request.ContainsKey("encryptedtrack") && (encrypted.Length == 0 || encrypted.Length % 2 != 0 || !encrypted.All(Uri.IsHexDigit)))
            {
                BadData("badformat", "encryptedtrack");
                return;
            }

            Card card = new Card { cc = Field("cc"), exp = Field("exp"), name = Field("name"), address1 = Field("address1"), zip = Field("zip") };
            Card stored = null;
            if (sources[0] == "billingid")
            {
                if (!billingIds.TryGetValue(Field("billingid"), out stored))
                {
                    BadData("badformat", "billingid");
                    return;
                }
                card.cc = stored.cc;
                card.exp = stored.exp;
            }
            else if (sources[0] == "track2" && !ReadTrack(Field("track2").Trim(';', '?'), '=', 1, card))
            {
                BadData("badformat", "track2");
                return;
            }
            else if (sources[0] == "track1" && !ReadTrack(Field("track1").Trim('%', '?'), '^', 2, card))
            {
                BadData("badformat", "track1");
                return;
            }
            if (!CheckCard(card))
            {
                return;
            }

            response["status"] = "approved";
            response["transid"] = NewTransaction(action, amount);
            // The authcode is a random six-digit number and avs is worked out in this stub, while
            // the real gateway passes on what the card processor returns.
            response["authcode"] = random.Next(100000, 1000000).ToString();
            response["avs"] = Avs(card, stored);
        }

        // Reads the account and the YYMM expiry of a swiped track into the card's cc and exp (MMYY).
        private static bool ReadTrack(string track, char separator, int expiryField, Card card)
        {
            string[] fields = track.Split(separator);
            if (fields.Length <= expiryField || fields[expiryField].Length < 4)
            {
                return false;
            }
            card.cc = fields[0].TrimStart('B', 'b');
            card.exp = fields[expiryField].Substring(2, 2) + fields[expiryField].Substring(0, 2);
            return true;
        }

        // Format first (baddata), then the card itself: the Luhn check, then the expiry date.
        private bool CheckCard(Card card)
        {
            string[] missing = new[] { "cc", "exp" }.Where(f => (f == "cc" ? card.cc : card.exp).Length == 0).ToArray();
            if (missing.Length > 0)
            {
                BadData("missingfields", missing);
                return false;
            }
            if (card.cc.Length < 13 || card.cc.Length > 19 || !card.cc.All(char.IsDigit))
            {
                BadData("badformat", "cc");
                return false;
            }
            int month;
            if (card.exp.Length != 4 || !card.exp.All(char.IsDigit) || (month = int.Parse(card.exp.Substring(0, 2))) < 1 || month > 12)
            {
                BadData("badformat", "exp");
                return false;
            }
            if (!Gateways.Cards.Luhn(card.cc))
            {
                Decline("carderror");
                return false;
            }
            if (Gateways.Cards.Expired(card.exp))
            {
                Decline("expiredcard");
                return false;
            }
            return true;
        }

        // With a stored card the address and zip sent must match those stored (one not sent is
        // taken from it); with none there is nothing to compare them with, so only what was sent
        // is reported: Y both, A address only, Z zip only, N none matching, U nothing to check.
        private static string Avs(Card card, Card stored)
        {
            bool address = card.address1.Length > 0;
            bool zip = card.zip.Length > 0;
            if (stored != null)
            {
                address = stored.address1.Length > 0 && (!address || stored.address1.Equals(card.address1, StringComparison.OrdinalIgnoreCase));
                zip = stored.zip.Length > 0 && (!zip || stored.zip == card.zip);
            }
            return address && zip ? "Y" : address ? "A" : zip ? "Z" : card.address1.Length + card.zip.Length > 0 ? "N" : "U";
        }

        private static string NewTransaction(string action, string amount)
        {
            string transid = string.Format("{0:000}-{1:0000000000}", random.Next(1, 1000), nextTransaction++);
            transactions[transid] = new Transaction { action = action, amount = amount };
            return transid;
        }
    }
}
