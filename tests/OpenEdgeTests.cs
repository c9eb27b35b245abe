/*
 * Runs one processor type in debug mode through token creation, sales and authorizations by stored
 * payer, voids, ACH debits, debit purchases and refunds, and the hosted pay page. Every instance
 * comes from NewProcessor, so each request starts with the same authentication data and IsDebug
 * on, and no state carries over unless a test copies it. Tokenize makes a payer token whose
 * PayerIdentifier feeds ByToken, which sets only payer, secure account number and amount before a
 * request method is called. Results are read from the instance's response fields after each call.
 * Later requests such as voids and refunds reach earlier ones only through OrderId.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Velsatro.Financial.Processing;
using Xunit;
using ResponseType = Merchant.Merchant.ResponseType;

// OpenEdge in test mode, through the OpenEdge stand-in of stubs/Gateways.
public class OpenEdgeTests
{
    /// <summary>
    /// Two-digit expiry year three years ahead of today, so "12" + Year is a card that is still
    /// valid: in 2025 it is 25 + 3 = 28, giving expiry "1228".
    /// </summary>
    static readonly string Year = (DateTime.Today.Year % 100 + 3).ToString("00");

    /// <summary>
    /// Returns a new instance on every call, so a test can run several requests side by side
    /// without one's response fields leaking into another's.
    /// </summary>
    static OpenEdge NewProcessor()
    {
        // The factory result is cast, so any other type returned for this engine would throw
        // InvalidCastException here rather than fail in a later assertion.
        OpenEdge p = (OpenEdge)ProcessorBase.ProcessorByType(ChargeEngine.OpenEdge);
        p.SetAuthenticationData("merchant-token");
        p.IsDebug = true;
        return p;
    }

    /// <summary>
    /// Tokenizing needs only account and expiry on the card. GenerateToken sets m_Response and, on
    /// approval, PayerIdentifier, which the other tests pass on to ByToken.
    /// </summary>
    static OpenEdge Tokenize(string pan, string expDate)
    {
        OpenEdge p = NewProcessor();
        p.m_creditCard.Account = pan;
        p.m_creditCard.ExpDate = expDate;
        p.GenerateToken("xweb-id", "terminal-id", "auth-key");
        return p;
    }

    /// <summary>
    /// Builds a charge by stored token with no card number: the secure account number passed in is
    /// the card's last four digits, e.g. "5454".
    /// </summary>
    static OpenEdge ByToken(string payer, string span, decimal amount)
    {
        OpenEdge p = NewProcessor();
        p.PayerIdentifier = payer;
        p.SecurePrimaryAccountNumber = span;
        p.Amount = amount;
        return p;
    }

    // The customer's post of the pay page; the query of the address it sends the browser back to.
    static string PayOnPage(string url, string form)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        request.Method = "POST";
        // With redirects off, the page's redirect reply itself comes back, so its Location header
        // can be read instead of the request being sent on to the return address.
        request.AllowAutoRedirect = false;
        request.ContentType = "application/x-www-form-urlencoded";
        // The form string is sent as is, so callers must pass it already URL-encoded.
        byte[] body = Encoding.UTF8.GetBytes(form);
        using (Stream s = request.GetRequestStream())
        {
            s.Write(body, 0, body.Length);
        }
        using (WebResponse response = request.GetResponse())
        {
            // Uri.Query keeps its leading '?'; the string becomes QueryString for ProcessResponse.
            return new Uri(response.Headers["Location"]).Query;
        }
    }

    [Fact]
    public void GenerateTokenGivesAliasAndRefusesExpiredCard()
    {
        // A card expiring in December three years ahead is approved, and the 32-character payer
        // token is also copied onto the card as PayerIdentifierToken.
        OpenEdge p = Tokenize("4111111111111111", "12" + Year);
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Equal(32, p.PayerIdentifier.Length);
        Assert.Equal(p.PayerIdentifier, p.m_creditCard.PayerIdentifierToken);

        // Expiry "0120" is in the past, so the same call declines and leaves PayerIdentifier
        // empty.
        p = Tokenize("4111111111111111", "0120");
        Assert.Equal(ResponseType.Declined, p.m_Response);
        Assert.Equal("Card expired", p.m_sResponseText);
        Assert.True(string.IsNullOrEmpty(p.PayerIdentifier));

        p = NewProcessor();
        // An empty terminal id ends in Error, not Declined, so refusals of input and of the card
        // are told apart.
        p.GenerateToken("xweb-id", "", "auth-key");
        Assert.Equal(ResponseType.Error, p.m_Response);
    }

    [Fact]
    public void SaleAndAuthByStoredTokenAndUnknownTokenDeclined()
    {
        string payer = Tokenize("5454545454545454", "12" + Year).PayerIdentifier;
        OpenEdge sale = ByToken(payer, "5454", 12.34M);
        sale.SendSaleRequest();
        Assert.Equal(ResponseType.Approved, sale.m_Response);
        Assert.True(sale.OrderId > 0);
        Assert.Equal(12.34M, sale.Amount);
        // After a token sale the card's Account holds a masked number, the first six and last four
        // digits joined by "...", and the receipt carries the transaction type and approval code.
        Assert.Equal("545454...5454", sale.m_creditCard.Account);
        Assert.Contains("Trans Type: Sale", sale.m_creditCard.ReceiptInfo);
        Assert.Contains("Approval Code: " + sale.m_sApprovalCode, sale.m_creditCard.ReceiptInfo);

        OpenEdge auth = ByToken(payer, "5454", 5M);
        auth.AuthOnlyRequest();
        Assert.Equal(ResponseType.Approved, auth.m_Response);
        // Each approved request gets its own order id, so the authorization's differs from the
        // sale's.
        Assert.NotEqual(sale.OrderId, auth.OrderId);
        Assert.Contains("Trans Type: Authorization", auth.m_creditCard.ReceiptInfo);

        // A well-formed 32-character token that was never issued is declined rather than treated
        // as an Error.
        OpenEdge unknown = ByToken("0123456789abcdef0123456789abcdef", "5454", 12.34M);
        unknown.SendSaleRequest();
        Assert.Equal(ResponseType.Declined, unknown.m_Response);

        // A zero sale is cancelled without a request.
        OpenEdge zero = ByToken(payer, "5454", 0M);
        zero.SendSaleRequest();
        Assert.Equal(ResponseType.Cancelled, zero.m_Response);
        Assert.Null(zero.FullResponse);
    }

    [Fact]
    public void VoidsEarlierOrderOnce()
    {
        // A void needs only the order id, set on a fresh instance with no card or amount.
        OpenEdge sale = ByToken(Tokenize("4111111111111111", "12" + Year).PayerIdentifier, "1111", 8M);
        sale.SendSaleRequest();
        OpenEdge cancel = NewProcessor();
        cancel.OrderId = sale.OrderId;
        cancel.VoidTransactionRequest();
        Assert.Equal(ResponseType.Approved, cancel.m_Response);
        Assert.Contains("Trans Type: Void", cancel.m_creditCard.ReceiptInfo);

        // A second void of the same order is refused, so a void cannot be repeated.
        OpenEdge again = NewProcessor();
        again.OrderId = sale.OrderId;
        again.VoidTransactionRequest();
        Assert.Equal(ResponseType.Error, again.m_Response);
        Assert.StartsWith("TRANSACTION NOT POSSIBLE", again.m_sResponseText);

        // A void on the sale's own instance goes to the gateway as well.
        sale.VoidTransactionRequest();
        Assert.Equal(ResponseType.Error, sale.m_Response);
    }

    [Fact]
    public void AchDebitByAccountThenByStoredPayer()
    {
        OpenEdge p = NewProcessor();
        p.m_checks.m_RoutingNumber = "021000021";
        p.m_checks.m_AccountNumber = "123456789";
        p.m_checks.m_FirstName = "Ann";
        p.m_checks.m_LastName = "Lee";
        // The first debit is by bank account with the WEB condition code; the stored-payer debit
        // below uses PPD.
        p.AchTransactionConditionCode = OpenEdge.EnumAchTransactionConditionCode.WEB_EcommerceAchPayment;
        p.Amount = 20M;
        p.AchRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        // Approval also issues a payer token and puts the account's last four digits in the card's
        // LastFour: "123456789" gives "6789".
        Assert.Equal("6789", p.m_creditCard.LastFour);
        Assert.Contains("Trans Type: ACH Debit", p.m_checks.ReceiptInfo);

        // The token from the account debit is reused, with the account's last four as the secure
        // account number.
        OpenEdge stored = ByToken(p.PayerIdentifier, "6789", 15M);
        stored.AchTransactionConditionCode = OpenEdge.EnumAchTransactionConditionCode.PPD_PrearrangedPayment;
        stored.AchRequest();
        Assert.Equal(ResponseType.Approved, stored.m_Response);
        Assert.Equal(15M, stored.Amount);

        OpenEdge bad = NewProcessor();
        // A routing number differing from the accepted one in its last digit ends in Error, with
        // the field named in the text.
        bad.m_checks.m_RoutingNumber = "021000022";
        bad.m_checks.m_AccountNumber = "123456789";
        bad.AchTransactionConditionCode = OpenEdge.EnumAchTransactionConditionCode.WEB_EcommerceAchPayment;
        bad.Amount = 20M;
        bad.AchRequest();
        Assert.Equal(ResponseType.Error, bad.m_Response);
        Assert.Equal("INVALID REQUEST FIELD: routing_number", bad.m_sResponseText);
    }

    [Fact]
    public void DebitPurchaseThenRefundUpToPurchase()
    {
        string payer = Tokenize("4111111111111111", "12" + Year).PayerIdentifier;
        OpenEdge purchase = ByToken(payer, "1111", 30M);
        // false selects a purchase and true a refund; a refund points at its purchase through
        // OrderId.
        purchase.SendDebitRequest(false);
        Assert.Equal(ResponseType.Approved, purchase.m_Response);
        Assert.Equal(30M, purchase.Amount);

        OpenEdge refund = ByToken(payer, "1111", 10M);
        refund.OrderId = purchase.OrderId;
        refund.SendDebitRequest(true);
        Assert.Equal(ResponseType.Approved, refund.m_Response);

        OpenEdge over = ByToken(payer, "1111", 25M);
        over.OrderId = purchase.OrderId;
        // A second refund of 25 against the purchase of 30 is refused; with 10 already refunded
        // the total would be 35.
        over.SendDebitRequest(true);
        Assert.Equal(ResponseType.Error, over.m_Response);
    }

    [Fact]
    public void HostedPagePaymentIsReadBackByQuery()
    {
        // A random order id keeps repeated runs apart; the exclusive upper bound int.MaxValue - 1
        // leaves room for orderId + 1 below without overflow.
        int orderId = new Random().Next(1000000, int.MaxValue - 1);
        OpenEdge p = NewProcessor();
        string url = p.GetHostedUrl(false, 25M, orderId, "https://shop.example/return");
        Assert.StartsWith("https://ws.test.renvitix.com/HostPayService/v1/hostpay/paypage/", url);

        // The page is posted as a customer would fill it in, and the query it redirects with
        // carries the order, amount, name, zip and payer token that ProcessResponse reads.
        p.QueryString = PayOnPage(url, "card_number=4111111111111111&expire_month=12&expire_year=" + Year
            + "&bill_first_name=Ann&bill_last_name=Lee&bill_postal_code=30301");
        p.ProcessResponse();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Equal(orderId, p.OrderId);
        Assert.Equal(25M, p.Amount);
        Assert.Equal("Ann Lee", p.customerName);
        Assert.Equal("30301", p.m_creditCard.Zip);
        Assert.Equal(32, p.PayerIdentifier.Length);

        // A card declined on the page: the query succeeds, the original payment is declined, and
        // a name typed as one word is split at its capital.
        OpenEdge declined = NewProcessor();
        url = declined.GetHostedUrl(false, 25M, orderId + 1, "https://shop.example/return");
        // Month 01 of year 20 is a past expiry, which is why the card is declined.
        declined.QueryString = PayOnPage(url, "card_number=4111111111111111&expire_month=01&expire_year=20&bill_first_name=AnnLee");
        declined.ProcessResponse();
        Assert.Equal(ResponseType.Declined, declined.m_Response);
        Assert.Equal("Ann Lee", declined.customerName);

        OpenEdge noReturn = NewProcessor();
        // Without a return address no URL is built: the call returns an empty string and explains
        // why in the response text.
        Assert.Equal("", noReturn.GetHostedUrl(false, 25M, orderId, ""));
        Assert.Equal("Missing UrlAfterHostedPage", noReturn.m_sResponseText);
    }
}
