// Stand-in for the OpenEdge services that the OpenEdge processor calls in its test mode (IsDebug),
// https on port 443 under the names that the machine setup maps here:
// - the transactions web API (ws.test.renvitix.com, /api/v1/transactions): a form post in, an
//   '&'-separated name=value reply out, each pair ending in '&'. Credit card sale and auth by
//   payer identifier, void and payment query by order id, debit card purchase by payer identifier
//   and refund of such a purchase, ACH debit by account details or by payer identifier.
// - the hosted pay page (same host, /HostPayService/v1/hostpay/paypage/): the merchant's form post
//   opens a page and answers its HTML, whose consumerPayPage form posts the card back to the page's
//   own address; that post makes the payment and sends the browser (303) to the return_url with the
//   order id, which a payment query then reads.
// - the token service (test.t3secure.net, /x-chargeweb.dll): the XML GatewayRequest of an
//   AliasCreateTransaction, answered with an XML GatewayResponse (code 005 and the alias).
// It decides from the request: cards pass the Luhn check and an expiry not in the past, routing
// numbers their check digit; payer identifiers and aliases (one store) are the ones it issued, and
// a payment by any other is declined; orders are the ones it made, and an order id is used once;
// amounts are echoed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Gateways
{
    static class OpenEdgeGateway
    {
        const int Port = 443;
        const string PayPagePath = "/HostPayService/v1/hostpay/paypage/";

        // A stored payer: a card, or a bank account (Routing set).
        class Payer
        {
            public string Id, Pan, Month, Year, Account, Routing, FirstName = "", LastName = "", Address = "", Zip = "";

            public bool IsBank { get { return Routing != null; } }

            public string LastFour
            {
                get
                {
                    string number = IsBank ? Account : Pan;
                    return number.Substring(number.Length - 4);
                }
            }
        }

        class Order
        {
            public int Id, Code;
            public string AccountToken, TransactionType, ChargeType, Text, ApprovalCode, ReceiptId;
            public Payer Payer;
            public decimal Amount, Refunded;
            public bool Voided;
        }

        static readonly object sync = new object();
        static readonly Dictionary<string, Payer> payers = new Dictionary<string, Payer>();
        static readonly Dictionary<int, Order> orders = new Dictionary<int, Order>();
        // Pay pages opened and not yet paid: the merchant's form by page id.
        static readonly Dictionary<string, Dictionary<string, string>> pages = new Dictionary<string, Dictionary<string, string>>();
        static readonly Random random = new Random();
        static int counter = 1000;

        public static void Register()
        {
            HttpHost.Add(Port, true, "ws.test.renvitix.com", "/api/v1/transactions", Transactions);
            HttpHost.Add(Port, true, "ws.test.renvitix.com", PayPagePath, PayPage);
            HttpHost.Add(Port, true, "test.t3secure.net", "/x-chargeweb.dll", Token);
        }

        class Reply
        {
            readonly StringBuilder pairs = new StringBuilder();

            public Reply(int code, string text)
            {
                Add("response_code", code).Add("response_code_text", text);
            }

            public Reply Add(string name, object value)
            {
                pairs.Append(name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture) + "&");
                return this;
            }

            public override string ToString()
            {
                return pairs.ToString();
            }
        }

        static Dictionary<string, string> Form(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int eq = pair.IndexOf('=');
                form[WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = WebUtility.UrlDecode(eq < 0 ? "" : pair.Substring(eq + 1));
            }
            return form;
        }

        static string Field(Dictionary<string, string> f, string name)
        {
            string value;
            return f.TryGetValue(name, out value) ? value : "";
        }

        static decimal Amount(Dictionary<string, string> f)
        {
            decimal amount;
            return decimal.TryParse(Field(f, "charge_total"), NumberStyles.Float, CultureInfo.InvariantCulture, out amount) ? amount : -1;
        }

        static string Money(decimal amount)
        {
            return amount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        static Reply Missing(string name)
        {
            return new Reply(2, "MISSING REQUIRED REQUEST FIELD: " + name);
        }

        static Reply Invalid(string name)
        {
            return new Reply(3, "INVALID REQUEST FIELD: " + name);
        }

        static Reply NotPossible(string why)
        {
            return new Reply(6, "TRANSACTION NOT POSSIBLE: " + why);
        }

        static Reply Declined(string why)
        {
            return new Reply(100, "DECLINED: " + why);
        }

        // A card is good through the last day of its expiry month (year of two or four digits).
        static bool Good(Payer card)
        {
            int month, year;
            if (!Cards.Luhn(card.Pan) || !int.TryParse(card.Month, out month) || !int.TryParse(card.Year, out year) || month < 1 || month > 12)
            {
                return false;
            }
            return !Cards.Expired(month, year);
        }

        static string Brand(string pan)
        {
            if (pan.StartsWith("4"))
            {
                return "VISA";
            }
            if (Regex.IsMatch(pan, "^5[1-5]"))
            {
                return "MASTERCARD";
            }
            if (Regex.IsMatch(pan, "^3[47]"))
            {
                return "AMEX";
            }
            return Regex.IsMatch(pan, "^(6011|65)") ? "DISCOVER" : "UNKNOWN";
        }

        static Response Transactions(Request request)
        {
            Dictionary<string, string> f = Form(request.Body);
            lock (sync)
            {
                if (Field(f, "account_token") == "")
                {
                    return new Response(Missing("account_token").ToString());
                }
                switch (Field(f, "transaction_type") + " " + Field(f, "charge_type"))
                {
                    case "CREDIT_CARD SALE":
                    case "CREDIT_CARD AUTH":
                    case "DEBIT_CARD PURCHASE":
                        return new Response(TokenPayment(f).ToString());
                    case "CREDIT_CARD VOID":
                        return new Response(Void(f).ToString());
                    case "CREDIT_CARD QUERY_PAYMENT":
                        return new Response(Query(f).ToString());
                    case "DEBIT_CARD REFUND":
                        return new Response(Refund(f).ToString());
                    case "ACH DEBIT":
                        return new Response(AchDebit(f).ToString());
                    default:
                        return new Response(Invalid("transaction_type or charge_type").ToString());
                }
            }
        }

        // A new order for the payer: refuses an order id already used (no order), else records the
        // payment, approved or (a bad card) declined. An approved payer gets its identifier when the
        // request asks the gateway to manage payer data.
        static Order NewOrder(Dictionary<string, string> f, Payer payer, out Reply refusal)
        {
            refusal = null;
            int id;
            if (Field(f, "order_id") == "")
            {
                do
                {
                    id = ++counter;
                } while (orders.ContainsKey(id));
            }
            else if (!int.TryParse(Field(f, "order_id"), out id) || id <= 0)
            {
                refusal = Invalid("order_id");
                return null;
            }
            else if (orders.ContainsKey(id))
            {
                refusal = NotPossible("order id " + id + " is already used");
                return null;
            }
            Order order = new Order
            {
                Id = id, AccountToken = Field(f, "account_token"), TransactionType = Field(f, "transaction_type"),
                ChargeType = Field(f, "charge_type"), Payer = payer, Amount = Amount(f), Code = 100, Text = "DECLINED: card refused"
            };
            orders[id] = order;
            if (payer.IsBank || Good(payer))
            {
                order.Code = 1;
                order.Text = "SUCCESSFUL TRANSACTION";
                order.ApprovalCode = random.Next(100000, 1000000).ToString();
                order.ReceiptId = NewToken().Substring(0, 12);
                if (payer.Id == null && Field(f, "manage_payer_data") == "true")
                {
                    payer.Id = NewToken();
                    payers[payer.Id] = payer;
                }
            }
            return order;
        }

        // The order's details, as a full-detail reply gives them.
        static Reply Details(Reply reply, Order order)
        {
            Payer payer = order.Payer;
            reply.Add("order_id", order.Id).Add("span", payer.LastFour);
            if (payer.Id != null)
            {
                reply.Add("payer_identifier", payer.Id);
            }
            if (!payer.IsBank)
            {
                reply.Add("bin", payer.Pan.Substring(0, 6)).Add("card_brand", Brand(payer.Pan))
                    .Add("expire_month", payer.Month).Add("expire_year", payer.Year);
            }
            if (payer.FirstName != "" || payer.LastName != "")
            {
                reply.Add("bill_first_name", payer.FirstName).Add("bill_last_name", payer.LastName);
            }
            if (payer.Address != "")
            {
                reply.Add("billing_address_1", payer.Address);
            }
            if (payer.Zip != "")
            {
                reply.Add("billing_zip_code", payer.Zip);
            }
            if (order.Code == 1)
            {
                reply.Add(order.ChargeType == "AUTH" ? "original_authorized_amount" : "captured_amount", Money(order.Amount))
                    .Add("bank_approval_code", order.ApprovalCode).Add("receipt_transaction_id", order.ReceiptId);
            }
            return reply;
        }

        // The order that a void, query or refund names, of this merchant and transaction type.
        static Order KnownOrder(Dictionary<string, string> f, out Reply refusal)
        {
            Order order;
            int id;
            int.TryParse(Field(f, "order_id"), out id);
            orders.TryGetValue(id, out order);
            if (order != null && (order.AccountToken != Field(f, "account_token") || order.TransactionType != Field(f, "transaction_type")))
            {
                order = null;
            }
            refusal = Field(f, "order_id") == "" ? Missing("order_id") : order == null ? NotPossible("no order " + Field(f, "order_id")) : null;
            return order;
        }

        // Sale, auth or debit purchase of a card on file.
        static Reply TokenPayment(Dictionary<string, string> f)
        {
            Payer payer;
            if (Amount(f) <= 0)
            {
                return Invalid("charge_total");
            }
            if (Field(f, "payer_identifier") == "")
            {
                return Missing("payer_identifier");
            }
            if (!payers.TryGetValue(Field(f, "payer_identifier"), out payer) || payer.IsBank)
            {
                return Declined("no card on file for this payer identifier");
            }
            if (Field(f, "span") != "" && Field(f, "span") != payer.LastFour)
            {
                return Invalid("span");
            }
            Reply refusal;
            Order order = NewOrder(f, payer, out refusal);
            return order == null ? refusal : Details(new Reply(order.Code, order.Text), order);
        }

        static Reply Void(Dictionary<string, string> f)
        {
            Reply refusal;
            Order order = KnownOrder(f, out refusal);
            if (order == null)
            {
                return refusal;
            }
            if (order.Code != 1 || order.Voided)
            {
                return NotPossible("order " + order.Id + " has no approved payment to void");
            }
            order.Voided = true;
            return new Reply(1, "SUCCESSFUL TRANSACTION").Add("order_id", order.Id);
        }

        // The query itself succeeds; the original_ fields tell how the payment went.
        static Reply Query(Dictionary<string, string> f)
        {
            Reply refusal;
            Order order = KnownOrder(f, out refusal);
            if (order == null)
            {
                return refusal;
            }
            Reply reply = new Reply(1, "SUCCESSFUL TRANSACTION")
                .Add("original_response_code", order.Code).Add("original_response_code_text", order.Text);
            return Details(reply, order);
        }

        // Refund of an approved debit purchase, up to what is left of it.
        static Reply Refund(Dictionary<string, string> f)
        {
            Reply refusal;
            Order order = KnownOrder(f, out refusal);
            decimal amount = Amount(f);
            if (order == null)
            {
                return refusal;
            }
            if (amount <= 0)
            {
                return Invalid("charge_total");
            }
            if (Field(f, "payer_identifier") != "" && Field(f, "payer_identifier") != order.Payer.Id)
            {
                return Invalid("payer_identifier");
            }
            if (order.Code != 1 || order.ChargeType != "PURCHASE" || amount > order.Amount - order.Refunded)
            {
                return NotPossible("order " + order.Id + " has " + Money(order.Code == 1 ? order.Amount - order.Refunded : 0) + " left to refund");
            }
            order.Refunded += amount;
            return new Reply(1, "SUCCESSFUL TRANSACTION").Add("order_id", order.Id).Add("refunded_amount", Money(amount))
                .Add("span", order.Payer.LastFour).Add("receipt_transaction_id", NewToken().Substring(0, 12));
        }

        // ACH debit of the account in the request, or of the account on file for the payer.
        static Reply AchDebit(Dictionary<string, string> f)
        {
            int condition;
            Payer payer;
            if (Amount(f) <= 0)
            {
                return Invalid("charge_total");
            }
            if (!int.TryParse(Field(f, "transaction_condition_code"), out condition) || condition < 50 || condition > 53)
            {
                return Invalid("transaction_condition_code");
            }
            if (Field(f, "payer_identifier") != "")
            {
                if (!payers.TryGetValue(Field(f, "payer_identifier"), out payer) || !payer.IsBank)
                {
                    return Declined("no bank account on file for this payer identifier");
                }
                if (Field(f, "span") != "" && Field(f, "span") != payer.LastFour)
                {
                    return Invalid("span");
                }
            }
            else
            {
                if (Field(f, "name_on_account") == "")
                {
                    return Missing("name_on_account");
                }
                if (!Regex.IsMatch(Field(f, "account_number"), "^[0-9]{4,17}$"))
                {
                    return Invalid("account_number");
                }
                if (!Cards.RoutingValid(Field(f, "routing_number")))
                {
                    return Invalid("routing_number");
                }
                payer = new Payer { Account = Field(f, "account_number"), Routing = Field(f, "routing_number") };
            }
            Reply refusal;
            Order order = NewOrder(f, payer, out refusal);
            return order == null ? refusal : Details(new Reply(order.Code, order.Text), order);
        }

        static Response PayPage(Request request)
        {
            string id = request.Path.Substring(PayPagePath.Length).Trim('/');
            lock (sync)
            {
                Dictionary<string, string> merchant;
                if (id == "" && request.Method == "POST")
                {
                    return Open(Form(request.Body), request.Host);
                }
                if (!pages.TryGetValue(id, out merchant))
                {
                    return new Response("No such pay page", "text/plain", 404);
                }
                return request.Method == "POST" ? Pay(id, merchant, Form(request.Body), request.Host) : Page(id, merchant, request.Host, "");
            }
        }

        // The merchant's post: checks it and opens a pay page for the order.
        static Response Open(Dictionary<string, string> f, string host)
        {
            int orderId;
            string error = null;
            string chargeType = Field(f, "charge_type");
            if (Field(f, "account_token") == "")
            {
                error = "MISSING REQUIRED REQUEST FIELD: account_token";
            }
            else if (Field(f, "transaction_type") != "CREDIT_CARD" || (chargeType != "SALE" && chargeType != "AUTH"))
            {
                error = "INVALID REQUEST FIELD: transaction_type or charge_type";
            }
            else if (!int.TryParse(Field(f, "order_id"), out orderId) || orderId <= 0)
            {
                error = "INVALID REQUEST FIELD: order_id";
            }
            else if (orders.ContainsKey(orderId) || pages.Values.Any(p => Field(p, "order_id") == orderId.ToString()))
            {
                error = "TRANSACTION NOT POSSIBLE: order id " + orderId + " is already used";
            }
            else if (Amount(f) < 0 || (chargeType == "SALE" && Amount(f) == 0))
            {
                error = "INVALID REQUEST FIELD: charge_total";
            }
            else if (!Regex.IsMatch(Field(f, "return_url"), "^https?://"))
            {
                error = "INVALID REQUEST FIELD: return_url";
            }
            if (error != null)
            {
                return new Response("<html><body><p>" + SecurityElement.Escape(error) + "</p></body></html>", "text/html", 400);
            }
            string id = NewToken();
            pages[id] = f;
            return Page(id, f, host, "");
        }

        static Response Page(string id, Dictionary<string, string> f, string host, string message)
        {
            StringBuilder html = new StringBuilder("<!DOCTYPE html>\n<html><head><title>Pay page</title></head><body>\n");
            html.Append("<p>" + SecurityElement.Escape(Field(f, "charge_total_label")) + ": " + Money(Amount(f)) + " "
                + SecurityElement.Escape(Field(f, "charge_type_label")) + ": " + Field(f, "charge_type") + "</p>\n");
            if (message != "")
            {
                html.Append("<p class=\"error\">" + SecurityElement.Escape(message) + "</p>\n");
            }
            html.Append("<form id=\"consumerPayPage\" action=\"https://" + host + PayPagePath + id + "\" method=\"post\">\n");
            foreach (string name in new[] { "card_number", "expire_month", "expire_year", "credit_card_verification_number",
                "bill_first_name", "bill_last_name", "bill_address_one", "bill_postal_code" })
            {
                html.Append("<input name=\"" + name + "\" />\n");
            }
            html.Append("<input type=\"submit\" value=\"Pay\" />\n</form>\n</body></html>\n");
            return new Response(html.ToString(), "text/html");
        }

        // The customer's post of the page: pays the order and sends the browser back to the merchant.
        static Response Pay(string id, Dictionary<string, string> merchant, Dictionary<string, string> card, string host)
        {
            Payer payer = new Payer
            {
                Pan = Field(card, "card_number"), Month = Field(card, "expire_month"), Year = Field(card, "expire_year"),
                FirstName = Field(card, "bill_first_name"), LastName = Field(card, "bill_last_name"),
                Address = Field(card, "bill_address_one"), Zip = Field(card, "bill_postal_code")
            };
            if (payer.Pan.Length < 4 || payer.Month == "" || payer.Year == "")
            {
                return Page(id, merchant, host, "Enter the card number and its expiry date.");
            }
            Reply refusal;
            Order order = NewOrder(merchant, payer, out refusal);
            if (order == null)
            {
                return Page(id, merchant, host, "The order id of this page is already used.");
            }
            pages.Remove(id);
            string url = Field(merchant, "return_url");
            Response response = new Response("", "text/html", 303);
            response.Headers["Location"] = url + (url.Contains("?") ? "&" : "?") + "order_id=" + order.Id + "&response_code=" + order.Code;
            return response;
        }

        // The token service: an alias for a good card.
        static Response Token(Request request)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(request.Body);
            }
            catch (XmlException)
            {
                return TokenReply("800", "The request is not XML", null);
            }
            XmlElement r = doc.DocumentElement;
            Func<string, string> value = name => r[name] == null ? "" : r[name].InnerText;
            if (r.Name != "GatewayRequest")
            {
                return TokenReply("800", "The request is not a GatewayRequest", null);
            }
            foreach (string name in new[] { "XWebID", "TerminalID", "AuthKey", "AcctNum", "ExpDate" })
            {
                if (value(name) == "")
                {
                    return TokenReply("801", "Missing " + name, null);
                }
            }
            if (value("TransactionType") != "AliasCreateTransaction")
            {
                return TokenReply("802", "Unsupported TransactionType", null);
            }
            string expDate = value("ExpDate");
            if (!Regex.IsMatch(expDate, "^[0-9]{4}$"))
            {
                return TokenReply("803", "Invalid ExpDate", null);
            }
            Payer card = new Payer { Pan = value("AcctNum"), Month = expDate.Substring(0, 2), Year = expDate.Substring(2), Address = value("Address"), Zip = value("ZipCode") };
            if (!Good(card))
            {
                return TokenReply("100", Cards.Luhn(card.Pan) ? "Card expired" : "Invalid account number", null);
            }
            lock (sync)
            {
                card.Id = NewToken();
                payers[card.Id] = card;
            }
            return TokenReply("005", "Alias created", card.Id);
        }

        static Response TokenReply(string code, string text, string alias)
        {
            return new Response("<?xml version=\"1.0\"?><GatewayResponse><ResponseCode>" + code + "</ResponseCode><ResponseDescription>"
                + SecurityElement.Escape(text) + "</ResponseDescription>" + (alias == null ? "" : "<Alias>" + alias + "</Alias>")
                + "</GatewayResponse>", "text/xml");
        }
    }
}
