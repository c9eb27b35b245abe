namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// Where a PCCharge request stands while the charge engine works on it.
    /// </summary>
    public enum Status
    {
        Ready,
        Sending,
        Waiting,
        Receiving,
        Done,
        Error
    }
}
