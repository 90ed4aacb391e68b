/*
 * Shows one bond's five-level quote, its title line and an info grid of asset money and the
 * ticket's available figures. BeginSubscribe reads the Quote and Stock rows from DataBaseAdapter,
 * builds the ask and bid rows, stores the bond's price limits and raises BondChangePriceEvent with
 * them. ShowInfo rebuilds the info grid from AssetInfo and the last list given to ShowCanUse, so
 * both BeginSubscribe and ShowCanUse refresh it. A click on a price or volume cell raises
 * QuotationDirect or QuotationNumClick, and the collect button toggles the self-stock state and
 * reports it through ActionisSelfStockClick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRITEREX.BaseControlWF;
using BRITEREX.DataService;

namespace BRITEREX.BizControl.Bond
{
    /// <summary>
    /// One level of the five-level quote.
    /// </summary>
    public class QuoteLevel
    {
        [DisplayName("档位")] public string Level { get; set; }
        [DisplayName("价格")] public decimal Price { get; set; }
        [DisplayName("数量")] public long Volume { get; set; }
    }

    /// <summary>
    /// The five-level quote of the subscribed bond with the asset money and the ticket's available
    /// figures; a click on a price or a volume hands it to the ticket.
    /// </summary>
    public class CommonQuotationPanel2 : OUserControl
    {
        public delegate void QuotationPanelClickEventHandler(object sender, QuotationChangeEventArgs args);

        public delegate void ActionisSelfStock(string ReportCode, int MarketNo, bool isSelfStock);

        public delegate void BondChangePriceEventHandler(string reportCode, int marketNo, double bondDownPrice, double bondUpPrice);

        private readonly Label lblTitle = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly Button btnCollect = new Button { Dock = DockStyle.Top, Text = "收藏", ForeColor = Color.Black, BackColor = Color.Gainsboro, Visible = false };
        private readonly OGridView levels = new OGridView { Dock = DockStyle.Top, Height = 250 };
        private readonly OGridView info = new OGridView();
        /// <summary>
        /// Holds the last list passed to ShowCanUse, so re-subscribing keeps showing those
        /// available figures.
        /// </summary>
        private List<AvailableShow> canUse = new List<AvailableShow>();
        private bool isSelfStock;
        private bool showBtnCollect;

        public event QuotationPanelClickEventHandler QuotationDirect;
        public event EventHandler<NumClickEventArgs> QuotationNumClick;
        public event ActionisSelfStock ActionisSelfStockClick;
        public event BondChangePriceEventHandler BondChangePriceEvent;

        public CommonQuotationPanel2()
        {
            // Docking is laid out from the end of the collection, so lblTitle takes the top first,
            // then the button and the level grid stack under it, and info, which OGridView docks
            // Fill, takes the rest.
            Controls.AddRange(new Control[] { info, levels, btnCollect, lblTitle });
            levels.CellClick += (sender, e) =>
            {
                // Header clicks have a negative row or column index and are ignored.
                var level = e.RowIndex < 0 || e.ColumnIndex < 0 ? null : levels.Rows[e.RowIndex].DataBoundItem as QuoteLevel;
                if (level == null) return;
                // The bound property name tells which cell was hit; a click in the level-name
                // column raises nothing.
                var column = levels.Columns[e.ColumnIndex].DataPropertyName;
                if (column == "Price" && QuotationDirect != null)
                    QuotationDirect(this, new QuotationChangeEventArgs { PriceType = level.Level, Price = level.Price });
                if (column == "Volume" && QuotationNumClick != null)
                    QuotationNumClick(this, new NumClickEventArgs { Number = level.Volume });
            };
            btnCollect.Click += (sender, e) =>
            {
                // The state is toggled first, so the event carries the new state, for example true
                // right after 收藏 is clicked.
                SetSelfStock(!isSelfStock);
                if (ActionisSelfStockClick != null) ActionisSelfStockClick(StockCode, MarketNo, isSelfStock);
            };
        }

        public QuotationTradeAssetInfo AssetInfo { get; set; }
        public double BondCheckPriceDown { get; set; }
        public double BondCheckPriceUp { get; set; }
        public int MarketNo { get; set; }
        public string StockCode { get; set; }

        public bool ShowBtnCollect
        {
            get { return showBtnCollect; }
            // The field and the button's visibility are set together so the getter matches what is
            // shown.
            set { showBtnCollect = btnCollect.Visible = value; }
        }

        /// <summary>
        /// Shows the bond's quote and hands its price limits on through BondChangePriceEvent.
        /// </summary>
        public void BeginSubscribe(string stockCode, int marketNo, int tradeType, string priceFormat, bool isSelfStock)
        {
            StockCode = stockCode;
            MarketNo = marketNo;
            SetSelfStock(isSelfStock);
            var db = DataBaseAdapter.GetInstance;
            // Either lookup may find nothing; a missing quote leaves the grid empty and the title
            // without a price, and a missing stock leaves out the name.
            var quote = db.Query<Quote>(q => q.StockCode == stockCode && q.MarketNo == marketNo).FirstOrDefault();
            var stock = db.Query<Stock>(s => s.StockCode == stockCode && s.MarketNo == marketNo).FirstOrDefault();
            var rows = new List<QuoteLevel>();
            if (quote != null)
            {
                var asks = Quote.Levels(quote.Asks);
                // Asks are reversed so the deepest ask sits at the top and 卖1 sits right above 买1.
                // With five levels each, the rows run 卖5…卖1 and then 买1…买5. Labels count positions
                // in the order Quote.Levels returns.
                rows.AddRange(asks.Select((level, i) => new QuoteLevel { Level = "卖" + (i + 1), Price = level.Key, Volume = level.Value }).Reverse());
                rows.AddRange(Quote.Levels(quote.Bids).Select((level, i) => new QuoteLevel { Level = "买" + (i + 1), Price = level.Key, Volume = level.Value }));
            }
            levels.DataSource = rows;
            // For example, code X with name N and last price 101.5 under format "F2" gives "X N
            // 最新价 101.50".
            lblTitle.Text = stockCode + " " + (stock == null ? "" : stock.StockName) + (quote == null ? "" : "  最新价 " + quote.LastPrice.ToString(priceFormat));
            // An unknown bond gets limits of zero, and the event below is still raised with those
            // zeros.
            BondCheckPriceDown = stock == null ? 0 : stock.PriceDown;
            BondCheckPriceUp = stock == null ? 0 : stock.PriceUp;
            if (BondChangePriceEvent != null) BondChangePriceEvent(stockCode, marketNo, BondCheckPriceDown, BondCheckPriceUp);
            // Rebuilt here so the asset rows reflect whatever AssetInfo holds now.
            ShowInfo();
        }

        /// <summary>
        /// Shows the ticket's available figures under the asset money.
        /// </summary>
        public void ShowCanUse(List<AvailableShow> available)
        {
            // The reference is kept for later ShowInfo calls.
            canUse = available;
            ShowInfo();
        }

        /// <summary>
        /// The asset money rows come first, and only when AssetInfo is set, followed by the
        /// available figures. A new list is bound on every call.
        /// </summary>
        private void ShowInfo()
        {
            var pairs = new List<AvailableShow>();
            if (AssetInfo != null)
            {
                // "N2" gives group separators and two decimals in the current culture, for example
                // 1234.5 as "1,234.50".
                pairs.Add(new AvailableShow("资产可用资金", AssetInfo.UseWorth.ToString("N2")));
                pairs.Add(new AvailableShow("资产冻结资金", AssetInfo.FrozenWorth.ToString("N2")));
            }
            pairs.AddRange(canUse);
            info.DataSource = pairs;
        }

        private void SetSelfStock(bool value)
        {
            isSelfStock = value;
            btnCollect.Text = value ? "取消收藏" : "收藏";
        }
    }
}
