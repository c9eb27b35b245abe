namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// Card brands, from the account's first digits or as a device or gateway reports them.
    /// </summary>
    public enum CardType
    {
        Unknown,
        Visa,
        MasterCard,
        AmericanExpress,
        Discover,
        DinersClub,
        DinersCarteBlanche,
        enRoute,
        JCB,
        RevolutionCard
    }
}
