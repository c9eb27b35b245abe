/*
 * Tests sales, authorizations, voids, debit purchases and refunds, ACH checks and stored-payer
 * removal against a gateway reached through TransactionClient. Each case starts from New, which
 * gives a fresh processor the merchant token, a random order id, an amount of 25.50 and a keyed
 * card unless the account passed is empty. State asks the gateway about an order with a query
 * request, so a test can check what the gateway recorded as well as what the processor mapped.
 * Tokens from one sale feed later token sales, voids and removal. CutLine makes the gateway drop
 * its reply to the next request for an order, to show how requests whose reply is lost end.
 */
using System;
using System.Net;
using Renvitix;
using Velsatro.Financial.Processing;
using Xunit;
using AccountClass = Merchant.Checks.AccountClass;
using AvsResultType = Merchant.Merchant.AvsResultType;
using CvvResultType = Merchant.Merchant.CvvResultType;
using ResponseType = Merchant.Merchant.ResponseType;

// PayMoverII goes through Renvitix's TransactionClient to the gateway stand-in that the tests'
// App.config names (stubs/Gateways/RenvitixGateway.cs).
public class PayMoverIITests
{
    const string Visa = "4111111111111111";
    const string Token = "velsatro-test";
    /// <summary>
    /// Expiry in MMYY, December two years ahead: in 2025 it is "1227", and Exp.Substring(2) gives
    /// the "27" that track data puts first.
    /// </summary>
    static readonly string Exp = "12" + (DateTime.Now.Year + 2).ToString().Substring(2);
    /// <summary>
    /// Track 2 holds the expiry as year then month, so it reads "=2712101?" after the account
    /// number in 2025.
    /// </summary>
    static readonly string Track2 = ";" + Visa + "=" + Exp.Substring(2) + "12101?";
    /// <summary>
    /// One Random for all tests; Random is not thread-safe and xUnit may run test classes in
    /// parallel, hence the lock below.
    /// </summary>
    static readonly Random random = new Random();

    static PayMoverII New(string account = Visa)
    {
        IProcessor processor = ProcessorBase.ProcessorByType(ChargeEngine.PayMoverII);
        processor.customerName = "Test Customer";
        PayMoverII p = (PayMoverII)processor;
        p.Merchant = Token;
        lock (random)
        {
            // The lower bound of 1 keeps order id 0 out; the result is 1 to int.MaxValue - 1.
            p.OrderId = random.Next(1, int.MaxValue);
        }
        p.Amount = 25.50m;
        p.m_creditCard.Account = account;
        // With no account the card data comes from a swipe, token, debit card or check instead, so
        // no expiry is set either.
        p.m_creditCard.ExpDate = account == "" ? "" : Exp;
        return p;
    }

    static void Approved(PayMoverII p)
    {
        // On failure the message shows both the response type and its text.
        Assert.True(p.m_Response == ResponseType.Approved, p.m_Response + ": " + p.m_sResponseText);
        Assert.Equal("SUCCESSFUL TRANSACTION", p.m_sResponseText);
        Assert.Matches("^[0-9]{6}$", p.m_sApprovalCode);
    }

    static string State(int orderId)
    {
        CreditCardRequest req = new CreditCardRequest();
        // A query request reads an order's payment state, such as "payment_deposited", without
        // changing it.
        req.setChargeType(CreditCardRequest.QUERY_PAYMENT);
        req.setOrderId(orderId.ToString());
        return ((CreditCardResponse)TransactionClient.doTransaction(req, Token)).getState();
    }

    static PayMoverII Debit()
    {
        // Debit data is track 2 plus an encrypted PIN and its key serial number; the credit card
        // account stays empty.
        PayMoverII p = New("");
        p.m_debitCard.TrackII = Track2;
        p.m_debitCard.EncryptedPin = "8F3A1C0B7D2E4F51";
        p.m_debitCard.KeySerialNumber = "FFFF9876543210E00001";
        return p;
    }

    // The gateway does the next request for the order, but its reply never reaches the client.
    internal static void CutLine(int orderId)
    {
        using (WebClient client = new WebClient())
        {
            // A POST with an empty body arms the cut for that one order id.
            client.UploadString("http://127.0.0.1:8701/renvitix/cut?order_id=" + orderId, "");
        }
    }

    [Fact]
    public void Sale_KeyedStoresPayerUnlessMpdOff()
    {
        PayMoverII p = New();
        p.m_creditCard.Address = "1 Main St";
        p.m_creditCard.Zip = "30301";
        p.m_creditCard.CVV2 = "123";
        p.SendSaleRequest();
        Approved(p);
        Assert.True(p.Manual);
        Assert.Equal(AvsResultType.MatchBoth, p.m_AvsResult);
        Assert.Equal(CvvResultType.Match, p.m_CvvResponse);
        // With stored payer data on by default, an approved keyed sale returns a payer token of
        // "P" and digits, also copied onto the card.
        Assert.Matches("^P[0-9]+$", p.PayerIdentifier);
        Assert.Equal(p.PayerIdentifier, p.m_creditCard.PayerIdentifierToken);
        // Secure account number and LastFour both hold the last four digits, and the expiry is
        // kept in MMYY.
        Assert.Equal(new[] { "1111", "1111", Exp }, new[] { p.SecurePrimaryAccountNumber, p.m_creditCard.LastFour, p.m_creditCard.ExpDate });
        Assert.Equal(1, p.MpdResponseCode);
        Assert.Equal("payment_deposited", State(p.OrderId));

        p = New();
        // With UseMPD off no payer token comes back; zip alone gives MatchZip, and CVV2 "12x"
        // gives a mismatch.
        p.UseMPD = false;
        p.m_creditCard.Zip = "30301";
        p.m_creditCard.CVV2 = "12x";
        p.SendSaleRequest();
        Approved(p);
        Assert.Equal("", p.PayerIdentifier);
        Assert.Equal(AvsResultType.MatchZip, p.m_AvsResult);
        Assert.Equal(CvvResultType.Mismatch, p.m_CvvResponse);
    }

    [Fact]
    public void Sale_SwipedAndEncryptedReader()
    {
        PayMoverII p = New("");
        // Track 1 and track 2 are joined in one raw string; after the sale Manual is false and the
        // expiry is stored in MMYY.
        p.m_creditCard.RawData = "%B" + Visa + "^DOE/JANE^" + Exp.Substring(2) + "12101?" + Track2;
        p.m_creditCard.SplitRawIntoTracks();
        p.SendSaleRequest();
        Approved(p);
        Assert.False(p.Manual);
        Assert.Equal(Exp, p.m_creditCard.ExpDate);

        // A reader's swipe: masked tracks, then its encrypted tracks (TDES under the DUKPT key of
        // key serial number FFFF9876543210E00003, from the ANSI X9.24 test key) of card
        // 4111111111111111, expiry 12/49.
        p = New("");
        p.m_creditCard.RawData = "%B4111********1111^DOE/JANE^4912?;4111********1111=4912?|0000|"
            + "93E7D38E6CAA25D449D91DB8B8CB6BE5E87A57620C8E3A4DD8402E9E6F02596C4DB7262BFAAE3F7DB6B01F719AD18315|"
            + "D42C9B86CCB8D0FC5B42F71F405BBB2066AC2F88FC59260943860A1608E07083D8880019F9219D7E||0000|61403000B5A1|B0A1C2D3|S1|FFFF9876543210E00003|C0DE";
        p.m_creditCard.SplitRawIntoTracks();
        p.m_creditCard.ParseTrackIII();
        // ParseTrackIII is what marks the card as encrypted; splitting the raw data alone is not
        // shown doing so.
        Assert.True(p.m_creditCard.IsEncrypted);
        p.SendSaleRequest();
        Approved(p);
        Assert.Equal(new[] { "1111", "1249" }, new[] { p.m_creditCard.LastFour, p.m_creditCard.ExpDate });
    }

    [Fact]
    public void Sale_StoredPayerTokenAndDeclinedCard()
    {
        PayMoverII first = New();
        first.SendSaleRequest();
        Approved(first);

        PayMoverII p = New("");
        // A token sale without the cardholder present is flagged as recurring, returns the same
        // token and fills the expiry from stored data.
        p.cardholderPresent = false;
        p.m_creditCard.PayerIdentifierToken = first.PayerIdentifier;
        p.SecurePrimaryAccountNumber = first.SecurePrimaryAccountNumber;
        p.SendSaleRequest();
        Approved(p);
        Assert.True(p.bRecurringCharge);
        Assert.Equal(first.PayerIdentifier, p.PayerIdentifier);
        Assert.Equal(Exp, p.m_creditCard.ExpDate);

        p = New("");
        p.cardholderPresent = false;
        // A token the gateway never issued ends in Error naming payer_identifier.
        p.m_creditCard.PayerIdentifierToken = "P000000";
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("INVALID REQUEST FIELD: payer_identifier", p.m_sResponseText);

        // With neither card number nor token the sale ends in Error.
        p = New("");
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("Invalid request field: credit card number.", p.m_sResponseText);

        // An account differing from the approved one only in its last digit is declined with no
        // approval code.
        p = New("4111111111111112");
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Declined, p.m_Response);
        Assert.Equal("CARD DECLINED", p.m_sResponseText);
        Assert.Equal("", p.m_sApprovalCode);
    }

    [Fact]
    public void AuthOnly()
    {
        PayMoverII p = New();
        p.AuthOnlyRequest();
        Approved(p);
        // An authorization alone leaves the payment approved, not deposited.
        Assert.Equal("payment_approved", State(p.OrderId));
    }

    [Fact]
    public void Void_EarlierSaleAndUnknownOrder()
    {
        PayMoverII sale = New();
        sale.SendSaleRequest();
        PayMoverII p = New("");
        p.OrderId = sale.OrderId;
        // The void uses the sale's order id and payer token on a fresh instance.
        p.m_creditCard.PayerIdentifierToken = sale.PayerIdentifier;
        p.VoidTransactionRequest();
        Approved(p);
        Assert.Equal("payment_voided", State(sale.OrderId));

        p = New("");
        // New gives a random order id that was never used, so the gateway finds no order.
        p.VoidTransactionRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("INVALID REQUEST FIELD: order_id not found", p.m_sResponseText);
    }

    [Fact]
    public void Debit_PurchaseAndRefund()
    {
        // Purchase and refund each get a new order id; a purchase ends deposited and a refund
        // credited.
        foreach (bool refund in new[] { false, true })
        {
            PayMoverII p = Debit();
            p.SendDebitRequest(refund);
            Approved(p);
            Assert.NotEqual("", p.BatchId);
            Assert.Equal(refund ? "payment_credited" : "payment_deposited", State(p.OrderId));
        }
    }

    [Fact]
    public void Ach_PersonalAndBusinessCheck()
    {
        foreach (AccountClass accountClass in new[] { AccountClass.Personal, AccountClass.Business })
        {
            PayMoverII p = New("");
            // ParseData must succeed and fill the account data before class and names are set;
            // only the business pass has a company name.
            Assert.True(p.m_checks.ParseData("T011000015T123456789A1001"));
            p.m_checks.m_AccountClass = accountClass;
            p.m_checks.m_FirstName = "Ann";
            p.m_checks.m_LastName = "Lee";
            p.m_checks.m_CompanyName = accountClass == AccountClass.Business ? "Lee Storage" : "";
            p.AchRequest();
            Assert.True(p.m_Response == ResponseType.Approved, p.m_sResponseText);
            // An approved ACH debit reports its status as "pending".
            Assert.Equal("pending", p.achTransactionStatus);
        }
    }

    [Fact]
    public void RemoveMPDToken_DeletesStoredPayerOnce()
    {
        PayMoverII p = New();
        p.SendSaleRequest();
        string payer = p.PayerIdentifier;
        p.RemoveMPDToken();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Equal("PAYER DATA DELETED", p.MpdResponseText);
        // Removal keeps PayerIdentifier on the instance, and a second removal of the same token
        // ends in Error.
        Assert.Equal(payer, p.PayerIdentifier);

        p.RemoveMPDToken();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("INVALID REQUEST FIELD: payer_identifier", p.m_sResponseText);

        p = New();
        p.m_creditCard.PayerIdentifierToken = payer;
        p.RemoveMPDToken();
        // A fresh instance with the token but no SecurePrimaryAccountNumber is refused.
        Assert.Equal("Card SPAN required.", p.m_sResponseText);
    }

    [Fact]
    public void FailedSend_QueriesThePaymentByOrder()
    {
        // Sale: the query finds it deposited, and its reply, without payer data, is mapped.
        PayMoverII p = New();
        CutLine(p.OrderId);
        p.SendSaleRequest();
        Approved(p);
        Assert.Equal("", p.PayerIdentifier);

        p = New("4111111111111112");
        // A declined card whose reply was cut still comes out as Declined.
        CutLine(p.OrderId);
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Declined, p.m_Response);

        // Only a deposited payment passes: an authorization found by the query is an error.
        p = New();
        CutLine(p.OrderId);
        p.AuthOnlyRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);

        // A debit purchase whose reply was cut is still approved.
        p = Debit();
        CutLine(p.OrderId);
        p.SendDebitRequest(false);
        Approved(p);
    }
}
