// Stand-in for FirstAmerican's card device and the secure websocket it is reached by, at
// wss://secure.wsstxn.com:9999 (TLS with the machine setup's certificate). It answers the messages
// FirstAmerican sends: EnableCardReader (SALE or AUTH) waits for a card, then answers CardRead,
// CardData and AuthorizationResponse; GetStatus answers TerminalStatus; TransCancel ends a waiting
// read with a cancelled CardRead (or resets an idle terminal).
// A card is presented as a customer would tap it, by any connection sending
// {"Request":"PresentCard","CardNumber":"...","ExpDate":"YYMM","CardHolderName":"..."}; it is read
// by the waiting request or by the next one. It decides from the card and the request: a number
// failing the Luhn check or an expiry month in the past is declined; an approval echoes the amount
// and hands out an approval code, a reference number and a 16 digit card token that the RestGW
// stand-in (FirstAmericanGateway) keeps for making a vault record from it.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Gateways
{
    class FirstAmericanDevice : WebSocketBehavior
    {
        static readonly object sync = new object();
        static readonly Random random = new Random();
        static JObject presented;
        static FirstAmericanDevice waiting;
        static JObject waitingRequest;
        static WebSocketServer server;

        public static void Register()
        {
            server = new WebSocketServer(IPAddress.Any, 9999, true);
            server.SslConfiguration.ServerCertificate = new X509Certificate2(HttpHost.CertificatePath, "");
            server.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            server.AddWebSocketService<FirstAmericanDevice>("/");
            server.Start();
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            JObject message = JObject.Parse(e.Data);
            lock (sync)
            {
                switch ((string)message["Request"])
                {
                    case "PresentCard":
                        presented = message;
                        break;
                    case "EnableCardReader":
                        waiting = this;
                        waitingRequest = message;
                        break;
                    case "GetStatus":
                        Send(new JObject
                        {
                            ["Response"] = "TerminalStatus", ["Message"] = waiting == null ? "Device Attached - Idle" : "Device Attached - Waiting for card",
                            ["Online"] = "Yes", ["terminalType"] = "Stand-in", ["serialNumber"] = "SI-" + ID.Substring(0, 8), ["SM_VER"] = "1.0",
                            ["OS_VER"] = "1.0", ["APP_VER"] = "1.0", ["SDK_Version"] = "1.0"
                        }.ToString());
                        break;
                    case "TransCancel":
                        (waiting ?? this).Send(new JObject
                        {
                            ["Response"] = "CardRead", ["ResponseCode"] = "2002",
                            ["Message"] = waiting == null ? "Operation Cancelled - Terminal Reset" : "Transaction Cancelled"
                        }.ToString());
                        waiting = null;
                        break;
                }
                if (waiting != null && presented != null)
                {
                    waiting.Read(presented, waitingRequest);
                    waiting = null;
                    presented = null;
                }
            }
        }

        protected override void OnClose(CloseEventArgs e)
        {
            lock (sync)
            {
                if (waiting == this)
                {
                    waiting = null;
                }
            }
        }

        void Read(JObject card, JObject request)
        {
            string number = (string)card["CardNumber"] ?? "", expDate = (string)card["ExpDate"] ?? "";
            string last4 = number.Length >= 4 ? number.Substring(number.Length - 4) : number;
            string first6 = number.Length >= 6 ? number.Substring(0, 6) : number;
            string masked = first6 + new string('*', Math.Max(0, number.Length - 10)) + last4;
            string brand = number.StartsWith("4") ? "VISA" : number.StartsWith("5") ? "MASTERCARD" : number.StartsWith("3") ? "AMEX" : number.StartsWith("6") ? "DISCOVER" : "";
            Send(new JObject { ["Response"] = "CardRead", ["Message"] = "Card Read" }.ToString());
            Send(new JObject
            {
                ["Response"] = "CardData", ["First6"] = first6, ["Last4"] = last4, ["MaskedPan"] = masked, ["ServiceCode"] = "201",
                ["CardType"] = brand, ["ExpDate"] = expDate, ["CardHolderName"] = card["CardHolderName"] ?? ""
            }.ToString());
            int year, month;
            bool valid = Cards.Luhn(number) && expDate.Length == 4 && int.TryParse(expDate.Substring(0, 2), out year)
                && int.TryParse(expDate.Substring(2), out month) && month >= 1 && month <= 12
                && !Cards.Expired(month, year);
            string amount = (string)request["amount"];
            JObject reply = new JObject
            {
                ["Response"] = "AuthorizationResponse", ["Status"] = valid ? "1" : "0", ["CardBrand"] = brand, ["MaskedPan"] = masked,
                ["CardEntryMethod"] = (string)request["readers"] == "H" ? "Keyed" : "Chip", ["OriginalAuthAmount"] = amount,
                ["AuthResponseText"] = valid ? ((string)request["transactionType"] == "AUTH" ? "AUTH APPROVED" : "APPROVED") : "DECLINED"
            };
            if (valid)
            {
                string token = string.Concat(Enumerable.Range(0, 16).Select(i => random.Next(i == 0 ? 1 : 0, 10).ToString(CultureInfo.InvariantCulture)));
                FirstAmericanGateway.KeepCardToken(token, new FirstAmericanGateway.Card { Number = number, Type = brand, Name = (string)card["CardHolderName"] });
                reply["ApprovalCode"] = random.Next(100000, 1000000).ToString(CultureInfo.InvariantCulture);
                reply["Token"] = token;
                reply["STIN"] = random.Next(1000000, 10000000).ToString(CultureInfo.InvariantCulture);
                reply["AdditionalData"] = new JObject { ["reference_number"] = random.Next(10000000, 100000000).ToString(CultureInfo.InvariantCulture) };
            }
            Send(reply.ToString());
        }
    }
}
