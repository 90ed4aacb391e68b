/*
 * Declares the rows that DataBaseAdapter.Query<T> answers for each server table, which the cache
 * tables and screens match on their id fields. Quote.Levels is the only logic: it turns an
 * order-book string into price and volume pairs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace BRITEREX.DataService
{
    // Rows the trading server answers with; the grids show the properties that have a DisplayName.

    public class SysParam
    {
        /// <summary>
        /// CommFunc.judgeBulkBondTradeSZSysParam finds the row named "BulkBondTradeSZ" and counts
        /// only the Value "1" as on; a missing row counts as off.
        /// </summary>
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class Fund
    {
        /// <summary>
        /// FundId is the key that FundTable.GetPK matches.
        /// </summary>
        public int FundId { get; set; }
        public string FundName { get; set; }
    }

    public class Asset
    {
        /// <summary>
        /// AssetId is the key that AssetTable.GetPK and TradeFundInfo.Refresh match. Money and
        /// Frozen become TradeFundInfo.UseWorth and FrozenWorth, and both are 0 when no row
        /// matches.
        /// </summary>
        public int AssetId { get; set; }
        public int FundId { get; set; }
        public string AssetName { get; set; }
        /// <summary>可用资金</summary>
        public decimal Money { get; set; }
        /// <summary>冻结资金</summary>
        public decimal Frozen { get; set; }
    }

    public class Combi
    {
        /// <summary>
        /// CombiId is the key that CombiTable.GetPK matches.
        /// </summary>
        public int CombiId { get; set; }
        public int FundId { get; set; }
        public int AssetId { get; set; }
        public string CombiName { get; set; }
    }

    public class FundParam
    {
        /// <summary>
        /// ParamNo, CompanyId and FundId are matched together by FundParamTable.GetPK; the value
        /// comes back as text.
        /// </summary>
        public int ParamNo { get; set; }
        public int CompanyId { get; set; }
        public int FundId { get; set; }
        public string ParamValue { get; set; }
    }

    public class Stock
    {
        /// <summary>
        /// StockCode and MarketNo together key StockTable.GetPK. CommFunc.GetCalculateBalance uses
        /// that lookup when it gets no Stock, and adds Interest to the unit price: 10 × (100.5 +
        /// 1.2) = 1017.
        /// </summary>
        public string StockCode { get; set; }
        public int MarketNo { get; set; }
        public string StockName { get; set; }
        public int StockType { get; set; }
        public decimal FaceValue { get; set; }
        /// <summary>票面利率 (%)</summary>
        public decimal Coupon { get; set; }
        public string Maturity { get; set; }
        /// <summary>每百元面值应计利息</summary>
        public decimal Interest { get; set; }
        /// <summary>
        /// IssuerId is the field shared with Issuer.IssuerId.
        /// </summary>
        public int IssuerId { get; set; }
        public double PriceDown { get; set; }
        public double PriceUp { get; set; }
    }

    public class Issuer
    {
        public int IssuerId { get; set; }
        public string IssuerName { get; set; }
        public string Rating { get; set; }
        public string Industry { get; set; }
        public string Region { get; set; }
    }

    public class EntrustDirection
    {
        /// <summary>
        /// EntrustDirectionId is the key that EntrustDirectionTable.GetPK matches.
        /// </summary>
        public int EntrustDirectionId { get; set; }
        public string EntrustDirectionName { get; set; }
    }

    public class Quote
    {
        public string StockCode { get; set; }
        public int MarketNo { get; set; }
        public decimal LastPrice { get; set; }
        /// <summary>"price:volume" pairs separated by blanks, best level first.</summary>
        public string Asks { get; set; }
        public string Bids { get; set; }

        public static List<KeyValuePair<decimal, long>> Levels(string pairs)
        {
            // Runs of blanks are skipped, and null or blank input gives an empty list. Example:
            // "101.5:300 101.6:200" gives (101.5, 300) then (101.6, 200), in string order. The
            // price is read with the invariant culture, so the decimal point is always "."; a pair
            // without ':' throws IndexOutOfRangeException, and a bad number throws
            // FormatException.
            return (pairs ?? "").Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(':'))
                .Select(p => new KeyValuePair<decimal, long>(decimal.Parse(p[0], CultureInfo.InvariantCulture), long.Parse(p[1])))
                .ToList();
        }
    }

    public class Instruction
    {
        [DisplayName("指令号")] public int InsId { get; set; }
        [DisplayName("基金")] public int FundId { get; set; }
        [DisplayName("资产单元")] public int AssetId { get; set; }
        [DisplayName("组合")] public int CombiId { get; set; }
        [DisplayName("证券代码")] public string StockCode { get; set; }
        [DisplayName("市场")] public int MarketNo { get; set; }
        [DisplayName("方向")] public int EntrustDirectionId { get; set; }
        [DisplayName("指令数量")] public long Amount { get; set; }
        [DisplayName("剩余数量")] public long Remain { get; set; }
        [DisplayName("指令价格")] public decimal Price { get; set; }
        /// <summary>-1 作废</summary>
        [DisplayName("状态")] public int Status { get; set; }
        [DisplayName("新指令")] public bool IsNew { get; set; }
    }

    public class Holding
    {
        public int CombiId { get; set; }
        public string StockCode { get; set; }
        public int MarketNo { get; set; }
        public long Amount { get; set; }
        public long Frozen { get; set; }
    }

    public class Entrust
    {
        public const string Pending = "已报";
        public const string Cancelled = "已撤";

        /// <summary>
        /// EntrustNo is the number that DataBaseAdapter.CancelEntrust takes.
        /// </summary>
        [DisplayName("委托号")] public int EntrustNo { get; set; }
        [DisplayName("批号")] public int BatchNo { get; set; }
        [DisplayName("指令号")] public int InsId { get; set; }
        public int FundId { get; set; }
        [DisplayName("资产单元")] public int AssetId { get; set; }
        [DisplayName("组合")] public int CombiId { get; set; }
        [DisplayName("证券代码")] public string StockCode { get; set; }
        public int MarketNo { get; set; }
        [DisplayName("方向")] public int Direction { get; set; }
        [DisplayName("委托价格")] public decimal Price { get; set; }
        [DisplayName("委托数量")] public long Amount { get; set; }
        /// <summary>
        /// Status here is text, unlike the int code of Instruction.Status.
        /// </summary>
        [DisplayName("状态")] public string Status { get; set; }
        [DisplayName("策略")] public bool IsStrategy { get; set; }
        public decimal FrozenBalance { get; set; }
    }

    public class Deal
    {
        [DisplayName("成交号")] public int DealNo { get; set; }
        /// <summary>
        /// This has the same 委托号 header as Entrust.EntrustNo.
        /// </summary>
        [DisplayName("委托号")] public int EntrustNo { get; set; }
        public int FundId { get; set; }
        [DisplayName("资产单元")] public int AssetId { get; set; }
        [DisplayName("组合")] public int CombiId { get; set; }
        [DisplayName("证券代码")] public string StockCode { get; set; }
        public int MarketNo { get; set; }
        [DisplayName("方向")] public int Direction { get; set; }
        [DisplayName("成交价格")] public decimal Price { get; set; }
        [DisplayName("成交数量")] public long Amount { get; set; }
        [DisplayName("成交时间")] public string Time { get; set; }
        [DisplayName("策略")] public bool IsStrategy { get; set; }
    }
}
