/*
 * Exercises Velsatro.Financial.Processing without a live gateway. ProcessorBase.ProcessorByType
 * maps each ChargeEngine to a processor class, and CreditCard and DebitCard read swiped tracks and
 * check Luhn and brand. ProcessorBase also logs to a file and validates JSON. For Elterel's hosted
 * page, SendSaleRequest only builds a URL carrying an encrypted manifest, and ProcessResponse
 * later reads the result back from a query string. The tests share no state apart from the log
 * file.
 */
using System;
using System.IO;
using com.elterel;
using Velsatro.Financial.Processing;
using Xunit;
using ResponseType = Merchant.Merchant.ResponseType;

public class FinancialProcessingTests
{
    [Fact]
    public void ProcessorByTypeGivesEachEngineAndUnknownDoesNothing()
    {
        foreach (ChargeEngine engine in new[] { ChargeEngine.PayMoverII, ChargeEngine.TrustCommerce, ChargeEngine.PCCharge,
            ChargeEngine.Cayan, ChargeEngine.Elterel, ChargeEngine.OpenEdge, ChargeEngine.FirstAmerican, ChargeEngine.FullsteamPay })
        {
            IProcessor processor = ProcessorBase.ProcessorByType(engine);
            // Each engine's class bears the enum member's name, so comparing names checks the
            // mapping for all eight engines listed.
            Assert.Equal(engine.ToString(), processor.GetType().Name);
        }
        // Unknown falls back to a bare ProcessorBase: none of its requests changes anything, so
        // the response stays Pending, the approval code stays empty and WaitForResponse gives
        // false.
        IProcessor unknown = ProcessorBase.ProcessorByType(ChargeEngine.Unknown);
        Assert.Equal(typeof(ProcessorBase), unknown.GetType());
        unknown.Amount = 5m;
        unknown.SendSaleRequest();
        unknown.AuthOnlyRequest();
        unknown.VoidTransactionRequest();
        unknown.AchRequest();
        Assert.False(unknown.WaitForResponse());
        Assert.Equal(ResponseType.Pending, unknown.m_Response);
        Assert.Equal("", unknown.m_sApprovalCode);
    }

    [Fact]
    public void ParsesSwipedTracksChecksLuhnAndBrand()
    {
        // RawData holds track 1, then track 2, then pipe-separated reader fields;
        // SplitRawIntoTracks keeps track 2's ";" start but drops its "?" end.
        CreditCard card = new CreditCard { RawData = "%B4111111111111111^DOE/JANE^2512101?;4111111111111111=2512101?|0|E1|E2|E3|M|MD|SN|SID|KSN|CRC" };
        card.SplitRawIntoTracks();
        Assert.Equal(";4111111111111111=2512101", card.TrackII);
        // Track 1 gives its expiry as YYMM, so "2512" is stored as ExpDate "1225", and "DOE/JANE"
        // is last/first, joined into Name as "JANE DOE".
        card.ParseTrackI();
        Assert.Equal(new[] { "4111111111111111", "4111", "1111", "JANE", "DOE", "JANE DOE", "1225" },
            new[] { card.Account, card.FirstFour, card.LastFour, card.FirstName, card.LastName, card.Name, card.ExpDate });
        // Account is cleared so that only ParseTrackII can fill it again.
        card.Account = "";
        card.ParseTrackII();
        Assert.Equal("4111111111111111", card.Account);
        Assert.Equal("1225", card.ExpDate);
        // Tracks with their expiry or separator missing leave the fields read so far.
        card.TrackI = "%B4111111111111111^DOE/JANE";
        card.ParseTrackI();
        card.TrackII = "";
        card.ParseTrackII();
        Assert.Equal(new[] { "4111111111111111", "1225" }, new[] { card.Account, card.ExpDate });
        // ParseTrackIII reads the pipe-separated reader fields kept from RawData: "0" is the
        // reader status, "E2" the encrypted track 2 and "KSN" the key serial number.
        card.ParseTrackIII();
        Assert.True(card.IsEncrypted);
        Assert.Equal(new[] { "0", "E2", "KSN" }, new[] { card.EReaderStatus, card.ETrackII, card.EDUKPTKeySerialNumber });
        // With too few fields, the card is marked not encrypted and ETrackII is cleared.
        card.TrackIII = "|too|short";
        card.ParseTrackIII();
        Assert.False(card.IsEncrypted);
        Assert.Equal("", card.ETrackII);

        Assert.True(card.CardValid());
        // A changed last digit fails the Luhn check, and a 17-digit number is refused as well.
        Assert.False(CreditCard.CardValid("4111111111111112"));
        Assert.False(CreditCard.CardValid("41111111111111111"));
        // GetCardType also takes just a prefix, while CardType gives a display name. Diners is
        // named "Diners/Carte Blanche" when worked out from a number, but "Diners Club" from the
        // enum overload.
        Assert.Equal(CardType.Visa, card.GetCardType());
        Assert.Equal("Visa", card.CardType());
        Assert.Equal(CardType.AmericanExpress, card.GetCardType("3782"));
        Assert.Equal("American Express", CreditCard.CardType("378282246310005"));
        Assert.Equal(CardType.JCB, card.GetCardType("3530"));
        Assert.Equal(CardType.DinersCarteBlanche, card.GetCardType("3614"));
        Assert.Equal("JCB", CreditCard.CardType("3530111333300000"));
        Assert.Equal("Diners/Carte Blanche", CreditCard.CardType("36148900647913"));
        Assert.Equal(CardType.MasterCard, card.GetCardType("5500"));
        Assert.Equal(CardType.Discover, card.GetCardType("6011"));
        // A "56" prefix falls outside the MasterCard prefixes, so it gives Unknown.
        Assert.Equal(CardType.Unknown, card.GetCardType("5600"));
        Assert.Equal("Diners Club", card.CardType(CardType.DinersCarteBlanche));
        // Once set, the device's card type wins over the number's prefix, so a Visa account
        // reports JCB.
        card.CardTypeFromDevice = CardType.JCB;
        Assert.Equal(CardType.JCB, card.GetCardType());

        // DebitCard parses track 2 the same way, and its "54" prefix gives MasterCard.
        DebitCard debit = new DebitCard { TrackII = ";5454545454545454=2612", EncryptedPin = "PIN", KeySerialNumber = "KSN" };
        debit.ParseTrackII();
        Assert.Equal(CardType.MasterCard, debit.GetCardType());
        Assert.True(debit.CardValid());
    }

    class Logged : ProcessorBase
    {
        /// <summary>
        /// Makes the protected Log callable from the test.
        /// </summary>
        public void Write(string msg) { Log(msg); }
    }

    [Fact]
    public void LogsToItsFolderAndTellsJsonFromText()
    {
        Logged processor = new Logged();
        string marker = Guid.NewGuid().ToString();
        processor.Write(marker);
        // The fresh GUID makes the check pass only for this run's line, even if the log file
        // already holds older entries.
        Assert.Contains(marker, File.ReadAllText(processor.logFolder + "FinancialProcessing.log"));
        Assert.True(processor.ValidateJSON("{\"a\": [1, 2]}"));
        // A truncated object and plain text are both refused.
        Assert.False(processor.ValidateJSON("{\"a\": "));
        Assert.False(processor.ValidateJSON("not json"));
    }

    [Fact]
    public void ElterelSaleCarriesTheManifestAndReadsTheReturnedResult()
    {
        const string key = "0123456789abcdef";
        Elterel elterel = (Elterel)ProcessorBase.ProcessorByType(ChargeEngine.Elterel);
        Assert.True(elterel.SupportsHostedPage);
        // The merchant and password become the manifest's first two fields and the last argument
        // is its encryption key, as the comparison below shows.
        elterel.SetAuthenticationData("https://pay.example/page", "M100", "hostpw", key);
        elterel.Amount = 42.5m;
        elterel.OrderId = 77;
        elterel.UrlAfterHostedPage = "https://shop.example/done?x=1";
        // No server is called here: UrlHostedPage is the page address with "r" carrying the return
        // URL and "x" the encrypted manifest.
        elterel.SendSaleRequest();
        Uri page = new Uri(elterel.UrlHostedPage);
        Assert.Equal("https://pay.example/page", page.GetLeftPart(UriPartial.Path));
        var query = System.Web.HttpUtility.ParseQueryString(page.Query);
        Assert.Equal("https://shop.example/done?x=1", query["r"]);
        string manifest = THPCrypt.decryptText(query["x"], key);
        // 42.5m is written as "42.50" and order 77 is padded to the 100-character reference field.
        Assert.Equal("M100".PadRight(20) + "hostpw".PadRight(20) + "42.50".PadRight(12) + "77".PadRight(100) + DateTime.Now.ToString("MMddyyyy"), manifest);

        // The leading "?" is optional, "+" decodes to a space, and Order overwrites OrderId with
        // 78.
        elterel.QueryString = "?Status=Approved&Approval=A1B2&Details=Thank+you&Order=78";
        elterel.ProcessResponse();
        Assert.Equal(ResponseType.Approved, elterel.m_Response);
        Assert.Equal(new[] { "A1B2", "Thank you" }, new[] { elterel.m_sApprovalCode, elterel.m_sResponseText });
        Assert.Equal(78, elterel.OrderId);
        elterel.QueryString = "Status=Declined&Details=Card+refused";
        elterel.ProcessResponse();
        Assert.Equal(ResponseType.Declined, elterel.m_Response);

        // The 5-character key makes encryption throw. SendSaleRequest catches it, sets Error,
        // leaves UrlHostedPage empty and keeps the exception text as the response text.
        elterel.SetAuthenticationData("https://pay.example/page", "M100", "hostpw", "short");
        elterel.SendSaleRequest();
        Assert.Equal(ResponseType.Error, elterel.m_Response);
        Assert.Equal("", elterel.UrlHostedPage);
        Assert.StartsWith("exception : ", elterel.m_sResponseText);
    }
}
