namespace BRITEREX.Menu.Trade.Bond
{
    /// <summary>
    /// The order ticket's available money and can-buy / can-sell quantities.
    /// </summary>
    public class CanUseInfo
    {
        public decimal AvailableMoney { get; set; }
        public long CanBuy { get; set; }
        public long CanSell { get; set; }
    }
}
