/*
 * A WinForms order ticket for bond trades that lays label-and-control pairs into a two-column
 * table and keeps one OrderIn in step with them. Each combo or text change writes its field,
 * recomputes price times quantity and reloads the can-buy and can-sell figures. The fund, asset
 * and combi combos cascade: filling one selects its first item, and that selection fills the next.
 * A typed code that matches a Stock loads its quote and raises the stock, quote-filter and
 * interest events. The public fill and reset methods set control texts, so the same handlers run
 * for them as for typing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRITEREX.BaseControlWF;
using BRITEREX.DataService;
using BRITEREX.Menu.Trade.Bond;

namespace BRITEREX.BizControl.Bond
{
    /// <summary>
    /// The order ticket: fund, asset and combi, bond, direction, price and quantity; its order
    /// button hands OrderInput to the view.
    /// </summary>
    public class OrderTradePanel : OUserControl
    {
        public delegate void DataChangeClickEventHandler(object sender, string args);
        public delegate void UseDataChangeEventHandler(object sender, List<AvailableShow> args);
        public delegate void OrderClickEventHandler(object sender, OrderIn args);
        public delegate void ParamClickEventHandler(object sender, ComSpotParamConfig Param);
        public delegate void StockCodeResetEventHandler();
        public delegate void InterestChangedEventHandler(OrderIn insOrder, double interest);
        public delegate void PriceChangedEventHandler(OrderIn insOrder);
        public delegate void DealDeclareQuoteFilterEventHandler(object sender, QuoteQueryParam queryParam);

        /// <summary>
        /// AddRow adds a label and then its control, so with two columns each pair fills one row,
        /// and the two buttons added after the rows share the last row.
        /// </summary>
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
        private readonly ComboBox cmbFund = NewCombo(), cmbAsset = NewCombo(), cmbCombi = NewCombo(), cmbDirection = NewCombo();
        private readonly TextBox txtCode = new TextBox(), txtPrice = new TextBox(), txtNum = new TextBox();
        private readonly Label lblName = new Label(), lblAmount = new Label(), lblMoney = new Label(), lblCanUse = new Label { AutoSize = true }, lblRemain = new Label();
        /// <summary>
        /// Backing fields for AvailableBalance and InsRemainAmount, whose setters also update their
        /// labels.
        /// </summary>
        private decimal availableBalance;
        private long insRemainAmount;

        public event DataChangeClickEventHandler AssetChange;
        public event DataChangeClickEventHandler StockChange;
        public event UseDataChangeEventHandler AvailableInfo;
        public event OrderClickEventHandler OrderIssue;
        public event ParamClickEventHandler ClickParam;
        public event StockCodeResetEventHandler StockCodeReset;
        public event InterestChangedEventHandler AvailableInterestRefresh;
        public event PriceChangedEventHandler LocalPriceChanged;
        public event DealDeclareQuoteFilterEventHandler DeclareQuoteFilter;

        public OrderTradePanel()
        {
            // Created once, before any handler is attached, and never replaced; OrderIssue passes
            // this same instance, so a subscriber that keeps it will see later edits.
            OrderInput = new OrderIn();
            Controls.Add(table);
            AddRow("基金", cmbFund);
            AddRow("资产单元", cmbAsset);
            AddRow("组合", cmbCombi);
            AddRow("证券代码", txtCode);
            AddRow("证券名称", lblName);
            AddRow("委托方向", cmbDirection);
            AddRow("委托价格", txtPrice);
            AddRow("委托数量", txtNum);
            AddRow("委托金额", lblAmount);
            AddRow("可用资金", lblMoney);
            AddRow("可买/可卖", lblCanUse);
            AddRow("指令剩余", lblRemain);
            var btnOrder = new Button { Text = "下单", ForeColor = Color.Black, BackColor = Color.Gainsboro };
            var btnParam = new Button { Text = "设置", ForeColor = Color.Black, BackColor = Color.Gainsboro };
            table.Controls.Add(btnOrder);
            table.Controls.Add(btnParam);

            // Fill selects the first asset, which fires the asset handler and fills the combi box,
            // so one fund change reaches all the way to CombiChanged.
            cmbFund.SelectedIndexChanged += (s, e) => Fill(cmbAsset, Query<Asset>(a => a.FundId == ((Fund)cmbFund.SelectedItem).FundId), "AssetName");
            cmbAsset.SelectedIndexChanged += (s, e) => Fill(cmbCombi, Query<Combi>(c => c.AssetId == ((Asset)cmbAsset.SelectedItem).AssetId), "CombiName");
            cmbCombi.SelectedIndexChanged += (s, e) => CombiChanged();
            cmbDirection.SelectedIndexChanged += (s, e) => OrderInput.EntrusDirect = ((EntrustDirection)cmbDirection.SelectedItem).EntrustDirectionId.ToString();
            txtCode.TextChanged += (s, e) => CodeChanged();
            txtPrice.TextChanged += (s, e) => PriceChanged();
            txtNum.TextChanged += (s, e) =>
            {
                decimal num;
                // An empty or unparsable quantity becomes 0, which also makes the amount 0.
                OrderInput.EntrustNum = decimal.TryParse(txtNum.Text, out num) ? num : 0;
                UpdateAmount();
            };
            btnOrder.Click += (s, e) => OrderClick();
            btnParam.Click += (s, e) =>
            {
                // Hands out whatever ComSpotParam holds, null if it was never set.
                if (ClickParam != null) ClickParam(this, ComSpotParam);
            };
        }

        public OrderIn OrderInput { get; private set; }
        public ComSpotParamConfig ComSpotParam { get; set; }
        public bool isStockTarget { get; set; }
        /// <summary>The bond's lower price limit; 0 for none.</summary>
        public double CurBondChangePriceDown { get; set; }
        /// <summary>The bond's upper price limit; 0 for none.</summary>
        public double CurBondChangePriceUp { get; set; }
        /// <summary>
        /// Both refresh methods return without doing anything while this is null.
        /// </summary>
        public CanUseInfo OrderCanUse { get; set; }
        /// <summary>
        /// RefreshCanUseMoney needs this as well as OrderCanUse.
        /// </summary>
        public QuotationTradeAssetInfo TradeMoneyInfo { get; set; }
        public bool ModifyAsset { get; set; }
        public bool ModifyDirect { get; set; }
        public bool ModifyFund { get; set; }
        public bool ModifyOrderWay { get; set; }
        public bool ModifyStock { get; set; }
        public bool ShowAsset { get; set; }
        public bool ShowEntrustNo { get; set; }
        public bool ShowFund { get; set; }
        public bool ShowOrderWay { get; set; }
        public OrderMode OrderPlateMode { get; set; }

        public decimal AvailableBalance
        {
            get { return availableBalance; }
            set
            {
                availableBalance = value;
                lblMoney.Text = value.ToString("N2");
            }
        }

        /// <summary>The remaining quantity of the instruction the ticket trades.</summary>
        public long InsRemainAmount
        {
            get { return insRemainAmount; }
            set
            {
                insRemainAmount = value;
                lblRemain.Text = value.ToString("N0");
            }
        }

        private static ComboBox NewCombo()
        {
            return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
        }

        /// <summary>
        /// Every lookup goes through the adapter's shared instance, with match as the filter.
        /// </summary>
        private static List<T> Query<T>(Func<T, bool> match = null) where T : new()
        {
            return DataBaseAdapter.GetInstance.Query(match);
        }

        private void AddRow(string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        /// <summary>
        /// Clearing the box first means setting index 0 afterwards changes the selection and fires
        /// SelectedIndexChanged. When the list is empty nothing is selected, so the next combo in
        /// the cascade is not refilled.
        /// </summary>
        private static void Fill(ComboBox box, IList items, string displayMember)
        {
            box.Items.Clear();
            box.DisplayMember = displayMember;
            foreach (var item in items) box.Items.Add(item);
            if (box.Items.Count > 0) box.SelectedIndex = 0;
        }

        /// <summary>
        /// Cast&lt;T&gt; requires every item to be a T; Fill loads each box from a Query of one
        /// type. With no match, FirstOrDefault yields null and the selection is cleared.
        /// </summary>
        private static void Select<T>(ComboBox box, Func<T, bool> match)
        {
            box.SelectedItem = box.Items.Cast<T>().FirstOrDefault(match);
        }

        private void CombiChanged()
        {
            // The as-cast returns null when the selection is cleared, and the order's account is
            // then left unchanged.
            var combi = cmbCombi.SelectedItem as Combi;
            if (combi == null) return;
            OrderInput.FundNo = combi.FundId.ToString();
            OrderInput.AssetNo = combi.AssetId.ToString();
            OrderInput.CombiId = combi.CombiId.ToString();
            // Subscribers receive fund, asset and combi joined by colons, such as 1:2:3.
            if (AssetChange != null) AssetChange(this, OrderInput.FundNo + ":" + OrderInput.AssetNo + ":" + OrderInput.CombiId);
            // Money is loaded before the can-use figures because RefreshCanUse divides the money
            // loaded here.
            RefreshCanUseMoney();
            RefreshCanUse();
        }

        private void CodeChanged()
        {
            // This runs on every keystroke, and the bond is matched by code alone, taking the
            // first Stock of any market.
            var code = txtCode.Text.Trim();
            var stock = Query<Stock>(s => s.StockCode == code).FirstOrDefault();
            if (stock == null)
            {
                // While the text matches no bond, this returns early if none was set, so
                // StockCodeReset fires once per lost match rather than on every keystroke.
                if (OrderInput.StockCode == null) return;
                OrderInput.StockCode = OrderInput.MarketNo = OrderInput.StockTypeId = null;
                OrderInput.BizEntity = null;
                OrderInput.Quotation = null;
                lblName.Text = "";
                if (StockCodeReset != null) StockCodeReset();
                return;
            }
            OrderInput.StockCode = stock.StockCode;
            OrderInput.MarketNo = stock.MarketNo.ToString();
            OrderInput.StockTypeId = stock.StockType.ToString();
            OrderInput.BizEntity = stock;
            OrderInput.Quotation = Query<Quote>(q => q.StockCode == stock.StockCode && q.MarketNo == stock.MarketNo).FirstOrDefault();
            lblName.Text = stock.StockName;
            // The string is code, market and stock type joined by colons, followed by a fixed N3
            // part.
            if (StockChange != null) StockChange(this, stock.StockCode + ":" + stock.MarketNo + ":" + stock.StockType + ":N3");
            if (DeclareQuoteFilter != null) DeclareQuoteFilter(this, new QuoteQueryParam { StockCode = stock.StockCode, MarketNo = stock.MarketNo });
            if (AvailableInterestRefresh != null) AvailableInterestRefresh(OrderInput, (double)stock.Interest);
            RefreshCanUse();
        }

        private void PriceChanged()
        {
            decimal price;
            // Price is parsed before the amount and the can-use figures are recomputed, because
            // both depend on it.
            OrderInput.EntrustPrice = decimal.TryParse(txtPrice.Text, out price) ? price : 0;
            UpdateAmount();
            if (LocalPriceChanged != null) LocalPriceChanged(OrderInput);
            RefreshCanUse();
        }

        private void UpdateAmount()
        {
            OrderInput.EntrustAmount = OrderInput.EntrustPrice * OrderInput.EntrustNum;
            lblAmount.Text = OrderInput.EntrustAmount.ToString("N2");
        }

        /// <summary>
        /// Refuses a price outside the bond's non-zero limits, else hands the order to the view.
        /// </summary>
        private void OrderClick()
        {
            // The price is cast to double to compare it with the limits, which are doubles.
            var price = (double)OrderInput.EntrustPrice;
            // A limit of 0 is not checked. For example, with limits 98 and 102 a price of 103 is
            // refused; with a lower limit of 0 and an upper limit of 102, any price up to 102
            // passes, including 0 from an empty box.
            if ((CurBondChangePriceDown != 0 && price < CurBondChangePriceDown) || (CurBondChangePriceUp != 0 && price > CurBondChangePriceUp))
            {
                OMsgBoxUtility.ShowWarning(FindForm(), "委托价格超出允许范围 " + CurBondChangePriceDown + " - " + CurBondChangePriceUp, true, false);
                return;
            }
            if (OrderIssue != null) OrderIssue(this, OrderInput);
        }

        /// <summary>
        /// Reloads the can-buy and can-sell quantities of the ticket's combi and bond.
        /// </summary>
        public void RefreshCanUse()
        {
            if (OrderCanUse == null) return;
            // Ids are compared as strings against the order's string fields; with no matching
            // holding, the sellable quantity is 0.
            var holding = Query<Holding>(h => h.CombiId.ToString() == OrderInput.CombiId && h.StockCode == OrderInput.StockCode && h.MarketNo.ToString() == OrderInput.MarketNo).FirstOrDefault();
            // Sellable means held minus frozen; for example, 500 held and 200 frozen gives 300.
            OrderCanUse.CanSell = holding == null ? 0 : holding.Amount - holding.Frozen;
            // Buying costs the price plus the bond's interest per unit. For example, money of
            // 10,000 at price 99.5 with interest 0.5 buys 10,000 / 100 = 100; the long cast
            // truncates any fraction.
            var unitPrice = OrderInput.EntrustPrice + (OrderInput.BizEntity == null ? 0 : OrderInput.BizEntity.Interest);
            // A price of 0 gives 0 without dividing.
            OrderCanUse.CanBuy = OrderInput.EntrustPrice > 0 ? (long)(OrderCanUse.AvailableMoney / unitPrice) : 0;
            ShowCanUse();
        }

        /// <summary>
        /// Reloads the asset's available money.
        /// </summary>
        public void RefreshCanUseMoney()
        {
            if (OrderCanUse == null || TradeMoneyInfo == null) return;
            // This reloads the asset figures and then copies UseWorth into both the can-use record
            // and the balance label. It does not recompute the can-buy quantity, so callers that
            // need one call RefreshCanUse afterwards.
            TradeMoneyInfo.Refresh();
            OrderCanUse.AvailableMoney = AvailableBalance = TradeMoneyInfo.UseWorth;
            ShowCanUse();
        }

        private void ShowCanUse()
        {
            // Shown as buy / sell.
            lblCanUse.Text = OrderCanUse.CanBuy.ToString("N0") + " / " + OrderCanUse.CanSell.ToString("N0");
            if (AvailableInfo != null)
                AvailableInfo(this, new List<AvailableShow>
                {
                    new AvailableShow("可用资金", OrderCanUse.AvailableMoney.ToString("N2")),
                    new AvailableShow("可买数量", OrderCanUse.CanBuy.ToString("N0")),
                    new AvailableShow("可卖数量", OrderCanUse.CanSell.ToString("N0"))
                });
        }

        /// <summary>
        /// Fills the ticket from an instruction: its account, bond and direction, its remaining
        /// quantity, and the price of the bond's quote that priceValue names.
        /// </summary>
        public void AutoSetOrderPanelForInsTrade(InsDoubleClickEventArgs args, PriceValue priceValue)
        {
            // The order matters: selecting the fund refills the asset box with its first item
            // before the instruction's asset is selected, and the same happens down to the combi,
            // whose selection sets the order's account.
            Select<Fund>(cmbFund, f => f.FundId == args.FundId);
            Select<Asset>(cmbAsset, a => a.AssetId == args.AssetId);
            Select<Combi>(cmbCombi, c => c.CombiId == args.CombiId);
            Select<EntrustDirection>(cmbDirection, d => d.EntrustDirectionId == args.EntrustDirectID);
            // Setting the text runs CodeChanged synchronously, so OrderInput.Quotation already
            // belongs to the new bond when it is read below.
            txtCode.Text = args.StockCode;
            var quote = OrderInput.Quotation;
            var levels = quote == null ? null : Quote.Levels(priceValue == PriceValue.BidA1 || priceValue == PriceValue.Bid1 ? quote.Bids : quote.Asks);
            // Key is the level's price. For example, with three ask levels Ask1 takes levels[0]
            // and AskA1 takes levels[2]; without a quote the box is emptied and the price becomes
            // 0.
            txtPrice.Text = quote == null ? "" : (priceValue == PriceValue.Last ? quote.LastPrice : levels[priceValue == PriceValue.Ask1 || priceValue == PriceValue.Bid1 ? 0 : levels.Count - 1].Key).ToString();
            txtNum.Text = args.RemainAmount.ToString();
            InsRemainAmount = args.RemainAmount;
            OrderInput.InsId = args.InsId;
        }

        /// <summary>
        /// Takes the other side of a declared quote: its bond, price and quantity.
        /// </summary>
        public void DealDeclareQuoteDoubleClick(DealQuoteViewEntiy quote)
        {
            txtCode.Text = quote.StockCode;
            // 3 - Direction maps a buy quote (1) to direction id 2 and a sell quote (2) to id 1.
            Select<EntrustDirection>(cmbDirection, d => d.EntrustDirectionId == 3 - quote.Direction);
            // The price and quantity are set after the code, so CodeChanged's refresh runs first
            // and PriceChanged then recomputes with the new price.
            txtPrice.Text = quote.Price.ToString();
            txtNum.Text = quote.Amount.ToString();
        }

        public void ClickQuotationSetOrderPanel(string priceType, double price)
        {
            // Only the price is applied; setting the text runs PriceChanged, which recomputes the
            // amount and the can-use figures.
            txtPrice.Text = price.ToString();
        }

        public void ClickQuotationSetNum(long number)
        {
            txtNum.Text = number.ToString();
        }

        /// <summary>
        /// Clears the quantity, and the price unless keepPrice; unless keepStock also the bond and
        /// the instruction.
        /// </summary>
        public void ResetOrderView(bool keepStock, bool keepPrice)
        {
            // Clearing the boxes fires their handlers, so price and quantity become 0. Clearing
            // the code raises StockCodeReset only if a bond was set.
            txtNum.Text = "";
            if (!keepPrice) txtPrice.Text = "";
            if (keepStock) return;
            txtCode.Text = "";
            InsRemainAmount = 0;
            OrderInput.InsId = 0;
        }

        /// <summary>
        /// Leaves the instruction: clears quantity, price and the instruction, and the bond when
        /// clearStock.
        /// </summary>
        public void ResetOrderViewForInsTrade(bool clearStock)
        {
            // When clearStock is false, ResetOrderView keeps the bond and returns before it clears
            // the instruction, so the two lines below clear the instruction in both cases.
            ResetOrderView(!clearStock, false);
            InsRemainAmount = 0;
            OrderInput.InsId = 0;
        }

        /// <summary>
        /// The first fund, asset and combi, the first direction and an empty order.
        /// </summary>
        public void SetDefaultValue()
        {
            // Filling the fund box cascades down to the combi and sets the order's account, and
            // filling the direction box selects the first direction and sets EntrusDirect.
            Fill(cmbFund, Query<Fund>(), "FundName");
            Fill(cmbDirection, Query<EntrustDirection>(), "EntrustDirectionName");
            ResetOrderView(false, false);
        }
    }
}
