/*
 * Hosts a bond instruction trading screen as a WinForms user control. The upper half holds an
 * instruction tree and a declared-quote grid. The lower half holds a quotation panel, an order
 * entry panel, and a tab control for pending orders, entrusts, deals and two fixed-information
 * views. Load wires the child panels' events to handlers here, which relay data between panels: an
 * instruction double-click fills the order panel, a security change starts a quotation
 * subscription, and an order click builds a confirmation text and sends the order through the
 * presenter. One settings object, _param, is shared by every panel and is pushed to them by
 * SetParamConfig; tip choices made in child panels are written back into it and saved under
 * "ComSpotParam". The entrust and deal tab panels are built lazily on first selection, so code
 * that uses them checks for null first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using BRITEREX.DataService;
using BRITEREX.GlobalContext;
using BRITEREX.Cache;
using BRITEREX.Authority;
using BRITEREX.EquityCommon;
using BRITEREX.BizControl.Bond;
using BRITEREX.Common;
using BRITEREX.BaseControlWF;

namespace BRITEREX.Menu.Trade.BondInsTrade
{
    public class BondInsTradeView : OUserControl, ITradeView, ISpotBaseView
    {
        /// <summary>
        /// 用于行位置确定还是分级基金选择
        /// </summary>
        private bool _isRowLocation = true;
        
        /// <summary>
        /// Net-asset info created in InitAssetMoney and shared by the quotation and order panels;
        /// its FundNo and AssetNo follow the account chosen in the order panel and are refreshed on
        /// each change.
        /// </summary>
        private QuotationTradeAssetInfo _tradeMoneyInfo;
        /// <summary>
        /// Signature of ParamChange; subscribers receive the settings object produced by the
        /// parameter dialog.
        /// </summary>
        public delegate void ParamChangedEventHandler(ComSpotParamConfig param);

        /// <summary>
        /// Presenter used for async initialisation, order submission and new-instruction flag
        /// updates; it stays null in design mode.
        /// </summary>
        private ITradePresenter _presenter;

        /// <summary>
        /// Fund info whose AssetNo follows the selected asset unit; its UseWorth becomes the order
        /// panel's available balance, and it is refreshed after a successful order.
        /// </summary>
        private TradeFundInfo assetFund = new TradeFundInfo();

        /// <summary>
        /// Trading settings shared with every child panel; starts as a default object and is
        /// replaced in Load by the settings read under "ComSpotParam".
        /// </summary>
        private ComSpotParamConfig _param = new ComSpotParamConfig();
        /// <summary>
        /// Last account selection parsed in orderPanel1_AssetChange; setFilter reads assetId and
        /// comboId to filter the deal panel.
        /// </summary>
        private int fundId;
        private int assetId;
        private int comboId;
        /// <summary>
        /// Last security chosen in the order panel, handed to every self-stock panel so it can
        /// locate that security when tabs are switched.
        /// </summary>
        private string _stockcode = string.Empty;
        private int _marketno;
        /// <summary>
        /// Entrust tab panel, built on first selection of tpEntrust; unlike _allEntrustTreePanel it
        /// is not created in InitializeComponent, so it is null until then.
        /// </summary>
        private AllEntrustTreePanel allEntrustTreePanel;
        /// <summary>
        /// Deal tab panel, built on first selection of tpDeal; setFilter and RefreshData skip it
        /// while it is null.
        /// </summary>
        private AllDealTreePanel allDealTreePanel = null;

        /// <summary>
        /// Backing delegate of the ParamChange event; add and remove go straight to it.
        /// </summary>
        private ParamChangedEventHandler _paramChange;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage tpPending;
        private System.Windows.Forms.TabPage tpEntrust;
        private System.Windows.Forms.TabPage tpDeal;
        private System.Windows.Forms.TabPage tpFixedInfo;
        private System.Windows.Forms.TabPage tpIssuerFixedInfo;
        /// <summary>
        /// Pending-order panel on tpPending, created in InitializeComponent; its tip-choice event
        /// is routed to NoMoreTipChange.
        /// </summary>
        private AllEntrustTreePanel _allEntrustTreePanel;
        private FixedInfo fixedInfo;
        private IssuerFixedInfo issuerFixedInfo;
        private OSplitContainer oSplitContainer1;
        private OTabControl oTabControl1;
        private System.Windows.Forms.TabPage tabPosition;
        private SpotInsComboTreePanel spotInsComboTreePanel1;
        private System.Windows.Forms.TabPage tabHQ;
        /// <summary>
        /// Lower tab control whose pages SetPanelDisplay rebuilds from the settings; changing its
        /// selection builds page content on demand.
        /// </summary>
        public OTabControl HsTabControlEx2;
        private OSeparateLabel h3SeparateLabel1;
        private OSeparateLabel h3SeparateLabel2;
        private OrderTradePanel orderTradePanel1;
        private CommonQuotationPanel2 commonQuotationPanel21;
        private DealDeclareQuotePanel dealDeclareQuotePanel;
        
        /// <summary>
        /// Raised from orderTradePanel1_ClickParam after the parameter dialog closes, whether the
        /// user pressed OK or not.
        /// </summary>
        public event ParamChangedEventHandler ParamChange
        {
            add { this._paramChange += value; }
            remove { this._paramChange -= value; }
        }

        /// <summary>
        /// The interface callbacks show exceptions, warnings, errors and tips through the shared
        /// message box helper, owned by the form that contains this control.
        /// </summary>
        void ISpotBaseView.SpotException(Exception exception)
        {
            OMsgBoxUtility.ShowException(this.FindForm(), exception, "公募债券交易", true);
        }

        void ITradeView.ShowWarningMsg(string msg)
        {
            OMsgBoxUtility.ShowWarning(this.FindForm(), msg,true,false);
        }

        void ITradeView.ShowErrorMsg(string msg)
        {
            OMsgBoxUtility.ShowError(this.FindForm(), msg, true);
        }

        void ITradeView.ShowTipMsg(string msg)
        {
            OMsgBoxUtility.ShowTips(this.FindForm(), msg, true);
        }

        public BondInsTradeView()
        {
            // The presenter is created before InitializeComponent, and only at run time; Load
            // returns early in the designer, so the null presenter is never used there.
            if (!FormHelper.IsDesignMode())
            {
                _presenter = new TradePresenter(this);
            }

            InitializeComponent();
        }

        /// <summary>
        /// Startup runs in a set order: net-asset info first, then the async server load, event
        /// wiring and defaults. The saved settings come last, because SetParamConfig and
        /// SetPanelDisplay push them into panels that must already be wired.
        /// </summary>
        private void BondInsTradeView_Load(object sender, EventArgs e)
        {
            // In the designer the presenter is null and the cache services may be missing, so
            // nothing below may run.
            if (FormHelper.IsDesignMode())
                return;

            //设置交易净资产
            InitAssetMoney();

            //异步初始化服务器基础数据
            _presenter.AsyncInit();

            // A double-click in the instruction tree fills the order panel through
            // positionPanel1_PositionRowDoubleClick.
            this.spotInsComboTreePanel1.NormalEntrust += new SpotInsComboTreePanel.NormalEntrustEventHandler(positionPanel1_PositionRowDoubleClick);
            // The order panel first gets the default settings object. It receives the saved
            // settings once they are read below.
            orderTradePanel1.ComSpotParam = this._param;
            orderTradePanel1.isStockTarget = true;
            // Each order panel event is relayed by a handler below to another panel: account
            // changes, available amounts, the order button, the settings button, security changes,
            // code reset, interest and price changes.
            orderTradePanel1.AssetChange += new OrderTradePanel.DataChangeClickEventHandler(orderPanel1_AssetChange);
            orderTradePanel1.AvailableInfo += new OrderTradePanel.UseDataChangeEventHandler(orderPanel1_CanUseInfo);
            orderTradePanel1.OrderIssue += new OrderTradePanel.OrderClickEventHandler(orderTradePanel1_OrderIssue);
            orderTradePanel1.ClickParam += new OrderTradePanel.ParamClickEventHandler(orderTradePanel1_ClickParam);
            orderTradePanel1.StockChange += new OrderTradePanel.DataChangeClickEventHandler(orderPanel1_StockChange);
            orderTradePanel1.StockCodeReset += new OrderTradePanel.StockCodeResetEventHandler(orderTradePanel1_StockCodeReset);
            orderTradePanel1.AvailableInterestRefresh += new OrderTradePanel.InterestChangedEventHandler(orderTradePanel1_AvailableInterestRefresh);
            orderTradePanel1.LocalPriceChanged += new OrderTradePanel.PriceChangedEventHandler(orderTradePanel1_LocalPriceChanged);

            //行情事件
            commonQuotationPanel21.BondChangePriceEvent += BondChangePriceEvent;
            // Clicking a volume in the quotation panel copies it into the order panel;
            // QuotationDirect copies a price and its type.
            commonQuotationPanel21.QuotationNumClick += new EventHandler<NumClickEventArgs>(quotationPanel_QuotationNumClick);
            commonQuotationPanel21.QuotationDirect += new CommonQuotationPanel2.QuotationPanelClickEventHandler(commonQuotationPanel1_QuotationDirect);
            //点击自选股按钮事件
            commonQuotationPanel21.ActionisSelfStockClick += new CommonQuotationPanel2.ActionisSelfStock(commonQuotationPanel1_ActionisSelfStockClick);
            // A double-click on a declared quote fills the order panel, and the order panel in
            // turn asks the quote grid to filter its cache view.
            this.dealDeclareQuotePanel.QuoteDoubleClick += new DealDeclareQuotePanel.DoubleClickEventHandler(dealDeclareQuotePanel_QuoteDoubleClick);
            this.orderTradePanel1.DeclareQuoteFilter += new OrderTradePanel.DealDeclareQuoteFilterEventHandler(dealDeclareQuotePanel_CacheViewRefresh);

            //设置默认值
            SetDefaultValue();

            //加载交易参数
            _param = this._param.Read("ComSpotParam");
            // The saved settings replace the default object in every panel before the lower tabs
            // are built from their CheckBoxChecked1 flags.
            SetParamConfig(this._param);
            SetPanelDisplay(this._param);
        }

        private void orderTradePanel1_AvailableInterestRefresh(OrderIn insOrder, double interest)
        {
            // Interest computed by the order panel is passed with the current order to the fixed
            // info view; the price handler below does the same for price changes.
            fixedInfo.SetInterestForTrade(insOrder, interest);
        }

        private void orderTradePanel1_LocalPriceChanged(OrderIn insOrder)
        {
            fixedInfo.setPriceForTrade(insOrder);
        }


        private void dealDeclareQuotePanel_CacheViewRefresh(object sender, QuoteQueryParam queryParam)
        {
            // The filter request from the order panel is applied directly to the declared-quote
            // grid's cache view.
            this.dealDeclareQuotePanel.CacheViewRefresh(queryParam);
        }

        private void dealDeclareQuotePanel_QuoteDoubleClick(object sender, DealQuoteViewEntiy args)
        {
            this.orderTradePanel1.DealDeclareQuoteDoubleClick(args);
        }

        private void orderTradePanel1_StockCodeReset()
        {
            // When the order panel resets its code, both fixed-information views are cleared; the
            // null checks skip a view that does not exist.
            if (fixedInfo != null)
            {
                fixedInfo.Reset();
            }

            if (issuerFixedInfo != null)
            {
                issuerFixedInfo.Reset();
            }
        }

        /// <summary>
        /// args must hold at least three colon-separated parts, fund:asset:combo. For example,
        /// "12:34:56" gives fundId 12, assetId 34 and comboId 56, and refreshes the net-asset info.
        /// If any part is empty, the ids and net-asset info keep their old values, but the balance
        /// and deal filter below are still applied.
        /// </summary>
        void orderPanel1_AssetChange(object sender, string args)
        {
            //赋值
            var fundNo = args.Split(':')[0];
            var assetNo = args.Split(':')[1];
            var comboNo = args.Split(':')[2];

            if (!string.IsNullOrEmpty(fundNo) && !string.IsNullOrEmpty(assetNo) && !string.IsNullOrEmpty(comboNo))
            {
                fundId = Convert.ToInt32(fundNo);
                assetId = Convert.ToInt32(assetNo);
                comboId = Convert.ToInt32(comboNo);

                assetFund.AssetNo = assetId;
                if (_tradeMoneyInfo != null)
                {
                    _tradeMoneyInfo.FundNo = fundId;
                    _tradeMoneyInfo.AssetNo = assetId;
                    _tradeMoneyInfo.Refresh();
                }
            }

            if (assetFund != null)
            {
                // The available balance is read from assetFund on every call, even when the ids
                // above were not updated.
                orderTradePanel1.AvailableBalance = assetFund.UseWorth;
            }

            // Reapplies the deal panel filter with the ids just stored.
            this.setFilter();
        }
        //初始化交易净资产
        private void InitAssetMoney()
        {
            // One instance is given to both panels, so a refresh here updates both. It is
            // refreshed only when AssetNo parses as an integer; an unparsable FundNo stays 0. For
            // example, AssetNo "7" with FundNo "" gives FundNo 0 and AssetNo 7.
            _tradeMoneyInfo = new QuotationTradeAssetInfo();
            this.commonQuotationPanel21.AssetInfo = _tradeMoneyInfo;
            this.orderTradePanel1.TradeMoneyInfo = _tradeMoneyInfo;

            if (orderTradePanel1.OrderInput != null && !string.IsNullOrWhiteSpace(orderTradePanel1.OrderInput.AssetNo))
            {
                var iAssetNo = 0;
                if (int.TryParse(orderTradePanel1.OrderInput.AssetNo, out iAssetNo))
                {
                    var iFundNo = 0;
                    int.TryParse(orderTradePanel1.OrderInput.FundNo, out iFundNo);

                    _tradeMoneyInfo.FundNo = iFundNo;
                    _tradeMoneyInfo.AssetNo = iAssetNo;
                    _tradeMoneyInfo.Refresh();
                }
            }
        }

        public void initLoad()
        {
            // Starts the async load of the pending-order panel for callers outside this class;
            // nothing happens if the panel is null.
            if (_allEntrustTreePanel != null)
            {
                this._allEntrustTreePanel.AsynInitAllEntrust();
            }
        }


        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the designer's component container is disposed here; child controls are
                // released by the base Dispose.
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void commonQuotationPanel1_ActionisSelfStockClick(string ReportCode, int MarketNo, bool isSelfStock)
        {
            // Acts only when the selected upper tab has a SelfStockPanel as its first control;
            // that panel is then used through ISelfStockPanelView. The selected tab must hold at
            // least one control.
            if (this.oTabControl1.SelectedTab != null && this.oTabControl1.SelectedTab.Controls[0] is SelfStockPanel)
            {
                var selfStockPanel = this.oTabControl1.SelectedTab.Controls[0] as ISelfStockPanelView;
                selfStockPanel.SelfStockAction(ReportCode, MarketNo, isSelfStock);
            }
        }

        private void commonQuotationPanel1_QuotationDirect(object sender, QuotationChangeEventArgs args)
        {
            // The clicked price arrives as an object-typed value and is converted to double before
            // it fills the order panel.
            orderTradePanel1.ClickQuotationSetOrderPanel(args.PriceType, Convert.ToDouble(args.Price));
        }

        /// <summary>
        /// 报价找数量方法绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void quotationPanel_QuotationNumClick(object sender, NumClickEventArgs e)
        {
            orderTradePanel1.ClickQuotationSetNum(e.Number);
        }

        void orderPanel1_StockChange(object sender, string args)
        {
            // args holds code:market:tradetype:format with at least four parts, and the third part
            // must be an integer; empty args are ignored. For example, "ABC:2:1:F" gives code ABC,
            // market 2 and trade type 1, and the fourth part is passed on as the format string.
            if (args.Length > 0)
            {
                var stockcode = args.Split(':')[0];
                var marketno = args.Split(':')[1];
                var tradetype = Convert.ToInt32(args.Split(':')[2]);
                var formartstring = args.Split(':')[3];

                if (stockcode.Length > 0 && marketno.Length > 0)
                {
                    //记录选中的证券代码，用于在切换自选股的时候，定位到这只股票
                    _stockcode = stockcode;
                    // The fields are stored before SetselfStockPanelTriggerSource because that
                    // method reads them.
                    _marketno = int.Parse(marketno);

                    //切换的时候提前通知自选股派加事件的源头
                    SetselfStockPanelTriggerSource();

                    // Marks the selection as coming from the order panel; the instruction
                    // double-click handler sets it back to false.
                    _isRowLocation = true;
                    // BeginInvoke posts the subscription to the UI message queue, so it runs after
                    // this handler returns. It uses the local code and market, and checks whether
                    // the currently selected self-stock tab contains that security.
                    BeginInvoke(new Action(() =>
                    {
                        commonQuotationPanel21.BeginSubscribe(stockcode, int.Parse(marketno), tradetype, formartstring, SelectedTabContainSelfStock(stockcode, int.Parse(marketno)));
                    }));
                }
            }

        }

        /// <summary>
        /// 判断当前选择的自选股面板，是否包含某只股票
        /// </summary>
        /// <param name="ReportCode"></param>
        /// <param name="MarketNo"></param>
        /// <returns></returns>
        private bool SelectedTabContainSelfStock(string ReportCode, int MarketNo)
        {
            // Returns false when no upper tab is selected or when the selected tab's first control
            // is not a SelfStockPanel.
            if (this.oTabControl1.SelectedTab != null && this.oTabControl1.SelectedTab.Controls[0] is SelfStockPanel)
            {
                var selfStockPanel = this.oTabControl1.SelectedTab.Controls[0] as ISelfStockPanelView;
                return selfStockPanel.Contain(ReportCode, MarketNo);
            }
            return false;
        }

        /// <summary>
        /// 在切换，修改股票代码的时候，提前告诉自选股原始事件源头信息
        /// </summary>
        private void SetselfStockPanelTriggerSource()
        {
            // Every self-stock page is notified, not only the selected one; the Count check skips
            // pages without controls.
            foreach (TabPage page in this.oTabControl1.TabPages)
            {
                if (page.Controls.Count >= 1 && page.Controls[0] is SelfStockPanel )
                {
                    var selfStockPanel =  page.Controls[0] as ISelfStockPanelView;
                    selfStockPanel.ActionTriggerSource(_stockcode, _marketno);
                }
            }
        }

        /// <summary>
        /// 行定位事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void positionPanel1_PositionRowDoubleClick(object sender, InsDoubleClickEventArgs args)
        {
            // A null event argument is ignored.
            if (args == null)
            {
                return;
            }

            // Status -1 only updates the new-instruction flag and resets the order view. It skips
            // price selection, the trading permission check and the fixed-information update.
            if (args.InsStatus == -1)
            {
                if(args.IsNewIns)
                {
                    // The flag is set in the tree and through the presenter, so the displayed
                    // state and the stored state are changed together.
                    spotInsComboTreePanel1.SetInsNewStatus(new List<int>() { args.InsId }, true);
                   _presenter.UpdateInsNewFlags(new List<int> { args.InsId }, true);
                }

                orderTradePanel1.ResetOrderViewForInsTrade(true);
                return;
            }

            //从定位栏传来要操作交易面板上的数据
            _isRowLocation = false;

            // Last is kept when the direction is none of the six listed, or when the configured
            // default matches no case.
            PriceValue priceValue = PriceValue.Last;


            // Directions 1, 3 and 5 read EntrustBuyDefaultPrice and map to the Ask values; 2, 4
            // and 6 read EntrustSellDefaultPrice and map to the Bid values. For example, direction
            // 4 with 一档价1 gives Bid1, and direction 3 with 五档价1 gives AskA1.
            if (args.EntrustDirectID == 1 || args.EntrustDirectID == 3 
                || args.EntrustDirectID == 5) 
            {
                switch (this.orderTradePanel1.ComSpotParam.EntrustBuyDefaultPrice)
                {
                    case ComPriceTypeParam.五档价1:
                        priceValue = PriceValue.AskA1;
                                    break;
                    case ComPriceTypeParam.一档价1:
                         priceValue = PriceValue.Ask1;
                        break;
                    case ComPriceTypeParam.最新价1:
                        priceValue = PriceValue.Last;
                        break;
                    default:
                        break;
                }
            }
            else if (args.EntrustDirectID == 2 || args.EntrustDirectID == 4
                || args.EntrustDirectID == 6 ) 
            {
                switch (this.orderTradePanel1.ComSpotParam.EntrustSellDefaultPrice)
                {
                    case ComPriceTypeParam.五档价1:
                        priceValue = PriceValue.BidA1;
                        break;
                    case ComPriceTypeParam.一档价1:
                        priceValue = PriceValue.Bid1;
                        break;
                    case ComPriceTypeParam.最新价1:
                        priceValue = PriceValue.Last;
                        break;
                    default:
                        break;
                }
            }

            // The order panel is filled before the permission check, so it already shows the
            // instruction when it is disabled below.
            orderTradePanel1.AutoSetOrderPanelForInsTrade(args, priceValue);
            
            //触发新券刷新
            if (args.IsNewIns)
            {
                
                spotInsComboTreePanel1.SetInsNewStatus(new List<int>() { args.InsId }, true);
                _presenter.UpdateInsNewFlags(new List<int> { args.InsId }, true);
            }
            
            //控制是否可交易
            string tradePermission = GContext.Get<IClientCacheReader>().FundParamValue.GetPK(100011, GContext.Get<IAppSession>().OperatorInfo.CompanyId, args.FundId).ParamValue;
            // The fund parameter is looked up by the operator's company and the instruction's
            // fund. The value "1" disables the order panel and returns before the fixed views are
            // updated; any other value, including empty, enables it.
            if (tradePermission == "1")
            {
                orderTradePanel1.Enabled = false;
                return;
            }
            else
            {
                orderTradePanel1.Enabled = true;
            }

            //更新固定信息
            var stock = GContext.Get<IClientCacheReader>().Stock.GetPK(args.StockCode, args.MarketNo);

            // Stock type 63 clears both fixed views instead of subscribing them to the security;
            // when the security is not in the cache, both views keep their current content.
            if (fixedInfo != null && stock != null)
            {
                if (stock.StockType == 63)
                {
                    fixedInfo.Reset();
                }
                else
                {
                    fixedInfo.BeginSub(args.StockCode, args.MarketNo);
                }
            }

            if (issuerFixedInfo != null && stock != null)
            {
                if (stock.StockType == 63)
                {
                    issuerFixedInfo.Reset();
                }
                else
                {
                    issuerFixedInfo.UpdateEntity(args.MarketNo, args.StockCode);
                }
            }
        }

        /// <summary>
        /// 委托下单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void orderTradePanel1_OrderIssue(object sender, OrderIn args)
        {
            //预埋单消息
            List<RetrunOrder> retrunList = new List<RetrunOrder>();

            // With BeforeEntrustOrder set, a confirmation text is built from the order panel's
            // input and the order is sent only if the user confirms; otherwise the order is sent
            // directly. Either way, only unset or 限价单 order types are sent, with unset changed to
            // 限价单 first. Any other type leaves retrunList empty, so nothing below refreshes.
            if (_param.BeforeEntrustOrder)
            {
                // The block flag and bond entrust info supply the price tick used for the decimal
                // count below; entrustInfo may be null.
                String blockFlag = CommFunc.getBlockType(args.StockCode, Int32.Parse(args.MarketNo));
                SpotEntrustEntity entrustInfo = CommFunc.GetBondEntrustInfo(args.MarketNo, args.StockTypeId, args.EntrusDirect,blockFlag);

                string showPrice = "";
                //价格显示字符串
                var priceType = ""; var showAmount = "";
                bool isShowEntrustAmount = true;
                //价格显示字符
                priceType = orderTradePanel1.OrderInput.PriceType.ToString();
                //委托数量单位显示
                string showEntrustUnit = orderTradePanel1.OrderInput.EntrusDirect == "5" || 
                            orderTradePanel1.OrderInput.EntrusDirect == "6" ? "元" : orderTradePanel1.OrderInput.PriceUnit;

                // These price text rules apply only to unset or 限价单 orders.
                if (orderTradePanel1.OrderInput.OrderType == null || orderTradePanel1.OrderInput.OrderType == OrderType.限价单)
                {
                    // A price type other than empty, '0', 'P' or 'I' is shown as its own text
                    // instead of a number.
                    if (priceType != ""
                        && priceType != '0'.ToString()
                        && priceType != 'P'.ToString()
                        && priceType != 'I'.ToString())
                    {
                        showPrice = priceType;
                    }
                    else if (orderTradePanel1.OrderInput.EntrustPrice > 0)
                    {

                        string showPricestringformart;
                        String priceInterval;
                        // Decimals follow the tick. PriceInterval 0.005 prints as "0.005", with
                        // the dot at index 1, so 5-1-1 gives 3 decimals and {0:N3}; a price of
                        // 100.5 then shows as "100.500". A tick with no dot gives 1 decimal, and
                        // missing entrust info gives 3.
                        if(entrustInfo == null)
                        {
                            priceInterval = "3";
                        }
                        else
                        {
                            string showInterval = entrustInfo.PriceInterval.ToString();
                            if(showInterval.IndexOf('.') < 0)
                            {
                                priceInterval = "1";
                            }
                            else
                            {
                                priceInterval = (showInterval.Length - showInterval.IndexOf('.') - 1).ToString();
                            }
                        }
                        showPricestringformart = " 委托价格{0:N" + priceInterval + "}";
                        showPrice = string.Format(showPricestringformart, orderTradePanel1.OrderInput.EntrustPrice) + " " + orderTradePanel1.OrderInput.PriceUnit;
                    }
                    {
                        if (orderTradePanel1.OrderInput.EntrustAmount > 0)
                        {
                            showAmount = String.Format("{0:N0}", orderTradePanel1.OrderInput.EntrustAmount) + " " + showEntrustUnit;
                        }
                    }

                    // Directions "30" and "31" hide the amount line and replace the price text
                    // with a fixed label chosen by market; in other markets the price text built
                    // above is kept.
                    if (orderTradePanel1.OrderInput.EntrusDirect == "30" || orderTradePanel1.OrderInput.EntrusDirect == "31")
                    {
                        isShowEntrustAmount = false;
                        if (orderTradePanel1.OrderInput.MarketNo == DataService.MarketType.Sz.ToString())
                        {
                            showPrice = " 基金交易";
                        }
                        else if (orderTradePanel1.OrderInput.MarketNo == "3")
                        {
                            showPrice = " 货币份额";
                        }
                    }
                }
                else
                {
                    if (orderTradePanel1.OrderInput.EntrusDirect != "3" && orderTradePanel1.OrderInput.EntrusDirect != "4")
                    {
                        showPrice = "";
                    }
                }

                string showNum = string.Empty;
                // Zero quantity or amount shows as empty text; other values get thousands
                // separators and no decimals. For example, 1500000 shows as "1,500,000" followed
                // by its unit.
                if (orderTradePanel1.OrderInput.EntrustNum == 0)
                {
                    showNum = "";
                }
                else
                {
                    showNum = String.Format("{0:N0}", orderTradePanel1.OrderInput.EntrustNum) + " " + orderTradePanel1.OrderInput.EntrustNumUnit;
                }

                if (orderTradePanel1.OrderInput.EntrustAmount == 0)
                {
                    showAmount = "";
                }
                else
                {
                    showAmount = String.Format("{0:N0}", orderTradePanel1.OrderInput.EntrustAmount) + " " + showEntrustUnit;
                }

                // Directions "38" and "66" overwrite the price text with the raw EntrustPrice,
                // with " 手" appended on the Sz market and nothing appended on market "3"; this
                // applies whatever the order type.
                if (orderTradePanel1.OrderInput.EntrusDirect == "38"
                    ||orderTradePanel1.OrderInput.EntrusDirect == "66")
                {
                    if (orderTradePanel1.OrderInput.MarketNo == DataService.MarketType.Sz.ToString())
                    {
                        showPrice = orderTradePanel1.OrderInput.EntrustPrice.ToString() + " 手";
                    }
                    else if (orderTradePanel1.OrderInput.MarketNo == "3")
                    {
                        showPrice = orderTradePanel1.OrderInput.EntrustPrice.ToString();
                    }
                }

                // When CombiEnable is set, the strategy's name is shown; otherwise the asset
                // unit's name is shown. Both ids are parsed from the input strings with
                // Convert.ToInt32 and looked up in the client cache.
                string showCombiName = GContext.Get<IAppSession>().OperatorInfo.CombiEnable ? "策略：" + GContext.Get<IClientCacheReader>().Combi.GetPK(Convert.ToInt32(orderTradePanel1.OrderInput.CombiId)).CombiName : "资产单元：" + GContext.Get<IClientCacheReader>().Asset.GetPK(Convert.ToInt32(orderTradePanel1.OrderInput.AssetNo)).AssetName;

                string sumbitquestion = "是否下达如下委托？";
                // The text lists account, strategy or asset, code, name, direction, price with the
                // label supplied by the order event, and quantity. The amount line is added below
                // only when it is not hidden.
                string submitInfo = "账户：" + GContext.Get<IClientCacheReader>().Fund.GetPK(Convert.ToInt32(orderTradePanel1.OrderInput.FundNo)).FundName +
                                        Environment.NewLine +
                                        showCombiName +
                                        Environment.NewLine +
                                       "证券代码：" + orderTradePanel1.OrderInput.StockCode +
                                        Environment.NewLine +
                                        "证券名称：" + GContext.Get<IClientCacheReader>().Stock.GetPK(orderTradePanel1.OrderInput.StockCode, Convert.ToInt32(orderTradePanel1.OrderInput.MarketNo)).StockName +
                                        Environment.NewLine +
                                        "委托方向：" + GContext.Get<IClientCacheReader>().EntrustDirectionDefine.GetPK(Convert.ToInt32(orderTradePanel1.OrderInput.EntrusDirect)).EntrustDirectionName +
                                        Environment.NewLine +
                                        args.PriceLabelText + "：" + showPrice +
                                        Environment.NewLine +
                                        "委托数量：" + showNum;

                if (isShowEntrustAmount)
                {
                    submitInfo = submitInfo + Environment.NewLine + "委托金额：" + showAmount;
                }

                // The order goes out only if the user answers yes and the type is unset or 限价单;
                // answering no leaves retrunList empty.
                if (OMsgBoxUtility.ShowConfirmYesNo(this.FindForm(), sumbitquestion, default(FocusedMessageBoxButton), true, submitInfo, false, 0) && (orderTradePanel1.OrderInput.OrderType == null || orderTradePanel1.OrderInput.OrderType == OrderType.限价单))
                {
                    orderTradePanel1.OrderInput.OrderType = OrderType.限价单;
                    retrunList = _presenter.Order(orderTradePanel1.OrderInput, this._param, this.FindForm(), false);
                }

            }
            else if (orderTradePanel1.OrderInput.OrderType == null || orderTradePanel1.OrderInput.OrderType == OrderType.限价单)
            {
                orderTradePanel1.OrderInput.OrderType = OrderType.限价单;
                retrunList = _presenter.Order(orderTradePanel1.OrderInput, this._param, this.FindForm(), false);
            }
            // SetParam runs after every order click, sent or not, and pushes _param to the panels
            // again.
            SetParam(this._param);
            //刷新委托显示委托列表
            for (int i = 0; i < retrunList.Count; i++)
            {
                // For each successful result of a 限价单 order, the pending panel is refreshed,
                // unless price type 'I' is used on a security for which isKcbStock or isCYBStock
                // returns true.
                if (retrunList[i].Succes)
                {
                    if (orderTradePanel1.OrderInput.OrderType == OrderType.限价单)
                    {
                        bool iskcb = CommFunc.isKcbStock(orderTradePanel1.OrderInput.StockCode, Convert.ToInt32(orderTradePanel1.OrderInput.MarketNo));
                        bool iscyb = CommFunc.isCYBStock(orderTradePanel1.OrderInput.StockCode, Convert.ToInt32(orderTradePanel1.OrderInput.MarketNo));

                        if (!(orderTradePanel1.OrderInput.PriceType == 'I' && iskcb)
                            && !(orderTradePanel1.OrderInput.PriceType == 'I' && iscyb))
                        {
                            _allEntrustTreePanel.RefreshNow();

                            if (_allEntrustTreePanel != null)
                            {
                                _allEntrustTreePanel.RefreshNow();
                            }
                        }
                    }
                }
            }

            //下单成功刷新可用、可买卖数和本日合计数
            if (retrunList.Count > 0 && retrunList[0].Succes)
            {
                // Only the first result's success decides this step. The instruction's remaining
                // amount drops by the entrusted quantity, for example 10000 - 3000 = 7000, cast to
                // long. Then the fund info is refreshed and the order view reset.
                orderTradePanel1.RefreshCanUseMoney();
                orderTradePanel1.RefreshCanUse();
                orderTradePanel1.InsRemainAmount = (long)(orderTradePanel1.InsRemainAmount - orderTradePanel1.OrderInput.EntrustNum);
                assetFund.Refresh();
                orderTradePanel1.ResetOrderView(true, false);
            }

        }

        /// <summary>
        /// 设置交易头寸参数
        /// </summary>
        /// <param name="param"></param>
        internal void SetParam(ComSpotParamConfig param)
        {
            // SetParamConfig repeats this assignment and also pushes the settings to the
            // instruction tree and pending panel.
            _param = param;
            orderTradePanel1.ComSpotParam = this._param;

            //设置交易四个DataGridView显示状况
            SetParamConfig(param);
        }

        void orderTradePanel1_ClickParam(object sender, ComSpotParamConfig Param)
        {
            //打开现货交易参数设置页面
            OrderTradeParamSet paramfrm = new OrderTradeParamSet();
            // The dialog filters by strategy when CombiEnable is set, and receives the settings
            // key and the name this control gets in InitializeComponent.
            paramfrm.IsFilterByCombi = GContext.Get<IAppSession>().OperatorInfo.CombiEnable;
            paramfrm.SetData("ComSpotParam", Param, "OrderTradePanel5");
            paramfrm.ShowPanelConfiguration = true;

            // Five checkbox flags, with the first one hidden; they correspond to the
            // CheckBoxChecked1 flags that SetPanelDisplay reads.
            paramfrm.Showcheckbox = new bool[5] { false, true, true, true, true };
            // Only an OK result applies the dialog's settings, rebuilds the lower tabs and
            // reapplies the deal filter. ParamChange below is raised either way, and the dialog is
            // disposed only after its _param has been read.
            if (paramfrm.ShowDialog(this.FindForm()) == DialogResult.OK)
            {
                SetParamConfig(paramfrm._param);
                SetPanelDisplay(paramfrm._param);
                this.setFilter();

                commonQuotationPanel21.ShowBtnCollect = Param.ShowSelfStockPanel;
            }

            if (this._paramChange != null)
            {
                this._paramChange(paramfrm._param);
            }
            paramfrm.Dispose();
        }

        #region 设置面板显示

        /// <summary>
        /// Win32 LockWindowUpdate stops drawing in the given window; passing IntPtr.Zero unlocks
        /// it. Only one window can be locked at a time.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool LockWindowUpdate(IntPtr hWndLock);

        private void SetPanelDisplay(ComSpotParamConfig Param)
        {
            // The lower tabs are cleared and re-added in a fixed order: pending if flag 1 is set,
            // entrust if flag 3 is set, deal if flag 4 is set, then both fixed-information pages
            // always. For example, flags 1 and 4 set with flag 3 clear give pending, deal, fixed
            // info and issuer fixed info.
            TabPage oldTabPage = null;
            try
            {
                oldTabPage = this.HsTabControlEx2.SelectedTab;

                {
                    //解决下面删除或是新增Tab时候时的闪烁
                    if (base.Parent != null)
                    {
                        // Painting is locked only when there is a parent; the finally block checks
                        // the same condition, so an unlock happens only after a lock.
                        LockWindowUpdate(this.Parent.Handle);
                    }

                    this.HsTabControlEx2.SuspendLayout();
                    
                    this.HsTabControlEx2.Controls.Clear();

                    if (Param.CheckBoxChecked1[1] && !this.HsTabControlEx2.Controls.Contains(this.tpPending))
                        this.HsTabControlEx2.Controls.Add(this.tpPending);
                    if (Param.CheckBoxChecked1[3] && !this.HsTabControlEx2.Controls.Contains(this.tpEntrust))
                    {
                        this.HsTabControlEx2.Controls.Add(this.tpEntrust);
                        // The selection handler is called directly after each add, so the content
                        // of whichever page is now selected gets built even if the control raises
                        // no selection event.
                        HsTabControlEx2_SelectedIndexChanged(null, null);
                    }

                    if (Param.CheckBoxChecked1[4] && !this.HsTabControlEx2.Controls.Contains(this.tpDeal))
                    {
                        this.HsTabControlEx2.Controls.Add(this.tpDeal);
                        HsTabControlEx2_SelectedIndexChanged(null, null);
                    }

                    if (!this.HsTabControlEx2.Controls.Contains(this.tpFixedInfo))
                    {
                        this.HsTabControlEx2.Controls.Add(this.tpFixedInfo);
                        HsTabControlEx2_SelectedIndexChanged(null, null);
                    }

                    if (!this.HsTabControlEx2.Controls.Contains(this.tpIssuerFixedInfo))
                    {
                        this.HsTabControlEx2.Controls.Add(this.tpIssuerFixedInfo);
                        HsTabControlEx2_SelectedIndexChanged(null, null);
                    }

                    if (!Param.CheckBoxChecked1[1] && this.HsTabControlEx2.Controls.Contains(this.tpPending))
                        this.HsTabControlEx2.Controls.Remove(this.tpPending);
                    if (!Param.CheckBoxChecked1[3] && this.HsTabControlEx2.Controls.Contains(this.tpEntrust))
                        this.HsTabControlEx2.Controls.Remove(this.tpEntrust);

                    if (!Param.CheckBoxChecked1[4] && this.HsTabControlEx2.Controls.Contains(this.tpDeal))
                        this.HsTabControlEx2.Controls.Remove(this.tpDeal);

                    // The previously selected page is restored if it is still present; otherwise
                    // the tab control's own choice stays.
                    if (this.HsTabControlEx2.Controls.Contains(oldTabPage))
                    {
                        this.HsTabControlEx2.SelectedTab = oldTabPage;
                    }

                    // Refresh and ResumeLayout(true) apply the layout once, after all pages have
                    // been added.
                    this.HsTabControlEx2.Refresh();
                    this.HsTabControlEx2.ResumeLayout(true);
                }
            }
            finally
            {
                if (base.Parent != null)
                {
                    LockWindowUpdate(IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// 在此处按需初始化，为了全局使用tab管理器，减少内存的时候
        /// 再将需要初始化的tab管理器放在tab选项的下面，有选择性的进行实例化
        /// 实例化的tab管理器，尽量缓存数据，切换的时候先展示缓存数据，再异步刷新服务器的数据
        /// 这样能提高响应速度
        /// 目前有投研推广的需求,所以加上了一部分不需要根据账户联动的面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HsTabControlEx2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Builds a page's panel the first time its page is selected and refreshes it on later
            // selections, locking the parent's painting while a panel is built. Pages are matched
            // by the Name values set in InitializeComponent. A null selection or an unmatched name
            // does nothing. Building a panel uses Parent.Handle, so a parent must exist when a
            // page is first selected.
            if(this.HsTabControlEx2.SelectedTab == null)
            {
                return;
            }

            if (this.HsTabControlEx2.SelectedTab.Name == "tpEntrust")
            {
                if (this.allEntrustTreePanel == null)
                {
                    try
                    {
                        LockWindowUpdate(this.Parent.Handle);
                        this.allEntrustTreePanel = new BRITEREX.BizControl.Bond.AllEntrustTreePanel();
                        this.allEntrustTreePanel.BlockMenuIdList = "";
                        this.allEntrustTreePanel.CommonShowBtnQuery = true;
                        this.allEntrustTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
                        this.allEntrustTreePanel.DoubleCancelOrder = false;
                        this.allEntrustTreePanel.EntrustDirect = "-1";
                        this.allEntrustTreePanel.FixedMenuIdList = "40111901,40110101";
                        this.allEntrustTreePanel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                        this.allEntrustTreePanel.FuturemenuIdList = "";
                        this.allEntrustTreePanel.GridHeaderLineColor = System.Drawing.Color.Empty;
                        this.allEntrustTreePanel.GridHeaderLineColor2 = System.Drawing.Color.Empty;
                        this.allEntrustTreePanel.HkMenuIdList = "";
                        this.allEntrustTreePanel.InsFilter = BRITEREX.BizControl.Bond.InsFilter.无过滤;
                        this.allEntrustTreePanel.InsId = 0;
                        this.allEntrustTreePanel.IsDrawHeaderLine = false;
                        this.allEntrustTreePanel.IsDrawHeaderLine2 = false;
                        this.allEntrustTreePanel.isGdShowTip = true;
                        this.allEntrustTreePanel.isShowConfirm = true;
                        this.allEntrustTreePanel.IsShowInsNo = true;
                        this.allEntrustTreePanel.isShowTip = true;
                        this.allEntrustTreePanel.Location = new System.Drawing.Point(0, 0);
                        this.allEntrustTreePanel.Margin = new System.Windows.Forms.Padding(0);
                        this.allEntrustTreePanel.MarketNo = 0;
                        this.allEntrustTreePanel.MarketNoList = "100,200,300,400,600,800";
                        this.allEntrustTreePanel.MenuIdList = "40111901,40110101";
                        this.allEntrustTreePanel.Name = "fullEntrustPanelView";
                        this.allEntrustTreePanel.NEEQMenuIdList = "";
                        this.allEntrustTreePanel.OptionmenuIdList = "";
                        this.allEntrustTreePanel.CommonShowBtnCancel = false;
                        this.allEntrustTreePanel.CommonShowBtnCancelAll = false;
                        this.allEntrustTreePanel.CommonShowBtnCondition = false;
                        this.allEntrustTreePanel.CommonShowBtnChange = false;
                        this.allEntrustTreePanel.RepoMenuIdList = "";
                        this.allEntrustTreePanel.ReportCode = "";
                        this.allEntrustTreePanel.RzRqMenuIdList = "";
                        this.allEntrustTreePanel.ShcemeCode = "";
                        this.allEntrustTreePanel.ShowPendingField = false;
                        this.allEntrustTreePanel.Size = new System.Drawing.Size(705, 365);
                        this.allEntrustTreePanel.SockTypeList = "1,3,2,4,5,6,8,9,a,b,c,d,10,20,30,31,32,41,42,50,51,52,53,54,55,56,5a,5b,5c,5d,5e,60,61,62,63,71,72,73,74,7a,7b,7c,7d,7e,80,81,82,83,90,93,a0,b6,f0,ff";
                        this.allEntrustTreePanel.SpotMenuIdList = "40111901,40110101";
                        this.allEntrustTreePanel.Status = "";
                        this.allEntrustTreePanel.StatusFilter = BRITEREX.BizControl.Bond.EntustStatusFilter.无筛选;
                        // The entrust panel's strategy filter comes from IsShowEntrustAlgo only at
                        // creation; later selections only call RefreshData.
                        this.allEntrustTreePanel.StrategyFilter = _param.IsShowEntrustAlgo ? StrategyFilter.策略委托 : StrategyFilter.普通委托;
                        this.allEntrustTreePanel.SumMode = BRITEREX.BizControl.Bond.EntrustSumMode.股数金额;
                        this.allEntrustTreePanel.TabIndex = 2;
                        this.allEntrustTreePanel.TreeListName = "";
                        this.tpEntrust.Controls.Add(this.allEntrustTreePanel);
                        // The panel is added to its page before its async load starts.
                        this.allEntrustTreePanel.AsynInitAllEntrust();
                    }
                    finally
                    {
                        LockWindowUpdate(IntPtr.Zero);
                    }
                }
                else
                {
                    this.allEntrustTreePanel.RefreshData();
                }
            }

            else if (this.HsTabControlEx2.SelectedTab.Name == "tpPending")
            {
                if (_allEntrustTreePanel == null)
                {
                    try
                    {
                        LockWindowUpdate(this.Parent.Handle);
                        _allEntrustTreePanel = new BRITEREX.BizControl.Bond.AllEntrustTreePanel();
                        _allEntrustTreePanel.BlockMenuIdList = "";
                        _allEntrustTreePanel.CommonShowBtnQuery = true;
                        _allEntrustTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
                        _allEntrustTreePanel.DoubleCancelOrder = true;
                        _allEntrustTreePanel.EntrustDirect = "-1";
                        _allEntrustTreePanel.FixedMenuIdList = "40111901,40110101";
                        _allEntrustTreePanel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                        _allEntrustTreePanel.FuturemenuIdList = "";
                        _allEntrustTreePanel.GridHeaderLineColor = System.Drawing.Color.Empty;
                        _allEntrustTreePanel.GridHeaderLineColor2 = System.Drawing.Color.Empty;
                        _allEntrustTreePanel.HkMenuIdList = "";
                        _allEntrustTreePanel.InsFilter = BRITEREX.BizControl.Bond.InsFilter.无过滤;
                        _allEntrustTreePanel.InsId = 0;
                        _allEntrustTreePanel.IsDrawHeaderLine = false;
                        _allEntrustTreePanel.IsDrawHeaderLine2 = false;
                        _allEntrustTreePanel.isGdShowTip = true;
                        _allEntrustTreePanel.isShowConfirm = true;
                        _allEntrustTreePanel.IsShowInsNo = true;
                        _allEntrustTreePanel.isShowTip = true;
                        _allEntrustTreePanel.Location = new System.Drawing.Point(0, 0);
                        _allEntrustTreePanel.Margin = new System.Windows.Forms.Padding(0);
                        _allEntrustTreePanel.MarketNo = 0;
                        _allEntrustTreePanel.MarketNoList = "100,200,300,400,600,800";
                        _allEntrustTreePanel.MenuIdList = "40111901,40110101";
                        _allEntrustTreePanel.Name = "fullEntrustPanelView";
                        _allEntrustTreePanel.NEEQMenuIdList = "";
                        _allEntrustTreePanel.OptionmenuIdList = "";
                        _allEntrustTreePanel.RepoMenuIdList = "";
                        _allEntrustTreePanel.ReportCode = "";
                        _allEntrustTreePanel.RzRqMenuIdList = "";
                        _allEntrustTreePanel.ShcemeCode = "";
                        _allEntrustTreePanel.ShowPendingField = true;
                        _allEntrustTreePanel.Size = new System.Drawing.Size(705, 365);
                        _allEntrustTreePanel.SockTypeList = "1,3,2,4,5,6,8,9,a,b,c,d,10,20,30,31,32,41,42,50,51,52,53,54,55,56,5a,5b,5c,5d,5e,60,61,62,63,71,72,73,74,7a,7b,7c,7d,7e,80,81,82,83,90,93,a0,b6,f0,ff";
                        _allEntrustTreePanel.SpotMenuIdList = "40111901,40110101";
                        _allEntrustTreePanel.Status = "";
                        _allEntrustTreePanel.StatusFilter = BRITEREX.BizControl.Bond.EntustStatusFilter.无筛选;
                        _allEntrustTreePanel.StrategyFilter = BRITEREX.BizControl.Bond.StrategyFilter.普通委托;
                        _allEntrustTreePanel.SumMode = BRITEREX.BizControl.Bond.EntrustSumMode.股数金额;
                        _allEntrustTreePanel.TabIndex = 2;
                        _allEntrustTreePanel.TreeListName = "";
                        // Tip choices made in the pending panel are routed to NoMoreTipChange,
                        // which saves them.
                        _allEntrustTreePanel.NoMoreTipChangedEvent += new AllEntrustTreePanel.NoMoreTipChangedHandler(spotpendingPanel_NoMoreTipChangedEvent);
                        this.tpPending.Controls.Add(_allEntrustTreePanel);
                        // Set after the literal true above, so the saved setting takes effect.
                        _allEntrustTreePanel.DoubleCancelOrder = _param.DoubleCancelOrder;
                        _allEntrustTreePanel.AsynInitAllEntrust();
                    }
                    finally
                    {
                        LockWindowUpdate(IntPtr.Zero);
                    }
                }
                else
                {
                    // Each later selection re-reads DoubleCancelOrder and IsShowPendingAlgo before
                    // refreshing, so settings changes reach the pending panel when its tab is
                    // selected again.
                    _allEntrustTreePanel.DoubleCancelOrder = _param.DoubleCancelOrder;
                    _allEntrustTreePanel.StrategyFilter = _param.IsShowPendingAlgo ? StrategyFilter.策略委托 : StrategyFilter.普通委托;
                    _allEntrustTreePanel.RefreshData();
                }
            }

            else if (this.HsTabControlEx2.SelectedTab.Name == "tpDeal")
            {
                if (allDealTreePanel == null)
                {
                    try
                    {
                        LockWindowUpdate(this.Parent.Handle);
                        allDealTreePanel = new BRITEREX.BizControl.Bond.AllDealTreePanel();
                        allDealTreePanel.CommonShowPnlSum = true;
                        allDealTreePanel.ShowrbtEntrustBatchNo = false;
                        allDealTreePanel.IsShowEntrustBatchNo = false;

                        allDealTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
                        this.allDealTreePanel.EntrustDirect = "-1";
                        this.allDealTreePanel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                        this.allDealTreePanel.TreeListName = "gridSpotAllDealView";
                        this.allDealTreePanel.InsFilter = BRITEREX.BizControl.Bond.InsFilter.无过滤;
                        this.allDealTreePanel.InsId = 0;
                        this.allDealTreePanel.IsDrawHeaderLine = false;
                        this.allDealTreePanel.IsDrawHeaderLine2 = false;
                        this.allDealTreePanel.IsShowInsNo = true;
                        this.allDealTreePanel.Location = new System.Drawing.Point(0, 0);
                        this.allDealTreePanel.Margin = new System.Windows.Forms.Padding(0);
                        this.allDealTreePanel.MarketNo = 0;
                        this.allDealTreePanel.MarketNoList = "100,200,300,400,600,800";
                        this.allDealTreePanel.MenuIdList = "40111901,40110101";
                        this.allDealTreePanel.Name = "spotAllDealPanel";
                        this.allDealTreePanel.ReportCode = "";
                        this.allDealTreePanel.ShcemeCode = "";
                        this.allDealTreePanel.Size = new System.Drawing.Size(924, 320);
                        this.allDealTreePanel.SockTypeList = "1,3,2,4,5,6,8,9,a,b,c,d,10,20,30,31,32,41,42,50,51,52,53,54,55,56,5a,5b,5c,5d,5e,60,61,62,63,71,72,73,74,7a,7b,7c,7d,7e,80,81,82,83,90,93,a0,b6,f0,ff";
                        this.allDealTreePanel.Status = "";
                        this.allDealTreePanel.StatusFilter = BRITEREX.BizControl.Bond.EntustStatusFilter.无筛选;
                        // The deal panel's strategy filter comes from IsShowDealAlgo at creation.
                        // The asset or strategy filter from setFilter reaches it only on later
                        // calls, since setFilter skips it while it is null.
                        this.allDealTreePanel.StrategyFilter = _param.IsShowDealAlgo ? StrategyFilter.策略委托 : StrategyFilter.普通委托;
                        this.allDealTreePanel.SumMode = BRITEREX.BizControl.Bond.EntrustSumMode.股数金额;
                        this.allDealTreePanel.TabIndex = 0;
                        this.tpDeal.Controls.Add(this.allDealTreePanel);
                        this.allDealTreePanel.AsynInitAllDeal();
                    }
                    finally
                    {
                        LockWindowUpdate(IntPtr.Zero);
                    }
                }
                else
                {
                    this.allDealTreePanel.RefreshData();
                }
            }

            else if (this.HsTabControlEx2.SelectedTab.Name == "tpFixedInfo")
            {
                // The fixed-information views are created only if missing, and are Reset so they
                // start empty until a security is subscribed.
                if (fixedInfo == null)
                {
                    fixedInfo = new FixedInfo();
                    fixedInfo.Dock = System.Windows.Forms.DockStyle.Fill;
                    fixedInfo.Location = new System.Drawing.Point(0, 0);
                    fixedInfo.Name = "tabFixedInfo";
                    fixedInfo.Size = new System.Drawing.Size(705, 365);
                    fixedInfo.TabIndex = 4;
                    this.tpFixedInfo.Controls.Add(fixedInfo);
                    fixedInfo.Reset();
                }
            }
            else if (this.HsTabControlEx2.SelectedTab.Name == "tpIssuerFixedInfo")
            {
                if (issuerFixedInfo == null)
                {
                    issuerFixedInfo = new IssuerFixedInfo();
                    issuerFixedInfo.Dock = System.Windows.Forms.DockStyle.Fill;
                    issuerFixedInfo.Location = new System.Drawing.Point(0, 0);
                    issuerFixedInfo.Name = "tabFixedInfo";
                    issuerFixedInfo.Size = new System.Drawing.Size(705, 365);
                    issuerFixedInfo.TabIndex = 5;
                    this.tpIssuerFixedInfo.Controls.Add(issuerFixedInfo);
                    issuerFixedInfo.Reset();
                }
            }
        }

        void _spotEntrustPanel_NoMoreTipChangedEvent(string type, bool args)
        {
            // Both tip handlers forward to NoMoreTipChange; InitializeComponent wires
            // spotpendingPanel_NoMoreTipChangedEvent to both the pending panel and the instruction
            // tree.
            NoMoreTipChange(type, args);
        }

        void spotpendingPanel_NoMoreTipChangedEvent(string type, bool args)
        {
            NoMoreTipChange(type, args);
        }

        /// <summary>
        /// 各种确认提示事件 改此处
        /// </summary>
        /// <param name="type"></param>
        /// <param name="args"></param>
        private void NoMoreTipChange(string type, bool args)
        {
            // Maps each tip key to a setting. "IsTipForTargetPrice" and
            // "IsShowTipWhenDirectionAbnormal" store the negated value, so args true stores false;
            // the other keys store args as given. An unknown key changes nothing, but the settings
            // are still saved and pushed.
            switch (type)
            {
                case "IsTipForTargetPrice"://标有目标价的委托确认
                    _param.StrategyOperateNeedTps = !args;
   
                    break;
                case "IsShowTipWhenDirectionAbnormal":
                    _param.CancelEntrustNeedTps = !args;
                    break;
                case "IsConfirmToCancel":
                    _param.BeforeCancelOrder = args;
                    break;
                case "IsShowTipAfterCancelSuccess":
                    _param.CancelEntrustNeedTps = args;

                    break;
                case "IsShowTipAfterChangeSuccess":
                    _param.ChangeOrderNeedTips = args;//与改单相关

                    break;
                default:
                    break;
            }
            // Saved under the key Load reads, so the choice is kept for later sessions.
            _param.Save(_param, "ComSpotParam");
            SetParamConfig(_param);
        }

        private void SetParamConfig(ComSpotParamConfig param)
        {
            // Pushes the settings to the order panel and the tree's cancel-tip flags, then to the
            // pending panel's confirm and tip flags and strategy filter. Each call therefore ends
            // with a RefreshData of the pending panel.
            this._param = param;
            orderTradePanel1.ComSpotParam = this._param;
            spotInsComboTreePanel1.CancelTwiceTip = param.BeforeCancelOrder;
            spotInsComboTreePanel1.SuccessCanceOrderNeedTips = param.CancelEntrustNeedTps;
            if (_allEntrustTreePanel != null)
            {
                _allEntrustTreePanel.DoubleCancelOrder = _param.DoubleCancelOrder;
                _allEntrustTreePanel.isShowConfirm = param.BeforeCancelOrder;
                _allEntrustTreePanel.isShowTip = param.CancelEntrustNeedTps;
                _allEntrustTreePanel.isGdShowTip = param.ChangeOrderNeedTips;
            }

            if (_allEntrustTreePanel != null)
            {
                _allEntrustTreePanel.StrategyFilter = _param.IsShowPendingAlgo ? StrategyFilter.策略委托 : StrategyFilter.普通委托;
                _allEntrustTreePanel.RefreshData();
            }
        }

        #endregion 设置面板显示

        /// <summary>
        /// 公募债券超价报盘
        /// </summary>
        /// <param name="reportCode">当前选中债券代码</param>
        /// <param name="marketNo">当前选中债券市场</param>
        private void BondChangePriceEvent(string reportCode, int marketNo, double bondDownPrice, double bondUpPrice)
        {
            // Price bounds are taken only when the event's code and market match the order input;
            // otherwise both are set to 0. For example, order market "2" and event market 1
            // compare "2" with "1", so both bounds become 0.
            if (orderTradePanel1.OrderInput.StockCode != reportCode || orderTradePanel1.OrderInput.MarketNo != marketNo.ToString())
            {
                orderTradePanel1.CurBondChangePriceDown = 0;
                orderTradePanel1.CurBondChangePriceUp = 0;
                return;
            }

            orderTradePanel1.CurBondChangePriceDown = bondDownPrice;
            orderTradePanel1.CurBondChangePriceUp = bondUpPrice;
        }

        private void orderPanel1_CanUseInfo(object sender, List<AvailableShow> args)
        {
            // Available amounts computed by the order panel are shown in the quotation panel.
            commonQuotationPanel21.ShowCanUse(args);      //联动 可用可卖信息
        }

        /// <summary>
        /// 设置资产单元或者策略过滤
        /// </summary>
        private void setFilter()
        {
            //资金账户与资产单元联动状态
            if (this._param.IsFilterByAssetCombiSelect)
            {
                // When filtering by asset or strategy is on, the deal panel filters by comboId if
                // CombiEnable is set and by assetId otherwise, with -1 passed for the unused
                // dimension. With filtering off, both are -1. The deal cache is then reloaded, and
                // nothing happens while the panel is null.
                if (GContext.Get<IAppSession>().OperatorInfo.CombiEnable)
                {
                    if (allDealTreePanel != null)
                    {
                        allDealTreePanel.FilterByAsset = -1;
                        allDealTreePanel.FilterByCombi = comboId;
                    }
                }
                else
                {
                    if (allDealTreePanel != null)
                    {
                        allDealTreePanel.FilterByAsset = assetId;
                        allDealTreePanel.FilterByCombi = -1;
                    }
                }
            }
            else
            {
                if (allDealTreePanel != null)
                {
                    allDealTreePanel.FilterByAsset = -1;
                    allDealTreePanel.FilterByCombi = -1;
                }
            }

            if (allDealTreePanel != null)
            {
                allDealTreePanel.ReLoadDealCache();
            }
        }

        /// <summary>
        /// 设置默认值
        /// </summary>
        private void SetDefaultValue()
        {
            // A fresh CanUseInfo is assigned before SetDefaultValue, so the defaults start from
            // empty available info.
            orderTradePanel1.OrderCanUse = new BRITEREX.Menu.Trade.Bond.CanUseInfo();
            orderTradePanel1.SetDefaultValue();
        }


        #region 刷新数据

        /// <summary>
        /// 刷新头寸返回之后的数据处理
        /// </summary>
        public void RefreshData()
        {
            // The instruction tree is always refreshed; each lower tab panel is refreshed only if
            // it exists.
            spotInsComboTreePanel1.RefreshData();

            if (allEntrustTreePanel != null)
            {
                allEntrustTreePanel.RefreshData();
            }

            if (_allEntrustTreePanel != null)
            {
                _allEntrustTreePanel.RefreshData();
            }

            if (allDealTreePanel != null)
            {
                allDealTreePanel.RefreshData();
            }
        }

        #endregion 刷新数据

        internal void FocusFromOuter()
        {
            // Focus requested from outside goes to the instruction tree.
            this.spotInsComboTreePanel1.FocusFromOuter();
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. The upper pane holds the instruction tree and declared-quote tabs. The
        /// fixed lower pane, at least 400 high, docks the quotation panel, order panel and lower
        /// tab control left to right, with separators between them. The lower tab control gets no
        /// pages here; SetPanelDisplay adds them during Load. This control's Name is set to the
        /// value the parameter dialog receives, and the Load handler is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tpPending = new System.Windows.Forms.TabPage();
            this._allEntrustTreePanel = new BRITEREX.BizControl.Bond.AllEntrustTreePanel();
            this.fixedInfo = new BRITEREX.BizControl.Bond.FixedInfo();
            this.issuerFixedInfo = new BRITEREX.BizControl.Bond.IssuerFixedInfo();
            this.tpEntrust = new System.Windows.Forms.TabPage();
            this.tpDeal = new System.Windows.Forms.TabPage();
            this.tpFixedInfo = new System.Windows.Forms.TabPage();
            this.tpIssuerFixedInfo = new System.Windows.Forms.TabPage();
            this.oSplitContainer1 = new BRITEREX.BaseControlWF.OSplitContainer();
            this.oTabControl1 = new BRITEREX.BaseControlWF.OTabControl();
            this.tabPosition = new System.Windows.Forms.TabPage();
            this.spotInsComboTreePanel1 = new BRITEREX.BizControl.Bond.SpotInsComboTreePanel();
            this.tabHQ = new System.Windows.Forms.TabPage();
            this.HsTabControlEx2 = new BRITEREX.BaseControlWF.OTabControl();
            this.h3SeparateLabel2 = new BRITEREX.BaseControlWF.OSeparateLabel();
            this.orderTradePanel1 = new BRITEREX.BizControl.Bond.OrderTradePanel();
            this.h3SeparateLabel1 = new BRITEREX.BaseControlWF.OSeparateLabel();
            this.commonQuotationPanel21 = new BRITEREX.BizControl.Bond.CommonQuotationPanel2();
            this.dealDeclareQuotePanel = new BRITEREX.BizControl.Bond.DealDeclareQuotePanel();
            this.tpPending.SuspendLayout();
            this.tpFixedInfo.SuspendLayout();
            this.tpIssuerFixedInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.oSplitContainer1)).BeginInit();
            this.oSplitContainer1.Panel1.SuspendLayout();
            this.oSplitContainer1.Panel2.SuspendLayout();
            this.oSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.oTabControl1)).BeginInit();
            this.oTabControl1.SuspendLayout();
            this.tabPosition.SuspendLayout();
            this.tabHQ.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HsTabControlEx2)).BeginInit();
            this.SuspendLayout();
            // 
            // tpPending
            // 
            this.tpPending.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.tpPending.Controls.Add(this._allEntrustTreePanel);
            this.tpPending.Location = new System.Drawing.Point(0, 27);
            this.tpPending.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tpPending.Name = "tpPending";
            this.tpPending.Size = new System.Drawing.Size(705, 365);
            this.tpPending.TabIndex = 0;
            this.tpPending.Text = "挂单";
            // 
            // _allEntrustTreePanel
            // 
            this._allEntrustTreePanel.BlockMenuIdList = "";
            this._allEntrustTreePanel.CommonShowBtnQuery = true;
            this._allEntrustTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._allEntrustTreePanel.DoubleCancelOrder = true;
            this._allEntrustTreePanel.EntrustDirect = "-1";
            this._allEntrustTreePanel.FixedMenuIdList = "40111901,40110101";
            this._allEntrustTreePanel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this._allEntrustTreePanel.FuturemenuIdList = "";
            this._allEntrustTreePanel.GridHeaderLineColor = System.Drawing.Color.Empty;
            this._allEntrustTreePanel.GridHeaderLineColor2 = System.Drawing.Color.Empty;
            this._allEntrustTreePanel.HkMenuIdList = "";
            this._allEntrustTreePanel.InsFilter = BRITEREX.BizControl.Bond.InsFilter.无过滤;
            this._allEntrustTreePanel.InsId = 0;
            this._allEntrustTreePanel.IsDrawHeaderLine = false;
            this._allEntrustTreePanel.IsDrawHeaderLine2 = false;
            this._allEntrustTreePanel.isGdShowTip = true;
            this._allEntrustTreePanel.isShowConfirm = true;
            this._allEntrustTreePanel.IsShowInsNo = true;
            this._allEntrustTreePanel.isShowTip = true;
            this._allEntrustTreePanel.Location = new System.Drawing.Point(0, 0);
            this._allEntrustTreePanel.Margin = new System.Windows.Forms.Padding(0);
            this._allEntrustTreePanel.MarketNo = 0;
            this._allEntrustTreePanel.MarketNoList = "100,200,300,400,600,800";
            this._allEntrustTreePanel.MenuIdList = "40111901,40110101";
            this._allEntrustTreePanel.Name = "spotAllPending";
            this._allEntrustTreePanel.NEEQMenuIdList = "";
            this._allEntrustTreePanel.OptionmenuIdList = "";
            this._allEntrustTreePanel.RepoMenuIdList = "";
            this._allEntrustTreePanel.ReportCode = "";
            this._allEntrustTreePanel.RzRqMenuIdList = "";
            this._allEntrustTreePanel.ShcemeCode = "";
            this._allEntrustTreePanel.ShowPendingField = true;
            this._allEntrustTreePanel.Size = new System.Drawing.Size(705, 365);
            this._allEntrustTreePanel.SockTypeList = "1,3,2,4,5,6,8,9,a,b,c,d,10,20,30,31,32,41,42,50,51,52,53,54,55,56,5a,5b,5c,5d,5e,60,61,62,63,71,72,73,74,7a,7b,7c,7d,7e,80,81,82,83,90,93,a0,b6,f0,ff";
            this._allEntrustTreePanel.SpotMenuIdList = "40111901,40110101";
            this._allEntrustTreePanel.Status = "";
            this._allEntrustTreePanel.StatusFilter = BRITEREX.BizControl.Bond.EntustStatusFilter.无筛选;
            this._allEntrustTreePanel.StrategyFilter = BRITEREX.BizControl.Bond.StrategyFilter.普通委托;
            this._allEntrustTreePanel.SumMode = BRITEREX.BizControl.Bond.EntrustSumMode.股数金额;
            this._allEntrustTreePanel.TabIndex = 2;
            this._allEntrustTreePanel.TreeListName = "";
            this._allEntrustTreePanel.NoMoreTipChangedEvent += new BRITEREX.BizControl.Bond.AllEntrustTreePanel.NoMoreTipChangedHandler(this.spotpendingPanel_NoMoreTipChangedEvent);
            // 
            // fixedInfo
            // 
            this.fixedInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixedInfo.Location = new System.Drawing.Point(0, 0);
            this.fixedInfo.Name = "fixedInfo";
            this.fixedInfo.Size = new System.Drawing.Size(705, 365);
            this.fixedInfo.TabIndex = 0;
            // 
            // issuerFixedInfo
            // 
            this.issuerFixedInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.issuerFixedInfo.Location = new System.Drawing.Point(0, 0);
            this.issuerFixedInfo.Name = "issuerFixedInfo";
            this.issuerFixedInfo.Size = new System.Drawing.Size(705, 365);
            this.issuerFixedInfo.TabIndex = 0;
            // 
            // tpEntrust
            // 
            this.tpEntrust.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.tpEntrust.Location = new System.Drawing.Point(0, 27);
            this.tpEntrust.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tpEntrust.Name = "tpEntrust";
            this.tpEntrust.Size = new System.Drawing.Size(705, 365);
            this.tpEntrust.TabIndex = 3;
            this.tpEntrust.Text = "委托";
            // 
            // tpDeal
            // 
            this.tpDeal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.tpDeal.Location = new System.Drawing.Point(0, 27);
            this.tpDeal.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tpDeal.Name = "tpDeal";
            this.tpDeal.Size = new System.Drawing.Size(705, 365);
            this.tpDeal.TabIndex = 4;
            this.tpDeal.Text = "成交";
            // 
            // tpFixedInfo
            // 
            this.tpFixedInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.tpFixedInfo.Controls.Add(this.fixedInfo);
            this.tpFixedInfo.Location = new System.Drawing.Point(0, 27);
            this.tpFixedInfo.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tpFixedInfo.Name = "tpFixedInfo";
            this.tpFixedInfo.Size = new System.Drawing.Size(705, 365);
            this.tpFixedInfo.TabIndex = 5;
            this.tpFixedInfo.Text = "固定信息";
            // 
            // tpIssuerFixedInfo
            // 
            this.tpIssuerFixedInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.tpIssuerFixedInfo.Controls.Add(this.issuerFixedInfo);
            this.tpIssuerFixedInfo.Location = new System.Drawing.Point(0, 27);
            this.tpIssuerFixedInfo.Margin = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.tpIssuerFixedInfo.Name = "tpIssuerFixedInfo";
            this.tpIssuerFixedInfo.Size = new System.Drawing.Size(705, 365);
            this.tpIssuerFixedInfo.TabIndex = 6;
            this.tpIssuerFixedInfo.Text = "发行人固定信息";
            // 
            // oSplitContainer1
            // 
            this.oSplitContainer1._minSize = 0;
            this.oSplitContainer1.CollapsePanel = HSUCF.Controls.SplitContainer.CollapsePanel.None;
            this.oSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.oSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oSplitContainer1.DoubleBuffered = true;
            this.oSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.oSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.oSplitContainer1.Name = "oSplitContainer1";
            this.oSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // oSplitContainer1.Panel1
            // 
            this.oSplitContainer1.Panel1.Controls.Add(this.oTabControl1);
            // 
            // oSplitContainer1.Panel2
            // 
            this.oSplitContainer1.Panel2.Controls.Add(this.HsTabControlEx2);
            this.oSplitContainer1.Panel2.Controls.Add(this.h3SeparateLabel2);
            this.oSplitContainer1.Panel2.Controls.Add(this.orderTradePanel1);
            this.oSplitContainer1.Panel2.Controls.Add(this.h3SeparateLabel1);
            this.oSplitContainer1.Panel2.Controls.Add(this.commonQuotationPanel21);
            this.oSplitContainer1.Panel2MinSize = 400;
            this.oSplitContainer1.percentPanel1 = 0D;
            this.oSplitContainer1.Size = new System.Drawing.Size(1131, 654);
            this.oSplitContainer1.SpliterPanelState = HSUCF.Controls.SplitContainer.hsSpliterPanelState.Expanded;
            this.oSplitContainer1.SplitterDistance = 253;
            this.oSplitContainer1.SplitterWidth = 1;
            this.oSplitContainer1.TabIndex = 108;
            // 
            // oTabControl1
            // 
            this.oTabControl1.Controls.Add(this.tabPosition);
            this.oTabControl1.Controls.Add(this.tabHQ);
            this.oTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oTabControl1.Location = new System.Drawing.Point(0, 0);
            this.oTabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.oTabControl1.MenuName2 = null;
            this.oTabControl1.MenuName3 = null;
            this.oTabControl1.Name = "oTabControl1";
            this.oTabControl1.Padding = new System.Drawing.Point(0, 0);
            this.oTabControl1.SelectedIndex = 0;
            this.oTabControl1.Size = new System.Drawing.Size(1131, 253);
            this.oTabControl1.TabIndex = 106;
            // 
            // tabPosition
            // 
            this.tabPosition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.tabPosition.Controls.Add(this.spotInsComboTreePanel1);
            this.tabPosition.Location = new System.Drawing.Point(0, 27);
            this.tabPosition.Margin = new System.Windows.Forms.Padding(0);
            this.tabPosition.Name = "tabPosition";
            this.tabPosition.Size = new System.Drawing.Size(1131, 226);
            this.tabPosition.TabIndex = 0;
            this.tabPosition.Text = "指令";
            // 
            // spotInsComboTreePanel1
            // 
            this.spotInsComboTreePanel1.CancelTwiceTip = true;
            this.spotInsComboTreePanel1.CommonShowSelectColumn = false;
            this.spotInsComboTreePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spotInsComboTreePanel1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.spotInsComboTreePanel1.Location = new System.Drawing.Point(0, 0);
            this.spotInsComboTreePanel1.Margin = new System.Windows.Forms.Padding(0);
            this.spotInsComboTreePanel1.Name = "spotInsComboTreePanel1";
            this.spotInsComboTreePanel1.Size = new System.Drawing.Size(1131, 226);
            this.spotInsComboTreePanel1.SuccessCanceOrderNeedTips = true;
            this.spotInsComboTreePanel1.SuccessChangeOrderNeedTips = true;
            this.spotInsComboTreePanel1.TabIndex = 0;
            this.spotInsComboTreePanel1.TreeListName = "";
            this.spotInsComboTreePanel1.CommonShowBtnCancel = true;
            this.spotInsComboTreePanel1.NoMoreTipChangedEvent += new BRITEREX.BizControl.Bond.SpotInsComboTreePanel.NoMoreTipChangedHandler(this.spotpendingPanel_NoMoreTipChangedEvent);
            // 
            // tabHQ
            // 
            this.tabHQ.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(15)))), ((int)(((byte)(15)))));
            this.tabHQ.Controls.Add(this.dealDeclareQuotePanel);
            this.tabHQ.Location = new System.Drawing.Point(0, 27);
            this.tabHQ.Margin = new System.Windows.Forms.Padding(0);
            this.tabHQ.Name = "tabHQ";
            this.tabHQ.Size = new System.Drawing.Size(1131, 226);
            this.tabHQ.TabIndex = 1;
            this.tabHQ.Text = "成交申报行情";
            // 
            // HsTabControlEx2
            // 
            this.HsTabControlEx2.Cursor = System.Windows.Forms.Cursors.Default;
            this.HsTabControlEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HsTabControlEx2.Location = new System.Drawing.Point(630, 0);
            this.HsTabControlEx2.Margin = new System.Windows.Forms.Padding(0);
            this.HsTabControlEx2.MenuName2 = null;
            this.HsTabControlEx2.MenuName3 = null;
            this.HsTabControlEx2.Name = "HsTabControlEx2";
            this.HsTabControlEx2.SelectedIndex = 0;
            this.HsTabControlEx2.Size = new System.Drawing.Size(501, 400);
            this.HsTabControlEx2.TabIndex = 3;
            this.HsTabControlEx2.SelectedIndexChanged += new System.EventHandler(this.HsTabControlEx2_SelectedIndexChanged);
            // 
            // h3SeparateLabel2
            // 
            this.h3SeparateLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.h3SeparateLabel2.Location = new System.Drawing.Point(620, 0);
            this.h3SeparateLabel2.Margin = new System.Windows.Forms.Padding(0);
            this.h3SeparateLabel2.Name = "h3SeparateLabel2";
            this.h3SeparateLabel2.SeparateDirection = BRITEREX.BaseControlWF.SeparateDirection.Vertical;
            this.h3SeparateLabel2.SeparateLine3 = BRITEREX.BaseControlWF.OBorderColorStyle.Style3;
            this.h3SeparateLabel2.Size = new System.Drawing.Size(1, 400);
            this.h3SeparateLabel2.TabIndex = 9;
            this.h3SeparateLabel2.UseBorderColorStyle = true;
            // 
            // orderTradePanel1
            // 
            this.orderTradePanel1.AutoScroll = true;
            this.orderTradePanel1.CausesValidation = false;
            this.orderTradePanel1.ComSpotParam = null;
            this.orderTradePanel1.CurBondChangePriceDown = 0D;
            this.orderTradePanel1.CurBondChangePriceUp = 0D;
            this.orderTradePanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.orderTradePanel1.InsRemainAmount = ((long)(0));
            this.orderTradePanel1.Location = new System.Drawing.Point(270, 0);
            this.orderTradePanel1.MinimumSize = new System.Drawing.Size(340, 0);
            this.orderTradePanel1.ModifyAsset = true;
            this.orderTradePanel1.ModifyDirect = true;
            this.orderTradePanel1.ModifyFund = true;
            this.orderTradePanel1.ModifyOrderWay = true;
            this.orderTradePanel1.ModifyStock = true;
            this.orderTradePanel1.Name = "orderTradePanel1";
            this.orderTradePanel1.OrderCanUse = null;
            this.orderTradePanel1.OrderPlateMode = BRITEREX.BizControl.Bond.OrderMode.Normal;
            this.orderTradePanel1.ShowAsset = true;
            this.orderTradePanel1.ShowEntrustNo = false;
            this.orderTradePanel1.ShowFund = true;
            this.orderTradePanel1.ShowOrderWay = false;
            this.orderTradePanel1.Size = new System.Drawing.Size(350, 400);
            this.orderTradePanel1.TabIndex = 12;
            this.orderTradePanel1.TradeMoneyInfo = null;
            // 
            // h3SeparateLabel1
            // 
            this.h3SeparateLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.h3SeparateLabel1.Location = new System.Drawing.Point(260, 0);
            this.h3SeparateLabel1.Name = "h3SeparateLabel1";
            this.h3SeparateLabel1.SeparateDirection = BRITEREX.BaseControlWF.SeparateDirection.Vertical;
            this.h3SeparateLabel1.SeparateLine3 = BRITEREX.BaseControlWF.OBorderColorStyle.Style3;
            this.h3SeparateLabel1.Size = new System.Drawing.Size(1, 400);
            this.h3SeparateLabel1.TabIndex = 7;
            this.h3SeparateLabel1.UseBorderColorStyle = true;
            // 
            // commonQuotationPanel21
            // 
            this.commonQuotationPanel21.AssetInfo = null;
            this.commonQuotationPanel21.BondCheckPriceDown = 0D;
            this.commonQuotationPanel21.BondCheckPriceUp = 0D;
            this.commonQuotationPanel21.Dock = System.Windows.Forms.DockStyle.Left;
            this.commonQuotationPanel21.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.commonQuotationPanel21.Location = new System.Drawing.Point(0, 0);
            this.commonQuotationPanel21.Margin = new System.Windows.Forms.Padding(0);
            this.commonQuotationPanel21.MarketNo = 0;
            this.commonQuotationPanel21.MinimumSize = new System.Drawing.Size(260, 0);
            this.commonQuotationPanel21.Name = "commonQuotationPanel21";
            this.commonQuotationPanel21.Size = new System.Drawing.Size(260, 400);
            this.commonQuotationPanel21.StockCode = "";
            this.commonQuotationPanel21.TabIndex = 11;
            // 
            // dealDeclareQuotePanel
            // 
            this.dealDeclareQuotePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dealDeclareQuotePanel.GridViewName = "";
            this.dealDeclareQuotePanel.Location = new System.Drawing.Point(0, 0);
            this.dealDeclareQuotePanel.Name = "dealDeclareQuotePanel";
            this.dealDeclareQuotePanel.Size = new System.Drawing.Size(1131, 226);
            this.dealDeclareQuotePanel.TabIndex = 1;
            // 
            // BondInsTradeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.oSplitContainer1);
            this.Name = "OrderTradePanel5";
            this.Size = new System.Drawing.Size(1131, 654);
            this.Load += new System.EventHandler(this.BondInsTradeView_Load);
            this.tpPending.ResumeLayout(false);
            this.tpFixedInfo.ResumeLayout(false);
            this.tpIssuerFixedInfo.ResumeLayout(false);
            this.oSplitContainer1.Panel1.ResumeLayout(false);
            this.oSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.oSplitContainer1)).EndInit();
            this.oSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.oTabControl1)).EndInit();
            this.oTabControl1.ResumeLayout(false);
            this.tabPosition.ResumeLayout(false);
            this.tabHQ.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HsTabControlEx2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
