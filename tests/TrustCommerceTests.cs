/*
 * Checks sale, preauthorization, void and stored-card paths of a gateway that answers in-process,
 * each starting from New, which sets login fields, order id 1, amount 12.34 and a keyed card. Sold
 * sends a sale, asserts the approved shape of the reply, including a TransId of three digits, a
 * dash and ten digits, and returns the instance so its TransId or PayerIdentifier can be used
 * next. Bad input ends two ways: some checks set an error text with nothing returned from the
 * gateway, others come back as Error with a gateway code and the field in parentheses.
 * RemoveMPDToken throws NotSupportedException.
 */
using System;
using Velsatro.Financial.Processing;
using Xunit;
using AvsResultType = Merchant.Merchant.AvsResultType;
using ResponseType = Merchant.Merchant.ResponseType;

// TrustCommerce goes through the TCLink stand-in (stubs/TCLink), which answers in-process.
public class TrustCommerceTests
{
    const string Visa = "4111111111111111";

    /// <summary>
    /// Default expiry "1239" is MMYY, December 2039, far enough ahead to stay valid.
    /// </summary>
    static TrustCommerce New(string account = Visa, string exp = "1239")
    {
        TrustCommerce p = (TrustCommerce)ProcessorBase.ProcessorByType(ChargeEngine.TrustCommerce);
        p.merchantId = "123456";
        p.password = "secret";
        p.OrderId = 1;
        p.Amount = 12.34m;
        p.m_creditCard.Account = account;
        p.m_creditCard.ExpDate = exp;
        return p;
    }

    static TrustCommerce Sold(TrustCommerce p)
    {
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Equal("approved", p.m_sResponseText);
        Assert.Matches(@"^\d{3}-\d{10}$", p.TransId);
        Assert.Matches(@"^\d{6}$", p.m_sApprovalCode);
        return p;
    }

    [Fact]
    public void Sale_SwipedSendsTrack2()
    {
        // Empty account and expiry leave the card to come from track 2, whose "3912" is year then
        // month; the sale is not marked manual and zip alone gives MatchZip.
        TrustCommerce p = New("", "");
        p.m_creditCard.TrackII = ";" + Visa + "=39121011000012345678?";
        p.m_creditCard.Zip = "90210";
        Sold(p);
        Assert.False(p.Manual);
        Assert.Equal(AvsResultType.MatchZip, p.m_AvsResult);

        p = New("", "");
        // Track expiry "2001" is January 2020, in the past, so the sale is declined.
        p.m_creditCard.TrackII = ";" + Visa + "=20011011000012345678?";
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Declined, p.m_Response);
        Assert.Equal("expiredcard", p.m_sResponseText);
    }

    [Fact]
    public void Sale_KeyedPresentWithAndWithoutCvv()
    {
        TrustCommerce p = New();
        // With address and zip the keyed sale gets MatchBoth.
        p.UseMPD = false;
        p.m_creditCard.Address = "1 Main St";
        p.m_creditCard.Zip = "90210";
        Sold(p);
        Assert.True(p.Manual);
        Assert.Equal(AvsResultType.MatchBoth, p.m_AvsResult);

        p = New();
        p.m_creditCard.CVV2 = "123";
        Sold(p);
        p = New();
        // A two-digit CVV2 ends in Error rather than a decline.
        p.m_creditCard.CVV2 = "12";
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("baddatabadformat (cvv)", p.m_sResponseText);
    }

    [Fact]
    public void Sale_NotPresentMotoAndRecurring()
    {
        TrustCommerce p = New();
        p.cardholderPresent = false;
        p.m_creditCard.CVV2 = "123";
        Sold(p);
        // Cardholder not present alone does not make the sale recurring.
        Assert.False(p.bRecurringCharge);

        p = New();
        p.cardholderPresent = false;
        p.bRecurringCharge = true;
        Sold(p);
    }

    [Fact]
    public void Sale_EncryptedTrackIsSentWithTrack2()
    {
        TrustCommerce p = New("", "");
        p.m_creditCard.TrackII = ";" + Visa + "=39121011000012345678?";
        p.m_creditCard.TrackIII = "|0000|A1B2|C3D4E5F6|||||S1|0102030405|FFFF";
        // The parsed encrypted track goes out together with track 2, and the sale is approved.
        p.m_creditCard.ParseTrackIII();
        Sold(p);

        // A non-hex field in the encrypted track ends in Error naming encryptedtrack.
        p.m_creditCard.TrackIII = "|0000|A1B2|not hex|||||S1|0102030405|FFFF";
        p.m_creditCard.ParseTrackIII();
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("baddatabadformat (encryptedtrack)", p.m_sResponseText);
    }

    [Fact]
    public void Sale_DeclinedAndBadData()
    {
        // An account differing from the valid one in its last digit is declined.
        TrustCommerce p = New("4111111111111112");
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Declined, p.m_Response);
        Assert.Equal("carderror", p.m_sResponseText);

        // Month 13 in "1339" is refused as an Error on the exp field.
        p = New(Visa, "1339");
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("baddatabadformat (exp)", p.m_sResponseText);

        p = New();
        // An empty merchant id is reported as the missing custid field.
        p.merchantId = "";
        p.SendSaleRequest();
        Assert.Equal("baddatamissingfields (custid)", p.m_sResponseText);
    }

    [Fact]
    public void Sale_RefusedBeforeSendingWithoutOrderOrAmount()
    {
        TrustCommerce p = New();
        p.OrderId = 0;
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("Invalid order id, id must be > 0", p.m_sResponseText);

        p = New();
        p.Amount = 0;
        p.SendSaleRequest();
        Assert.Equal("Invalid amount, amount must be > 0", p.m_sResponseText);
        // TransId stays null, since no reply came back to fill it.
        Assert.Null(p.TransId);
    }

    [Fact]
    public void AuthOnly_PreauthMayBeZeroAndVoids()
    {
        TrustCommerce p = New();
        // A preauthorization may carry a zero amount, which a sale refuses.
        p.Amount = 0;
        p.UseMPD = false;
        p.AuthOnlyRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);

        // The void uses the TransId kept on the same instance from the preauthorization.
        p.VoidTransactionRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Equal("accepted", p.m_sResponseText);
    }

    [Fact]
    public void StoredCard_ChargedByBillingId()
    {
        TrustCommerce p = Sold(New());
        // With UseMPD on by default, a sale stores the card and returns a six-character uppercase
        // payer token.
        Assert.Matches("^[A-Z0-9]{6}$", p.PayerIdentifier);

        TrustCommerce later = New("", "");
        later.cardholderPresent = false;
        later.m_creditCard.PayerIdentifierToken = p.PayerIdentifier;
        Sold(later);
        // A sale by stored token without the cardholder present is marked recurring and returns no
        // new token.
        Assert.True(later.bRecurringCharge);
        Assert.Equal("", later.PayerIdentifier);

        later = New("", "");
        later.cardholderPresent = false;
        // An unknown token is refused as a bad billingid.
        later.m_creditCard.PayerIdentifierToken = "ZZZZZZ";
        later.SendSaleRequest();
        Assert.Equal("baddatabadformat (billingid)", later.m_sResponseText);
    }

    [Fact]
    public void StoredCard_OnlyWithUseMpdAndLongAccount()
    {
        TrustCommerce p = New();
        p.UseMPD = false;
        Assert.Equal("", Sold(p).PayerIdentifier);
        // A 13-digit account is sold but not stored, even with UseMPD on.
        Assert.Equal("", Sold(New("4222222222222")).PayerIdentifier);
    }

    [Fact]
    public void Void_ByTransIdOnceAndUnknownRefused()
    {
        TrustCommerce p = Sold(New());
        p.VoidTransactionRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        // A second void of the same TransId ends in Error.
        p.VoidTransactionRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("badformat", p.m_sResponseText);

        p = New();
        // A well-formed TransId that was never issued is also refused.
        p.TransId = "001-9999999999";
        p.VoidTransactionRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);

        p.TransId = "";
        p.VoidTransactionRequest();
        // An empty TransId is refused with the text set on the instance.
        Assert.Equal("Invalid trasnaction id, id required.", p.m_sResponseText);
    }

    [Fact]
    public void RemoveMPDToken_NotSupported()
    {
        // Removing a stored token is not supported for this engine and throws at once.
        Assert.Throws<NotSupportedException>(() => ProcessorBase.ProcessorByType(ChargeEngine.TrustCommerce).RemoveMPDToken());
    }
}
