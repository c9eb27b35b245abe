namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// A processor that hands back the card it works with.
    /// </summary>
    public interface IWelcome
    {
        CreditCard GetCreditCard();
    }
}
