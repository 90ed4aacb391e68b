using System.Linq;
using BRITEREX.Authority;
using BRITEREX.Cache;
using BRITEREX.DataService;
using BRITEREX.GlobalContext;

namespace BRITEREX.EquityCommon
{
    public enum BondCacheType { New }

    /// <summary>
    /// An entrust rule of the server: the price interval of a market, stock type, direction and block.
    /// </summary>
    public class SpotEntrustEntity
    {
        public int MarketNo { get; set; }
        public int StockType { get; set; }
        public int EntrustDirection { get; set; }
        public string BlockType { get; set; }
        public decimal PriceInterval { get; set; }
    }

    public static class CommFunc
    {
        /// <summary>
        /// Whether the licence supports bond-change option n.
        /// </summary>
        public static bool SupportBondChange(int option)
        {
            return GContext.Get<IAuthorityManage>().GetLICState("BondChange" + option).State != LICState.不满足;
        }

        /// <summary>
        /// Whether the licence of bond-change option n is overdue.
        /// </summary>
        public static bool BondChangeOverdue(int option)
        {
            return GContext.Get<IAuthorityManage>().GetLICState("BondChange" + option).State == LICState.不满足;
        }

        /// <summary>
        /// The server's system parameter that opens bulk bond trading on Shenzhen.
        /// </summary>
        public static bool judgeBulkBondTradeSZSysParam()
        {
            var param = DataBaseAdapter.GetInstance.Query<SysParam>(p => p.Name == "BulkBondTradeSZ").FirstOrDefault();
            return param != null && param.Value == "1";
        }

        /// <summary>
        /// The trading block of a code: STAR board, ChiNext or the main board.
        /// </summary>
        public static string getBlockType(string stockCode, int marketNo)
        {
            return isKcbStock(stockCode, marketNo) ? "kcb" : isCYBStock(stockCode, marketNo) ? "cyb" : "main";
        }

        public static SpotEntrustEntity GetBondEntrustInfo(string marketNo, string stockType, string entrustDirection, string blockType)
        {
            return DataBaseAdapter.GetInstance.Query<SpotEntrustEntity>(r => r.MarketNo.ToString() == marketNo && r.StockType.ToString() == stockType
                && r.EntrustDirection.ToString() == entrustDirection && r.BlockType == blockType).FirstOrDefault();
        }

        /// <summary>科创板: Shanghai 688xxx.</summary>
        public static bool isKcbStock(string stockCode, int marketNo)
        {
            return marketNo == MarketType.Sh && stockCode != null && stockCode.StartsWith("688");
        }

        /// <summary>创业板: Shenzhen 300xxx and 301xxx.</summary>
        public static bool isCYBStock(string stockCode, int marketNo)
        {
            return marketNo == MarketType.Sz && stockCode != null && (stockCode.StartsWith("300") || stockCode.StartsWith("301"));
        }

        /// <summary>
        /// The trade balance of the quantity at the price, with the accrued interest of the bond
        /// (the order's bond, else the cached bond of the code).
        /// </summary>
        public static double GetCalculateBalance(Stock bizEntity, Quote quotation, string stockCode, int marketNo, char priceType, long quantity,
            double price, double entrustNum, double entrustAmount, BondCacheType cacheType)
        {
            var stock = bizEntity ?? GContext.Get<IClientCacheReader>().Stock.GetPK(stockCode, marketNo);
            return (double)(quantity * ((decimal)price + (stock == null ? 0 : stock.Interest)));
        }
    }
}
