// Stand-in for FullsteamPay's REST API at https://tempintegration-fullsteam-api.azurewebsites.net
// (the integration host that FullsteamPay calls while IsDebug is on). Serves the routes the
// processor calls: clear-text card token create, token charge, reverse, transaction details and
// the cloud terminal signature contract.
// Credentials: only the integration credentials that FullsteamPay sends in debug mode are
// accepted, in the Username, Password and Merchant headers: YOUR_API_USER, YOUR_API_PASSWORD,
// YOUR_MERCHANT_ID. Any other set is refused with 401 Unauthorized.
// Decisions come from the request: a card number failing the Luhn check or a month outside 1-12
// gets no token; a charge on a card past its expiry month is declined (issuer code "05"); tokens
// and transaction ids are issued here and remembered while the program runs, unknown ones are
// refused; amounts are echoed. A void reverses an approved charge once, for its full amount unless
// a smaller totalAmountToReverse is given.
// The customer's side of a cloud terminal: GET /terminal/sign?TerminalId=N&Sign=x,y;x,y queues a
// signature, which the next getSignature for that terminal answers as gathered, with the strokes as
// a base64 SVG image; with none queued, the answer is successful and not gathered.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Gateways
{
    /// <summary>
    /// Answers the payment API's JSON routes from in-memory state that lasts as long as the
    /// process. Register adds the signature-queue route before the catch-all "/" route on the same
    /// host, because HttpHost gives a request to the first route whose host and path prefix match.
    /// Handle checks three headers and parses any non-empty POST body as JSON. Under the lock it
    /// shares with the signature route, it dispatches by method and path to the token, charge,
    /// signature, reverse and details builders. Describe finds a transaction's card through its
    /// token, and uses that card to report the last four digits.
    /// </summary>
    static class FullsteamPayApi
    {
        class Card
        {
            public string Number;
            public int Month, Year;
        }

        class Transaction
        {
            public long Id;
            public string Token, Status, IssuerResponseCode;
            public decimal Amount, Reversed;
        }

        static readonly object sync = new object();
        static readonly Dictionary<string, Card> tokens = new Dictionary<string, Card>();
        static readonly Dictionary<long, Transaction> transactions = new Dictionary<long, Transaction>();
        static readonly Dictionary<long, string> signatures = new Dictionary<long, string>();
        static long nextId = 100000;

        public static void Register()
        {
            HttpHost.Add(443, true, "tempintegration-fullsteam-api.azurewebsites.net", "/terminal/sign", request =>
            {
                Dictionary<string, string> q = CayanServices.Form(request.Query);
                lock (sync)
                {
                    signatures[long.Parse(q["TerminalId"])] = q["Sign"];
                }
                return new Response("queued");
            });
            HttpHost.Add(443, true, "tempintegration-fullsteam-api.azurewebsites.net", "/", Handle);
        }

        static Response Handle(Request request)
        {
            if (Header(request, "Username") != "YOUR_API_USER" || Header(request, "Password") != "YOUR_API_PASSWORD"
                || Header(request, "Merchant") != "YOUR_MERCHANT_ID")
            {
                return new Response(Failure("Invalid credentials.").ToString(Formatting.None), "application/json", 401);
            }
            string[] path = request.Path.Trim('/').Split('/');
            JObject body = request.Method == "POST" && request.Body.Length > 0 ? JObject.Parse(request.Body) : new JObject();
            JObject result;
            lock (sync)
            {
                if (request.Method == "POST" && request.Path == "/api/token/card/clearText/create")
                {
                    result = CreateToken(body);
                }
                else if (request.Method == "POST" && request.Path == "/api/transaction/card/token/charge")
                {
                    result = Charge(body);
                }
                else if (request.Method == "POST" && request.Path == "/api/contract/cloudTerminal/getSignature")
                {
                    result = Signature((long?)body["terminalId"] ?? 0);
                }
                else if (path.Length == 4 && path[1] == "transaction" && path[3] == "reverse" && request.Method == "POST")
                {
                    result = Reverse(path[2], body);
                }
                else if (path.Length == 3 && path[1] == "transaction" && request.Method == "GET")
                {
                    result = Details(path[2]);
                }
                else
                {
                    return new Response("not found", "text/plain", 404);
                }
            }
            return new Response(result.ToString(Formatting.None), "application/json");
        }

        static string Header(Request request, string name)
        {
            string value;
            return request.Headers.TryGetValue(name, out value) ? value : null;
        }

        static JObject Failure(string message)
        {
            return new JObject(
                new JProperty("isSuccessful", false),
                new JProperty("issuerResponseDetails", new JObject()),
                new JProperty("responseDetails", new JArray(new JObject(new JProperty("message", message)))));
        }

        static JObject CreateToken(JObject body)
        {
            JToken data = body["clearTextCardData"];
            string number = data == null ? null : (string)data["cardNumber"];
            int month = data == null ? 0 : ((int?)data["expirationMonth"] ?? 0);
            int year = data == null ? 0 : ((int?)data["expirationYear"] ?? 0);
            if (!Cards.Luhn(number) || month < 1 || month > 12 || year < 1)
            {
                return Failure("The card number or expiration date is not valid.");
            }
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = new Card { Number = number, Month = month, Year = year };
            return new JObject(new JProperty("isSuccessful", true), new JProperty("token", token), new JProperty("responseDetails", new JArray()));
        }

        static JObject Charge(JObject body)
        {
            string token = (string)body["token"];
            decimal amount = (decimal?)body["totalAmount"] ?? 0;
            Card card;
            if (token == null || !tokens.TryGetValue(token, out card))
            {
                return Failure("The token was not found.");
            }
            if (amount <= 0)
            {
                return Failure("The total amount must be greater than zero.");
            }
            bool expired = Cards.Expired(card.Month, card.Year);
            Transaction transaction = new Transaction { Id = nextId++, Token = token, Amount = amount,
                Status = expired ? "Declined" : "Approved", IssuerResponseCode = expired ? "05" : "00" };
            transactions[transaction.Id] = transaction;
            JObject result = Describe(transaction);
            result["isSuccessful"] = !expired;
            result["approvedAmount"] = expired ? 0 : amount;
            if (expired)
            {
                result["responseDetails"] = new JArray(new JObject(new JProperty("message", "Declined: the card has expired.")));
            }
            return result;
        }

        static JObject Signature(long terminal)
        {
            string points;
            if (!signatures.TryGetValue(terminal, out points))
            {
                return new JObject(
                    new JProperty("isSuccessful", true),
                    new JProperty("signatureGathered", false),
                    new JProperty("responseDetails", new JArray(new JObject(new JProperty("message", "No signature was gathered.")))));
            }
            signatures.Remove(terminal);
            string svg = "<svg xmlns=\"http://www.w3.org/2000/svg\"><polyline fill=\"none\" stroke=\"black\" points=\""
                + points.Replace(';', ' ') + "\"/></svg>";
            return new JObject(
                new JProperty("isSuccessful", true),
                new JProperty("signatureGathered", true),
                new JProperty("signatureImageData", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(svg))),
                new JProperty("responseDetails", new JArray()));
        }

        static JObject Reverse(string id, JObject body)
        {
            Transaction original = Find(id);
            if (original == null)
            {
                return Failure("The transaction was not found.");
            }
            decimal amount = (decimal?)body["totalAmountToReverse"] ?? original.Amount;
            if (original.Status != "Approved")
            {
                return Failure("The transaction is " + original.Status.ToLowerInvariant() + " and cannot be reversed.");
            }
            if (amount <= 0 || amount > original.Amount)
            {
                return Failure("The amount to reverse must be above zero and at most " + original.Amount + ".");
            }
            original.Status = (long?)body["reversalIntent"] == 2 ? "Refunded" : "Voided";
            original.Reversed = amount;
            return Describe(original);
        }

        static JObject Details(string id)
        {
            Transaction transaction = Find(id);
            return transaction == null ? Failure("The transaction was not found.") : Describe(transaction);
        }

        static Transaction Find(string id)
        {
            long key;
            Transaction transaction;
            return long.TryParse(id, out key) && transactions.TryGetValue(key, out transaction) ? transaction : null;
        }

        static JObject Describe(Transaction transaction)
        {
            Card card = tokens[transaction.Token];
            return new JObject(
                new JProperty("isSuccessful", true),
                new JProperty("transactionId", transaction.Id),
                new JProperty("status", transaction.Status),
                new JProperty("totalAmount", transaction.Amount),
                new JProperty("reversedAmount", transaction.Reversed),
                new JProperty("paymentAccountLast4", card.Number.Substring(card.Number.Length - 4)),
                new JProperty("issuerResponseDetails", new JObject(
                    new JProperty("issuerResponseCode", transaction.IssuerResponseCode),
                    new JProperty("avsResponseCode", "U"),
                    new JProperty("avsResponseDescription", "No address was verified."),
                    new JProperty("cvvResponseCode", "P"),
                    new JProperty("cvvResponseDescription", "No security code was sent."))),
                new JProperty("responseDetails", new JArray()));
        }
    }
}
