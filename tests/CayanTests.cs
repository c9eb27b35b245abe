/*
 * Runs the Cayan processor end to end through its device, online and hosted-page paths. Each test
 * builds a configured instance with New and queues the customer's device action with Customer. It
 * then makes one Send or request call and checks the fields the instance fills: m_Response,
 * m_sResponseText, card data and tokens. Customer is called before the call it answers. The cancel
 * test is the exception: it runs a sale on a worker task and cancels it from a second instance.
 * Some state lives at the services, such as a device sale's token that a later online sale and
 * void reuse by order id.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Velsatro.Financial.Processing;
using Xunit;
using AvsResultType = Merchant.Merchant.AvsResultType;
using CvvResultType = Merchant.Merchant.CvvResultType;
using ResponseType = Merchant.Merchant.ResponseType;

// Cayan reaches its card device on port 8080 of DeviceIpAddress (the CayanDevice stand-in here) and
// its Credit, Transport and Reporting services at the endpoints of tests/App.config (CayanServices).
// The customer's side of the device (presenting a card, signing, pressing Cancel) is queued on the
// stand-in's /customer address before the processor asks for it.
public class CayanTests
{
    /// <summary>
    /// Expiry two years ahead in MMyy form, so every test card is in date whenever the suite runs.
    /// For example, a run in March 2025 gives "0327".
    /// </summary>
    static readonly string Exp = DateTime.Now.AddYears(2).ToString("MMyy");

    /// <summary>
    /// Builds the processor through the ProcessorByType factory; the explicit cast throws
    /// InvalidCastException if the factory returns another type. Passing false leaves
    /// DeviceIpAddress null, and every test named Online or HostedPage uses New(false).
    /// </summary>
    static Cayan New(bool device = true)
    {
        Cayan c = (Cayan)ProcessorBase.ProcessorByType(ChargeEngine.Cayan);
        c.SetAuthenticationData("Storage Co", "1001", "KEY-1001");
        c.FacilityNameDisplayedToCustomer = "Storage Co";
        c.ClerkId = "7";
        c.DeviceIpAddress = device ? "127.0.0.1" : null;
        return c;
    }

    /// <summary>
    /// The action is appended as the raw query string, so values must already be URL-encoded, as in
    /// JANE%20DOE. DownloadString throws WebException if the request fails, which stops the test
    /// before the processor call.
    /// </summary>
    static void Customer(string action)
    {
        using (WebClient client = new WebClient())
        {
            client.DownloadString("http://127.0.0.1:8080/customer?" + action);
        }
    }

    /// <summary>
    /// The failure message carries the response type and its text, so a refusal shows why it
    /// happened rather than only that the flag was false.
    /// </summary>
    static void Approved(Cayan c)
    {
        Assert.True(c.m_Response == ResponseType.Approved, c.m_Response + ": " + c.m_sResponseText);
    }

    /// <summary>
    /// By default the customer presents the Visa test card with a name and an in-date expiry. A
    /// non-null customer string replaces that whole action, so the decline and cancel cases send
    /// only what they need.
    /// </summary>
    static Cayan DeviceSale(int order, decimal amount, string customer = null)
    {
        Cayan c = New();
        c.OrderId = order;
        c.Amount = amount;
        Customer(customer ?? "Card=4111111111111111&Name=JANE%20DOE&Exp=" + Exp);
        c.SendSaleRequest();
        return c;
    }

    [Fact]
    public void DeviceSale_ApprovedWithToken_DeclinedCards_CancelledByCustomer()
    {
        Cayan c = DeviceSale(101, 25.50m);
        Approved(c);
        Assert.Equal(25.50m, c.Amount);
        Assert.Equal("1111", c.m_creditCard.LastFour);
        Assert.Equal("JANE DOE", c.m_creditCard.Name);
        Assert.Equal(CardType.Visa, c.m_creditCard.CardTypeFromDevice);
        // After a device sale, PayerIdentifier holds a twelve-digit token; a later online test
        // sells and voids against such a token.
        Assert.Matches("^[0-9]{12}$", c.PayerIdentifier);
        Assert.Equal(Cayan.EmvInitiateResponseSchema.TransactionResultTransactionType.SALE, c.ResponsePayment.TransactionResult.TransactionType);
        Assert.NotEmpty(c.m_sApprovalCode);
        // Each ReceiptInfo line ends with Environment.NewLine, so these checks also pin the line
        // ending. The card number appears only as its last four digits after three dots.
        Assert.Contains("Approval Code: " + c.m_sApprovalCode + Environment.NewLine, c.m_creditCard.ReceiptInfo);
        Assert.Contains("Card Number: ...1111" + Environment.NewLine, c.m_creditCard.ReceiptInfo);

        // This number differs from the approved card only in its last digit, which makes it fail
        // the Luhn check; the decline text is checked word for word.
        c = DeviceSale(102, 10m, "Card=4111111111111112&Exp=" + Exp);
        Assert.Equal(ResponseType.Declined, c.m_Response);
        Assert.Equal("Invalid card number", c.m_sResponseText);

        // Cancel=true is the customer pressing Cancel. The device result UserCancelled comes back
        // as ResponseType.Cancelled.
        c = DeviceSale(103, 10m, "Cancel=true");
        Assert.Equal(ResponseType.Cancelled, c.m_Response);
        Assert.Equal(Cayan.EmvInitiateResponseSchema.TransactionResultStatus.UserCancelled, c.ResponsePayment.TransactionResult.Status);
    }

    [Fact]
    public void KeyedSale_OnDeviceKeyedEntryScreen()
    {
        Cayan c = New();
        c.OrderId = 111;
        c.Amount = 8.25m;
        // Keyed=true makes the device take the number on its keyed entry screen, so EntryMode is
        // MANUAL, and the 5454 number is typed as MasterCard.
        Customer("Keyed=true&Card=5454545454545454&Name=SAM%20LEE&Exp=" + Exp);
        c.SendKeyedSaleRequest();
        Approved(c);
        Assert.Equal(Cayan.Enum_ResponseKeyedSale.Success, c.ResponseKeyedSale);
        Assert.Equal(Cayan.EmvInitiateResponseSchema.TransactionResultEntryMode.MANUAL, c.ResponsePayment.TransactionResult.EntryMode);
        Assert.Equal(CardType.MasterCard, c.m_creditCard.CardTypeFromDevice);
        Assert.Equal(8.25m, c.Amount);
    }

    [Fact]
    public void Signature_AfterSale_GivesBitmap()
    {
        Cayan c = DeviceSale(121, 5m);
        // Points are x,y pairs joined by semicolons. m_sResponseText gives them back as ^x,y per
        // point followed by ^~, so three points become "^10,20^11,21^40,60^~".
        Customer("Sign=10,20;11,21;40,60");
        c.SendSignatureRequest("Receipt", "Please sign");
        Approved(c);
        Assert.Equal("^10,20^11,21^40,60^~", c.m_sResponseText);
        // A black pixel sits just past the last point. A pixel well off the strokes reads as ARGB
        // 0, so the bitmap background is fully transparent rather than white.
        Assert.Equal(System.Drawing.Color.Black.ToArgb(), c.SignatureBmp.GetPixel(41, 61).ToArgb());
        Assert.Equal(0, c.SignatureBmp.GetPixel(30, 30).ToArgb());

        // Without an earlier payment on the instance.
        c = New();
        // A signature needs no earlier payment on the instance; a single point comes back as
        // "^1,2^~".
        Customer("Sign=1,2");
        c.SendSignatureRequest("Receipt", "Please sign");
        Assert.Equal("^1,2^~", c.m_sResponseText);
    }

    [Fact]
    public void Agreement_AcceptedOrDeclined()
    {
        Cayan c = DeviceSale(131, 5m);
        // An accepted agreement is Approved with an empty response text, while Agree=false below
        // maps to Declined.
        Customer("Agree=true");
        c.SendGetAgreementRequest("Lease", "Rental agreement", "I agree to the terms of the lease.", "Accept", "Decline");
        Approved(c);
        Assert.Equal("", c.m_sResponseText);
        // Without an earlier payment on the instance.
        c = New();
        Customer("Agree=false");
        c.SendGetAgreementRequest("Lease", "Rental agreement", "I agree to the terms of the lease.", "Accept", "Decline");
        Assert.Equal(ResponseType.Declined, c.m_Response);
    }

    [Fact]
    public void LineItems_BuildOrder_DiscountReportedWithPayment_EndOrder()
    {
        Cayan c = New();
        c.OrderId = 141;
        // An item added before SendLineItemStartOrderRequest is Denied, and the text names the
        // order id.
        c.SendLineItemAddItem(new Cayan.LineItem.Add.Request.Required { Amount = 1m, Description = "Lock", Quantity = 1 }, new Cayan.LineItem.Add.Request.Optional());
        Assert.Equal(Cayan.LineItem.Enum_Response.Denied, c.ResponseLineItem);
        Assert.Equal("Order 141 is not started", c.m_sResponseText);

        c.SendLineItemStartOrderRequest();
        Assert.Equal(Cayan.LineItem.Enum_Response.Success, c.ResponseLineItem);
        // OrderTotal is supplied by the caller, not summed by the processor, so each call passes
        // the running total: 10, then 10 + 5 = 15.
        c.SendLineItemAddItem(new Cayan.LineItem.Add.Request.Required { Amount = 10m, Description = "Rent", Quantity = 1, OrderTotal = 10m },
            new Cayan.LineItem.Add.Request.Optional { ItemID = "1" });
        c.SendLineItemAddItem(new Cayan.LineItem.Add.Request.Required { Amount = 5m, Description = "Lock", Quantity = 1, OrderTotal = 15m },
            new Cayan.LineItem.Add.Request.Optional { ItemID = "2" });
        // Raising item 2 from 5 to 6 makes the total 10 + 6 = 16, which the reported text confirms
        // for two items.
        c.SendLineItemUpdate(new Cayan.LineItem.Update.Request.Required { TargetItemID = "2", OrderTotal = 16m }, new Cayan.LineItem.Update.Request.Optional { Amount = 6m, Description = "Disc lock" });
        Assert.Equal("Order 141: 2 items, total 16.00, tax 0.00", c.m_sResponseText);
        // An update naming an unknown item id is Denied.
        c.SendLineItemUpdate(new Cayan.LineItem.Update.Request.Required { TargetItemID = "9", OrderTotal = 16m }, new Cayan.LineItem.Update.Request.Optional());
        Assert.Equal(Cayan.LineItem.Enum_Response.Denied, c.ResponseLineItem);
        // The discount is an item of its own (id 3) aimed at item 1. It raises the count to three
        // and the total to 16 − 1.50 = 14.50.
        c.SendLineItemDiscount(new Cayan.LineItem.Discount.Request.Required { ItemID = "3", TargetItemID = "1", Amount = 1.50m, Description = "First month", OrderTotal = 14.50m },
            new Cayan.LineItem.Discount.Request.Optional());
        Assert.Equal("Order 141: 3 items, total 14.50, tax 0.00", c.m_sResponseText);
        // An update that names only the description keeps the item's amount.
        c.SendLineItemUpdate(new Cayan.LineItem.Update.Request.Required { TargetItemID = "3", OrderTotal = 14.50m }, new Cayan.LineItem.Update.Request.Optional { Description = "First month off" });

        Customer("Card=4111111111111111&Exp=" + Exp);
        // The payment amount is set equal to the order total the line items reached.
        c.Amount = 14.50m;
        c.SendSaleRequest();
        Approved(c);
        // The discount rows come back with the payment. The description shows the later update,
        // while the amount stays 1.50.
        Assert.Equal(1.50m, c.DiscountsList.Rows[0]["Amount"]);
        Assert.Equal("First month off", c.DiscountsList.Rows[0]["Description"]);
        // A second payment on the instance lists the discounts again.
        Customer("Card=4111111111111111&Exp=" + Exp);
        c.SendSaleRequest();
        Approved(c);
        // The second payment still reports one row, so the list is rebuilt for each payment rather
        // than appended to.
        Assert.Equal(1, c.DiscountsList.Rows.Count);

        // Deleting item 1 also removes the discount aimed at it. One item remains, item 2 at 6,
        // and the total is 6.00.
        c.SendLineItemDelete(new Cayan.LineItem.Delete.Request.Required { TargetItemID = "1", OrderTotal = 6m });
        Assert.Equal("Order 141: 1 items, total 6.00, tax 0.00", c.m_sResponseText);
        c.SendLineItemDeleteAll(new Cayan.LineItem.DeleteAll.Request.Required());
        // With no items left, UpdateTotal still sets the total and tax the order reports: 2.00 and
        // 0.10.
        c.SendLineItemUpdateTotal(new Cayan.LineItem.UpdateTotal.Request.Required { OrderTotal = 2m, OrderTax = 0.10m });
        Assert.Equal("Order 141: 0 items, total 2.00, tax 0.10", c.m_sResponseText);
        c.SendLineItemEndOrder(new Cayan.LineItem.EndOrder.Request.Required { ExternalPaymentType = Cayan.LineItem.Enum_ExternalPaymentType.Cash });
        Assert.Equal(Cayan.LineItem.Enum_Response.Success, c.ResponseLineItem);
        // StartsWith leaves room for whatever text follows the payment type.
        Assert.StartsWith("Order 141 ended, paid by Cash", c.m_sResponseText);
    }

    [Fact]
    public void CancelInProgress_AndStatusCheck()
    {
        Cayan sale = New();
        sale.OrderId = 151;
        sale.Amount = 5m;
        // No customer action is queued, so the sale stays waiting for a card and does not return.
        // It runs on a worker task while a second instance checks status and cancels.
        Task pending = Task.Run(() => sale.SendSaleRequest());
        Cayan pos = New();
        // Polls at most ten status checks until screen 2 appears. If it never does, the loop just
        // ends and the description assertion fails.
        for (int i = 0; i < 10 && pos.CED_CurrentScreen != 2; i++)
        {
            pos.SendStatusCheck();
        }
        Assert.Equal("main payment collection", pos.CED_CurrentScreenDescription);
        Assert.False(string.IsNullOrEmpty(pos.CED_SerialNumber));

        // A cancel from the second instance ends the pending sale with status PosCancelled, which
        // maps to ResponseType.Cancelled once the task is waited on.
        pos.SendCancelRequest();
        Assert.Equal(Cayan.Enum_ResponseCancel.Cancelled, pos.ResponseCancel);
        pending.Wait();
        Assert.Equal(ResponseType.Cancelled, sale.m_Response);
        Assert.Equal(Cayan.EmvInitiateResponseSchema.TransactionResultStatus.PosCancelled, sale.ResponsePayment.TransactionResult.Status);

        // With nothing in progress, a second cancel is Denied and the device reports its idle
        // screen.
        pos.SendCancelRequest();
        Assert.Equal(Cayan.Enum_ResponseCancel.Denied, pos.ResponseCancel);
        pos.SendStatusCheck();
        Assert.Equal("idle screen", pos.CED_CurrentScreenDescription);
    }

    [Fact]
    public void Online_AuthOnlyKeyedAndByVaultToken()
    {
        // With no device address, the card comes from the m_creditCard fields. The matching
        // address and zip give MatchBoth, and the CVV2 gives Match.
        Cayan c = New(false);
        c.OrderId = 161;
        c.Amount = 20m;
        c.m_creditCard.Account = "4111111111111111";
        c.m_creditCard.ExpDate = Exp;
        c.m_creditCard.Name = "JANE DOE";
        c.m_creditCard.Address = "1 Main St";
        c.m_creditCard.Zip = "12345";
        c.m_creditCard.CVV2 = "123";
        c.AuthOnlyRequest();
        Approved(c);
        Assert.Equal(AvsResultType.MatchBoth, c.m_AvsResult);
        Assert.Equal(CvvResultType.Match, c.m_CvvResponse);
        Assert.Equal(CardType.Visa, c.m_creditCard.CardTypeFromDevice);
        string token = c.PayerIdentifier;

        c = New(false);
        c.OrderId = 162;
        c.Amount = 30m;
        // A fresh instance carrying only the token and an amount authorizes, and the token is left
        // unchanged.
        c.PayerIdentifier = token;
        c.AuthOnlyRequest();
        Approved(c);
        Assert.Equal(token, c.PayerIdentifier);

        // A malformed token is an Error rather than a Decline, and the text quotes the token.
        c.PayerIdentifier = "123";
        c.AuthOnlyRequest();
        Assert.Equal(ResponseType.Error, c.m_Response);
        Assert.Equal("Invalid token: 123", c.m_sResponseText);

        c = New(false);
        c.OrderId = 163;
        // No amount is set here; the Luhn-failing number is declined with the same text as on the
        // device.
        c.m_creditCard.Account = "4111111111111112";
        c.m_creditCard.ExpDate = Exp;
        c.AuthOnlyRequest();
        Assert.Equal(ResponseType.Declined, c.m_Response);
        Assert.Equal("Invalid card number", c.m_sResponseText);
    }

    [Fact]
    public void Online_RepeatSaleOfDeviceToken_ThenVoidOnce()
    {
        // The token from a device sale pays an online sale on a fresh instance. The card's last
        // four are recovered from the token alone.
        string token = DeviceSale(171, 9m).PayerIdentifier;
        Cayan c = New(false);
        c.OrderId = 172;
        c.Amount = 12.50m;
        c.PayerIdentifier = token;
        c.SendSaleRequest();
        Approved(c);
        Assert.Equal("1111", c.m_creditCard.LastFour);

        c = New(false);
        c.OrderId = 172;
        // The void instance knows only the order id. After approval it holds the sale's amount and
        // token, read back from the approved transaction for that invoice.
        c.VoidTransactionRequest();
        Approved(c);
        Assert.Equal(12.50m, c.Amount);
        Assert.Equal(token, c.PayerIdentifier);
        // Voiding the same invoice again finds no approved transaction and reports an Error naming
        // the invoice.
        c.VoidTransactionRequest();
        Assert.Equal(ResponseType.Error, c.m_Response);
        Assert.Equal("No approved transaction to void for invoice 172", c.m_sResponseText);
    }

    [Fact]
    public void HostedPage_ProcessResponse_DetailsByTransportKey()
    {
        Cayan c = New(false);
        // The URL ends with transportKey= and a Guid that later identifies this payment.
        string url = c.GetHostedUrl(false, 42m, 181, "http://127.0.0.1/back");
        Assert.StartsWith("https://transport.merchantware.net/v4/TransportWeb.aspx?transportKey=", url);
        string page;
        using (WebClient client = new WebClient())
        {
            client.Headers["Content-Type"] = "application/x-www-form-urlencoded";
            // Posts the card form as a browser would. The returned page carries a redirect whose
            // url= value, cut at the next double quote and HTML-decoded, is the return address
            // with the results in its query.
            page = client.UploadString(url, "CardNumber=4111111111111111&ExpDate=" + Exp + "&Cardholder=JANE+DOE&Address=1+Main+St&ZipCode=12345&CVV=123");
        }
        Uri back = new Uri(WebUtility.HtmlDecode(Regex.Match(page, "url=([^\"]*)").Groups[1].Value));

        Cayan r = New(false);
        // Substring(1) drops the leading '?', and the query is unescaped before ProcessResponse
        // reads the order, name, last four, AVS result and token from it.
        r.QueryString = Uri.UnescapeDataString(back.Query.Substring(1));
        r.ProcessResponse();
        Approved(r);
        Assert.Equal(181, r.OrderId);
        Assert.Equal("DOE", r.m_creditCard.LastName);
        Assert.Equal("1111", r.SecurePrimaryAccountNumber);
        Assert.Equal(AvsResultType.MatchBoth, r.m_AvsResult);
        Assert.Matches("^[0-9]{12}$", r.PayerIdentifier);

        // The key is the text after the first '=' in the URL. The details give the amount 42 and
        // an approval code equal to the AuthCode in the return query, and an unknown Guid gives
        // "Invalid TransportKey".
        r.GetDetailsByTransportKey(new Guid(url.Substring(url.IndexOf('=') + 1)));
        Approved(r);
        Assert.Equal(42m, r.Amount);
        Assert.Equal(r.m_sApprovalCode, Regex.Match(back.Query, "AuthCode=([0-9]+)").Groups[1].Value);
        r.GetDetailsByTransportKey(Guid.NewGuid());
        Assert.Equal(ResponseType.Error, r.m_Response);
        Assert.Equal("Invalid TransportKey", r.m_sResponseText);
    }
}
