using System;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Velsatro.Financial.Processing;
using Xunit;
using ResponseType = Merchant.Merchant.ResponseType;

// FullsteamPay posts to its fixed integration host, which the machine setup maps to the
// FullsteamPayApi stand-in in Gateways.exe. The processor runs in debug mode, as it is built, and
// sends the integration credentials that the stand-in accepts.
public class FullsteamPayTests
{
    /// <summary>
    /// The tests call this host directly, both to create a token and to queue a signature.
    /// </summary>
    const string Host = "https://tempintegration-fullsteam-api.azurewebsites.net";

    static FullsteamPay New()
    {
        FullsteamPay p = (FullsteamPay)ProcessorBase.ProcessorByType(ChargeEngine.FullsteamPay);
        p.SetAuthenticationData("merchant", "user", "password");
        return p;
    }

    // GenerateToken always sends the same sample card (expiry 12/2025), so an approved charge needs
    // a token for a card in date, set by the caller as one kept from an earlier tokenization.
    static FullsteamPay Sold(decimal amount)
    {
        FullsteamPay p = New();
        using (WebClient client = new WebClient())
        {
            client.Headers["Content-Type"] = "application/json";
            client.Headers["Username"] = "YOUR_API_USER";
            client.Headers["Password"] = "YOUR_API_PASSWORD";
            client.Headers["Merchant"] = "YOUR_MERCHANT_ID";
            string json = client.UploadString(Host + "/api/token/card/clearText/create",
                "{\"clearTextCardData\":{\"cardNumber\":\"4111111111111111\",\"expirationMonth\":12,\"expirationYear\":" + (DateTime.Now.Year + 2) + "}}");
            // The reply's "token" becomes PayerIdentifier, which SendSaleRequest then charges.
            p.PayerIdentifier = (string)JObject.Parse(json)["token"];
        }
        p.OrderId = 7;
        p.Amount = amount;
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        return p;
    }

    [Fact]
    public void GenerateToken_SetsPayerIdentifier()
    {
        FullsteamPay p = New();
        p.GenerateToken();
        // A token is 32 lowercase hex characters.
        Assert.Matches("^[0-9a-f]{32}$", p.PayerIdentifier);
    }

    [Fact]
    public void SaleByToken_ExpiredSampleCardDeclined_UnknownTokenAndMissingIdsRefused()
    {
        FullsteamPay p = New();
        p.GenerateToken();
        p.OrderId = 1;
        p.Amount = 12.34m;
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Declined, p.m_Response);
        // The expired sample card is declined, yet a numeric transaction id is still issued.
        Assert.StartsWith("Declined: the card has expired.", p.m_sResponseText);
        Assert.Matches("^[0-9]+$", p.TransId);

        p.PayerIdentifier = "0123456789abcdef0123456789abcdef";
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("The token was not found.", p.m_sResponseText);

        // With the unknown token still set, OrderId 0 is reported first; once the payer id is also
        // empty, the payer check wins over the order check.
        p.OrderId = 0;
        p.SendSaleRequest();
        Assert.Equal("You must supply an order ID", p.m_sResponseText);
        p.PayerIdentifier = "";
        p.SendSaleRequest();
        Assert.Equal("You must supply a payer ID", p.m_sResponseText);
    }

    [Fact]
    public void Void_ReversesEarlierSaleOnce()
    {
        FullsteamPay p = Sold(25.50m);
        Assert.StartsWith("Approved [", p.m_sResponseText);
        // The void targets the TransId the sale left on the processor.
        p.VoidTransactionRequest();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Equal("Void successful", p.m_sResponseText);

        // A second void of the same sale is refused.
        p.VoidTransactionRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        Assert.Equal("The transaction is voided and cannot be reversed.", p.m_sResponseText);
    }

    [Fact]
    public void GetSignature_QueuedSignatureApproved_NoneDeclined()
    {
        FullsteamPay p = New();
        using (WebClient client = new WebClient())
        {
            // Queues a signature with points "10,20;30,40" for terminal 0. GetSignature returns it
            // as ASCII Base64 of text whose points attribute lists the pairs separated by spaces.
            client.DownloadString(Host + "/terminal/sign?TerminalId=0&Sign=10,20;30,40");
        }
        byte[] image = p.GetSignature();
        Assert.Equal(ResponseType.Approved, p.m_Response);
        Assert.Contains("points=\"10,20 30,40\"", Encoding.UTF8.GetString(Convert.FromBase64String(Encoding.ASCII.GetString(image))));

        // The first read empties the queue, so a second read gets null and Declined.
        Assert.Null(p.GetSignature());
        Assert.Equal(ResponseType.Declined, p.m_Response);
        Assert.Equal("No signature was gathered.", p.m_sResponseText);
    }

    [Fact]
    public void GetTransactionDetails_ReadsTheSale()
    {
        FullsteamPay p = Sold(9.99m);
        p.GetTransactionDetails();
        // GetTransactionDetails leaves the gateway's raw JSON in Response_Json.
        JObject details = JObject.Parse(p.Response_Json);
        Assert.Equal(p.TransId, (string)details["transactionId"]);
        Assert.Equal(9.99m, (decimal)details["totalAmount"]);
        Assert.Equal("Approved", (string)details["status"]);
    }

    [Fact]
    public void WrongOrMissingCredentials_Reported()
    {
        FullsteamPay p = Sold(8.00m);
        string earlier = p.TransId;
        // The wrong password is set while debug is off, and debug is then turned back on for the
        // requests that follow.
        p.IsDebug = false;
        p.SetAuthenticationData("merchant", "user", "wrong");
        p.IsDebug = true;
        p.Amount = 500.00m;
        p.SendSaleRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        // The rejected credentials surface as "no response" rather than as a decline.
        Assert.Equal("There was no response from this request.  Not voided.", p.m_sResponseText);
        // The earlier sale's id must not appear in the reply, so the rejected request did not read
        // back that sale.
        Assert.DoesNotContain(earlier, p.Response_Json);
        p.GenerateToken();
        // A rejected tokenization leaves PayerIdentifier empty.
        Assert.Equal("", p.PayerIdentifier);
        Assert.Equal("There was no response from this request.  Did not receive a payer ID.", p.m_sResponseText);

        p.IsDebug = false;
        p.SetAuthenticationData("", "", "");
        p.VoidTransactionRequest();
        Assert.Equal(ResponseType.Error, p.m_Response);
        // Empty credentials with debug off give this text rather than the no-response one.
        Assert.Equal("Credentials are missing.  Please contact technical support.", p.m_sResponseText);
    }
}
