// Stand-in for Cayan's online services that the Cayan processor calls through its generated SOAP
// clients (CayanCreditService, CayanTransportService, CayanReportService), at the endpoints the
// application's config names (http://127.0.0.1:8091/v4/...): Credit (PreAuthorizationKeyed,
// PreAuthorizationVault, RepeatSale, Void), Transport (CreateTransaction) and Reporting
// (DetailsByTransportKey); and the hosted payment page at
// https://transport.merchantware.net/v4/TransportWeb.aspx, which takes the card in a form and
// sends the browser back to the transport's RedirectLocation with the result in the query string.
// Decisions come from the request: a card number failing the Luhn check or an expiry month in the
// past is declined; transport keys, vault tokens and transactions are issued here and remembered
// while the program runs, unknown ones (and a void of an invoice with no approved charge) are
// refused; amounts are echoed. Empty merchant credentials are refused. The card device stand-in
// (CayanDevice.cs) charges through the same store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using System.Xml;

namespace Gateways
{
    static class CayanServices
    {
        public class Card
        {
            public string Number, Exp, Name;
        }

        public class Transport
        {
            public string Key, Type, OrderNumber, Redirect;
            public decimal Amount;
            public Payment Payment;
        }

        public class Payment
        {
            public string Invoice, Status, Message, Type, AuthCode, Token, Avs = "", Cv = "";
            public decimal Amount;
            public Card Card;
            public bool Voided;
        }

        public static readonly object Sync = new object();
        public static readonly Dictionary<string, Transport> Transports = new Dictionary<string, Transport>();
        static readonly Dictionary<string, Card> vault = new Dictionary<string, Card>();
        static readonly List<Payment> payments = new List<Payment>();
        static readonly Random random = new Random();

        public static void Register()
        {
            HttpHost.Add(8091, false, null, "/v4/Credit.asmx", Credit);
            HttpHost.Add(8091, false, null, "/v4/Transport.asmx", TransportService);
            HttpHost.Add(8091, false, null, "/v4/Reporting.asmx", Reporting);
            HttpHost.Add(443, true, "transport.merchantware.net", "/v4/TransportWeb.aspx", HostedPage);
        }

        #region Credit

        static Response Credit(Request request)
        {
            return Soap(request, (op, p) =>
            {
                if (!Merchant(p))
                {
                    return Failed("Invalid Credentials");
                }
                Payment payment;
                switch (op)
                {
                    case "PreAuthorizationKeyed":
                        payment = Charge(p("invoiceNumber"), "AUTHORIZATION", Money(p("amount")),
                            new Card { Number = p("cardNumber"), Exp = p("expirationDate"), Name = p("cardholder") });
                        payment.Avs = Avs(p("avsStreetAddress"), p("avsStreetZipCode"));
                        payment.Cv = Cvv(p("cardSecurityCode"));
                        break;
                    case "PreAuthorizationVault":
                    case "RepeatSale":
                        Card card;
                        string token = p(op == "RepeatSale" ? "token" : "vaultToken");
                        if (token == null || !vault.TryGetValue(token, out card))
                        {
                            return Failed("Invalid token: " + token);
                        }
                        if (!string.IsNullOrEmpty(p("expirationDate")))
                        {
                            card = new Card { Number = card.Number, Exp = p("expirationDate"), Name = card.Name };
                        }
                        payment = Charge(p("invoiceNumber"), op == "RepeatSale" ? "REPEATSALE" : "AUTHORIZATION",
                            Money(p(op == "RepeatSale" ? "overrideAmount" : "amount")), card, token);
                        payment.Avs = Avs(p("avsStreetAddress"), p("avsStreetZipCode"));
                        break;
                    case "Void":
                        payment = payments.LastOrDefault(x => x.Invoice == p("invoiceNumber") && x.Status == "APPROVED" && x.Type != "VOID" && !x.Voided);
                        if (payment == null)
                        {
                            return Failed("No approved transaction to void for invoice " + p("invoiceNumber"));
                        }
                        payment.Voided = true;
                        payment = new Payment { Invoice = payment.Invoice, Status = "APPROVED", Type = "VOID", AuthCode = payment.AuthCode,
                            Token = payment.Token, Amount = payment.Amount, Card = payment.Card };
                        payments.Add(payment);
                        break;
                    default:
                        return null;
                }
                string status = payment.Status == "APPROVED" ? "APPROVED" : payment.Status + ";" + payment.Message;
                return E("Amount", Text(payment.Amount)) + E("ApprovalStatus", status) + E("AuthorizationCode", payment.AuthCode)
                    + E("AvsResponse", payment.Avs) + E("Cardholder", payment.Card.Name) + E("CardNumber", Mask(payment.Card.Number))
                    + E("CardType", CardCode(payment.Card.Number)) + E("CvResponse", payment.Cv) + E("ErrorMessage", "")
                    + E("Token", payment.Token);
            });
        }

        static string Failed(string message)
        {
            return E("Amount", "") + E("ApprovalStatus", "FAILED") + E("AuthorizationCode", "") + E("AvsResponse", "") + E("Cardholder", "")
                + E("CardNumber", "") + E("CardType", "") + E("CvResponse", "") + E("ErrorMessage", message) + E("Token", "");
        }

        static bool Merchant(Func<string, string> p)
        {
            // Any non-empty name, site id and key pass here, whereas the real service checks the
            // credentials against the merchant's account.
            return !string.IsNullOrEmpty(p("merchantName")) && !string.IsNullOrEmpty(p("merchantSiteId")) && !string.IsNullOrEmpty(p("merchantKey"));
        }

        static string Cvv(string code)
        {
            // Any code of three or four digits gets "M" without being compared with the card,
            // whereas the real match result comes from the card issuer.
            return string.IsNullOrEmpty(code) ? "P" : code.All(char.IsDigit) && code.Length >= 3 && code.Length <= 4 ? "M" : "N";
        }

        static string Avs(string address, string zip)
        {
            bool zipOk = !string.IsNullOrEmpty(zip) && zip.All(char.IsDigit) && (zip.Length == 5 || zip.Length == 9);
            bool addressOk = !string.IsNullOrWhiteSpace(address);
            // A non-blank address and a five- or nine-digit zip give "Y" without being compared
            // with the cardholder's billing address, unlike a real address check done by the
            // issuer.
            return zipOk && addressOk ? "Y" : zipOk ? "Z" : addressOk ? "A" : string.IsNullOrEmpty(zip) ? "U" : "N";
        }

        #endregion

        #region Transport and Reporting

        static Response TransportService(Request request)
        {
            return Soap(request, (op, p) =>
            {
                if (op != "CreateTransaction")
                {
                    return null;
                }
                string type = p("TransactionType");
                decimal amount = Money(p("Amount"));
                string problem = !Merchant(p) ? "Invalid Credentials" : type != "SALE" && type != "PREAUTH" ? "Invalid TransactionType: " + type
                    : amount <= 0 ? "Invalid Amount" : string.IsNullOrEmpty(p("OrderNumber")) ? "Missing OrderNumber" : null;
                if (problem != null)
                {
                    return E("TransportKey", "") + "<Messages><Message>" + E("Information", problem) + "</Message></Messages>";
                }
                Transport transport = new Transport { Key = Guid.NewGuid().ToString(), Type = type, Amount = amount,
                    OrderNumber = p("OrderNumber"), Redirect = p("RedirectLocation") };
                Transports[transport.Key] = transport;
                return E("TransportKey", transport.Key) + "<Messages />";
            });
        }

        static Response Reporting(Request request)
        {
            return Soap(request, (op, p) =>
            {
                if (op != "DetailsByTransportKey")
                {
                    return null;
                }
                Transport transport;
                if (!Merchant(p) || !Transports.TryGetValue(p("transportKey") ?? "", out transport))
                {
                    return E("Status", "FAILED") + E("ErrorMessage", Merchant(p) ? "Invalid TransportKey" : "Invalid Credentials");
                }
                Payment payment = transport.Payment;
                if (payment == null)
                {
                    return E("Status", "UNKNOWN") + E("ErrorMessage", "No transaction was made with this TransportKey");
                }
                return E("Status", payment.Status) + E("ErrorMessage", payment.Message) + "<PaymentDetails><PaymentDetail>"
                    + E("Status", payment.Status) + E("PaymentType", CardBrand(payment.Card.Number)) + E("AuthorizationCode", payment.AuthCode)
                    + E("Customer", payment.Card.Name) + E("AccountNumber", Mask(payment.Card.Number))
                    + "<AmountDetail>" + E("AmountApproved", Text(payment.Amount)) + "</AmountDetail></PaymentDetail></PaymentDetails>";
            });
        }

        #endregion

        #region Hosted page

        static Response HostedPage(Request request)
        {
            Dictionary<string, string> query = Form(request.Query);
            Transport transport;
            lock (Sync)
            {
                if (!Transports.TryGetValue(Value(query, "transportKey") ?? "", out transport))
                {
                    return new Response("<html><body>Invalid transport key.</body></html>", "text/html", 404);
                }
                if (request.Method != "POST")
                {
                    return new Response("<html><body><form method=\"post\">Amount: " + Text(transport.Amount)
                        + " <input name=\"CardNumber\"/><input name=\"ExpDate\"/><input name=\"Cardholder\"/><input name=\"Address\"/>"
                        + "<input name=\"ZipCode\"/><input name=\"CVV\"/><input type=\"submit\"/></form></body></html>", "text/html");
                }
                if (transport.Payment != null && transport.Payment.Status == "APPROVED")
                {
                    return new Response("<html><body>This transaction is complete.</body></html>", "text/html", 409);
                }
                Dictionary<string, string> form = Form(request.Body);
                Payment payment = Charge(transport.OrderNumber, transport.Type == "PREAUTH" ? "AUTHORIZATION" : "SALE", transport.Amount,
                    new Card { Number = Value(form, "CardNumber"), Exp = Value(form, "ExpDate"), Name = Value(form, "Cardholder") });
                payment.Avs = Avs(Value(form, "Address"), Value(form, "ZipCode"));
                payment.Cv = Cvv(Value(form, "CVV"));
                transport.Payment = payment;
                string[] back = { "Status", payment.Status, "RefID", transport.OrderNumber, "Token", payment.Token, "AuthCode", payment.AuthCode,
                    "CardType", CardBrand(payment.Card.Number), "CardNumber", Mask(payment.Card.Number), "ExpDate", payment.Card.Exp,
                    "Cardholder", payment.Card.Name, "Address", Value(form, "Address"), "ZipCode", Value(form, "ZipCode"), "AVS", payment.Avs,
                    "CVV", payment.Cv, "ValidationKey", Guid.NewGuid().ToString(), "ErrorMessage", payment.Message };
                string url = (transport.Redirect ?? "") + ((transport.Redirect ?? "").Contains("?") ? "&" : "?")
                    + string.Join("&", Enumerable.Range(0, back.Length / 2).Select(i => back[2 * i] + "=" + Uri.EscapeDataString(back[2 * i + 1] ?? "")));
                return new Response("<html><head><meta http-equiv=\"refresh\" content=\"0;url=" + WebUtility.HtmlEncode(url)
                    + "\"/></head></html>", "text/html");
            }
        }

        #endregion

        #region Charges and cards

        /// <summary>Decides a charge on a card and remembers it; an approval issues a vault token unless one is given.</summary>
        public static Payment Charge(string invoice, string type, decimal amount, Card card, string token = null)
        {
            Payment payment = new Payment { Invoice = invoice, Type = type, Amount = 0, Card = card, Status = "DECLINED", AuthCode = "", Token = "" };
            if (!Cards.Luhn(card.Number))
            {
                payment.Message = "Invalid card number";
            }
            else if (Expired(card.Exp))
            {
                payment.Message = "Card expired";
            }
            else
            {
                payment.Status = "APPROVED";
                payment.Message = "";
                payment.Amount = amount;
                // The authorization code here is a random six-digit number, and the amount never
                // leads to a decline, whereas a real approval and its code come from the card
                // issuer.
                payment.AuthCode = random.Next(100000, 999999).ToString(CultureInfo.InvariantCulture);
                if (token == null)
                {
                    do
                    {
                        token = random.Next(100000, 999999).ToString(CultureInfo.InvariantCulture) + random.Next(100000, 999999).ToString(CultureInfo.InvariantCulture);
                    }
                    while (vault.ContainsKey(token));
                    vault[token] = card;
                }
                payment.Token = token;
            }
            payments.Add(payment);
            return payment;
        }

        /// <summary>MMYY (or MM/YY): past once its month has ended; a date that can't be read counts as past.</summary>
        static bool Expired(string exp)
        {
            return Cards.Expired(new string((exp ?? "").Where(char.IsDigit).ToArray()));
        }

        public static string CardBrand(string number)
        {
            number = number ?? "";
            return number.StartsWith("4") ? "VISA" : number.StartsWith("34") || number.StartsWith("37") ? "AMEX"
                : number.StartsWith("5") || number.StartsWith("2") ? "MASTERCARD" : number.StartsWith("6") ? "DISCOVER"
                : number.StartsWith("35") ? "JCB" : "UNKNOWN";
        }

        static string CardCode(string number)
        {
            switch (CardBrand(number))
            {
                case "AMEX": return "1";
                case "DISCOVER": return "2";
                case "MASTERCARD": return "3";
                case "VISA": return "4";
                case "JCB": return "10";
                default: return "0";
            }
        }

        public static string Mask(string number)
        {
            number = number ?? "";
            return number.Length < 4 ? number : new string('*', number.Length - 4) + number.Substring(number.Length - 4);
        }

        #endregion

        #region SOAP and text helpers

        /// <summary>Answers a SOAP 1.1 call: the operation's result elements come from handle, null for an unknown operation.</summary>
        static Response Soap(Request request, Func<string, Func<string, string>, string> handle)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(request.Body);
            XmlElement call = document.DocumentElement.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0]
                .ChildNodes.OfType<XmlElement>().First();
            Func<string, string> p = name =>
            {
                XmlElement parameter = call.GetElementsByTagName(name, call.NamespaceURI).OfType<XmlElement>().FirstOrDefault();
                return parameter == null ? null : parameter.InnerText;
            };
            string op = call.LocalName;
            string result;
            lock (Sync)
            {
                result = handle(op, p);
            }
            if (result == null)
            {
                return Fault("Unknown operation: " + op);
            }
            return new Response("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + op + "Response xmlns=\"" + call.NamespaceURI + "\"><" + op + "Result>" + result + "</" + op + "Result></" + op + "Response>"
                + "</soap:Body></soap:Envelope>", "text/xml; charset=utf-8");
        }

        static Response Fault(string message)
        {
            return new Response("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + SecurityElement.Escape(message) + "</faultstring></soap:Fault>"
                + "</soap:Body></soap:Envelope>", "text/xml; charset=utf-8", 500);
        }

        public static string E(string name, string value)
        {
            return "<" + name + ">" + SecurityElement.Escape(value ?? "") + "</" + name + ">";
        }

        public static string Text(decimal amount)
        {
            return amount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        public static decimal Money(string text)
        {
            decimal amount;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out amount) ? amount : 0;
        }

        /// <summary>Name/value pairs of a query string or form body, decoded.</summary>
        public static Dictionary<string, string> Form(string text)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (text ?? "").Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                values[Uri.UnescapeDataString(name.Replace('+', ' '))] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return values;
        }

        public static string Value(Dictionary<string, string> values, string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        #endregion
    }
}
