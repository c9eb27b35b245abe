// Stand-in for FirstAmerican's RestGW SOAP service at https://secure-v.goemerchant.com/secure/RestGW/RestGWSrv.svc
// (the address FirstAmerican calls while IsDebug is on). It speaks what the WCF client sends over
// WSHttpBinding with transport security: SOAP 1.2 with WS-Addressing, the operation named by the
// Action header, data contracts in http://schemas.datacontract.org/2004/07/RestGatewayDataStructures.
// Operations: CreateVaultCreditCardRecord, QueryVaultForCreditCardRecords, CreateVaultAchRecord,
// GetAchCategories, CreateAchCategory, CreateSaleUsing1stPayVault, CreateAuthUsing1stPayVault,
// CreateAchDebitUsing1stPayVault, PerformVoid.
// Everything is kept for each merchant key (a GUID, else refused) while the program runs: vault
// records, ACH categories, order ids and transactions. It decides from the request: a card number
// failing the Luhn check or a month outside 1-12 is not stored, nor is a routing number failing
// its check digit; a card token must be one that the card device stand-in issued; a charge on a
// card past its expiry month is declined; AVS compares the owner's street and zip with the vault
// record; an order id already used is refused while orderIdIsUnique; unknown vault keys and
// reference numbers are refused; a void undoes an approved sale or auth once; amounts are echoed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace Gateways
{
    static class FirstAmericanGateway
    {
        const string Data = "http://schemas.datacontract.org/2004/07/RestGatewayDataStructures";

        internal class Card
        {
            public string Number, Month, Year, Type, Name, Street, Zip;
            public int Id;
        }

        class Vault
        {
            public List<Card> Cards = new List<Card>();
            public string Aba, Dda;
        }

        class Transaction
        {
            public string Merchant, State;
        }

        static readonly object sync = new object();
        static readonly Dictionary<string, Vault> vaults = new Dictionary<string, Vault>();
        static readonly Dictionary<string, List<string>> categories = new Dictionary<string, List<string>>();
        static readonly HashSet<string> orderIds = new HashSet<string>();
        static readonly Dictionary<string, Transaction> transactions = new Dictionary<string, Transaction>();
        static readonly Dictionary<string, Card> cardTokens = new Dictionary<string, Card>();
        static readonly Random random = new Random();
        static int counter = 41000;

        public static void Register()
        {
            HttpHost.Add(443, true, "secure-v.goemerchant.com", "/secure/RestGW/RestGWSrv.svc", Handle);
            FirstAmericanDevice.Register();
        }

        /// <summary>The card device stand-in keeps the card it read here under the token it hands out.</summary>
        public static void KeepCardToken(string token, Card card)
        {
            lock (sync)
            {
                cardTokens[token] = card;
            }
        }

        static Response Handle(Request request)
        {
            XNamespace s = "http://www.w3.org/2003/05/soap-envelope", a = "http://www.w3.org/2005/08/addressing";
            XDocument envelope = XDocument.Parse(request.Body);
            string action = (string)envelope.Descendants(a + "Action").FirstOrDefault() ?? "";
            string messageId = (string)envelope.Descendants(a + "MessageID").FirstOrDefault() ?? "";
            string op = action.Substring(action.LastIndexOf('/') + 1);
            XElement input = envelope.Descendants(s + "Body").Elements().Elements().FirstOrDefault();
            Dictionary<string, string> f = new Dictionary<string, string>();
            foreach (XElement field in input == null ? Enumerable.Empty<XElement>() : input.Elements())
            {
                f[field.Name.LocalName] = field.Value.Trim();
            }
            Result result = new Result();
            lock (sync)
            {
                if (!Guid.TryParse(Field(f, "merchantKey"), out _))
                {
                    result.Fail("merchantKey", "The merchant key is not valid.");
                }
                else if (Field(f, "processorId") == "")
                {
                    result.Fail("processorId", "The processor id is required.");
                }
                else
                {
                    switch (op)
                    {
                        case "CreateVaultCreditCardRecord": CreateCard(f, result); break;
                        case "QueryVaultForCreditCardRecords": QueryCards(f, result); break;
                        case "CreateVaultAchRecord": CreateAch(f, result); break;
                        case "GetAchCategories": GetCategories(f, result); break;
                        case "CreateAchCategory": CreateCategory(f, result); break;
                        case "CreateSaleUsing1stPayVault": Charge(f, result, "Sale"); break;
                        case "CreateAuthUsing1stPayVault": Charge(f, result, "Auth"); break;
                        case "CreateAchDebitUsing1stPayVault": AchDebit(f, result); break;
                        case "PerformVoid": Void(f, result); break;
                        // An Action this stub does not know gets a plain-text HTTP 400 here,
                        // whereas a WCF service answers an unmatched Action with a SOAP fault
                        // whose subcode is ActionNotSupported.
                        default: return new Response("unknown action " + action, "text/plain", 400);
                    }
                }
            }
            string body = "<s:Envelope xmlns:s=\"" + s + "\" xmlns:a=\"" + a + "\"><s:Header><a:Action s:mustUnderstand=\"1\">" + action
                + "Response</a:Action><a:RelatesTo>" + messageId + "</a:RelatesTo></s:Header><s:Body><" + op + "Response xmlns=\"http://tempuri.org/\"><"
                + op + "Result xmlns:b=\"" + Data + "\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\">" + result + "</" + op + "Result></"
                + op + "Response></s:Body></s:Envelope>";
            return new Response(body, request.Headers["Content-Type"]);
        }

        // A GatewayResult: its members in the data contract's order, then the operation's data.
        class Result
        {
            public readonly List<string> Errors = new List<string>();
            public readonly List<string[]> Failures = new List<string[]>();
            public string Data;

            public void Fail(string key, string message)
            {
                Failures.Add(new[] { key, message });
            }

            public override string ToString()
            {
                StringBuilder x = new StringBuilder();
                x.Append("<b:errorMessages xmlns:c=\"http://schemas.microsoft.com/2003/10/Serialization/Arrays\">");
                foreach (string error in Errors)
                {
                    x.Append("<c:string>" + SecurityElement.Escape(error) + "</c:string>");
                }
                x.Append("</b:errorMessages>");
                x.Append(El("isError", Errors.Count > 0 ? "true" : "false"));
                x.Append(El("isSuccess", Errors.Count == 0 && Failures.Count == 0 ? "true" : "false"));
                x.Append("<b:validationFailures>");
                foreach (string[] failure in Failures)
                {
                    x.Append("<b:ValidationFailedMsg>" + El("key", failure[0]) + El("message", failure[1]) + "</b:ValidationFailedMsg>");
                }
                x.Append("</b:validationFailures>");
                x.Append(El("validationHasFailed", Failures.Count > 0 ? "true" : "false"));
                if (Data != null && Errors.Count == 0 && Failures.Count == 0)
                {
                    x.Append("<b:data>" + Data + "</b:data>");
                }
                return x.ToString();
            }
        }

        static string El(string name, string value)
        {
            return value == null ? "<b:" + name + " i:nil=\"true\"/>" : "<b:" + name + ">" + SecurityElement.Escape(value) + "</b:" + name + ">";
        }

        static string Field(Dictionary<string, string> f, string name)
        {
            string value;
            return f.TryGetValue(name, out value) ? value : "";
        }

        static string Key(Dictionary<string, string> f, string name)
        {
            return Field(f, "merchantKey").ToLowerInvariant() + " " + Field(f, name);
        }

        static string NextNumber()
        {
            return (++counter).ToString(CultureInfo.InvariantCulture);
        }

        static bool Expired(Card card)
        {
            return Cards.Expired(int.Parse(card.Month), int.Parse(card.Year) % 100);
        }

        static Vault NewVault(Dictionary<string, string> f, Result result)
        {
            if (Field(f, "vaultKey") == "")
            {
                result.Fail("vaultKey", "The vault key is required.");
                return null;
            }
            if (vaults.ContainsKey(Key(f, "vaultKey")))
            {
                result.Fail("vaultKey", "The vault key is already in use.");
                return null;
            }
            return new Vault();
        }

        static void CreateCard(Dictionary<string, string> f, Result result)
        {
            Card card;
            string token = Field(f, "creditCardToken");
            if (token != "")
            {
                if (!cardTokens.TryGetValue(token, out card))
                {
                    result.Errors.Add("Unknown credit card token.");
                    return;
                }
                card = new Card { Number = card.Number, Type = card.Type, Name = card.Name };
            }
            else if (Field(f, "creditCardCryptogram") != "")
            {
                result.Errors.Add("The cryptogram cannot be decrypted.");
                return;
            }
            else
            {
                card = new Card { Number = Field(f, "cardNumber"), Type = Field(f, "cardType") };
                if (!Cards.Luhn(card.Number))
                {
                    result.Fail("cardNumber", "The card number is not valid.");
                }
            }
            card.Month = Field(f, "cardExpMonth");
            card.Year = Field(f, "cardExpYear");
            int month, year;
            if (!int.TryParse(card.Month, out month) || month < 1 || month > 12)
            {
                result.Fail("cardExpMonth", "The expiration month is not valid.");
            }
            if (!int.TryParse(card.Year, out year))
            {
                result.Fail("cardExpYear", "The expiration year is not valid.");
            }
            Vault vault = NewVault(f, result);
            if (result.Failures.Count > 0)
            {
                return;
            }
            card.Name = Field(f, "ownerName") != "" ? Field(f, "ownerName") : card.Name;
            card.Street = Field(f, "ownerStreet");
            card.Zip = Field(f, "ownerZip");
            card.Id = int.Parse(NextNumber());
            vault.Cards.Add(card);
            vaults[Key(f, "vaultKey")] = vault;
        }

        static void QueryCards(Dictionary<string, string> f, Result result)
        {
            Vault vault;
            if (!vaults.TryGetValue(Key(f, "queryVaultKey"), out vault))
            {
                result.Errors.Add("The vault key was not found.");
                return;
            }
            StringBuilder records = new StringBuilder("<b:creditCardRecords>");
            foreach (Card card in vault.Cards)
            {
                records.Append("<b:VaultQueryForCreditCardResultDataCreditCard>" + El("cardExpMM", card.Month.PadLeft(2, '0'))
                    + El("cardExpYY", card.Year.Substring(card.Year.Length - 2)) + El("cardNoFirst6", card.Number.Substring(0, 6))
                    + El("cardNoLast4", card.Number.Substring(card.Number.Length - 4)) + El("cardType", card.Type)
                    + El("id", card.Id.ToString(CultureInfo.InvariantCulture)) + El("isDefault", card == vault.Cards[0] ? "true" : "false")
                    + El("name", card.Name) + El("street", card.Street) + El("vaultKey", Field(f, "queryVaultKey")) + El("zip", card.Zip)
                    + "</b:VaultQueryForCreditCardResultDataCreditCard>");
            }
            result.Data = records.Append("</b:creditCardRecords>").ToString();
        }

        static void CreateAch(Dictionary<string, string> f, Result result)
        {
            string aba = Field(f, "aba"), dda = Field(f, "dda");
            if (!Cards.RoutingValid(aba))
            {
                result.Fail("aba", "The routing number is not valid.");
            }
            if (dda.Length < 4 || !dda.All(char.IsDigit))
            {
                result.Fail("dda", "The account number is not valid.");
            }
            if (Field(f, "accountType") != "C" && Field(f, "accountType") != "S")
            {
                result.Fail("accountType", "The account type must be C or S.");
            }
            Vault vault = NewVault(f, result);
            if (result.Failures.Count == 0)
            {
                vault.Aba = aba;
                vault.Dda = dda;
                vaults[Key(f, "vaultKey")] = vault;
            }
        }

        static List<string> Categories(Dictionary<string, string> f)
        {
            List<string> list;
            if (!categories.TryGetValue(Key(f, "processorId"), out list))
            {
                categories[Key(f, "processorId")] = list = new List<string>();
            }
            return list;
        }

        static void GetCategories(Dictionary<string, string> f, Result result)
        {
            result.Data = string.Concat(Categories(f).Select(c => "<b:AchCategory>" + El("achCategoryText", c) + "</b:AchCategory>"));
        }

        static void CreateCategory(Dictionary<string, string> f, Result result)
        {
            string text = Field(f, "achCategoryText");
            if (text == "")
            {
                result.Fail("achCategoryText", "The category text is required.");
            }
            else if (Categories(f).Contains(text))
            {
                result.Fail("achCategoryText", "The category already exists.");
            }
            if (!new[] { "PPD", "CCD", "WEB", "TEL" }.Contains(Field(f, "achClassCode")))
            {
                result.Fail("achClassCode", "The class code is not valid.");
            }
            if (result.Failures.Count == 0)
            {
                Categories(f).Add(text);
            }
        }

        // Checks the amount and order id that every charge carries; gives the amount, or -1.
        static decimal Order(Dictionary<string, string> f, Result result)
        {
            decimal amount;
            if (!decimal.TryParse(Field(f, "transactionAmount"), NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount <= 0)
            {
                result.Fail("transactionAmount", "The amount must be greater than zero.");
            }
            if (Field(f, "orderIdIsUnique") == "true" && orderIds.Contains(Key(f, "orderId")))
            {
                result.Fail("orderId", "The order id was already used.");
            }
            return result.Failures.Count == 0 ? amount : -1;
        }

        static string Issue(Dictionary<string, string> f, string state)
        {
            string reference = NextNumber();
            transactions[reference] = new Transaction { Merchant = Field(f, "merchantKey").ToLowerInvariant(), State = state };
            return reference;
        }

        static void Charge(Dictionary<string, string> f, Result result, string kind)
        {
            Vault vault;
            if (!vaults.TryGetValue(Key(f, "vaultKey"), out vault) || vault.Cards.Count == 0)
            {
                result.Fail("vaultKey", "The vault key has no card.");
            }
            decimal amount = Order(f, result);
            if (result.Failures.Count > 0)
            {
                return;
            }
            Card card = vault.Cards[0];
            string orderId = Field(f, "orderId") != "" ? Field(f, "orderId") : NextNumber();
            orderIds.Add(Field(f, "merchantKey").ToLowerInvariant() + " " + orderId);
            bool street = Field(f, "ownerStreet") != "" && Field(f, "ownerStreet") == card.Street;
            bool zip = Field(f, "ownerZip") != "" && Field(f, "ownerZip") == card.Zip;
            bool declined = Expired(card);
            result.Data = El("authCode", declined ? "" : random.Next(100000, 1000000).ToString(CultureInfo.InvariantCulture))
                + El("authResponse", declined ? "Declined - card expired" : "Approved")
                + El("avsResponse", street && zip ? "Y" : zip ? "Z" : street ? "A" : "N")
                + El("cvv2Response", Field(f, "cVV") != "" ? "M" : "P")
                + El("last4", card.Number.Substring(card.Number.Length - 4))
                + El("maskedPan", card.Number.Substring(0, 6) + new string('*', card.Number.Length - 10) + card.Number.Substring(card.Number.Length - 4))
                + El("orderId", orderId)
                + El("originalFullAmount", amount.ToString(CultureInfo.InvariantCulture))
                + El("referenceNumber", Issue(f, declined ? "Declined" : kind));
        }

        static void AchDebit(Dictionary<string, string> f, Result result)
        {
            Vault vault;
            if (!vaults.TryGetValue(Key(f, "vaultKey"), out vault) || vault.Aba == null)
            {
                result.Fail("vaultKey", "The vault key has no ACH record.");
            }
            if (!Categories(f).Contains(Field(f, "categoryText")))
            {
                result.Fail("categoryText", "The ACH category does not exist.");
            }
            Order(f, result);
            if (result.Failures.Count > 0)
            {
                return;
            }
            string orderId = Field(f, "orderId") != "" ? Field(f, "orderId") : NextNumber();
            orderIds.Add(Field(f, "merchantKey").ToLowerInvariant() + " " + orderId);
            result.Data = El("authResponse", "Pending") + El("orderId", orderId) + El("referenceNumber", Issue(f, "AchDebit"));
        }

        static void Void(Dictionary<string, string> f, Result result)
        {
            Transaction transaction;
            if (!transactions.TryGetValue(Field(f, "refNumber"), out transaction) || transaction.Merchant != Field(f, "merchantKey").ToLowerInvariant())
            {
                result.Errors.Add("The reference number was not found.");
            }
            else if (transaction.State != "Sale" && transaction.State != "Auth")
            {
                result.Errors.Add("A transaction that is " + transaction.State.ToLowerInvariant() + " cannot be voided.");
            }
            else
            {
                transaction.State = "Voided";
                result.Data = El("authResponse", "Approved") + El("referenceNumber", Issue(f, "Void"));
            }
        }
    }
}
