namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// The charge engines that ProcessorBase.ProcessorByType knows; Unknown gives the base processor.
    /// </summary>
    public enum ChargeEngine
    {
        Unknown,
        PayMoverII,
        TrustCommerce,
        PCCharge,
        Cayan,
        Elterel,
        OpenEdge,
        FirstAmerican,
        FullsteamPay
    }
}
