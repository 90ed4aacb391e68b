using System;
using System.ComponentModel;
using System.Linq;
using BRITEREX.DataService;

namespace BRITEREX.BizControl.Bond
{
    public enum InsFilter { 无过滤 }

    public enum EntustStatusFilter { 无筛选 }

    public enum StrategyFilter { 普通委托, 策略委托 }

    public enum EntrustSumMode { 股数金额 }

    public enum OrderMode { Normal }

    /// <summary>
    /// The instruction a double-click on the instruction list hands to the ticket.
    /// </summary>
    public class InsDoubleClickEventArgs : EventArgs
    {
        public int InsId { get; set; }
        public int InsStatus { get; set; }
        public bool IsNewIns { get; set; }
        public int EntrustDirectID { get; set; }
        public int FundId { get; set; }
        public int AssetId { get; set; }
        public int CombiId { get; set; }
        public string StockCode { get; set; }
        public int MarketNo { get; set; }
        public long RemainAmount { get; set; }
    }

    public class NumClickEventArgs : EventArgs
    {
        public long Number { get; set; }
    }

    public class QuotationChangeEventArgs : EventArgs
    {
        /// <summary>The level clicked, e.g. "卖1".</summary>
        public string PriceType { get; set; }
        public decimal Price { get; set; }
    }

    /// <summary>
    /// A name and its value, as the panels list them.
    /// </summary>
    public class AvailableShow
    {
        public AvailableShow(string name, object value)
        {
            Name = name;
            Value = Convert.ToString(value);
        }

        [DisplayName("项目")] public string Name { get; set; }
        [DisplayName("值")] public string Value { get; set; }
    }

    /// <summary>
    /// The available money of an asset; setting AssetNo loads it, Refresh reloads it.
    /// </summary>
    public class TradeFundInfo
    {
        private int assetNo;

        public int AssetNo
        {
            get { return assetNo; }
            set
            {
                assetNo = value;
                Refresh();
            }
        }

        public decimal UseWorth { get; private set; }
        public decimal FrozenWorth { get; private set; }

        public void Refresh()
        {
            var asset = DataBaseAdapter.GetInstance.Query<Asset>(a => a.AssetId == assetNo).FirstOrDefault();
            UseWorth = asset == null ? 0 : asset.Money;
            FrozenWorth = asset == null ? 0 : asset.Frozen;
        }
    }

    /// <summary>
    /// The fund and asset money that the quote panel shows and the ticket trades with.
    /// </summary>
    public class QuotationTradeAssetInfo : TradeFundInfo
    {
        public int FundNo { get; set; }
    }
}
