/*
 * Runs the FirstAmerican processor against its vault, card, ACH, device and hosted-page calls.
 * Card payments go through a vault key: Vaulted stores the card with GenerateToken, and later
 * sales, auths and voids use that key or the TransId left on the instance. The vault test builds
 * several instances on one gateway id to read a key back, and shows that another gateway cannot
 * read it. Device tests first push a card to the device over a WebSocket with Present, then call
 * the processor. The hosted-page test builds URLs and parses return query strings without any
 * network call.
 */
using System;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using Velsatro.Financial.Processing;
using WebSocketSharp;
using Xunit;
using AccountClass = Merchant.Checks.AccountClass;
using AvsResultType = Merchant.Merchant.AvsResultType;
using CvvResultType = Merchant.Merchant.CvvResultType;
using ResponseType = Merchant.Merchant.ResponseType;

// FirstAmerican calls the RestGW SOAP service and its card device at fixed addresses, which the
// machine setup maps to the FirstAmericanGateway and FirstAmericanDevice stand-ins in Gateways.exe.
// Tests run with IsDebug on, as a test setup would, each with a gateway id of its own, so what one
// keeps at the stand-in is not seen by another.
public class FirstAmericanTests
{
    /// <summary>
    /// Expiries are in yyMM order, unlike the MMyy the vault gives back. For example, in March 2025
    /// InDate is "2703" and Expired is "2501".
    /// </summary>
    static readonly string InDate = DateTime.Now.AddYears(2).ToString("yyMM"), Expired = DateTime.Now.AddMonths(-2).ToString("yyMM");

    static FirstAmerican New(Guid gateway)
    {
        FirstAmerican p = (FirstAmerican)ProcessorBase.ProcessorByType(ChargeEngine.FirstAmerican);
        p.IsDebug = true;
        // Only the gateway Guid varies between instances; the other six authentication values are
        // fixed strings.
        p.SetAuthenticationData(gateway, "mid", "proc", "center", "tid", "bank", "procAch");
        return p;
    }

    /// <summary>
    /// Fills the card and billing fields and stores them with GenerateToken. On success
    /// PayerIdentifier holds the vault key; a refused card leaves it "".
    /// </summary>
    static FirstAmerican Vaulted(Guid gateway, string card, string expDate)
    {
        FirstAmerican p = New(gateway);
        p.m_creditCard.Account = card;
        p.m_creditCard.ExpDate = expDate;
        p.m_creditCard.Name = "Pat Payer";
        p.m_creditCard.Address = "1 Main St";
        p.m_creditCard.Zip = "12345";
        p.GenerateToken();
        return p;
    }

    // The customer taps a card on the device stand-in. The connection stays open until the
    // stand-in answers a status request sent after the card, so the card isn't dropped unread
    // when the connection closes.
    static void Present(string card, string expDate)
    {
        // Only TLS 1.2 is enabled for the connection. Any incoming message sets the event.
        using (WebSocket ws = new WebSocket("wss://secure.wsstxn.com:9999"))
        using (ManualResetEvent answered = new ManualResetEvent(false))
        {
            ws.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            ws.OnMessage += (sender, e) => answered.Set();
            ws.Connect();
            ws.Send("{\"Request\":\"PresentCard\",\"CardNumber\":\"" + card + "\",\"ExpDate\":\"" + expDate + "\",\"CardHolderName\":\"Pat Payer\"}");
            ws.Send("{\"Request\":\"GetStatus\"}");
            // WaitOne returns false after ten seconds without a message, so the assertion fails
            // the test instead of letting it hang.
            Assert.True(answered.WaitOne(10000));
        }
    }

    [Fact]
    public void GenerateToken_MakesVaultRecord_QueryVaultKeyReadsIt()
    {
        Guid gateway = Guid.NewGuid();
        FirstAmerican v = Vaulted(gateway, "4111111111111111", InDate);
        // A vault key is a lowercase Guid in braces, and the same value is copied to the card's
        // PayerIdentifierToken.
        Assert.Matches("^\\{[0-9a-f-]{36}\\}$", v.PayerIdentifier);
        Assert.Equal(v.PayerIdentifier, v.m_creditCard.PayerIdentifierToken);

        FirstAmerican p = New(gateway);
        p.QueryVaultKey(v.PayerIdentifier);
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Equal("1111", p.m_creditCard.LastFour);
        // The vault returns the expiry reordered to MMyy: "2703" reads back as "0327".
        Assert.Equal(InDate.Substring(2) + InDate.Substring(0, 2), p.m_creditCard.ExpDate);
        Assert.Equal(CardType.Visa, p.m_creditCard.CardTypeFromDevice);
        Assert.Equal("Pat Payer", p.m_creditCard.Name);

        // An unknown key is an Error and clears PayerIdentifier to "". The next lines show a real
        // key is also an Error when read from another gateway id.
        p.QueryVaultKey("{unknown}");
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("", p.PayerIdentifier);
        FirstAmerican other = New(Guid.NewGuid());
        other.QueryVaultKey(v.PayerIdentifier);
        Assert.Equal(ResponseType.Error, other.m_Response);

        // A number failing the Luhn check is refused at vaulting, with no key and a message naming
        // the cardNumber field.
        FirstAmerican bad = Vaulted(gateway, "4111111111111112", InDate);
        Assert.Equal("", bad.PayerIdentifier);
        Assert.Contains("cardNumber", bad.m_sResponseText);
    }

    [Fact]
    public void SaleAndAuthFromVault_ExpiredCardDeclined()
    {
        FirstAmerican p = Vaulted(Guid.NewGuid(), "4111111111111111", InDate);
        // CVV2 is set after vaulting and goes with the sale, giving a CVV Match.
        // SecurePrimaryAccountNumber holds only the last four.
        p.m_creditCard.CVV2 = "123";
        p.Amount = 12.34m;
        p.OrderId = 1001;
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Matches("^[0-9]{6}$", p.m_sApprovalCode);
        Assert.Equal(AvsResultType.MatchBoth, p.m_AvsResult);
        Assert.Equal(CvvResultType.Match, p.m_CvvResponse);
        Assert.Equal(12.34m, p.Amount);
        Assert.Equal(1001, p.OrderId);
        Assert.Equal("1111", p.SecurePrimaryAccountNumber);
        string sale = p.TransId;

        p.OrderId = 1002;
        p.Amount = 5m;
        // The same instance serves a second request with a new order and amount. The auth gets a
        // TransId of its own, not the sale's.
        p.AuthOnlyRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.NotEqual(sale, p.TransId);
        Assert.Equal(5m, p.Amount);

        FirstAmerican e = Vaulted(Guid.NewGuid(), "5454545454545454", Expired);
        e.Amount = 3m;
        e.OrderId = 1;
        // A card with an expiry two months past is Declined, not an Error.
        e.SendSaleRequest();
        Assert.Equal(ResponseType.Declined, e.m_Response);

        FirstAmerican none = New(Guid.NewGuid());
        none.Amount = 3m;
        // With no vault key on the instance, the sale is an Error whose text contains "[Empty
        // payer identifier]".
        none.SendSaleRequest();
        Assert.Equal(ResponseType.Error, none.m_Response);
        Assert.Contains("[Empty payer identifier]", none.m_sResponseText);
    }

    [Fact]
    public void VoidOfEarlierSale_OnlyOnce()
    {
        FirstAmerican p = Vaulted(Guid.NewGuid(), "4111111111111111", InDate);
        p.Amount = 20m;
        p.OrderId = 1;
        p.SendSaleRequest();
        string sale = p.TransId;
        // Voids the sale whose TransId the instance still holds; the void's approval code is
        // numeric and differs from the sale's id.
        p.VoidTransactionRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Matches("^[0-9]+$", p.m_sApprovalCode);
        Assert.NotEqual(sale, p.m_sApprovalCode);

        // A repeated void is an Error mentioning "voided", and an empty TransId gives the fixed
        // message below.
        p.VoidTransactionRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Contains("voided", p.m_sResponseText);
        p.TransId = "";
        p.VoidTransactionRequest();
        Assert.Equal("Error: The transaction ID was not set.", p.m_sResponseText);
    }

    [Fact]
    public void AchDebitThroughVault_CategoriesMadeWhenMissing()
    {
        Guid gateway = Guid.NewGuid();
        FirstAmerican p = New(gateway);
        // 021000021 passes the ABA routing checksum. Digits weighted 3,7,1 sum to 30, a multiple
        // of 10, whereas 021000022 below sums to 31 and is refused with "aba" in the text.
        p.m_checks.m_RoutingNumber = "021000021";
        p.m_checks.m_AccountNumber = "123456789";
        p.m_checks.m_FirstName = "Pat";
        p.m_checks.m_LastName = "Payer";
        p.Amount = 25m;
        p.OrderId = 2001;
        p.AchRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Equal(2001, p.OrderId);
        Assert.Matches("^[0-9]+$", p.TransId);
        // ACH debits also go through the vault: the new key is copied to the check's
        // PayerIdentifierToken.
        Assert.Equal(p.PayerIdentifier, p.m_checks.PayerIdentifierToken);

        FirstAmerican b = New(gateway);
        b.m_checks.m_RoutingNumber = "021000021";
        b.m_checks.m_AccountNumber = "55550000";
        // A business account is given a company name in place of first and last names.
        b.m_checks.m_CompanyName = "ACME";
        b.m_checks.m_AccountClass = AccountClass.Business;
        b.Amount = 30m;
        b.OrderId = 2002;
        b.AchRequest();
        Assert.Equal(ResponseType.Approved, b.m_Response);

        FirstAmerican bad = New(gateway);
        bad.m_checks.m_RoutingNumber = "021000022";
        bad.m_checks.m_AccountNumber = "123456789";
        bad.Amount = 25m;
        bad.OrderId = 2003;
        bad.AchRequest();
        Assert.Equal(ResponseType.Error, bad.m_Response);
        Assert.Contains("aba", bad.m_sResponseText);
        Assert.Equal("", bad.PayerIdentifier);
    }

    [Fact]
    public void DeviceSaleAndAuth_StatusAndCancel()
    {
        FirstAmerican p = New(Guid.NewGuid());
        // The finally block closes the device connection even when an assertion fails partway
        // through.
        try
        {
            p.IsUsingDevice = true;
            Present("5454545454545454", InDate);
            p.Amount = 42.10m;
            p.OrderId = 3001;
            p.SendSaleRequest();
            Assert.Equal(ResponseType.Approved, p.m_Response);
            Assert.Equal("5454", p.m_creditCard.LastFour);
            Assert.Equal(CardType.MasterCard, p.m_creditCard.CardTypeFromDevice);
            // A device sale gives an eight-digit TransId, a six-digit approval code and a braced
            // vault key.
            Assert.Matches("^[0-9]{8}$", p.TransId);
            Assert.Matches("^[0-9]{6}$", p.m_sApprovalCode);
            Assert.Equal(42.10m, p.Amount);
            Assert.Matches("^\\{[0-9a-f-]{36}\\}$", p.PayerIdentifier);

            p.Reset();
            // After each Reset the test turns IsUsingDevice back on before the next request.
            p.IsUsingDevice = true;
            Present("4111111111111111", Expired);
            p.Amount = 7m;
            p.OrderId = 3002;
            p.AuthOnlyRequest();
            Assert.Equal(ResponseType.Declined, p.m_Response);
            // An expired card on the device is Declined with the text "DECLINED", and no vault key
            // is kept.
            Assert.Equal("DECLINED", p.m_sResponseText);
            Assert.Equal("", p.PayerIdentifier);

            p.SendStatusRequest();
            // The status reply fills both the response text and ReceiptInfo, which reports the
            // device as attached and idle.
            Assert.Equal("Online Status: Yes", p.m_sResponseText);
            Assert.Contains("Device Attached - Idle", p.m_creditCard.ReceiptInfo);

            p.Reset();
            p.IsUsingDevice = true;
            p.Amount = 9m;
            p.OrderId = 3003;
            // No card is presented, so the auth waits. The two-second sleep lets it start before
            // the same instance sends the cancel, and the wait allows 15 seconds for the auth to
            // return as Cancelled.
            Task auth = Task.Run(() => p.AuthOnlyRequest());
            Thread.Sleep(2000);
            p.SendCancelRequest();
            Assert.True(auth.Wait(15000));
            Assert.Equal(ResponseType.Cancelled, p.m_Response);
        }
        finally
        {
            p.ConnectionClose();
        }
    }

    [Fact]
    public void HostedPage_UrlThenResponse()
    {
        Guid gateway = Guid.NewGuid();
        FirstAmerican v = Vaulted(gateway, "4111111111111111", InDate);
        // The amount is written in cents: 12.34 gives a=1234, 10 gives 1000 and 10.5 gives 1050.
        // c3 is the gateway Guid, o the order and r the return URL, percent-encoded with lowercase
        // hex.
        Assert.Equal("https://ehp.hostedpayments.example/?&a=1234&c1=proc&c2=center&c3=" + gateway + "&k=YOUR_HOSTED_PAGE_KEY&o=77&r=https%3a%2f%2fshop.example%2fdone&t=a",
            v.GetHostedUrl(true, 12.34m, 77, "https://shop.example/done", false));
        // The call with false, order 0 and no return URL yields an empty string.
        Assert.Equal("", v.GetHostedUrl(false, 12.34m, 0, null, false));
        Assert.Contains("&a=1000&", v.GetHostedUrl(true, 10m, 77, "https://shop.example/done", false));
        Assert.Contains("&a=1050&", v.GetHostedUrl(true, 10.5m, 77, "https://shop.example/done", false));

        FirstAmerican p = New(gateway);
        // A leading '?' is accepted, and the escaped token is unescaped. The last four come from
        // the vault record for that token.
        p.QueryString = "?Order=77&Status=Approved&Details=Approved&Token=" + Uri.EscapeDataString(v.PayerIdentifier) + "&Approval=123456";
        p.ProcessResponse();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Equal(77, p.OrderId);
        Assert.Equal("123456", p.m_sApprovalCode);
        Assert.Equal("Approved", p.m_sResponseText);
        Assert.Equal(v.PayerIdentifier, p.PayerIdentifier);
        Assert.Equal("1111", p.m_creditCard.LastFour);

        // A query string without the leading '?' parses too; "Declined" maps to
        // ResponseType.Declined and the order is still read.
        p.QueryString = "Order=78&Status=Declined&Details=Do not honor";
        p.ProcessResponse();
        Assert.Equal(ResponseType.Declined, p.m_Response);
        Assert.Equal(78, p.OrderId);

        // An empty value leaves the fields after it readable.
        p.QueryString = "Order=79&Details=&Status=Approved&Approval=654321";
        p.ProcessResponse();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Equal("654321", p.m_sApprovalCode);
    }
}
