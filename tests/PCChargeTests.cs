/*
 * Drives a charge engine that works through request files, in three steps: a request method writes
 * the job, WaitForResponse waits for the reply and reports whether one came, and ProcessResponse
 * maps the reply onto the response fields. Run chains these steps for keyed jobs built by Card.
 * The tests cover keyed and swiped sales, an expired-card decline, credit, pre-authorization, a
 * void by ticket and a batch settle report. The last test points the processor at a folder where
 * the job stays untaken to show how an unanswered request ends.
 */
using System;
using System.IO;
using System.Threading;
using Velsatro.Financial.Processing;
using Xunit;
using AvsResultType = Merchant.Merchant.AvsResultType;
using CvvResultType = Merchant.Merchant.CvvResultType;
using ResponseType = Merchant.Merchant.ResponseType;

// Every job starts from ProcessorBase.ProcessorByType(ChargeEngine.PCCharge), which reads its folder
// from the tests' "storage commander.ini" (through the kernel32 stand-in), and goes through the
// request files to the charge engine stand-in in Gateways.exe. Each round trip ends with the code's
// own pause of about two seconds.
public class PCChargeTests
{
    const string Visa = "4111111111111111";
    /// <summary>
    /// Two-digit year two years ahead: in 2025, "2027" becomes "27", used as "12/27" for keyed
    /// cards and as "2712" (year then month) in swiped tracks.
    /// </summary>
    static readonly string Year = (DateTime.Now.Year + 2).ToString().Substring(2);

    static PCCharge Card(string expDate, decimal amount)
    {
        PCCharge p = (PCCharge)ProcessorBase.ProcessorByType(ChargeEngine.PCCharge);
        p.m_creditCard.Account = Visa;
        p.m_creditCard.ExpDate = expDate;
        // Manual marks the card as keyed rather than swiped.
        p.Manual = true;
        p.Amount = amount;
        return p;
    }

    /// <summary>
    /// Asserting the wait first means a job that gets no reply fails the test there, not at a later
    /// field check.
    /// </summary>
    static PCCharge Run(PCCharge p, PCCharge.ActionCodes action)
    {
        p.SendSaleRequest(action);
        Assert.True(p.WaitForResponse());
        p.ProcessResponse();
        return p;
    }

    [Fact]
    public void Sale_KeyedAndSwiped()
    {
        IProcessor keyed = ProcessorBase.ProcessorByType(ChargeEngine.PCCharge);
        keyed.m_creditCard.Account = Visa;
        keyed.m_creditCard.ExpDate = "12/" + Year;
        keyed.m_creditCard.Zip = "30301";
        keyed.m_creditCard.Address = "1 Main St";
        keyed.Manual = true;
        keyed.Amount = 25.50m;
        keyed.SendSaleRequest();
        Assert.True(keyed.WaitForResponse());
        keyed.ProcessResponse();
        Assert.Equal(ResponseType.Approved, keyed.m_Response);
        Assert.Equal("CAPTURED", keyed.m_sResponseText);
        Assert.Matches("^[0-9]{6}$", keyed.m_sApprovalCode);
        Assert.Equal(((PCCharge)keyed).Ticket, keyed.m_sTicket);
        // Address and zip were given, so address verification matches both; no CVV2 was set, so
        // its result is NotProcessed.
        Assert.Equal(AvsResultType.MatchBoth, keyed.m_AvsResult);
        Assert.Equal(CvvResultType.NotProcessed, keyed.m_CvvResponse);
        Assert.Equal(Status.Done, ((PCCharge)keyed).processingStatus);

        PCCharge swiped = (PCCharge)ProcessorBase.ProcessorByType(ChargeEngine.PCCharge);
        swiped.m_creditCard.RawData = "%B" + Visa + "^DOE/JANE^" + Year + "12101?;" + Visa + "=" + Year + "12101?";
        // The swipe is split into tracks and track II parsed, so the card is filled from the track
        // and Manual stays unset.
        swiped.m_creditCard.SplitRawIntoTracks();
        swiped.m_creditCard.ParseTrackII();
        swiped.Amount = 9.99m;
        swiped.SendSaleRequest();
        Assert.True(swiped.WaitForResponse());
        swiped.ProcessResponse();
        Assert.Equal(ResponseType.Approved, swiped.m_Response);
        // Each job gets its own TroutD from the engine.
        Assert.NotEqual(keyed.m_sTroutD, swiped.m_sTroutD);
        // No address or zip came with the swipe, so there is no address verification result.
        Assert.Equal(AvsResultType.None, swiped.m_AvsResult);
    }

    [Fact]
    public void Sale_ExpiredCardDeclined()
    {
        // Expiry "01/20" is past, so the engine answers "NOT CAPTURED" with an empty approval
        // code.
        PCCharge p = Run(Card("01/20", 10m), PCCharge.ActionCodes.Sale);
        Assert.Equal(ResponseType.Declined, p.m_Response);
        Assert.Equal("NOT CAPTURED", p.m_sResponseText);
        Assert.Equal("", p.m_sApprovalCode);
    }

    [Fact]
    public void CreditVoidSaleAndPreAuthorization()
    {
        Assert.Equal(ResponseType.Approved, Run(Card("12/" + Year, 5m), PCCharge.ActionCodes.Credit).m_Response);
        PCCharge auth = Run(Card("12/" + Year, 40m), PCCharge.ActionCodes.PreAuthorization);
        Assert.Equal(ResponseType.Approved, auth.m_Response);
        // A pre-authorization reads "APPROVED", unlike the sale's "CAPTURED".
        Assert.Equal("APPROVED", auth.m_sResponseText);

        PCCharge sale = Run(Card("12/" + Year, 7.77m), PCCharge.ActionCodes.Sale);
        PCCharge cancel = Card("12/" + Year, 7.77m);
        // The void reaches the earlier sale only through its Ticket; the card and amount match the
        // sale's.
        cancel.Ticket = sale.Ticket;
        Assert.Equal(ResponseType.Approved, Run(cancel, PCCharge.ActionCodes.VoidSale).m_Response);
    }

    [Fact]
    public void BatchSettleReport()
    {
        // A sale goes into the batch before the settle report is asked for.
        Run(Card("12/" + Year, 3m), PCCharge.ActionCodes.Sale);
        PCCharge settle = (PCCharge)ProcessorBase.ProcessorByType(ChargeEngine.PCCharge);
        settle.RequestReport(ReportActions.BatchSettle);
        Assert.True(settle.WaitForResponse());
        settle.ProcessResponse();
        Assert.Equal(ResponseType.Approved, settle.m_Response);
    }

    // No engine watches the tests' own folder (which holds DTD\stnd.xdr), so the request is never
    // taken; the wait is stopped early instead of after its two minutes, and there is no reply.
    [Fact]
    public void RequestNeverTaken_EndsInError()
    {
        PCCharge p = Card("12/" + Year, 1m);
        // File names such as "user1.inx" are appended directly to pchargePath, so it must end in a
        // backslash.
        p.pchargePath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "\\";
        try
        {
            p.SendSaleRequest();
            // The timer fires once after 300 ms and sets bStopProcessing, which ends the wait;
            // disposing it at the end of the block cancels any callback still pending.
            using (new Timer(_ => p.bStopProcessing = true, null, 300, Timeout.Infinite))
            {
                p.WaitForResponse();
            }
            p.ProcessResponse();
            // The request file is left in the folder because nothing took it, and the status is
            // Error while m_Response stays Pending.
            Assert.True(File.Exists(p.pchargePath + "user1.inx"));
            Assert.Equal(Status.Error, p.processingStatus);
            Assert.Equal(ResponseType.Pending, p.m_Response);
        }
        finally
        {
            // The leftover request file is removed even when an assertion fails, so it cannot be
            // picked up by later runs.
            File.Delete(p.pchargePath + "user1.inx");
        }
    }
}
