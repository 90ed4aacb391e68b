/*
 * Hosts a bond trading menu view with one tab that creates an embedded single-product order view
 * on demand, and a presenter that places orders through a data service. On load the view checks
 * bond-change support, expiry and a license state to decide whether that tab is shown; when none
 * of these allows use, it shows a tip listing the reasons. Settings read on Load are kept in a
 * shared ComSpotParamConfig and pushed into the inner view through ParamChange and SetParam. F4
 * and RefreshData reach the inner view only while its tab is selected. The presenter's Order sends
 * a pre-order and runs any triggered risk rules through a judging dialog. It sends a second order
 * only if those rules are accepted, then shows result dialogs that can save a "no more tips"
 * choice back into the settings.
 */
using BRITEREX.BaseControlWF;
using BRITEREX.Authority;
using BRITEREX.EquityCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraTab;
using System.Runtime.InteropServices;
using BRITEREX.BizControl.Bond;
using BRITEREX.Cache;
using BRITEREX.Common;
using BRITEREX.DataService;
using BRITEREX.GlobalContext;

namespace BRITEREX.Menu.Trade.BondInsTrade
{
    /// <summary>
    /// Outer menu container. The real order entry lives in the BondInsTradeView that is created
    /// inside tabSingle.
    /// </summary>
    public class BondTradeView : OMenuBase
    {
        /// <summary>
        /// 单个品种
        /// </summary>
        private BondInsTradeView localBondInsTradeView;
        /// <summary>
        /// Current screen settings. They are replaced by the stored values in BondTradeView_Load
        /// and by every ParamChange raised from the inner view.
        /// </summary>
        private ComSpotParamConfig _param;
        private IContainer components;
        private ODevTabControl tabBondIns;
        private XtraTabPage tabSingle;

        /// <summary>
        /// Win32 call that freezes repainting of one window; passing IntPtr.Zero unfreezes it. Only
        /// one window can be locked at a time.
        /// </summary>
        [DllImport("User32.dll")]
        static extern bool LockWindowUpdate(IntPtr hWndLock);//禁止重画函数

        /// <summary>
        /// Registration with the trader info is skipped in design mode, so the designer never
        /// reaches the data service.
        /// </summary>
        public BondTradeView()
        {
            this._param = new ComSpotParamConfig();
            this.InitializeComponent();
            if (!FormHelper.IsDesignMode())
            {
                GContext.Get<IDataService>().TraderInfo.RegisterMenu(this);
            }
        }
        /// <summary>
        /// The tab is usable when any one of three sources allows it: bond change 1 supported and
        /// not overdue, bond change 2 supported and not overdue, or the bulk SZ parameter set with
        /// a license state other than 不满足. If none of the three is even supported, the tab is
        /// hidden.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (FormHelper.IsDesignMode())
            {
                return;
            }
            // This branch is entered when at least one feature is supported. In the else part of
            // the inner check, tabSingle.PageVisible is not changed; only the tip is shown.
            if (CommFunc.SupportBondChange(1) || CommFunc.SupportBondChange(2) || CommFunc.judgeBulkBondTradeSZSysParam())
            {
                if ((CommFunc.SupportBondChange(1) && !CommFunc.BondChangeOverdue(1))
                    || (CommFunc.SupportBondChange(2) && !CommFunc.BondChangeOverdue(2))
                    || (CommFunc.judgeBulkBondTradeSZSysParam() && GContext.Get<IAuthorityManage>().GetLICState(Resources.TextLookup.ol99ukmDA(0)).State != LICState.不满足)
                    )
                {//任意原因可以使用状况
                    // Even when a feature is usable, the page shows only for users authorized for
                    // the single-product menu.
                    this.tabSingle.PageVisible = GContext.Get<IAuthorityManage>().MenuAuthorized(MenuNo.CNS_30002201_债券指令交易单产品交易);
                }
                else
                {
                    // Builds one line per blocking reason and leaves the others as empty strings.
                    // Example: if only feature 1 is supported and it is overdue, the text is just
                    // the first looked-up message plus a newline.
                    string temp = (CommFunc.BondChangeOverdue(1) ? Resources.TextLookup.ol99ukmDA(12) + Environment.NewLine : "")
                    + (CommFunc.SupportBondChange(2) ? Resources.TextLookup.ol99ukmDA(42) + Environment.NewLine : "")
                        + (CommFunc.judgeBulkBondTradeSZSysParam() && GContext.Get<IAuthorityManage>().GetLICState(Resources.TextLookup.ol99ukmDA(0)).State == LICState.不满足 ? Resources.TextLookup.ol99ukmDA(72) + Environment.NewLine : "");
                    OMsgBoxUtility.ShowTips(FindForm(), temp, true);
                }
            }
            else
            {
                this.tabSingle.PageVisible = false;
            }
        }

        #region 交易接口实现
        /// <summary>
        /// Creates the inner view on demand the first time the single tab is selected by an
        /// authorized user. Unauthorized users get an empty page.
        /// </summary>
        private void tabBondIns_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (this.tabBondIns.SelectedTabPage == this.tabSingle)
            {
                if (!GContext.Get<IAuthorityManage>().MenuAuthorized(MenuNo.CNS_30002201_债券指令交易单产品交易))
                {
                    return;
                }

                if (null == this.localBondInsTradeView)
                {
                    try
                    {
                        // The parent's handle is needed for the lock, so locking happens only when
                        // the control is already hosted.
                        if (this.Parent != null)
                        {
                            LockWindowUpdate(this.Parent.Handle);
                        }
                        this.localBondInsTradeView = new BondInsTradeView();
                        this.localBondInsTradeView.Dock = DockStyle.Fill;
                        this.tabSingle.Controls.Add(this.localBondInsTradeView);
                    }
                    finally
                    {
                        // Unlocking is in finally, so repainting resumes even if building the
                        // inner view throws.
                        if (this.Parent != null)
                        {
                            LockWindowUpdate(IntPtr.Zero);
                        }
                    }
                }
                // Routes settings changes made in the inner view back into _param.
                localBondInsTradeView.ParamChange += ParamChange;
            }
        }
        /// <summary>
        /// Keeps the outer copy of the settings in step and echoes them into the inner view.
        /// </summary>
        private void ParamChange(ComSpotParamConfig param)
        {
            this._param = param;
            if (null != this.localBondInsTradeView)
                this.localBondInsTradeView.SetParam(param);
        }
        /// <summary>
        /// Runs from the Load event wired in InitializeComponent. If the inner view does not exist
        /// yet, the stored settings are only kept in _param.
        /// </summary>
        private void BondTradeView_Load(object sender, EventArgs e)
        {
            _param = new ComSpotParamConfig();
            // Read is called on a fresh instance and its return value replaces it, so _param holds
            // whatever was stored under this key.
            _param = _param.Read(Resources.TextLookup.ol99ukmDA(102));//记忆界面相关配置

            if (localBondInsTradeView != null)
            {
                localBondInsTradeView.ParamChange += ParamChange;
                localBondInsTradeView.SetParam(_param);
            }
        }
        /// <summary>
        /// Only the visible, already-created inner view is refreshed; a hidden or never-opened tab
        /// is left alone.
        /// </summary>
        public override void RefreshData()
        {
            if (this.tabBondIns.SelectedTabPage == tabSingle && null != localBondInsTradeView)
            {
                localBondInsTradeView.RefreshData();
            }
        }
        /// <summary>
        /// F4 moves focus into the inner view. The base call still runs, so the key is not
        /// swallowed here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.F4:
                    this.FocusFromOuter();
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Does nothing while another page is selected or before the inner view has been created.
        /// </summary>
        private void FocusFromOuter()
        {
            if (tabBondIns.SelectedTabPage == this.tabSingle)
            {
                if (null != this.localBondInsTradeView) this.localBondInsTradeView.FocusFromOuter();
            }
        }
        #endregion

        /// <summary>
        /// Releases designer components. Child controls, including the inner view, are disposed by
        /// the base class through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The SelectedPageChanged handler is attached after SelectedTabPage is
        /// assigned, so that first assignment does not trigger creation of the inner view.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabBondIns = new ODevTabControl();
            this.tabSingle = new XtraTabPage();
            ((ISupportInitialize)(this.tabBondIns)).BeginInit();
            this.tabBondIns.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabBondIns
            // 
            this.tabBondIns.Cursor = Cursors.Default;
            this.tabBondIns.Dock = DockStyle.Fill;
            this.tabBondIns.Font = new Font(Resources.TextLookup.ol99ukmDA(140), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tabBondIns.Location = new Point(0, 0);
            this.tabBondIns.Name = Resources.TextLookup.ol99ukmDA(154);
            this.tabBondIns.SelectedTabPage = this.tabSingle;
            this.tabBondIns.Size = new Size(829, 605);
            this.tabBondIns.TabControlName = Resources.TextLookup.ol99ukmDA(178);
            this.tabBondIns.TabIndex = 2;
            this.tabBondIns.TabPages.AddRange(new XtraTabPage[] {
            this.tabSingle});
            this.tabBondIns.SelectedPageChanged += new TabPageChangedEventHandler(this.tabBondIns_SelectedPageChanged);
            // 
            // tabSingle
            // 
            this.tabSingle.Appearance.PageClient.BackColor = Color.FromArgb(34, 34, 34);
            this.tabSingle.Appearance.PageClient.Options.UseBackColor = true;
            this.tabSingle.Name = Resources.TextLookup.ol99ukmDA(204);
            this.tabSingle.Size = new Size(829, 568);
            this.tabSingle.Text = Resources.TextLookup.ol99ukmDA(226);
            // 
            // BondTradeView
            // 
            this.Controls.Add(this.tabBondIns);
            this.Name = Resources.TextLookup.ol99ukmDA(238);
            this.Size = new Size(829, 605);
            this.Load += new EventHandler(this.BondTradeView_Load);
            ((ISupportInitialize)(this.tabBondIns)).EndInit();
            this.tabBondIns.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Order and flag-update logic for an ITradeView, calling DataBaseAdapter and reporting errors
    /// back through the view.
    /// </summary>
    public class TradePresenter : ITradePresenter
    {
        #region Private Members

        private ITradeView _spotTradeView;
        /// <summary>
        /// Created with a handler that routes exceptions from background work to the view's
        /// SpotException.
        /// </summary>
        private TaskWF.AsyncManager _asyncManager;
        private DataBaseAdapter _dataBaseService;
        #endregion
        #region 构造函数
        public TradePresenter(ITradeView tradeView)
        {
            _spotTradeView = tradeView;
            _asyncManager = new TaskWF.AsyncManager((ex) => tradeView.SpotException(ex));
            _dataBaseService = DataBaseAdapter.GetInstance;
        }

        #endregion
        #region 方法
        /// <summary>
        /// A running init is stopped before a new one starts, so at most one initControl is in
        /// flight.
        /// </summary>
        void ITradePresenter.AsyncInit()
        {
            if (_asyncManager.IsRunning(initControl))
            {
                _asyncManager.StopInvoke(initControl);
            }

            _asyncManager.BeginInvoke(initControl);
        }

        /// <summary>
        /// Only a BondInsTradeView gets initLoad; any other ITradeView makes this a no-op.
        /// </summary>
        private void initControl(TaskWF.AsyncContext context)
        {
            BondInsTradeView view = _spotTradeView as BondInsTradeView;
            if (view != null)
            {
                _asyncManager.CallView(view.initLoad);
            }

        }
        #region 交易接口实现
        /// <summary>
        /// Returns one RetrunOrder per entrust detail when ordering succeeds. The list stays empty
        /// on a null or failed pre-order, no details, rejected rules, or a failed second order.
        /// </summary>
        public List<RetrunOrder> Order(OrderIn orderInput, ComSpotParamConfig Param, Form localForm, bool isAdvise = false)
        {
            List<RetrunOrder> returnOrder = new List<RetrunOrder>();
            // Flag '1' asks for a pre-order, which reports risk results without placing the order.
            // Flag '0' below places it.
            var result = _dataBaseService.Order(orderInput, '1');//预下单
            if (result != null)
            {
                if (result.ErrorNo != 0)
                {
                    ResultDialogShow(orderInput, result, localForm, Param, isAdvise);
                }
                else
                {
                    // With no entrust details there is nothing to judge or return, so only a tip
                    // is shown.
                    if (result.JyOexchangebizEntrustdetail.Count > 0)//如果有风控单
                    {
                        EntrustResultDetail firstDetail = result.JyOexchangebizEntrustdetail[0];
                        // Only the first detail's warning flag decides whether rule judging is
                        // needed for the whole batch.
                        if (firstDetail.RiskWarningFlag == '1')//触规则
                        {
                            List<RuleInfo> ruleInfoList = new List<RuleInfo>();

                            for (int orderIndex = 0; orderIndex < result.JyOexchangebizRiskdetail.Count; orderIndex++)
                            {
                                RuleInfo ruleInfo = new RuleInfo();
                                ruleInfo.RuleID = result.JyOexchangebizRiskdetail[orderIndex].RuleId;
                                ruleInfo.RiskSerialNo = result.JyOexchangebizRiskdetail[orderIndex].RiskSerialNo;
                                // Fund and asset ids come from the client cache entry for the
                                // rule's combination.
                                ruleInfo.FundID = GContext.Get<IClientCacheReader>().Combi.GetPK(result.JyOexchangebizRiskdetail[orderIndex].CombiId, false).FundId;
                                ruleInfo.AssetID = GContext.Get<IClientCacheReader>().Combi.GetPK(result.JyOexchangebizRiskdetail[orderIndex].CombiId, false).AssetId;
                                ruleInfo.CombiID = result.JyOexchangebizRiskdetail[orderIndex].CombiId;
                                ruleInfo.CalcValue = result.JyOexchangebizRiskdetail[orderIndex].CalcValue;
                                ruleInfo.EntrustDirection = result.JyOexchangebizRiskdetail[orderIndex].EntrustDirection;
                                ruleInfo.EntrustPrice = Convert.ToDouble(orderInput.EntrustPrice);
                                // The entrust amount is matched through the risk serial number,
                                // and becomes 0 when no entrust detail shares it.
                                EntrustResultDetail eResult = result.JyOexchangebizEntrustdetail.Find(p => p.RiskSerialNo == result.JyOexchangebizRiskdetail[orderIndex].RiskSerialNo);
                                ruleInfo.EntrustAmount = eResult == null ? 0 : eResult.EntrustAmount;
                                ruleInfo.EntrustAmountUnit = orderInput.EntrustNumUnit;
                                ruleInfo.EntrustPriceUnit = orderInput.PriceUnit;
                                ruleInfo.DisplayUnit = result.JyOexchangebizRiskdetail[orderIndex].DisplayUnit;
                                ruleInfo.MarketNo = result.JyOexchangebizRiskdetail[orderIndex].MarketNo;
                                ruleInfo.Remark = result.JyOexchangebizRiskdetail[orderIndex].RemarkShort;
                                ruleInfo.RuleSummary = result.JyOexchangebizRiskdetail[orderIndex].RuleSummary;
                                ruleInfo.RuleType = result.JyOexchangebizRiskdetail[orderIndex].RuleType;
                                ruleInfo.SetValue = result.JyOexchangebizRiskdetail[orderIndex].SetValue;
                                ruleInfo.ReportCode = result.JyOexchangebizRiskdetail[orderIndex].ReportCode;
                                ruleInfo.WarnOperation = result.JyOexchangebizRiskdetail[orderIndex].WarnOperation;
                                ruleInfo.CompareDirection = result.JyOexchangebizRiskdetail[orderIndex].CompareDirection.ToString();
                                ruleInfo.Numerator = result.JyOexchangebizRiskdetail[orderIndex].Numerator;
                                ruleInfo.Denominator = result.JyOexchangebizRiskdetail[orderIndex].Denominator;
                                ruleInfo.CompanyRuleId = result.JyOexchangebizRiskdetail[orderIndex].CompanyRuleId;
                                ruleInfo.RiskBatchNo = result.JyOexchangebizRiskdetail[orderIndex].RiskBatchNo;
                                ruleInfo.EnableExtendParam = result.JyOexchangebizRiskdetail[orderIndex].EnableExtendParam;
                                ruleInfoList.Add(ruleInfo);
                            }

                            // Both boolean options come from the saved settings: whether default
                            // calculation is ticked, and whether the special-position choice is
                            // the default.
                            bool rulesAccepted = RuleJudge.Judge(ruleInfoList, 1, Param.RiskControlDefaultCal == RiskControlOrderParam.默认计算勾选, TriggerRuleSource.Modify, localForm, Param.RiskDefaultPosition == RiskCursorParam.专项持仓
                                                    , Resources.TextLookup.ol99ukmDA(268), Resources.TextLookup.ol99ukmDA(276), Resources.TextLookup.ol99ukmDA(284), "");
                            if (rulesAccepted)//校验成功则发二次下单
                            {
                                var result2 = _dataBaseService.Order(orderInput, '0');//二次下单
                                if (result2 != null)
                                {
                                    // Success needs a zero overall error and a zero error on the
                                    // first detail of the second result.
                                    if (result2.ErrorNo == 0 &&
                                        result2.JyOexchangebizEntrustdetail[0].ErrorNo == 0)
                                    {
                                        // Batch and entrust numbers come from the pre-order
                                        // result, while Succes comes from the second result at the
                                        // same index. Example: two details where only the second
                                        // fails in result2 gives two rows with Succes true and
                                        // false.
                                        for (int orderIndex = 0; orderIndex < result.JyOexchangebizEntrustdetail.Count; orderIndex++)
                                        {
                                            RetrunOrder data = new RetrunOrder();
                                            data.EntrustBatchNo = result.JyOexchangebizEntrustdetail[orderIndex].BatchSerialNo;
                                            data.EntrustNo = result.JyOexchangebizEntrustdetail[orderIndex].EntrustSerialNo;
                                            data.EntrustNum = result.JyOexchangebizEntrustdetail[orderIndex].EntrustAmount;
                                            data.Succes = result2.JyOexchangebizEntrustdetail[orderIndex].ErrorNo == 0;
                                            returnOrder.Add(data);
                                        }
                                        // A successful order shows its dialog only while the user
                                        // still wants tips. Failures below always show one.
                                        if (Param.EntrustNeedTps)
                                        {
                                            ResultDialogShow(orderInput, result2, localForm, Param, isAdvise);
                                        }
                                    }
                                    else
                                    {
                                        ResultDialogShow(orderInput, result2, localForm, Param, isAdvise);
                                    }
                                }
                            }
                        }
                        else//未触规则
                        {
                            if (result.ErrorNo == 0 && result.JyOexchangebizEntrustdetail != null
                                && result.JyOexchangebizEntrustdetail[0].ErrorNo == 0)
                            {
                                for (int orderIndex = 0; orderIndex < result.JyOexchangebizEntrustdetail.Count; orderIndex++)
                                {
                                    RetrunOrder data = new RetrunOrder();
                                    data.EntrustBatchNo = result.JyOexchangebizEntrustdetail[orderIndex].BatchSerialNo;
                                    data.EntrustNo = result.JyOexchangebizEntrustdetail[orderIndex].EntrustSerialNo;
                                    data.EntrustNum = result.JyOexchangebizEntrustdetail[orderIndex].EntrustAmount;
                                    data.Succes = result.JyOexchangebizEntrustdetail[orderIndex].ErrorNo == 0;
                                    returnOrder.Add(data);
                                }
                                if (Param.EntrustNeedTps)
                                {
                                    ResultDialogShow(orderInput, result, localForm, Param, isAdvise);
                                }
                            }
                            else
                            {
                                ResultDialogShow(orderInput, result, localForm, Param, isAdvise);
                            }
                        }
                    }
                    else
                    {
                        // Shown when the pre-order succeeded but returned no entrust details.
                        this._spotTradeView.ShowTipMsg(Resources.TextLookup.ol99ukmDA(292));
                    }
                }
            }
            return returnOrder;
        }

        /// <summary>
        /// 更新新券标志
        /// </summary>
        /// <param name="insNoList"></param>
        /// <param name="setOld">强制更新标志为老券</param>
        void ITradePresenter.UpdateInsNewFlags(List<int> insNoList, bool setOld)
        {
            // This catch covers only failures to start the background task. Errors inside the task
            // are reported by DoUpdateInsNewFlags.
            try
            {
                _asyncManager.BeginInvoke<List<int>, bool>(DoUpdateInsNewFlags, insNoList, setOld);
            }
            catch (Exception ex)
            {
                _asyncManager.CallView(_spotTradeView.SpotException, new OException(Resources.TextLookup.ol99ukmDA(326), ex, false));
            }
        }

        /// <summary>
        /// A null or empty list returns at once, so the data service is never called with nothing
        /// to update.
        /// </summary>
        public void DoUpdateInsNewFlags(TaskWF.AsyncContext context, List<int> insNoList, bool setOld)
        {
            if (insNoList == null || insNoList.Count <= 0)
                return;

            try
            {
                _dataBaseService.UpdateInsNewFlags(insNoList, setOld);
            }
            catch (Exception ex)
            {
                _asyncManager.CallView(_spotTradeView.SpotException, new OException(Resources.TextLookup.ol99ukmDA(326), ex, false));
            }
        }
        #endregion
        #endregion
        #region 业务处理
        /// <summary>
        /// Builds one result row per entrust detail from the order input and shows them together in
        /// one dialog.
        /// </summary>
        private static void ResultDialogShow(OrderIn orderInput, EntrustOutPut result, Form localForm, ComSpotParamConfig Param, bool isAdvise)
        {
            List<EntrustResultForm> source = new List<EntrustResultForm>();
            for (int orderIndex = 0; orderIndex < result.JyOexchangebizEntrustdetail.Count; orderIndex++)
            {
                EntrustResultForm resultRow = new EntrustResultForm();
                resultRow.MarkerNo = Convert.ToInt32(orderInput.MarketNo);
                resultRow.StockType = Convert.ToInt32(orderInput.StockTypeId);
                // The price type on each row is fixed at '0' whatever the input's own price type
                // is.
                resultRow.PriceType = '0';
                resultRow.FundID = Convert.ToInt32(orderInput.FundNo);
                resultRow.AssetID = Convert.ToInt32(orderInput.AssetNo);
                resultRow.CombiID = Convert.ToInt32(orderInput.CombiId);
                resultRow.ReportCode = orderInput.StockCode;
                resultRow.EntrustDirection = Convert.ToInt32(orderInput.EntrusDirect);
                resultRow.Price = Convert.ToDouble(orderInput.EntrustPrice);
                resultRow.ErrorNo = result.JyOexchangebizEntrustdetail[orderIndex].ErrorNo;
                resultRow.ErrorInfo = result.JyOexchangebizEntrustdetail[orderIndex].ErrorInfo;
                resultRow.Value = result.JyOexchangebizEntrustdetail[orderIndex].EntrustAmount;
                // Directions "30" and "31" report no amount. Others compute a balance from the
                // entrusted value, price, number and quotation.
                if (orderInput.EntrusDirect == "30" || orderInput.EntrusDirect == "31")
                {
                    resultRow.Amount = 0;
                }
                else
                {
                    resultRow.Amount = CommFunc.GetCalculateBalance(orderInput.BizEntity, orderInput.Quotation, orderInput.StockCode, Convert.ToInt32(orderInput.MarketNo), orderInput.PriceType, resultRow.Value,
                        Convert.ToDouble(orderInput.EntrustPrice), Convert.ToDouble(orderInput.EntrustNum), Convert.ToDouble(orderInput.EntrustAmount), BondCacheType.New);
                }
                resultRow.Id = result.JyOexchangebizEntrustdetail[orderIndex].EntrustSerialNo;
                source.Add(resultRow);
            }
            EntrustResultForm.Show(localForm, source, true);
            // Only when every row succeeded is the user's "don't tip again" choice stored. Param
            // is changed in place, so the caller's settings see the new EntrustNeedTps.
            if (source.All(item => item.ErrorNo == 0))
            {
                Param.EntrustNeedTps = EntrustResultForm.IsNoTipsAgain ? false : true;
                // Advice orders and normal orders save their settings under separate keys; the
                // normal key is the one BondTradeView_Load reads.
                if (isAdvise)
                {
                    Param.Save(Param, Resources.TextLookup.ol99ukmDA(348));
                }
                else
                {
                    Param.Save(Param, Resources.TextLookup.ol99ukmDA(102));
                }
            }
        }
        #endregion
    }
}
