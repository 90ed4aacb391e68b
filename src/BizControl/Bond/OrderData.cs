/*
 * Data passed between the bond order ticket, the server and the grids around it. OrderIn is the
 * single mutable order that the ticket keeps in step with its controls and hands on when the order
 * button is pressed. EntrustOutPut is the server's reply, holding two row lists. RuleInfo pairs a
 * triggered rule with the order's account, price and quantity for the rule confirmation. The
 * DisplayName attributes set the names their property descriptors report, which a bound grid shows
 * as column headers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using BRITEREX.DataService;

namespace BRITEREX.BizControl.Bond
{
    /// <summary>
    /// OrderIn.OrderType is nullable, so an order may carry neither member.
    /// </summary>
    public enum OrderType { 限价单, 市价单 }

    /// <summary>
    /// AutoSetOrderPanelForInsTrade reads this. Ask1 and Bid1 take the first entry of Quote.Levels
    /// over the quote's asks or bids, AskA1 and BidA1 take the last entry, and Last takes the
    /// quote's last price.
    /// </summary>
    public enum PriceValue { AskA1, Ask1, BidA1, Bid1, Last }

    public enum TriggerRuleSource { Modify }

    /// <summary>
    /// One order of the ticket.
    /// </summary>
    public class OrderIn
    {
        /// <summary>
        /// The account ids are strings. CombiChanged writes them from the combi's numeric ids with
        /// ToString, and RefreshCanUse matches holdings by converting their ids to strings the same
        /// way.
        /// </summary>
        public string FundNo { get; set; }
        public string AssetNo { get; set; }
        public string CombiId { get; set; }
        public string StockCode { get; set; }
        public string MarketNo { get; set; }
        public string StockTypeId { get; set; }
        /// <summary>
        /// Holds the selected EntrustDirectionId as a string and stays null until a direction is
        /// selected.
        /// </summary>
        public string EntrusDirect { get; set; }
        /// <summary>
        /// Text that does not parse as a decimal, including an empty box, is stored as 0, and a
        /// price of 0 makes the ticket's can-buy quantity 0.
        /// </summary>
        public decimal EntrustPrice { get; set; }
        public decimal EntrustNum { get; set; }
        /// <summary>
        /// Price times quantity, recomputed whenever either box changes; for example, 99.5 and 10
        /// give 995.
        /// </summary>
        public decimal EntrustAmount { get; set; }
        /// <summary>'0' 限价</summary>
        public char PriceType { get; set; } = '0';
        public string PriceUnit { get; set; } = "元";
        public string EntrustNumUnit { get; set; } = "张";
        public string PriceLabelText { get; set; } = "价格";
        public OrderType? OrderType { get; set; }
        /// <summary>The bond, for the accrued interest of the balance.</summary>
        public Stock BizEntity { get; set; }
        /// <summary>
        /// Looked up by code and market when the code box matches a bond. If no quote exists it is
        /// null, and an instruction fill then leaves the price box empty.
        /// </summary>
        public Quote Quotation { get; set; }
        /// <summary>The instruction the order fills; 0 for none.</summary>
        public int InsId { get; set; }
    }

    public class RetrunOrder
    {
        public int EntrustBatchNo { get; set; }
        public int EntrustNo { get; set; }
        public long EntrustNum { get; set; }
        public bool Succes { get; set; }
    }

    /// <summary>
    /// The server's answer to an order: one entrust row per order and one risk row per triggered rule.
    /// </summary>
    public class EntrustOutPut
    {
        public int ErrorNo { get; set; }
        /// <summary>
        /// Both lists start empty rather than null.
        /// </summary>
        public List<EntrustResultDetail> JyOexchangebizEntrustdetail { get; set; } = new List<EntrustResultDetail>();
        public List<EntrustRiskDetail> JyOexchangebizRiskdetail { get; set; } = new List<EntrustRiskDetail>();
    }

    public class EntrustResultDetail
    {
        /// <summary>'1' when a risk rule warned and nothing was entered.</summary>
        public char RiskWarningFlag { get; set; } = '0';
        public int RiskSerialNo { get; set; }
        public long EntrustAmount { get; set; }
        public int BatchSerialNo { get; set; }
        public int EntrustSerialNo { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
    }

    /// <summary>
    /// A risk rule of the server; once triggered by an order it also carries the order's values.
    /// </summary>
    public class EntrustRiskDetail
    {
        [DisplayName("规则号")] public int RuleId { get; set; }
        public int RiskSerialNo { get; set; }
        public int CombiId { get; set; }
        [DisplayName("计算值")] public double CalcValue { get; set; }
        public int EntrustDirection { get; set; }
        public string DisplayUnit { get; set; }
        public int MarketNo { get; set; }
        public string RemarkShort { get; set; }
        [DisplayName("规则")] public string RuleSummary { get; set; }
        public string RuleType { get; set; }
        [DisplayName("设置值")] public double SetValue { get; set; }
        [DisplayName("证券代码")] public string ReportCode { get; set; }
        [DisplayName("触警操作")] public string WarnOperation { get; set; }
        /// <summary>
        /// An int here but a string in RuleInfo, so copying a risk row into a RuleInfo has to
        /// convert it. Every other field the two types share has the same type in both.
        /// </summary>
        public int CompareDirection { get; set; }
        public string Numerator { get; set; }
        public string Denominator { get; set; }
        public int CompanyRuleId { get; set; }
        public int RiskBatchNo { get; set; }
        public string EnableExtendParam { get; set; }
    }

    /// <summary>
    /// A triggered rule as the rule confirmation lists it.
    /// </summary>
    public class RuleInfo
    {
        [DisplayName("规则号")] public int RuleID { get; set; }
        public int RiskSerialNo { get; set; }
        public int FundID { get; set; }
        public int AssetID { get; set; }
        [DisplayName("组合")] public int CombiID { get; set; }
        [DisplayName("计算值")] public double CalcValue { get; set; }
        public int EntrustDirection { get; set; }
        /// <summary>
        /// A double, while OrderIn.EntrustPrice is a decimal, so filling it from an order needs a
        /// cast.
        /// </summary>
        public double EntrustPrice { get; set; }
        public long EntrustAmount { get; set; }
        public string EntrustAmountUnit { get; set; }
        public string EntrustPriceUnit { get; set; }
        public string DisplayUnit { get; set; }
        public int MarketNo { get; set; }
        public string Remark { get; set; }
        [DisplayName("规则")] public string RuleSummary { get; set; }
        public string RuleType { get; set; }
        [DisplayName("设置值")] public double SetValue { get; set; }
        [DisplayName("证券代码")] public string ReportCode { get; set; }
        [DisplayName("触警操作")] public string WarnOperation { get; set; }
        public string CompareDirection { get; set; }
        public string Numerator { get; set; }
        public string Denominator { get; set; }
        public int CompanyRuleId { get; set; }
        public int RiskBatchNo { get; set; }
        public string EnableExtendParam { get; set; }
    }

    /// <summary>
    /// A declared deal quote (成交申报行情).
    /// </summary>
    public class DealQuoteViewEntiy
    {
        [DisplayName("报价号")] public int QuoteId { get; set; }
        [DisplayName("证券代码")] public string StockCode { get; set; }
        public int MarketNo { get; set; }
        [DisplayName("证券名称")] public string StockName { get; set; }
        /// <summary>The quoting side's direction: 1 buy, 2 sell.</summary>
        [DisplayName("方向")] public int Direction { get; set; }
        [DisplayName("价格")] public decimal Price { get; set; }
        /// <summary>
        /// A long; DealDeclareQuoteDoubleClick writes it into the quantity box, where it is parsed
        /// back to a decimal.
        /// </summary>
        [DisplayName("数量")] public long Amount { get; set; }
        [DisplayName("对手方")] public string Counterparty { get; set; }
        [DisplayName("时间")] public string Time { get; set; }
    }

    /// <summary>
    /// The bond the declared quotes are filtered on.
    /// </summary>
    public class QuoteQueryParam
    {
        /// <summary>
        /// CodeChanged raises DeclareQuoteFilter with a new instance each time the typed code
        /// matches a bond.
        /// </summary>
        public string StockCode { get; set; }
        public int MarketNo { get; set; }
    }
}
