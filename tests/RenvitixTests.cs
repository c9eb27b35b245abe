/*
 * Drives the Renvitix client library. The helpers build requests through its setters, and Do sends
 * them with a merchant token and casts the reply to the response type the test expects. Each
 * transaction gets a fresh order id from NewId, and follow-up requests (credit, capture, void,
 * query) refer back to it with the same id. The batch test passes its own NewId as the token, so
 * its totals count only its own transactions. Gift-card, country-code and field-validation tests
 * check library behaviour and the replies' codes and texts.
 */
using System;
using System.Globalization;
using Renvitix;
using Xunit;

// Every transaction goes through TransactionClient.doTransaction to the gateway stand-in that the
// tests' App.config names (Gateways.exe); gift cards go to MockTransactionClient (pre-integration).
public class RenvitixTests
{
    const string Token = "velsatro-test";
    const string Visa = "4111111111111111";
    /// <summary>
    /// Year is two years ahead, so the expiry is always in the future.
    /// </summary>
    static readonly string Year = (DateTime.Now.Year + 2).ToString();
    /// <summary>
    /// With Year "2027" this gives ";4111111111111111=2712101?". The four digits after '=' are
    /// YYMM, 2712, matching the December expiry the card helpers set.
    /// </summary>
    static readonly string Track2 = ";" + Visa + "=" + Year.Substring(2) + "12101?";

    static string NewId()
    {
        // Builds a 13-character id, "T" plus twelve hex digits, unique enough that orders from
        // earlier runs do not collide.
        return "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
    }

    static T Do<T>(TransactionRequest request, string token = Token) where T : TransactionResponse
    {
        // The cast throws InvalidCastException if the reply is not the expected type, which fails
        // the test at that point.
        return (T)TransactionClient.doTransaction(request, token);
    }

    static CreditCardRequest Card(string chargeType, string orderId, double total = -1, string number = Visa)
    {
        CreditCardRequest req = new CreditCardRequest();
        req.setChargeType(chargeType);
        req.setOrderId(orderId);
        // A total of zero or below, the default -1 included, leaves out the card fields. Follow-up
        // requests then carry only the charge type and order id.
        if (total > 0)
        {
            req.setCreditCardNumber(number);
            req.setExpireMonth("12");
            req.setExpireYear(Year);
            req.setChargeTotal(total);
        }
        return req;
    }

    static AchRequest Ach(string chargeType, string orderId, double total = 0, string routing = "011000015")
    {
        AchRequest req = new AchRequest();
        req.setChargeType(chargeType);
        req.setOrderId(orderId);
        // As with Card, no positive total means a follow-up request with only the charge type and
        // order id.
        if (total > 0)
        {
            req.setRoutingNumber(routing);
            req.setAccountNumber("123456789");
            req.setAccountType(AchRequest.ACCOUNT_TYPE_CHECKING);
            req.setChargeTotal(total);
        }
        return req;
    }

    static AchBatchRequest Batch(string action, string batchId)
    {
        AchBatchRequest req = new AchBatchRequest();
        req.setAction(action);
        req.setBatchId(batchId);
        return req;
    }

    [Fact]
    public void CreditCardSaleAuthCaptureVoidCreditQuery()
    {
        string sale = NewId(), auth = NewId();
        // A sale is captured at once: its state is payment_deposited, and the amount comes back as
        // text with two decimals, "40.00".
        CreditCardResponse res = Do<CreditCardResponse>(Card(CreditCardRequest.SALE, sale, 40));
        Assert.Equal(ResponseCodes.SUCCESSFUL_TRANSACTION, res.getResponseCode());
        Assert.Equal("payment_deposited", res.getState());
        Assert.Equal("40.00", res.getCapturedAmount());
        Assert.NotEqual("", res.getBankApprovalCode());

        // A partial credit against the sale's order id leaves it deposited, with the credited
        // amount shown on query.
        Assert.Equal("15.00", Do<CreditCardResponse>(Card(CreditCardRequest.CREDIT, sale, 15)).getCreditedAmount());
        res = Do<CreditCardResponse>(Card(CreditCardRequest.QUERY_PAYMENT, sale));
        Assert.Equal("payment_deposited", res.getState());
        Assert.Equal("15.00", res.getCreditedAmount());

        Assert.Equal("payment_approved", Do<CreditCardResponse>(Card(CreditCardRequest.AUTH, auth, 30)).getState());
        // Capture carries no amount and takes the full 30 authorized. Voiding is allowed once,
        // after which a second void is illegal, and querying an unknown order is an invalid field.
        res = Do<CreditCardResponse>(Card(CreditCardRequest.CAPTURE, auth));
        Assert.Equal("payment_deposited", res.getState());
        Assert.Equal("30.00", res.getCapturedAmount());
        Assert.Equal("payment_voided", Do<CreditCardResponse>(Card(CreditCardRequest.VOID, auth)).getState());
        Assert.Equal(ResponseCodes.ILLEGAL_TRANSACTION_REQUEST, Do<CreditCardResponse>(Card(CreditCardRequest.VOID, auth)).getResponseCode());
        Assert.Equal(ResponseCodes.INVALID_REQUEST_FIELD, Do<CreditCardResponse>(Card(CreditCardRequest.QUERY_PAYMENT, NewId())).getResponseCode());

        // Under a culture that writes decimals with a comma, the total still goes out with a point,
        // and a total given as text is read with a point.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Setting CurrentCulture affects only this thread. The finally block puts it back so later
        // code on the thread sees the original culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal("12.50", Do<CreditCardResponse>(Card(CreditCardRequest.SALE, NewId(), 12.5)).getCapturedAmount());
            CreditCardRequest typed = Card(CreditCardRequest.SALE, NewId(), 1);
            // The text total replaces the numeric 1 given to the helper, so 12.50 is what gets
            // charged.
            typed.setChargeTotal("12.50");
            Assert.Equal("12.50", Do<CreditCardResponse>(typed).getCapturedAmount());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void CreditCardFailingLuhnIsDeclined()
    {
        CreditCardResponse res = Do<CreditCardResponse>(Card(CreditCardRequest.SALE, NewId(), 10, "4111111111111112"));
        Assert.Equal(ResponseCodes.CREDIT_CARD_DECLINED, res.getResponseCode());
        Assert.Equal("payment_declined", res.getState());
        // A declined payment has an empty bank approval code.
        Assert.Equal("", res.getBankApprovalCode());
    }

    [Fact]
    public void AdditionalFieldsGoIntoThePostByName()
    {
        CreditCardRequest req = Card(CreditCardRequest.SALE, NewId(), 5);
        req.setAdditionalField(new AdditionalField("lane", "7"));
        // A value containing '&' still reaches the gateway and succeeds as one field.
        req.setAdditionalField(new AdditionalField("clerk", "Ann & Bob"));
        Assert.Equal("clerk", req.getAdditionalField("clerk").getName());
        // A second field with an existing name throws at set time with INVALID_REQUEST_FIELD,
        // before anything is sent.
        Assert.Equal(ResponseCodes.INVALID_REQUEST_FIELD, Assert.Throws<TransactionProtocolException>(() => req.setAdditionalField(new AdditionalField("lane", "8"))).getResponseCode());
        Assert.Equal(ResponseCodes.SUCCESSFUL_TRANSACTION, Do<CreditCardResponse>(req).getResponseCode());
    }

    [Fact]
    public void AchDebitCreditVoidQuery()
    {
        string debit = NewId(), credit = NewId();
        // ACH debits and credits stay pending, and the amount comes back as "120.50". The credit
        // is voided once, while the debit still queries as pending.
        AchResponse res = Do<AchResponse>(Ach(AchRequest.DEBIT, debit, 120.5));
        Assert.Equal(ResponseCodes.SUCCESSFUL_TRANSACTION, res.getResponseCode());
        Assert.Equal("pending", res.getTransactionStatus());
        Assert.Equal("120.50", res.getAmount());
        Assert.Equal("pending", Do<AchResponse>(Ach(AchRequest.CREDIT, credit, 20)).getTransactionStatus());
        Assert.Equal("voided", Do<AchResponse>(Ach(AchRequest.VOID, credit)).getTransactionStatus());
        res = Do<AchResponse>(Ach(AchRequest.QUERY, debit));
        Assert.Equal(debit, res.getOrderId());
        Assert.Equal("pending", res.getTransactionStatus());
        Assert.Equal(ResponseCodes.ILLEGAL_TRANSACTION_REQUEST, Do<AchResponse>(Ach(AchRequest.VOID, credit)).getResponseCode());
    }

    [Fact]
    public void AchBatchTotalsAndSettle()
    {
        string token = NewId(), debit = NewId();
        // The batch id comes from the debit's response. The credit and the declined debit fall in
        // the same batch under this test's own token.
        string batch = Do<AchResponse>(Ach(AchRequest.DEBIT, debit, 100), token).getBatchId();
        Do<AchResponse>(Ach(AchRequest.CREDIT, NewId(), 40), token);
        // Routing 011000016 is declined with CREDIT_CARD_DECLINED even on ACH, and the decline
        // still counts in the batch totals.
        Assert.Equal(ResponseCodes.CREDIT_CARD_DECLINED, Do<AchResponse>(Ach(AchRequest.DEBIT, NewId(), 7, "011000016"), token).getResponseCode());

        AchBatchResponse res = Do<AchBatchResponse>(Batch(AchBatchRequest.TOTALS_ACTION, batch), token);
        // Counts and totals are compared as strings, in the order debits, credits, declines and
        // state: 1 debit of 100.00, 1 credit of 40.00 and 1 decline of 7.00, batch open.
        Assert.Equal(new[] { "1", "100.00", "1", "40.00", "1", "7.00", AchBatchResponse.BATCH_OPEN },
            new[] { res.getNumberOfDebits(), res.getDebitTotal(), res.getNumberOfCredits(), res.getCreditTotal(), res.getNumberOfDeclines(), res.getDeclineTotal(), res.getBatchState() });
        // Settling closes the batch as balanced and moves the debit to settled; a second settle of
        // the closed batch is illegal.
        res = Do<AchBatchResponse>(Batch(AchBatchRequest.SETTLE_ACTION, batch), token);
        Assert.Equal(AchBatchResponse.BATCH_CLOSED, res.getBatchState());
        Assert.Equal(AchBatchResponse.BATCH_BALANCED, res.getBatchBalanceState());
        Assert.Equal("settled", Do<AchResponse>(Ach(AchRequest.QUERY, debit), token).getTransactionStatus());
        Assert.Equal(ResponseCodes.ILLEGAL_TRANSACTION_REQUEST, Do<AchBatchResponse>(Batch(AchBatchRequest.SETTLE_ACTION, batch), token).getResponseCode());
    }

    [Fact]
    public void DebitCardPurchaseAndRefund()
    {
        // The same setup runs for purchase and refund; only the resulting state differs, deposited
        // or credited.
        foreach (string chargeType in new[] { DebitCardRequest.PURCHASE, DebitCardRequest.REFUND })
        {
            DebitCardRequest req = new DebitCardRequest();
            req.setChargeType(chargeType);
            req.setChargeTotal(20.0);
            req.setAccountType(DebitCardRequest.ACCOUNTTYPE_DEFAULT);
            req.setTransactionConditionCode(DebitCardRequest.TCC_CARDHOLDER_PRESENT_SWIPED_PIN_SUPPLIED);
            req.setTrack2(Track2);
            req.setEncryptedPIN("8F3A1C0B7D2E4F51");
            req.setKeySerialNumber("FFFF9876543210E00001");
            req.setOrderId(NewId());
            DebitCardResponse res = Do<DebitCardResponse>(req);
            Assert.Equal(ResponseCodes.SUCCESSFUL_TRANSACTION, res.getResponseCode());
            Assert.Equal(chargeType == DebitCardRequest.PURCHASE ? "payment_deposited" : "payment_credited", res.getState());
            Assert.Equal(req.getOrderId(), res.getOrderId());
        }
    }

    [Fact]
    public void InteracPurchaseAndRefund()
    {
        // Interac replies give the charge type as one letter, P or R. The account number is read
        // from the track 2 data, so it equals the Visa number.
        foreach (string chargeType in new[] { InteracCardRequest.PURCHASE, InteracCardRequest.REFUND })
        {
            InteracCardRequest req = new InteracCardRequest();
            req.setChargeType(chargeType);
            req.setChargeTotal(12.25);
            req.setAccountType(InteracCardRequest.ACCOUNTTYPE_CHEQUING);
            req.setTrack2(Track2);
            req.setEncryptedPin("8F3A1C0B7D2E4F51");
            req.setOrderId(NewId());
            InteracCardResponse res = Do<InteracCardResponse>(req);
            Assert.Equal(ResponseCodes.SUCCESSFUL_TRANSACTION, res.getResponseCode());
            Assert.Equal(chargeType == InteracCardRequest.PURCHASE ? "P" : "R", res.getChargeType());
            Assert.Equal("12.25", res.getChargeTotal());
            Assert.Equal(Visa, res.getPrimaryAccountNumber());
        }
    }

    [Fact]
    public void PayerAuthenticationLookupThenAuthenticate()
    {
        PayerAuthenticationRequest lookup = new PayerAuthenticationRequest();
        lookup.setAction(PayerAuthenticationRequest.ACTION_LOOKUP);
        lookup.setOrderId(NewId());
        lookup.setChargeTotal(50.0);
        lookup.setCreditCardNumber(Visa);
        lookup.setExpireMonth("12");
        lookup.setExpireYear(Year);
        // A lookup with card and amount reports the card as enrolled and returns the transaction
        // id and payload the authenticate step needs.
        PayerAuthenticationResponse res = Do<PayerAuthenticationResponse>(lookup);
        Assert.Equal(PayerAuthenticationResponse.STATUS_ENROLLED, res.getStatus());

        PayerAuthenticationRequest auth = new PayerAuthenticationRequest();
        auth.setAction(PayerAuthenticationRequest.ACTION_AUTHENTICATE);
        auth.setAuthenticationTransactionID(res.getAuthenticationTransactionId());
        // The authentication payload is the lookup payload with "PaRes-" in front.
        auth.setAuthenticationPayload("PaRes-" + res.getLookupPayload());
        res = Do<PayerAuthenticationResponse>(auth);
        Assert.Equal(ResponseCodes.SUCCESSFUL_TRANSACTION, res.getResponseCode());
        Assert.NotEqual("", res.getCavv());
        Assert.Equal(CreditCardRequest.TCC_CARDHOLDER_NOT_PRESENT_SECURE_ECOMMERCE, res.getTransactionConditionCode());
        // Sending the same authentication again is refused as an invalid field.
        Assert.Equal(ResponseCodes.INVALID_REQUEST_FIELD, Do<PayerAuthenticationResponse>(auth).getResponseCode());
    }

    [Fact]
    public void RecurringAddCustomerRecurrenceDelete()
    {
        string customer = NewId();
        RecurringRequest add = new RecurringRequest();
        // The customer account is added first, and the recurrence is attached to it by customer
        // id.
        add.setCommand(RecurringRequest.COMMAND_ADD_CUSTOMER_ACCOUNT_ONLY);
        add.setCustomerId(customer);
        add.setCustomerName("Ann Lee");
        add.setCreditCardNumber(Visa);
        add.setExpireMonth("12");
        add.setExpireYear(Year);
        Assert.Equal(ResponseCodes.SUCCESSFUL_TRANSACTION, Do<RecurringResponse>(add).getResponseCode());

        RecurringRequest recur = new RecurringRequest();
        recur.setCommand(RecurringRequest.COMMAND_ADD_RECURRENCE_ONLY);
        recur.setCustomerId(customer);
        recur.setRecurrenceId("monthly");
        recur.setChargeTotal(9.99);
        recur.setPeriod(RecurringRequest.PERIOD_MONTHLY);
        recur.setEndDay(15);
        recur.setEndMonth(6);
        recur.setEndYear(int.Parse(Year));
        RecurringResponse res = Do<RecurringResponse>(recur);
        Assert.Equal(ResponseCodes.SUCCESSFUL_TRANSACTION, res.getResponseCode());
        // The recurrence ends on 15 June of Year. getManageUntil is compared in UTC with midnight
        // of that day.
        Assert.Equal(new DateTime(int.Parse(Year), 6, 15), res.getManageUntil().ToUniversalTime());

        RecurringRequest delete = new RecurringRequest();
        delete.setCommand(RecurringRequest.COMMAND_DELETE_CUSTOMER);
        delete.setCustomerId(customer);
        Assert.Equal(ResponseCodes.SUCCESSFUL_TRANSACTION, Do<RecurringResponse>(delete).getResponseCode());
        // Deleting a customer that no longer exists is an invalid field rather than a success.
        Assert.Equal(ResponseCodes.INVALID_REQUEST_FIELD, Do<RecurringResponse>(delete).getResponseCode());
    }

    /// <summary>
    /// Each row gives the charge type, total, previous charge type, order id and the expected
    /// remaining balance. For example, REDEEM of 30 leaves 70, and CANCEL of a REDEEM leaves 100; a
    /// null balance, the REVERSE row, skips that check.
    /// </summary>
    [Theory]
    [InlineData("ACTIVATE", "", "", "120", "120")]
    [InlineData("AUTH", "10", "", "", "10")]
    [InlineData("BALANCE_INQUIRY", "", "", "", "50")]
    [InlineData("CANCEL", "5", "REDEEM", "", "100")]
    [InlineData("CAPTURE", "10", "", "", "10")]
    [InlineData("CASH_OUT", "", "", "", "0")]
    [InlineData("ISSUE", "75", "", "", "75")]
    [InlineData("ISSUE_VIRTUAL", "25", "", "", "25")]
    [InlineData("MERCHANDISE_RETURN", "5", "", "", "5")]
    [InlineData("QUERY", "8", "", "", "8")]
    [InlineData("REDEEM", "30", "", "", "70")]
    [InlineData("RELOAD", "20", "", "", "20")]
    [InlineData("REVERSE", "", "CASH_OUT", "", null)]
    [InlineData("TIP", "3", "", "", "3")]
    public void GiftCardPreIntegration(string chargeType, string total, string previous, string orderId, string remaining)
    {
        GiftCardRequest req = new GiftCardRequest();
        req.ChargeType = chargeType;
        req.ChargeTotal = total;
        req.PreviousChargeType = previous;
        req.OrderId = orderId;
        req.TransactionId = "txn-1";
        req.DeviceTerminalId = "lane-1";
        req.PurchaseOrderNumber = "1";
        // A virtual issue identifies the card by Pan alone, while every other charge type sends
        // track 2 data.
        if (chargeType == GiftCardRequest.ISSUE_VIRTUAL)
        {
            req.Pan = "6006491234567890";
        }
        else
        {
            req.Track2 = ";6006491234567890=29121?";
        }
        GiftCardResponse res = Do<GiftCardResponse>(req);
        Assert.Equal(ResponseCodes.SUCCESSFUL_TRANSACTION, res.getResponseCode());
        Assert.Equal("SETTLED", res.getTransactionState());
        if (remaining != null)
        {
            Assert.Equal(remaining, res.getRemainingBalance());
        }
    }

    [Fact]
    public void GiftCardPreIntegrationRejects()
    {
        GiftCardRequest req = new GiftCardRequest();
        req.ChargeType = "REFUND";
        req.PurchaseOrderNumber = "1";
        GiftCardResponse res = Do<GiftCardResponse>(req);
        // REFUND is not a gift-card charge type and fails with INVALID_REQUEST_FIELD and state
        // FAILED.
        Assert.Equal(ResponseCodes.INVALID_REQUEST_FIELD, res.getResponseCode());
        Assert.Equal("FAILED", res.getTransactionState());

        req.ChargeType = GiftCardRequest.REDEEM;
        req.ChargeTotal = "100";
        req.TransactionId = "txn-1";
        req.DeviceTerminalId = "lane-1";
        req.Pan = "6006491234567890";
        // Redeeming by Pan without a PIN is declined. With a PIN, the same 100 redemption fails on
        // funds; both texts are compared exactly as returned.
        Assert.Equal("Pre-Integration - TRANSACTION DECLINED PAN AND PIN REQUIRED", Do<GiftCardResponse>(req).getResponseCodeText());
        req.PersonalIdentificationNumber = "1234";
        Assert.Equal("Pre-Integration - Insufficent Funds", Do<GiftCardResponse>(req).getResponseCodeText());
    }

    [Fact]
    public void CountryCodeLookups()
    {
        Assert.Equal("UNITED STATES OF AMERICA", CountryCodes.getCountry(CountryCodes.UNITED_STATES));
        // The numeric code is the ISO 3166 one for Canada, "124".
        Assert.Equal("124", CountryCodes.getNumericCountryCode(CountryCodes.CANADA));
        Assert.True(CountryCodes.isValidCountryCode("CA"));
        Assert.False(CountryCodes.isValidCountryCode("ZZ"));
        // Setting an unknown bill country code throws at once with INVALID_REQUEST_FIELD.
        Assert.Equal(ResponseCodes.INVALID_REQUEST_FIELD, Assert.Throws<TransactionProtocolException>(() => new AchRequest().setBillCountryCode("ZZ")).getResponseCode());
    }

    [Fact]
    public void BadRequestFieldsThrowAndRepliesWithoutResponseCodeFail()
    {
        CreditCardRequest req = new CreditCardRequest();
        // Field checks happen in the setters: a number with a dash, an empty charge type and month
        // 13 each throw with INVALID_REQUEST_FIELD.
        Assert.Equal(ResponseCodes.INVALID_REQUEST_FIELD, Assert.Throws<TransactionProtocolException>(() => req.setCreditCardNumber("4111-1111")).getResponseCode());
        Assert.Equal(ResponseCodes.INVALID_REQUEST_FIELD, Assert.Throws<TransactionProtocolException>(() => req.setChargeType("")).getResponseCode());
        Assert.Equal(ResponseCodes.INVALID_REQUEST_FIELD, Assert.Throws<TransactionProtocolException>(() => req.setExpireMonth("13")).getResponseCode());
        // With the extra argument 1000, sending the otherwise empty request throws, and its
        // response code is 3.
        Assert.Equal(3, Assert.Throws<TransactionProtocolException>(() => TransactionClient.doTransaction(req, Token, 1000)).getResponseCode());
        // An empty merchant token is reported in the reply as a missing field rather than thrown.
        Assert.Equal(ResponseCodes.MISSING_REQUIRED_REQUEST_FIELD, Do<CreditCardResponse>(Card(CreditCardRequest.SALE, NewId(), 5), "").getResponseCode());

        // The gateway's front end refuses an oversized post with a plain HTTP error page.
        req = Card(CreditCardRequest.SALE, NewId(), 5);
        // A 70,000-character description makes the post oversized. The reply cannot be read as a
        // gateway response, so the client throws TRANSACTION_SERVER_ERROR with "Invalid response"
        // in the message.
        req.setOrderDescription(new string('x', 70000));
        TransactionProtocolException e = Assert.Throws<TransactionProtocolException>(() => Do<CreditCardResponse>(req));
        Assert.Equal(ResponseCodes.TRANSACTION_SERVER_ERROR, e.getResponseCode());
        Assert.Contains("Invalid response", e.Message);
    }
}
