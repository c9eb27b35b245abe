using System;
using Merchant;
using Xunit;

// PayMoverII goes through Renvitix to the gateway stand-in that the tests' App.config names.
public class MerchantTests
{
    /// <summary>
    /// Random is not thread-safe, so every draw from this shared instance is taken under a lock, as
    /// in Sale.
    /// </summary>
    static readonly Random random = new Random();
    /// <summary>
    /// MMYY expiry: "12" plus the last two digits of the year two ahead, for example "1226" in
    /// 2024.
    /// </summary>
    static readonly string Expiry = "12" + (DateTime.Now.Year + 2).ToString().Substring(2);
    /// <summary>
    /// Tracks take the expiry as YYMM, so the year digits come first, followed by "12".
    /// </summary>
    static readonly string Swipe = "%B4111111111111111^LEE/ANN^" + Expiry.Substring(2) + "12101000?;4111111111111111=" + Expiry.Substring(2) + "12101000?";

    static PayMoverII Sale(string account, string address, string zip)
    {
        PayMoverII pm = new PayMoverII();
        pm.Merchant = "velsatro-test";
        lock (random)
        {
            pm.OrderId = random.Next(1, int.MaxValue);
        }
        pm.Amount = 42.10m;
        pm.m_creditCard.Account = account;
        // ExpDate is given as "MM/YY", for example "12/26".
        pm.m_creditCard.ExpDate = Expiry.Substring(0, 2) + "/" + Expiry.Substring(2);
        pm.m_creditCard.First = "Ann";
        pm.m_creditCard.Last = "Lee";
        pm.m_creditCard.Address = address;
        pm.m_creditCard.Zip = zip;
        return pm;
    }

    [Fact]
    public void KeyedSaleMapsApprovalAvsAndCvv()
    {
        PayMoverII pm = Sale("4111111111111111", "1 Main St", "30301");
        // Marks the sale as keyed, and together with cvv2 this gets a CVV match back.
        pm.Manual = true;
        pm.m_creditCard.cvv2 = "123";
        pm.SendSaleRequest();
        Assert.Equal(PayMoverII.ResponseType.Approved, pm.m_Response);
        Assert.Equal("SUCCESSFUL TRANSACTION", pm.m_sResponseText);
        Assert.Matches("^[0-9]{6}$", pm.m_sApprovalCode);
        Assert.Equal(PayMoverII.AvsResultType.MatchBoth, pm.m_AvsResult);
        Assert.Equal(PayMoverII.CvvResultType.Match, pm.m_CvvResponse);
    }

    [Fact]
    public void SwipedSaleFromTracks()
    {
        // With the account empty, the card comes from the tracks. Only a zip is sent, so AVS
        // reports MatchZip, and with no CVV the CVV result stays the enum's zero value.
        PayMoverII pm = Sale("", "", "30301");
        pm.m_creditCard.RawData = Swipe;
        pm.m_creditCard.SplitRawIntoTracks();
        pm.m_creditCard.ParseTrackI();
        pm.SendSaleRequest();
        Assert.Equal(PayMoverII.ResponseType.Approved, pm.m_Response);
        Assert.Equal(PayMoverII.AvsResultType.MatchZip, pm.m_AvsResult);
        Assert.Equal((PayMoverII.CvvResultType)0, pm.m_CvvResponse);
    }

    [Fact]
    public void DeclinedCardAndRejectedOrder()
    {
        // A number failing Luhn is declined and leaves the approval code empty.
        PayMoverII pm = Sale("4111111111111112", "1 Main St", "30301");
        pm.SendSaleRequest();
        Assert.Equal(PayMoverII.ResponseType.Declined, pm.m_Response);
        Assert.Equal("", pm.m_sApprovalCode);

        pm = Sale("4111111111111111", "", "");
        // Order id 0 and a missing card number are errors with their own texts, not declines.
        pm.OrderId = 0;
        pm.SendSaleRequest();
        Assert.Equal(PayMoverII.ResponseType.Error, pm.m_Response);
        Assert.Equal("Invalid order id, id must be > 0", pm.m_sResponseText);

        pm = Sale("", "", "");
        pm.SendSaleRequest();
        Assert.Equal(PayMoverII.ResponseType.Error, pm.m_Response);
        Assert.Equal("Invalid request field: credit card number.", pm.m_sResponseText);
    }

    [Fact]
    public void FailedSendIsRetriedAsQuery()
    {
        // The stand-in is told to lose the sale's reply; the query that follows reads the sale.
        PayMoverII pm = Sale("4111111111111111", "1 Main St", "30301");
        PayMoverIITests.CutLine(pm.OrderId);
        pm.SendSaleRequest();
        Assert.Equal(PayMoverII.ResponseType.Approved, pm.m_Response);
        Assert.Matches("^[0-9]{6}$", pm.m_sApprovalCode);
    }

    [Fact]
    public void AchDebitThroughRenvitix()
    {
        PayMoverII pm = Sale("", "", "");
        // On a MICR line, "T" brackets the routing number, the account runs up to "A", and the
        // check number follows, as ChecksParseMicrLine confirms.
        Assert.True(pm.m_checks.ParseData("T011000015T123456789A1001"));
        pm.customerName = "Lee, Ann";
        pm.AchRequest();
        Assert.Equal(PayMoverII.ResponseType.Approved, pm.m_Response);
        Assert.Equal("pending", pm.achTransactionStatus);

        // The new order id keeps this debit apart from the first. 011000016 differs from 011000015
        // only in its last digit, so its ABA weighted sum with weights 3, 7, 1 is 21 instead of
        // 20.
        pm.OrderId++;
        pm.m_checks.m_RoutingNumber = "011000016";
        pm.AchRequest();
        Assert.Equal(PayMoverII.ResponseType.Declined, pm.m_Response);
        Assert.Equal("declined", pm.achTransactionStatus);
    }

    [Fact]
    public void CreditCardTracksLuhnAndBrand()
    {
        CreditCard cc = new CreditCard();
        // The space after the slash is trimmed, so Name is "ANN LEE", and the track expiry "2812"
        // becomes "1228".
        cc.RawData = "%B5500000000000004^LEE/ ANN^2812101000?;5500000000000004=2812101000?";
        cc.SplitRawIntoTracks();
        Assert.Equal(";5500000000000004=2812101000", cc.TrackII);
        cc.ParseTrackI();
        Assert.Equal(new[] { "5500000000000004", "ANN LEE", "1228" }, new[] { cc.Account, cc.Name, cc.ExpDate });
        cc.Account = "";
        cc.ParseTrackII();
        Assert.Equal(new[] { "5500000000000004", "1228" }, new[] { cc.Account, cc.ExpDate });
        Assert.True(cc.CardValid());
        Assert.Equal("MasterCard", cc.CardType());

        // Changing the last digit breaks the Luhn check.
        cc.Account = "5500000000000005";
        Assert.False(cc.CardValid());
        cc.Account = "410000000000";
        Assert.False(cc.CardValid());
        // The entries alternate between a number and its expected brand; a "50" prefix gives
        // Unknown.
        string[] brands = { "4111111111111111", "Visa", "378282246310005", "American Express", "30569309025904", "Diners/Carte Blanche",
            "6011111111111117", "Discover", "3088000000000017", "JCB", "5000000000000009", "Unknown",
            "3530111333300000", "JCB", "36148900647913", "Diners/Carte Blanche" };
        for (int i = 0; i < brands.Length; i += 2)
        {
            cc.Account = brands[i];
            Assert.Equal(brands[i + 1], cc.CardType());
        }
    }

    [Fact]
    public void ChecksParseMicrLine()
    {
        Checks checks = new Checks();
        // Lowercase delimiters are accepted too.
        Assert.True(checks.ParseData("t011000015t123456789a1001"));
        Assert.Equal(new[] { "011000015", "123456789", "1001" }, new[] { checks.m_RoutingNumber, checks.m_AccountNumber, checks.m_CheckNumber });
        // Without its delimiters, the line is refused and the reason is kept in LastError.
        Assert.False(checks.ParseData("011000015 123456789"));
        Assert.Equal("Required delimiters do not exist", checks.LastError);
        // An empty account makes the parse fail, and the routing number read before it is not
        // kept.
        Assert.False(checks.ParseData("T011000015TA"));
        Assert.Equal("", checks.m_RoutingNumber);
    }
}
