namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// The batch and report commands of the PCCharge engine, with the engine's command numbers (the
    /// same as in PCCharge.ActionCodes).
    /// </summary>
    public enum ReportActions
    {
        BatchInquiry = 24,
        BatchSettle = 25,
        BatchCloseAll = 26,
        PrintSummary = 80,
        PrintTransDetail = 81,
        PrintAuthorizeBatch = 82,
        PrintSettleBatch = 83,
        PrintCheckReport = 84
    }
}
