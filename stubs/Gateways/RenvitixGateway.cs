// Stand-in for the Renvitix payment gateway: takes the SDK's form post (plain http on port 8701,
// path /renvitix), dispatches on transaction_type and charge_type (or action, command) and answers
// name=value lines beginning with response_code. It decides from the request: cards pass the Luhn
// check and an expiry not in the past, ACH routing numbers their check digit; captures, voids,
// credits and queries need an order id it issued or was given in an approved request; payer ids,
// payer authentication ids, ACH batches and recurring customers are the ones it issued or was
// sent; an ACH entry of a given account class names its receiver. A post larger than its front end
// takes is refused with a plain HTTP error. Encrypted reader tracks are deciphered with the DUKPT
// key of their key serial number. A test can cut the line to the client (POST
// /renvitix/cut?order_id=N): the next request for that order is done as usual, and the client gets
// what a front end answers when it stops waiting, with no reply fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Gateways
{
    static class RenvitixGateway
    {
        const int Port = 8701;
        const int MaxBody = 65536;

        class Order
        {
            public string Id, Pan, State, ApprovalCode, ReferenceId, Avs = "", Cvv = "";
            public decimal Authorized, Captured, Credited;
        }

        class AchEntry
        {
            public string Id, ChargeType, Status, ReferenceId, OriginalReferenceId;
            public decimal Amount;
            public Batch Batch;
        }

        // ACH batches are kept for each merchant account (account token).
        class Batch
        {
            public string Id, Account;
            public bool Closed;
            public List<AchEntry> Entries = new List<AchEntry>();
        }

        class Card
        {
            public string Pan, Month, Year;
        }

        class Customer
        {
            public Card Card;
            public HashSet<string> Recurrences = new HashSet<string>();
        }

        static readonly object sync = new object();
        static readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();
        static readonly Dictionary<string, AchEntry> achEntries = new Dictionary<string, AchEntry>();
        static readonly Dictionary<string, Batch> batches = new Dictionary<string, Batch>();
        static readonly Dictionary<string, Card> payers = new Dictionary<string, Card>();
        static readonly Dictionary<string, Card> lookups = new Dictionary<string, Card>();
        static readonly Dictionary<string, Customer> customers = new Dictionary<string, Customer>();
        static readonly string cardBatchId = DateTime.UtcNow.ToString("yyMMdd");
        static readonly Dictionary<string, Batch> openBatches = new Dictionary<string, Batch>();
        static readonly HashSet<string> cut = new HashSet<string>();
        static int counter;

        public static void Register()
        {
            HttpHost.Add(Port, false, null, "/renvitix", Handle);
        }

        class Reply
        {
            readonly StringBuilder lines = new StringBuilder();

            public Reply(int code, string text)
            {
                lines.Append("response_code=" + code + "\nresponse_code_text=" + text + "\nsecondary_response_code=0\n");
                lines.Append("time_stamp=" + (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds + "\n");
                lines.Append("retry_recommended=" + (code == 5 || code == 102 ? "true" : "false") + "\n");
            }

            public Reply Add(string name, object value)
            {
                lines.Append(name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace('\n', ' ') + "\n");
                return this;
            }

            public override string ToString()
            {
                return lines.ToString();
            }
        }

        static Response Handle(Request request)
        {
            if (request.Body.Length > MaxBody)
            {
                return new Response("Request entity too large", "text/plain", 413);
            }
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in request.Body.Split('&'))
            {
                int eq = pair.IndexOf('=');
                string name = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                form[name] = WebUtility.UrlDecode(eq < 0 ? "" : pair.Substring(eq + 1));
            }
            lock (sync)
            {
                if (request.Path.EndsWith("/cut", StringComparison.Ordinal))
                {
                    cut.Add(WebUtility.UrlDecode(request.Query).Replace("order_id=", ""));
                    return new Response("");
                }
                string reply = Dispatch(form, request.Host).ToString();
                return cut.Remove(Field(form, "order_id")) ? new Response("Gateway Timeout", "text/plain", 504) : new Response(reply);
            }
        }

        static Reply Dispatch(Dictionary<string, string> f, string host)
        {
            if (Field(f, "account_token") == "")
            {
                return Missing("account_token");
            }
            switch (Field(f, "transaction_type"))
            {
                case "CREDIT_CARD": return CreditCard(f);
                case "DEBIT_CARD": return PinDebit(f, false);
                case "INTERAC": return PinDebit(f, true);
                case "ACH": return Ach(f, Field(f, "account_token"));
                case "ACH_BATCH": return AchBatch(f, Field(f, "account_token"));
                case "AUTHENTICATION": return PayerAuthentication(f, host);
                case "RECURRING": return Recurring(f);
                default: return Invalid("transaction_type");
            }
        }

        static string Field(Dictionary<string, string> f, string name)
        {
            string value;
            return f.TryGetValue(name, out value) ? value : "";
        }

        static decimal Amount(Dictionary<string, string> f, string name)
        {
            decimal amount;
            return decimal.TryParse(Field(f, name), NumberStyles.Float, CultureInfo.InvariantCulture, out amount) ? amount : -1;
        }

        static string Money(decimal amount)
        {
            return amount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        static string NewId(string prefix)
        {
            return prefix + (++counter).ToString("D6");
        }

        static Reply Approved()
        {
            return new Reply(1, "SUCCESSFUL TRANSACTION");
        }

        static Reply Missing(string name)
        {
            return new Reply(2, "MISSING REQUIRED REQUEST FIELD: " + name);
        }

        static Reply Invalid(string name)
        {
            return new Reply(3, "INVALID REQUEST FIELD: " + name);
        }

        static Reply Illegal(string why)
        {
            return new Reply(4, "ILLEGAL TRANSACTION REQUEST: " + why);
        }

        // A card is good through the last day of its expiry month.
        static bool Good(Card card)
        {
            int month, year;
            if (!Cards.Luhn(card.Pan) || !int.TryParse(card.Month, out month) || !int.TryParse(card.Year, out year) || month < 1 || month > 12)
            {
                return false;
            }
            return !Cards.Expired(month, year);
        }

        // The card of a request: keyed number and expiry, else track 2 (";PAN=YYMM..."), else
        // track 1 ("%BPAN^NAME^YYMM..."), deciphered first when the reader encrypted them.
        static Card CardOf(Dictionary<string, string> f, string numberField)
        {
            string pan = Field(f, numberField);
            if (pan != "")
            {
                return new Card { Pan = pan, Month = Field(f, "expire_month"), Year = Field(f, "expire_year") };
            }
            bool encrypted = Field(f, "msr_encryption_type") != "";
            string ksn = Field(f, "msr_key_serial_number");
            Match m = Regex.Match(encrypted ? Decipher(Field(f, "track2"), ksn) : Field(f, "track2"), "^;?([0-9]+)=([0-9]{2})([0-9]{2})");
            if (!m.Success)
            {
                m = Regex.Match(encrypted ? Decipher(Field(f, "track1"), ksn) : Field(f, "track1"), @"^%?B([0-9]+)\^[^^]*\^([0-9]{2})([0-9]{2})");
            }
            return m.Success ? new Card { Pan = m.Groups[1].Value, Year = m.Groups[2].Value, Month = m.Groups[3].Value } : null;
        }

        static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        static byte[] Xor(byte[] a, byte[] b)
        {
            return a.Select((x, i) => (byte)(x ^ b[i % b.Length])).ToArray();
        }

        static byte[] Encrypt(byte[] key, byte[] block)
        {
            SymmetricAlgorithm des = key.Length == 8 ? (SymmetricAlgorithm)DES.Create() : TripleDES.Create();
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.None;
            return des.CreateEncryptor(key, null).TransformFinalBlock(block, 0, 8);
        }

        // One step of the DUKPT key derivation (ANSI X9.24-1) for the key serial register.
        static byte[] Derive(byte[] key, byte[] register)
        {
            byte[] right = key.Skip(8).ToArray();
            return Xor(Encrypt(key.Take(8).ToArray(), Xor(register, right)), right);
        }

        // A reader's track: hex, TDES-CBC with a zero IV under the DUKPT data key (ANSI X9.24-1,
        // data variant through the one-way function) of its 10-byte key serial number, from the
        // standard test base derivation key that test readers carry. Anything else gives "".
        static string Decipher(string track, string ksnHex)
        {
            try
            {
                byte[] ksn = Hex(ksnHex), mask = Hex("C0C0C0C000000000C0C0C0C000000000"), bdk = Hex("0123456789ABCDEFFEDCBA9876543210");
                byte[] register = ksn.Take(8).ToArray();
                register[7] &= 0xE0;
                byte[] key = Encrypt(bdk, register).Concat(Encrypt(Xor(bdk, mask), register)).ToArray();
                register = ksn.Skip(2).ToArray();
                register[5] &= 0xE0;
                register[6] = register[7] = 0;
                for (int bit = 20; bit >= 0; bit--)
                {
                    if ((ksn[9 - bit / 8] >> (bit % 8) & 1) != 0)
                    {
                        register[7 - bit / 8] |= (byte)(1 << (bit % 8));
                        key = Derive(Xor(key, mask), register).Concat(Derive(key, register)).ToArray();
                    }
                }
                key = Xor(key, Hex("0000000000FF0000"));
                key = Encrypt(key, key.Take(8).ToArray()).Concat(Encrypt(key, key.Skip(8).ToArray())).ToArray();
                TripleDES des = TripleDES.Create();
                des.Padding = PaddingMode.None;
                byte[] data = Hex(track);
                return Encoding.ASCII.GetString(des.CreateDecryptor(key, new byte[8]).TransformFinalBlock(data, 0, data.Length)).TrimEnd('\0');
            }
            catch (Exception)
            {
                return "";
            }
        }

        // The known order a capture, void, credit or query names, or the refusal.
        static Order KnownOrder(Dictionary<string, string> f, out Reply refusal)
        {
            Order order;
            string id = Field(f, "order_id");
            orders.TryGetValue(id, out order);
            refusal = id == "" ? Missing("order_id") : order == null ? Invalid("order_id not found") : null;
            return order;
        }

        static Reply OrderReply(Reply reply, Order order)
        {
            reply.Add("order_id", order.Id).Add("state", order.State).Add("batch_id", cardBatchId);
            if (order.ApprovalCode != null)
            {
                reply.Add("bank_approval_code", order.ApprovalCode).Add("capture_reference_id", order.ReferenceId)
                    .Add("reference_id", order.ReferenceId).Add("authorized_amount", Money(order.Authorized))
                    .Add("captured_amount", Money(order.Captured)).Add("credited_amount", Money(order.Credited))
                    .Add("avs_code", order.Avs).Add("credit_card_verification_response", order.Cvv);
            }
            return reply;
        }

        // A new card payment (credit sale or auth, debit or Interac purchase or refund): checks the
        // fields and refuses a used order id (no order), declines a bad card (a declined order) or
        // approves it.
        static Reply NewPayment(Dictionary<string, string> f, Card card, string approvedState, out Order order)
        {
            order = null;
            decimal amount = Amount(f, "charge_total");
            if (card == null || card.Pan == "")
            {
                return Missing("card number or track data");
            }
            if (amount <= 0)
            {
                return Missing("charge_total");
            }
            string id = Field(f, "order_id") != "" ? Field(f, "order_id") : NewId("R");
            if (orders.ContainsKey(id))
            {
                return Illegal("order_id already used");
            }
            order = new Order { Id = id, Pan = card.Pan, State = "payment_declined" };
            orders[id] = order;
            if (!Good(card))
            {
                return new Reply(100, "CARD DECLINED");
            }
            order.State = approvedState;
            order.ApprovalCode = (100000 + ++counter).ToString();
            order.ReferenceId = NewId("C");
            order.Authorized = amount;
            return Approved();
        }

        static Reply CreditCard(Dictionary<string, string> f)
        {
            string chargeType = Field(f, "charge_type");
            Reply reply;
            Order order;
            Card card;
            string payer = Field(f, "payer_identifier");
            switch (chargeType)
            {
                case "SALE":
                case "AUTH":
                    card = CardOf(f, "credit_card_number");
                    if (card == null && payer != "" && !payers.TryGetValue(payer, out card))
                    {
                        return Invalid("payer_identifier");
                    }
                    reply = NewPayment(f, card, chargeType == "SALE" ? "payment_deposited" : "payment_approved", out order);
                    if (order == null || order.State == "payment_declined")
                    {
                        return order == null ? reply : OrderReply(reply, order);
                    }
                    order.Captured = chargeType == "SALE" ? order.Authorized : 0;
                    string address = Field(f, "bill_address_one");
                    bool zip = Regex.IsMatch(Field(f, "bill_postal_code"), "^[0-9]{5}(-?[0-9]{4})?$");
                    order.Avs = address != "" ? (zip ? "Y" : "A") : zip ? "Z" : Field(f, "bill_postal_code") != "" ? "N" : "U";
                    string cvv = Field(f, "credit_card_verification_number");
                    order.Cvv = cvv == "" ? "" : Regex.IsMatch(cvv, "^[0-9]{3,4}$") ? "M" : "N";
                    OrderReply(reply, order).Add("requested_amount", Money(order.Authorized));
                    if (Field(f, "manage_payer_data") == "True")
                    {
                        if (payer == "" || !payers.ContainsKey(payer))
                        {
                            payer = NewId("P");
                            payers[payer] = card;
                        }
                        reply.Add("payer_identifier", payer).Add("span", card.Pan.Substring(card.Pan.Length - 4))
                            .Add("expire_month", card.Month).Add("expire_year", card.Year.Length == 2 ? "20" + card.Year : card.Year)
                            .Add("mpd_response_code", 1).Add("mpd_response_code_text", "PAYER DATA STORED");
                    }
                    return reply;
                case "CAPTURE":
                case "VOID":
                case "CREDIT":
                    order = KnownOrder(f, out reply);
                    if (order == null)
                    {
                        return reply;
                    }
                    decimal amount = Amount(f, "charge_total");
                    if (chargeType == "CAPTURE")
                    {
                        if (order.State != "payment_approved")
                        {
                            return Illegal("order is not an open authorization");
                        }
                        amount = amount > 0 ? amount : order.Authorized;
                        if (amount > order.Authorized)
                        {
                            return Invalid("charge_total exceeds the authorized amount");
                        }
                        order.Captured = amount;
                        order.State = "payment_deposited";
                    }
                    else if (chargeType == "VOID")
                    {
                        if ((order.State != "payment_approved" && order.State != "payment_deposited") || order.Credited > 0)
                        {
                            return Illegal("order cannot be voided");
                        }
                        order.State = "payment_voided";
                    }
                    else
                    {
                        if (order.State != "payment_deposited")
                        {
                            return Illegal("order has no deposited payment");
                        }
                        amount = amount > 0 ? amount : order.Captured - order.Credited;
                        if (amount > order.Captured - order.Credited)
                        {
                            return Invalid("charge_total exceeds the captured amount");
                        }
                        order.Credited += amount;
                    }
                    return OrderReply(Approved(), order);
                case "QUERY_PAYMENT":
                case "QUERY_CREDIT":
                    order = KnownOrder(f, out reply);
                    return order == null ? reply : OrderReply(Approved(), order);
                case "DELETE_CUSTOMER":
                    if (!payers.Remove(payer))
                    {
                        return Invalid("payer_identifier");
                    }
                    return Approved().Add("payer_identifier", payer).Add("mpd_response_code", 1).Add("mpd_response_code_text", "PAYER DATA DELETED");
                default:
                    return Invalid("charge_type");
            }
        }

        // Debit card (DEBIT_CARD) and Interac purchases and refunds: the card comes from the
        // number or track 2, and a PIN (with its key serial number for debit) is required.
        static Reply PinDebit(Dictionary<string, string> f, bool interac)
        {
            string chargeType = Field(f, "charge_type");
            Reply reply;
            Order order;
            if (chargeType == "QUERY_PURCHASE" || chargeType == "QUERY_REFUND")
            {
                order = KnownOrder(f, out reply);
                reply = reply ?? Approved();
            }
            else if (chargeType == "PURCHASE" || chargeType == "REFUND")
            {
                if (Field(f, "personal_identification_number") == "")
                {
                    return Missing("personal_identification_number");
                }
                if (!interac && Field(f, "key_serial_number") == "")
                {
                    return Missing("key_serial_number");
                }
                reply = NewPayment(f, CardOf(f, "primary_account_number"), chargeType == "PURCHASE" ? "payment_deposited" : "payment_credited", out order);
            }
            else
            {
                return Invalid("charge_type");
            }
            if (order == null)
            {
                return reply;
            }
            reply.Add("order_id", order.Id).Add("reference_id", order.ReferenceId ?? "").Add("batch_id", cardBatchId)
                .Add("state", order.State).Add("bank_approval_code", order.ApprovalCode ?? "");
            if (interac)
            {
                reply.Add("charge_type", chargeType.EndsWith("REFUND") ? "R" : "P").Add("charge_total", Money(order.Authorized))
                    .Add("primary_account_number", order.Pan).Add("account_type", Field(f, "account_type"))
                    .Add("language", Field(f, "language")).Add("device_terminal_id", Field(f, "device_terminal_id"));
            }
            return reply;
        }

        static Reply AchReply(Reply reply, AchEntry entry)
        {
            return reply.Add("order_id", entry.Id).Add("reference_id", entry.ReferenceId).Add("original_reference_id", entry.OriginalReferenceId)
                .Add("batch_id", entry.Batch.Id).Add("amount", Money(entry.Amount)).Add("transaction_status", entry.Status)
                .Add("is_resubmittable", entry.Status == "declined" ? "false" : "true");
        }

        static Reply Ach(Dictionary<string, string> f, string account)
        {
            string chargeType = Field(f, "charge_type");
            string id = Field(f, "order_id");
            AchEntry entry;
            switch (chargeType)
            {
                case "SALE":
                case "DEBIT":
                case "CREDIT":
                    decimal amount = Amount(f, "charge_total");
                    if (Field(f, "routing_number") == "" || Field(f, "account_number") == "")
                    {
                        return Missing(Field(f, "routing_number") == "" ? "routing_number" : "account_number");
                    }
                    if (amount <= 0)
                    {
                        return Missing("charge_total");
                    }
                    // The entry names its receiver: the company of a corporate account, else the person.
                    string receiver = Field(f, "account_class") == "1" ? "bill_company" : "bill_last_name";
                    if (Field(f, "account_class") != "" && Field(f, receiver) == "")
                    {
                        return Missing(receiver);
                    }
                    id = id != "" ? id : NewId("A");
                    if (achEntries.ContainsKey(id))
                    {
                        return Illegal("order_id already used");
                    }
                    Batch batch;
                    if (!openBatches.TryGetValue(account, out batch))
                    {
                        string batchId = NewId("B");
                        batch = openBatches[account] = batches[batchId] = new Batch { Id = batchId, Account = account };
                    }
                    entry = new AchEntry { Id = id, ChargeType = chargeType, Amount = amount, Batch = batch, ReferenceId = NewId("E"),
                        OriginalReferenceId = Field(f, "reference_id") };
                    entry.Status = Cards.RoutingValid(Field(f, "routing_number")) && Regex.IsMatch(Field(f, "account_number"), "^[0-9]{4,17}$") ? "pending" : "declined";
                    achEntries[id] = entry;
                    batch.Entries.Add(entry);
                    return AchReply(entry.Status == "pending" ? Approved() : new Reply(100, "ACH DECLINED: INVALID ROUTING OR ACCOUNT NUMBER"), entry);
                case "VOID":
                case "QUERY":
                    if (id == "")
                    {
                        return Missing("order_id");
                    }
                    if (!achEntries.TryGetValue(id, out entry))
                    {
                        return Invalid("order_id not found");
                    }
                    if (chargeType == "VOID")
                    {
                        if (entry.Status != "pending")
                        {
                            return Illegal("only a pending entry can be voided");
                        }
                        entry.Status = "voided";
                    }
                    return AchReply(Approved(), entry);
                default:
                    return Invalid("charge_type");
            }
        }

        static Reply AchBatch(Dictionary<string, string> f, string account)
        {
            string action = Field(f, "action");
            string id = Field(f, "batch_id");
            Batch batch;
            if (!(id == "" ? openBatches.TryGetValue(account, out batch) : batches.TryGetValue(id, out batch)) || batch.Account != account)
            {
                batch = null;
            }
            if (action != "SETTLE" && action != "TOTALS")
            {
                return Invalid("action");
            }
            if (batch == null)
            {
                return Invalid("batch_id");
            }
            if (action == "SETTLE")
            {
                if (batch.Closed)
                {
                    return Illegal("batch already settled");
                }
                batch.Closed = true;
                foreach (AchEntry entry in batch.Entries.Where(e => e.Status == "pending"))
                {
                    entry.Status = "settled";
                }
                openBatches.Remove(account);
            }
            Reply reply = Approved().Add("batch_id", batch.Id);
            foreach (string[] kind in new[] { new[] { "debits", "debit" }, new[] { "credits", "credit" }, new[] { "voids", "void" }, new[] { "declines", "decline" } })
            {
                List<AchEntry> entries = batch.Entries.Where(e => kind[1] == "void" ? e.Status == "voided" : kind[1] == "decline" ? e.Status == "declined"
                    : e.Status != "voided" && e.Status != "declined" && (e.ChargeType == "CREDIT") == (kind[1] == "credit")).ToList();
                reply.Add("number_of_" + kind[0], entries.Count).Add(kind[1] + "_total", Money(entries.Sum(e => e.Amount)));
            }
            return reply.Add("batch_state", batch.Closed ? "batch_closed" : "batch_open")
                .Add("batch_balance_state", batch.Closed ? "batch_balanced" : "batch_not_yet_balanced");
        }

        // Lookup tells whether a card takes part (status Y with an authentication id, N
        // otherwise); authenticate takes the id a lookup issued, once, with the cardholder's payload.
        static Reply PayerAuthentication(Dictionary<string, string> f, string host)
        {
            string orderId = Field(f, "order_id");
            if (Field(f, "action") == "LOOKUP")
            {
                Card card = CardOf(f, "credit_card_number");
                if (card == null)
                {
                    return Missing("credit_card_number");
                }
                Reply reply = Approved().Add("order_id", orderId);
                if (!Good(card))
                {
                    return reply.Add("status", "N");
                }
                string id = NewId("T");
                lookups[id] = card;
                return reply.Add("status", "Y").Add("authentication_transaction_id", id).Add("lookup_payload", "LP" + id)
                    .Add("authentication_url", "http://" + host + ":" + Port + "/renvitix/acs?id=" + id);
            }
            if (Field(f, "action") == "AUTHENTICATE")
            {
                string id = Field(f, "authentication_transaction_id");
                if (Field(f, "authentication_payload") == "")
                {
                    return Missing("authentication_payload");
                }
                if (!lookups.Remove(id))
                {
                    return Invalid("authentication_transaction_id");
                }
                return Approved().Add("order_id", orderId).Add("status", "Y").Add("authentication_transaction_id", id)
                    .Add("cavv", NewId("AAV")).Add("x_id", NewId("X")).Add("transaction_condition_code", 5);
            }
            return Invalid("action");
        }

        static Reply Recurring(Dictionary<string, string> f)
        {
            string command = Field(f, "command");
            string id = Field(f, "customer_id");
            Customer customer;
            if (id == "")
            {
                return Missing("customer_id");
            }
            customers.TryGetValue(id, out customer);
            if (command == "DELETE_CUSTOMER")
            {
                return customers.Remove(id) ? Approved() : Invalid("customer_id");
            }
            if (command == "ADD_CUSTOMER" || command == "ADD_CUSTOMER_AND_RECURRENCE")
            {
                Card card = CardOf(f, "credit_card_number");
                if (customer != null)
                {
                    return Illegal("customer_id already used");
                }
                if (card == null)
                {
                    return Missing("credit_card_number");
                }
                if (!Good(card))
                {
                    return new Reply(100, "CARD DECLINED");
                }
                customer = new Customer { Card = card };
                if (command == "ADD_CUSTOMER")
                {
                    customers[id] = customer;
                    return Approved();
                }
            }
            else if (command != "ADD_RECURRENCE")
            {
                return Invalid("command");
            }
            if (customer == null)
            {
                return Invalid("customer_id");
            }
            string recurrence = Field(f, "recurrence_id");
            int period;
            DateTime end;
            int.TryParse(Field(f, "period"), out period);
            if (recurrence == "")
            {
                return Missing("recurrence_id");
            }
            if (customer.Recurrences.Contains(recurrence))
            {
                return Illegal("recurrence_id already used");
            }
            if (Amount(f, "charge_total") <= 0)
            {
                return Missing("charge_total");
            }
            if (period < 1 || period > 6)
            {
                return Missing("period");
            }
            if (!DateTime.TryParseExact(Field(f, "end_year") + "-" + Field(f, "end_month") + "-" + Field(f, "end_day"), "yyyy-M-d",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out end) || end <= DateTime.Today)
            {
                return Invalid("end date");
            }
            customers[id] = customer;
            customer.Recurrences.Add(recurrence);
            return Approved().Add("manage_until", (long)(end - new DateTime(1970, 1, 1)).TotalMilliseconds);
        }
    }
}
