/*
 * Grid panels for the bond screen's entrusts, deals, instructions and declared quotes. ListPanel
 * keeps the last fetched rows and binds only those that pass Shows, so a subclass can reapply its
 * filter to the cached rows without fetching again. RefreshData fetches on the calling thread;
 * TradeListPanel adds the strategy filter and LoadInBackground, which hands the fetch to
 * AsyncManager and binds the result through CallView. The entrust and instruction panels cancel
 * through EntrustCanceller, which asks, tips and reports ticked "不再提示" boxes back to the panel's
 * NoMoreTipChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRITEREX.BaseControlWF;
using BRITEREX.Common;
using BRITEREX.DataService;
using BRITEREX.TaskWF;

namespace BRITEREX.BizControl.Bond
{
    /// <summary>
    /// A panel that lists the server's rows of one kind in a grid, with a bar of buttons above it.
    /// </summary>
    public abstract class ListPanel<T> : OUserControl where T : class
    {
        protected readonly OGridView grid = new OGridView();
        private readonly FlowLayoutPanel toolbar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
        /// <summary>The rows last fetched from the server, before the panel's filter.</summary>
        protected List<T> rows = new List<T>();

        /// <summary>
        /// Buttons added later put the toolbar after the grid in Controls, so it docks on top and
        /// the grid fills what is left.
        /// </summary>
        protected ListPanel()
        {
            Controls.Add(grid);
            grid.CellDoubleClick += (sender, e) =>
            {
                // A negative row index means the header was double-clicked, so nothing is raised.
                var row = e.RowIndex < 0 ? null : grid.Rows[e.RowIndex].DataBoundItem as T;
                if (row != null) OnRowDoubleClick(row);
            };
        }

        protected abstract List<T> Fetch();

        /// <summary>
        /// Every row shows unless a subclass narrows it.
        /// </summary>
        protected virtual bool Shows(T row)
        {
            return true;
        }

        protected virtual void OnRowDoubleClick(T row)
        {
        }

        /// <summary>
        /// Fetches and binds on the calling thread, unlike LoadInBackground.
        /// </summary>
        public virtual void RefreshData()
        {
            Bind(Fetch());
        }

        /// <summary>
        /// rows keeps the full fetch, while the grid gets a new filtered list each call, so later
        /// rebinds can filter again without a fetch.
        /// </summary>
        protected void Bind(List<T> fetched)
        {
            rows = fetched;
            grid.DataSource = rows.Where(Shows).ToList();
        }

        protected Button AddButton(string text, Action onClick)
        {
            // The toolbar joins the panel only with its first button, so a panel with no buttons
            // has no bar.
            if (toolbar.Parent == null) Controls.Add(toolbar);
            var button = new Button { Text = text, ForeColor = Color.Black, BackColor = Color.Gainsboro };
            button.Click += (sender, e) => onClick();
            toolbar.Controls.Add(button);
            return button;
        }
    }

    /// <summary>
    /// Entrust and deal lists: the list settings they share, the strategy filter and the
    /// background load.
    /// </summary>
    public abstract class TradeListPanel<T> : ListPanel<T> where T : class
    {
        private readonly AsyncManager asyncManager;

        protected TradeListPanel()
        {
            // Hands AsyncManager a handler that shows an exception in a top-most box titled 债券交易,
            // owned by the panel's form.
            asyncManager = new AsyncManager(ex => OMsgBoxUtility.ShowException(FindForm(), ex, "债券交易", true));
        }

        public string EntrustDirect { get; set; }
        public string TreeListName { get; set; }
        public InsFilter InsFilter { get; set; }
        public int InsId { get; set; }
        public bool IsDrawHeaderLine { get; set; }
        public bool IsDrawHeaderLine2 { get; set; }
        public bool IsShowInsNo { get; set; }
        public int MarketNo { get; set; }
        public string MarketNoList { get; set; }
        public string MenuIdList { get; set; }
        public string ReportCode { get; set; }
        public string ShcemeCode { get; set; }
        public string SockTypeList { get; set; }
        public string Status { get; set; }
        public EntustStatusFilter StatusFilter { get; set; }
        public EntrustSumMode SumMode { get; set; }
        /// <summary>Normal or strategy entrusts and deals.</summary>
        public StrategyFilter StrategyFilter { get; set; }

        protected bool ShowsStrategy(bool isStrategy)
        {
            // A filter of 策略委托 shows only strategy rows; any other filter value shows only normal
            // rows.
            return isStrategy == (StrategyFilter == StrategyFilter.策略委托);
        }

        protected void LoadInBackground()
        {
            // The fetch runs in the work handed to AsyncManager; the result reaches Bind only
            // through CallView, and is dropped once the context reports stopped.
            asyncManager.BeginInvoke(context =>
            {
                var fetched = Fetch();
                if (!context.IsStopped) asyncManager.CallView(Bind, fetched);
            });
        }
    }

    /// <summary>
    /// The entrust list; with ShowPendingField only the pending entrusts, which it can cancel.
    /// </summary>
    public class AllEntrustTreePanel : TradeListPanel<Entrust>
    {
        public delegate void NoMoreTipChangedHandler(string type, bool args);

        private readonly Button btnCancel;
        private bool showBtnCancel = true;

        public event NoMoreTipChangedHandler NoMoreTipChangedEvent;

        public AllEntrustTreePanel()
        {
            // The button is created in the constructor, which also adds the toolbar.
            btnCancel = AddButton("撤单", CancelSelected);
        }

        public string BlockMenuIdList { get; set; }
        public bool CommonShowBtnQuery { get; set; }
        public bool CommonShowBtnCancelAll { get; set; }
        public bool CommonShowBtnCondition { get; set; }
        public bool CommonShowBtnChange { get; set; }
        public string FixedMenuIdList { get; set; }
        public string FuturemenuIdList { get; set; }
        public Color GridHeaderLineColor { get; set; }
        public Color GridHeaderLineColor2 { get; set; }
        public string HkMenuIdList { get; set; }
        public string NEEQMenuIdList { get; set; }
        public string OptionmenuIdList { get; set; }
        public string RepoMenuIdList { get; set; }
        public string RzRqMenuIdList { get; set; }
        public string SpotMenuIdList { get; set; }
        public bool isGdShowTip { get; set; }
        /// <summary>Double-click on an entrust cancels it.</summary>
        public bool DoubleCancelOrder { get; set; }
        /// <summary>Ask before a cancel.</summary>
        public bool isShowConfirm { get; set; }
        /// <summary>Tip after a successful cancel.</summary>
        public bool isShowTip { get; set; }
        /// <summary>List only the pending entrusts.</summary>
        public bool ShowPendingField { get; set; }

        public bool CommonShowBtnCancel
        {
            get { return showBtnCancel; }
            // Keeps the field and the button's visibility in step.
            set { showBtnCancel = btnCancel.Visible = value; }
        }

        protected override List<Entrust> Fetch()
        {
            return DataBaseAdapter.GetInstance.Query<Entrust>();
        }

        protected override bool Shows(Entrust entrust)
        {
            // Both conditions must hold; for example, with ShowPendingField set and the filter at
            // 策略委托, only pending strategy entrusts are listed.
            return (!ShowPendingField || entrust.Status == Entrust.Pending) && ShowsStrategy(entrust.IsStrategy);
        }

        public void AsynInitAllEntrust()
        {
            LoadInBackground();
        }

        public void RefreshNow()
        {
            RefreshData();
        }

        protected override void OnRowDoubleClick(Entrust row)
        {
            // Cancels the grid's selected entrust, and only while DoubleCancelOrder is set.
            if (DoubleCancelOrder) CancelSelected();
        }

        private void CancelSelected()
        {
            var entrust = grid.Selected<Entrust>();
            if (entrust == null) return;
            EntrustCanceller.Cancel(this, new List<int> { entrust.EntrustNo }, isShowConfirm, isShowTip, (type, value) =>
            {
                if (NoMoreTipChangedEvent != null) NoMoreTipChangedEvent(type, value);
            });
            // The list is refetched after every attempt, including one the user declined or one
            // with nothing to cancel.
            RefreshData();
        }
    }

    /// <summary>
    /// The deal list, filtered by asset or combi (-1 = all).
    /// </summary>
    public class AllDealTreePanel : TradeListPanel<Deal>
    {
        public bool CommonShowPnlSum { get; set; }
        public bool ShowrbtEntrustBatchNo { get; set; }
        public bool IsShowEntrustBatchNo { get; set; }
        /// <summary>
        /// -1 turns this filter off; the same holds for FilterByCombi.
        /// </summary>
        public int FilterByAsset { get; set; } = -1;
        public int FilterByCombi { get; set; } = -1;

        protected override List<Deal> Fetch()
        {
            return DataBaseAdapter.GetInstance.Query<Deal>();
        }

        protected override bool Shows(Deal deal)
        {
            // For example, FilterByAsset 3 with FilterByCombi -1 shows the deals of asset 3 in any
            // combi, provided the strategy filter also matches.
            return (FilterByAsset == -1 || deal.AssetId == FilterByAsset) && (FilterByCombi == -1 || deal.CombiId == FilterByCombi) && ShowsStrategy(deal.IsStrategy);
        }

        public void AsynInitAllDeal()
        {
            LoadInBackground();
        }

        /// <summary>
        /// Applies the filters again to the deals already loaded.
        /// </summary>
        public void ReLoadDealCache()
        {
            // Rebinds the rows from the last fetch, so new filter values apply without a query.
            Bind(rows);
        }
    }

    /// <summary>
    /// The instruction list; a double-click hands the instruction to the ticket, the cancel button
    /// cancels the instruction's pending entrusts.
    /// </summary>
    public class SpotInsComboTreePanel : ListPanel<Instruction>
    {
        public delegate void NormalEntrustEventHandler(object sender, InsDoubleClickEventArgs args);

        public delegate void NoMoreTipChangedHandler(string type, bool args);

        private readonly Button btnCancel;
        private bool showBtnCancel = true;

        public event NormalEntrustEventHandler NormalEntrust;

        public event NoMoreTipChangedHandler NoMoreTipChangedEvent;

        public SpotInsComboTreePanel()
        {
            btnCancel = AddButton("撤单", CancelPending);
        }

        public bool CommonShowSelectColumn { get; set; }
        public string TreeListName { get; set; }
        public bool SuccessChangeOrderNeedTips { get; set; }
        /// <summary>Ask before a cancel.</summary>
        public bool CancelTwiceTip { get; set; }
        /// <summary>Tip after a successful cancel.</summary>
        public bool SuccessCanceOrderNeedTips { get; set; }

        public bool CommonShowBtnCancel
        {
            get { return showBtnCancel; }
            set { showBtnCancel = btnCancel.Visible = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Skipped at design time so the designer does not query the data service.
            if (!FormHelper.IsDesignMode()) RefreshData();
        }

        protected override List<Instruction> Fetch()
        {
            return DataBaseAdapter.GetInstance.Query<Instruction>();
        }

        protected override void OnRowDoubleClick(Instruction ins)
        {
            // Copies the instruction's fields into the event args for the ticket; nothing happens
            // when no handler is attached.
            if (NormalEntrust != null)
                NormalEntrust(this, new InsDoubleClickEventArgs
                {
                    InsId = ins.InsId, InsStatus = ins.Status, IsNewIns = ins.IsNew, EntrustDirectID = ins.EntrustDirectionId,
                    FundId = ins.FundId, AssetId = ins.AssetId, CombiId = ins.CombiId, StockCode = ins.StockCode, MarketNo = ins.MarketNo,
                    RemainAmount = ins.Remain
                });
        }

        /// <summary>
        /// Shows the instructions as old (setOld) or new.
        /// </summary>
        public void SetInsNewStatus(List<int> insIds, bool setOld)
        {
            // The grid's list holds the same objects as rows, so changing them in place and
            // repainting is enough; no rebind is needed.
            foreach (var ins in rows.Where(r => insIds.Contains(r.InsId))) ins.IsNew = !setOld;
            grid.Refresh();
        }

        public void FocusFromOuter()
        {
            grid.Focus();
        }

        private void CancelPending()
        {
            var ins = grid.Selected<Instruction>();
            if (ins == null) return;
            // Collects the entrust numbers of the instruction's pending entrusts; when there are
            // none, Cancel shows its "nothing to cancel" tip.
            var pending = DataBaseAdapter.GetInstance.Query<Entrust>(e => e.InsId == ins.InsId && e.Status == Entrust.Pending).Select(e => e.EntrustNo).ToList();
            EntrustCanceller.Cancel(this, pending, CancelTwiceTip, SuccessCanceOrderNeedTips, (type, value) =>
            {
                if (NoMoreTipChangedEvent != null) NoMoreTipChangedEvent(type, value);
            });
            RefreshData();
        }
    }

    /// <summary>
    /// The declared deal quotes, filtered to the ticket's bond.
    /// </summary>
    public class DealDeclareQuotePanel : ListPanel<DealQuoteViewEntiy>
    {
        public delegate void DoubleClickEventHandler(object sender, DealQuoteViewEntiy args);

        private QuoteQueryParam filter;

        public event DoubleClickEventHandler QuoteDoubleClick;

        public string GridViewName { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!FormHelper.IsDesignMode()) RefreshData();
        }

        protected override List<DealQuoteViewEntiy> Fetch()
        {
            return DataBaseAdapter.GetInstance.Query<DealQuoteViewEntiy>();
        }

        protected override bool Shows(DealQuoteViewEntiy quote)
        {
            // With no filter set yet, every quote shows; otherwise both code and market must
            // match.
            return filter == null || (quote.StockCode == filter.StockCode && quote.MarketNo == filter.MarketNo);
        }

        protected override void OnRowDoubleClick(DealQuoteViewEntiy quote)
        {
            if (QuoteDoubleClick != null) QuoteDoubleClick(this, quote);
        }

        public void CacheViewRefresh(QuoteQueryParam param)
        {
            filter = param;
            // Reapplies the new filter to the cached quotes without fetching again.
            Bind(rows);
        }
    }

    /// <summary>
    /// Cancels entrusts for the list panels, with the confirmation and the tip they ask for.
    /// </summary>
    internal static class EntrustCanceller
    {
        /// <summary>
        /// Asks first while confirm is set and tips after success while tip is set; a ticked
        /// "不再提示" reaches noMoreTip with its setting's key and the new setting.
        /// </summary>
        public static void Cancel(Control owner, List<int> entrustNos, bool confirm, bool tip, Action<string, bool> noMoreTip)
        {
            var form = owner.FindForm();
            // An empty list ends here, before any confirmation is asked.
            if (entrustNos.Count == 0)
            {
                OMsgBoxUtility.ShowTips(form, "没有可撤销的委托", true);
                return;
            }
            if (confirm)
            {
                // Yes is focused, "不再提示" is offered and there is no auto answer; the entrust
                // numbers are listed comma-separated as the detail.
                bool yes = OMsgBoxUtility.ShowConfirmYesNo(form, "是否撤销委托？", FocusedMessageBoxButton.Yes, true, "委托号：" + string.Join(",", entrustNos), true, 0);
                // The ticked box is reported even when the user then answers No; false tells the
                // listener to switch that confirmation off.
                if (OMsgBoxUtility.NoMoreTipChecked) noMoreTip("IsConfirmToCancel", false);
                if (!yes) return;
            }
            // Every entrust is tried, even after a failure, and a non-null return counts as an
            // error message. For example, if the second of three cancels returns a message, the
            // error box shows that one line and no success tip follows.
            var errors = entrustNos.Select(no => DataBaseAdapter.GetInstance.CancelEntrust(no)).Where(error => error != null).ToList();
            if (errors.Count > 0)
            {
                OMsgBoxUtility.ShowError(form, string.Join(Environment.NewLine, errors), true);
            }
            else if (tip)
            {
                // The success tip appears only when every cancel succeeded and tips are on; a
                // ticked box turns the tip setting off through noMoreTip.
                OMsgBoxUtility.ShowTips(form, "撤单成功", true, true);
                if (OMsgBoxUtility.NoMoreTipChecked) noMoreTip("IsShowTipAfterCancelSuccess", false);
            }
        }
    }
}
