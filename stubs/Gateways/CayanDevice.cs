// Stand-in for Cayan's card device (the customer-facing terminal the Cayan processor reaches over
// HTTP on port 8080 of DeviceIpAddress, paths /v1/pos and /v2/pos, answers in XML). It holds the
// orders built with the line item actions (StartOrder, AddItem, UpdateItem, DiscountItem,
// DeleteItem, DeleteAllItems, UpdateTotal, EndOrder), takes a payment for a TransportKey that the
// Transport service stand-in (CayanServices.cs) issued, reports the discounts of the paid order,
// shows the keyed entry screen (InitiateKeyedSale), asks for a signature or an agreement, cancels
// the prompt in progress (Cancel) and tells its status (Status).
// The customer's side of the device (presenting or keying a card, signing, accepting, pressing
// Cancel) is queued with /customer?Card=number&Exp=MMYY&Name=name[&Keyed=true], /customer?Sign=x,y;x,y,
// /customer?Agree=true|false or /customer?Cancel=true; a prompt takes the first queued action that
// fits it and waits for one otherwise. The charge is decided as the services decide it (Luhn check,
// expiry); an unknown or spent TransportKey, an order not started and an unknown item are refused.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Gateways
{
    static class CayanDevice
    {
        class Item
        {
            public string Id, Target, Category, Description;
            public decimal Amount;
        }

        class Order
        {
            public bool Open = true;
            public List<Item> Items = new List<Item>();
            public decimal Total, Tax;
        }

        static readonly List<Dictionary<string, string>> customer = new List<Dictionary<string, string>>();
        static readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();
        static int screen, nextItem = 1;
        static bool keyed, posCancel;

        public static void Register()
        {
            HttpHost.Add(8080, false, null, "/customer", request =>
            {
                lock (CayanServices.Sync)
                {
                    customer.Add(CayanServices.Form(request.Query));
                }
                return new Response("queued");
            });
            HttpHost.Add(8080, false, null, "/v1/pos", Handle);
            HttpHost.Add(8080, false, null, "/v2/pos", Handle);
        }

        static Response Handle(Request request)
        {
            Dictionary<string, string> q = CayanServices.Form(request.Query);
            string action = CayanServices.Value(q, "Action");
            if (action == null && CayanServices.Value(q, "TransportKey") != null)
            {
                return Xml("TransactionResult", Payment(CayanServices.Value(q, "TransportKey")));
            }
            switch (action)
            {
                case "GetSignature":
                    Dictionary<string, string> sign = Prompt(8, a => a.ContainsKey("Sign"));
                    if (sign.ContainsKey("Sign"))
                    {
                        StringBuilder data = new StringBuilder();
                        foreach (string point in sign["Sign"].Split(';'))
                        {
                            data.Append('^').Append(point.Trim());
                        }
                        return Xml("GetSignatureResponse", CayanServices.E("Status", "SUCCESS") + CayanServices.E("SignatureData", data + "^~"));
                    }
                    return Xml("GetSignatureResponse", CayanServices.E("Status", Cancelled(sign)));
                case "GetAgreement":
                    Dictionary<string, string> agree = Prompt(20, a => a.ContainsKey("Agree"));
                    return Xml("GetAgreementResponse", CayanServices.E("Status",
                        agree.ContainsKey("Agree") ? (agree["Agree"] == "true" ? "ACCEPTED" : "DECLINED") : Cancelled(agree)));
                case "Cancel":
                    lock (CayanServices.Sync)
                    {
                        posCancel = screen != 0;
                        return Xml("CancelResponse", CayanServices.E("Status", posCancel ? "Cancelled" : "Denied")
                            + CayanServices.E("ResponseMessage", posCancel ? "The prompt in progress was cancelled" : "No transaction in progress"));
                    }
                case "Status":
                    lock (CayanServices.Sync)
                    {
                        // The serial number and application version are fixed strings here,
                        // whereas a real device reports its own.
                        return Xml("StatusResult", CayanServices.E("Status", "Online") + CayanServices.E("SerialNumber", "STANDIN-8080")
                            + CayanServices.E("ApplicationVersion", "1.0") + CayanServices.E("OSVersion", Environment.OSVersion.VersionString)
                            + CayanServices.E("CurrentScreen", screen.ToString()));
                    }
                case "InitiateKeyedSale":
                    lock (CayanServices.Sync)
                    {
                        keyed = screen == 2;
                        if (keyed)
                        {
                            screen = 27;
                        }
                        return Xml("InitiateKeyedSaleResponse", CayanServices.E("Status", keyed ? "Success" : "Failure"));
                    }
                default:
                    lock (CayanServices.Sync)
                    {
                        return Xml(action + "Response", LineItem(action, q));
                    }
            }
        }

        /// <summary>Takes a payment for a TransportKey from the card the customer presents.</summary>
        static string Payment(string key)
        {
            CayanServices.Transport transport;
            lock (CayanServices.Sync)
            {
                if (!CayanServices.Transports.TryGetValue(key, out transport) || (transport.Payment != null && transport.Payment.Status == "APPROVED"))
                {
                    return CayanServices.E("Status", "FAILED") + CayanServices.E("ErrorMessage", transport == null ? "Invalid TransportKey" : "The TransportKey was used");
                }
                keyed = false;
            }
            string type = transport.Type == "PREAUTH" ? "AUTHORIZATION" : "SALE";
            Dictionary<string, string> card = Prompt(2, a => a.ContainsKey("Card") && (CayanServices.Value(a, "Keyed") == "true") == keyed);
            if (!card.ContainsKey("Card"))
            {
                string status = Cancelled(card);
                lock (CayanServices.Sync)
                {
                    transport.Payment = new CayanServices.Payment { Status = status, Message = status == "FAILED" ? "No card was presented" : "Cancelled", Card = new CayanServices.Card() };
                }
                return CayanServices.E("Status", status) + CayanServices.E("TransactionType", type) + CayanServices.E("ErrorMessage", transport.Payment.Message);
            }
            if (keyed)
            {
                // The customer keys the card on the keyed entry screen.
                Thread.Sleep(1500);
            }
            lock (CayanServices.Sync)
            {
                CayanServices.Payment payment = CayanServices.Charge(transport.OrderNumber, type, transport.Amount,
                    new CayanServices.Card { Number = card["Card"], Exp = CayanServices.Value(card, "Exp"), Name = CayanServices.Value(card, "Name") });
                transport.Payment = payment;
                string xml = CayanServices.E("Status", payment.Status) + CayanServices.E("AmountApproved", CayanServices.Text(payment.Amount))
                    + CayanServices.E("AuthorizationCode", payment.AuthCode) + CayanServices.E("Cardholder", payment.Card.Name)
                    + CayanServices.E("AccountNumber", CayanServices.Mask(payment.Card.Number)) + CayanServices.E("PaymentType", CayanServices.CardBrand(payment.Card.Number))
                    + CayanServices.E("EntryMode", keyed ? "MANUAL" : "SWIPE") + CayanServices.E("ErrorMessage", payment.Message)
                    + CayanServices.E("Token", payment.Token) + CayanServices.E("TransactionDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                    + CayanServices.E("TransactionType", type) + CayanServices.E("ResponseType", "SINGLE") + CayanServices.E("ValidationKey", Guid.NewGuid().ToString());
                Order order;
                List<Item> discounts = orders.TryGetValue(transport.OrderNumber, out order) ? order.Items.Where(i => i.Target != null).ToList() : new List<Item>();
                xml += "<AdditionalParameters><AmountDetails>" + CayanServices.E("UserTip", "0") + CayanServices.E("Cashback", "0")
                    + CayanServices.E("Donation", "0") + CayanServices.E("Surcharge", "0");
                if (discounts.Count > 0)
                {
                    xml += "<Discount>" + CayanServices.E("Total", CayanServices.Text(discounts.Sum(i => i.Amount))) + "<DiscountsApplied>";
                    foreach (Item discount in discounts)
                    {
                        xml += "<DiscountApplied>" + CayanServices.E("Amount", CayanServices.Text(discount.Amount)) + CayanServices.E("Type", discount.Category)
                            + CayanServices.E("Message", discount.Description) + "</DiscountApplied>";
                    }
                    xml += "</DiscountsApplied></Discount>";
                }
                return xml + "</AmountDetails></AdditionalParameters>";
            }
        }

        /// <summary>Shows a screen until the customer does something that fits it, presses Cancel, or the POS cancels.</summary>
        static Dictionary<string, string> Prompt(int show, Func<Dictionary<string, string>, bool> fits)
        {
            lock (CayanServices.Sync)
            {
                screen = show;
                posCancel = false;
            }
            try
            {
                for (int wait = 0; wait < 1100; wait++)
                {
                    lock (CayanServices.Sync)
                    {
                        if (posCancel)
                        {
                            return new Dictionary<string, string> { { "PosCancel", "true" } };
                        }
                        Dictionary<string, string> action = customer.FirstOrDefault(a => a.ContainsKey("Cancel") || fits(a));
                        if (action != null)
                        {
                            customer.Remove(action);
                            return action;
                        }
                    }
                    Thread.Sleep(100);
                }
                return new Dictionary<string, string>();
            }
            finally
            {
                lock (CayanServices.Sync)
                {
                    screen = 0;
                    posCancel = false;
                }
            }
        }

        static string Cancelled(Dictionary<string, string> action)
        {
            return action.ContainsKey("PosCancel") ? "POSCANCELLED" : action.ContainsKey("Cancel") ? "USERCANCELLED" : "FAILED";
        }

        /// <summary>The line item actions on the order the request names.</summary>
        static string LineItem(string action, Dictionary<string, string> q)
        {
            string number = CayanServices.Value(q, "Order") ?? "";
            Order order;
            orders.TryGetValue(number, out order);
            if (action == "StartOrder")
            {
                if (order != null && order.Open)
                {
                    return Result("Denied", "Order " + number + " is already started");
                }
                orders[number] = new Order();
                return Result("Success", "Order " + number + " started");
            }
            if (order == null || !order.Open)
            {
                return Result("Denied", "Order " + number + " is not started");
            }
            string target = CayanServices.Value(q, "TargetItemID");
            Item item = order.Items.FirstOrDefault(i => i.Id == target);
            if ((action == "UpdateItem" || action == "DiscountItem" || action == "DeleteItem") && item == null)
            {
                return Result("Denied", "No item " + target + " on order " + number);
            }
            string id = CayanServices.Value(q, "ItemID");
            if ((action == "AddItem" || action == "DiscountItem") && order.Items.Any(i => i.Id == id))
            {
                return Result("Denied", "Item " + id + " is already on order " + number);
            }
            switch (action)
            {
                case "AddItem":
                case "DiscountItem":
                    item = new Item { Id = id ?? (nextItem++).ToString(), Target = action == "DiscountItem" ? target : null };
                    order.Items.Add(item);
                    goto case "UpdateItem";
                case "UpdateItem":
                    item.Amount = CayanServices.Value(q, "Amount") != null ? CayanServices.Money(q["Amount"]) : item.Amount;
                    item.Category = CayanServices.Value(q, "Category") ?? item.Category;
                    item.Description = CayanServices.Value(q, "Description") ?? item.Description;
                    break;
                case "DeleteItem":
                    order.Items.RemoveAll(i => i == item || i.Target == item.Id);
                    break;
                case "DeleteAllItems":
                    order.Items.Clear();
                    break;
                case "UpdateTotal":
                    break;
                case "EndOrder":
                    order.Open = false;
                    return Result("Success", "Order " + number + " ended, paid by " + CayanServices.Value(q, "ExternalPaymentType")
                        + ", " + order.Items.Count + " items, total " + CayanServices.Text(order.Total));
                default:
                    return Result("Error", "Unknown action " + action);
            }
            order.Total = CayanServices.Value(q, "OrderTotal") != null ? CayanServices.Money(q["OrderTotal"]) : order.Total;
            order.Tax = CayanServices.Value(q, "OrderTax") != null ? CayanServices.Money(q["OrderTax"]) : order.Tax;
            return Result("Success", "Order " + number + ": " + order.Items.Count + " items, total " + CayanServices.Text(order.Total)
                + ", tax " + CayanServices.Text(order.Tax));
        }

        static string Result(string status, string message)
        {
            return CayanServices.E("Status", status) + CayanServices.E("ResponseMessage", message);
        }

        static Response Xml(string root, string content)
        {
            return new Response("<?xml version=\"1.0\" encoding=\"utf-8\"?><" + root + ">" + content + "</" + root + ">", "text/xml; charset=utf-8");
        }
    }
}
