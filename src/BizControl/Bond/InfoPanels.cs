/*
 * Read-only panels that list name/value pairs in an OGridView, and a simple list of collected
 * bonds. InfoPanel binds the pairs and finds a bond's Stock row through DataBaseAdapter. FixedInfo
 * keeps the bond, the ticket's order and the accrued interest, and rebuilds its grid after every
 * change to them. IssuerFixedInfo goes from the bond's IssuerId to the Issuer row. SelfStockPanel
 * keys each collected bond by the string code "." market.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEREX.BaseControlWF;
using BRITEREX.DataService;

namespace BRITEREX.BizControl.Bond
{
    /// <summary>
    /// A panel that lists names and their values.
    /// </summary>
    public abstract class InfoPanel : OUserControl
    {
        private readonly OGridView grid = new OGridView();

        protected InfoPanel()
        {
            Controls.Add(grid);
        }

        protected void ShowPairs(List<AvailableShow> pairs)
        {
            grid.DataSource = pairs;
        }

        /// <summary>
        /// Gives the first Stock matching both code and market, or null when none matches.
        /// </summary>
        protected static Stock FindStock(string stockCode, int marketNo)
        {
            return DataBaseAdapter.GetInstance.Query<Stock>(s => s.StockCode == stockCode && s.MarketNo == marketNo).FirstOrDefault();
        }
    }

    /// <summary>
    /// The bond's fixed information, with the ticket's price and accrued interest.
    /// </summary>
    public class FixedInfo : InfoPanel
    {
        /// <summary>
        /// FixedInfo's state; ShowInfo derives the whole grid from these three fields.
        /// </summary>
        private Stock stock;
        private OrderIn tradeOrder;
        private double tradeInterest;

        public void BeginSub(string stockCode, int marketNo)
        {
            stock = FindStock(stockCode, marketNo);
            ShowInfo();
        }

        public void Reset()
        {
            stock = null;
            tradeOrder = null;
            // tradeInterest is kept here. Because interest rows appear only with an order, a later
            // setPriceForTrade shows the interest last passed to SetInterestForTrade.
            ShowInfo();
        }

        /// <summary>
        /// Changes only the order; the interest shown stays the last one set.
        /// </summary>
        public void setPriceForTrade(OrderIn order)
        {
            tradeOrder = order;
            ShowInfo();
        }

        public void SetInterestForTrade(OrderIn order, double interest)
        {
            tradeOrder = order;
            tradeInterest = interest;
            ShowInfo();
        }

        private void ShowInfo()
        {
            var pairs = new List<AvailableShow>();
            // Bond rows come first; the two trade rows follow only while an order is set. With
            // neither set, the grid is emptied.
            if (stock != null)
                pairs.AddRange(new[]
                {
                    new AvailableShow("证券代码", stock.StockCode), new AvailableShow("证券名称", stock.StockName),
                    new AvailableShow("面值", stock.FaceValue), new AvailableShow("票面利率(%)", stock.Coupon),
                    new AvailableShow("到期日", stock.Maturity), new AvailableShow("每百元应计利息", stock.Interest)
                });
            if (tradeOrder != null)
            {
                pairs.Add(new AvailableShow("交易价格", tradeOrder.EntrustPrice));
                pairs.Add(new AvailableShow("交易应计利息", tradeInterest));
            }
            ShowPairs(pairs);
        }
    }

    /// <summary>
    /// The issuer of the bond.
    /// </summary>
    public class IssuerFixedInfo : InfoPanel
    {
        public void UpdateEntity(int marketNo, string stockCode)
        {
            var stock = FindStock(stockCode, marketNo);
            // A missing stock short-circuits, so no issuer query runs.
            var issuer = stock == null ? null : DataBaseAdapter.GetInstance.Query<Issuer>(i => i.IssuerId == stock.IssuerId).FirstOrDefault();
            if (issuer == null)
            {
                // An unknown bond or issuer empties the grid instead of leaving the previous
                // issuer on screen.
                Reset();
                return;
            }
            ShowPairs(new List<AvailableShow>
            {
                new AvailableShow("发行人", issuer.IssuerName), new AvailableShow("主体评级", issuer.Rating),
                new AvailableShow("行业", issuer.Industry), new AvailableShow("地区", issuer.Region)
            });
        }

        public void Reset()
        {
            ShowPairs(new List<AvailableShow>());
        }
    }

    public interface ISelfStockPanelView
    {
        void SelfStockAction(string stockCode, int marketNo, bool add);

        bool Contain(string stockCode, int marketNo);

        void ActionTriggerSource(string stockCode, int marketNo);
    }

    /// <summary>
    /// A list of collected bonds.
    /// </summary>
    public class SelfStockPanel : System.Windows.Forms.UserControl, ISelfStockPanelView
    {
        private readonly System.Windows.Forms.ListBox list = new System.Windows.Forms.ListBox { Dock = System.Windows.Forms.DockStyle.Fill };

        public SelfStockPanel()
        {
            Controls.Add(list);
        }

        public void SelfStockAction(string stockCode, int marketNo, bool add)
        {
            // The item is the code, a dot and the market number, for example code C and market 1
            // give "C.1"; Contain and ActionTriggerSource build the same string.
            var item = stockCode + "." + marketNo;
            // Removing an item that is not listed changes nothing, and the Contains check stops
            // duplicates on add.
            if (!add) list.Items.Remove(item);
            else if (!list.Items.Contains(item)) list.Items.Add(item);
        }

        public bool Contain(string stockCode, int marketNo)
        {
            return list.Items.Contains(stockCode + "." + marketNo);
        }

        /// <summary>
        /// Selects the bond the ticket changed to, when it is in the list.
        /// </summary>
        public void ActionTriggerSource(string stockCode, int marketNo)
        {
            list.SelectedItem = stockCode + "." + marketNo;
        }
    }
}
