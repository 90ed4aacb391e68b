/*
 * Modal dialogs of the bond screen, each built on ODialog. EntrustResultForm is both a result row
 * and the static Show that lists such rows and records the "不再提示" choice. RuleJudge lists the
 * triggered risk rules and returns whether the user continues. OrderTradeParamSet edits a
 * ComSpotParamConfig: SetData must come before showing it, because OnLoad builds one control per
 * setting from that object and registers a setter for each; OK runs every setter and then saves
 * the object under the key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRITEREX.BaseControlWF;

namespace BRITEREX.BizControl.Bond
{
    /// <summary>
    /// One row of the order result, and the modal grid that shows the rows.
    /// </summary>
    public class EntrustResultForm
    {
        [DisplayName("委托号")] public int Id { get; set; }
        [DisplayName("证券代码")] public string ReportCode { get; set; }
        [DisplayName("市场")] public int MarkerNo { get; set; }
        /// <summary>
        /// StockType and PriceType have no DisplayName, so OGridView hides their columns.
        /// </summary>
        public int StockType { get; set; }
        public char PriceType { get; set; }
        [DisplayName("基金")] public int FundID { get; set; }
        [DisplayName("资产单元")] public int AssetID { get; set; }
        [DisplayName("组合")] public int CombiID { get; set; }
        [DisplayName("方向")] public int EntrustDirection { get; set; }
        [DisplayName("委托价格")] public double Price { get; set; }
        [DisplayName("委托数量")] public long Value { get; set; }
        [DisplayName("委托金额")] public double Amount { get; set; }
        [DisplayName("错误号")] public int ErrorNo { get; set; }
        [DisplayName("错误信息")] public string ErrorInfo { get; set; }

        /// <summary>Whether "不再提示" was ticked in the last result shown.</summary>
        public static bool IsNoTipsAgain { get; private set; }

        public static void Show(Form owner, List<EntrustResultForm> rows, bool offerNoTipsAgain)
        {
            using (var dialog = new ODialog("委托结果") { Size = new Size(760, 260) })
            {
                // AddContent returns the grid, so the rows are bound directly onto the control
                // just added.
                dialog.AddContent(new OGridView()).DataSource = rows;
                var noTipsAgain = dialog.AddNoMoreTip(offerNoTipsAgain);
                dialog.AcceptButton = dialog.AddButton("确定", DialogResult.OK);
                dialog.ShowDialog(owner);
                // Read after ShowDialog returns, when the box holds the user's final choice.
                IsNoTipsAgain = noTipsAgain.Checked;
            }
        }
    }

    public static class RuleJudge
    {
        /// <summary>
        /// Lists the triggered rules, their computed value against the set value; true when the
        /// user goes on with the order.
        /// </summary>
        public static bool Judge(List<RuleInfo> rules, int orderCount, bool defaultCalculate, TriggerRuleSource source, Form owner, bool specialPosition,
            string title, string caption2, string caption3, string remark)
        {
            // Returns true only when the dialog closes through 继续; 取消 and the close box give
            // Cancel and so false.
            using (var dialog = new ODialog(title) { Size = new Size(640, 260) })
            {
                dialog.AddContent(new Label { Text = "以下风控规则触发警告，是否继续下单？", Dock = DockStyle.Top, Height = 24 });
                dialog.AddContent(new OGridView()).DataSource = rules;
                // Buttons are added right to left, so 取消 ends up rightmost and 继续 sits to its
                // left.
                dialog.AddButton("取消", DialogResult.Cancel);
                dialog.AddButton("继续", DialogResult.OK);
                return dialog.ShowDialog(owner) == DialogResult.OK;
            }
        }
    }

    /// <summary>
    /// The trading settings dialog. OK writes the dialog's values into the settings object it was
    /// given and saves it under its key; Cancel leaves it untouched.
    /// </summary>
    public class OrderTradeParamSet : ODialog
    {
        /// <summary>
        /// Index i here is index i in CheckBoxChecked1 and Showcheckbox, so all three arrays must
        /// keep this order and length.
        /// </summary>
        private static readonly string[] tabNames = { "指令", "挂单", "持仓", "委托", "成交" };
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        /// <summary>
        /// One setter per control; they run only on OK, which is how Cancel leaves the settings
        /// object unchanged.
        /// </summary>
        private readonly List<Action> apply = new List<Action>();
        private string key;

        public ComSpotParamConfig _param;

        public OrderTradeParamSet() : base("交易参数设置")
        {
            Size = new Size(360, 640);
            AddContent(panel);
            AddButton("取消", DialogResult.Cancel);
            // The values are written and saved inside the OK click handler, before ShowDialog
            // returns to the caller.
            AddButton("确定", DialogResult.OK).Click += (sender, e) =>
            {
                apply.ForEach(set => set());
                // Writes the edited object to settings\key.xml through ComSpotParamConfig.Save;
                // this needs the key and object given to SetData.
                _param.Save(_param, key);
            };
        }

        /// <summary>Label the deal filter by combi rather than by asset.</summary>
        public bool IsFilterByCombi { get; set; }
        /// <summary>Offer the tab checkboxes.</summary>
        public bool ShowPanelConfiguration { get; set; }
        /// <summary>Which of the five tab checkboxes show.</summary>
        public bool[] Showcheckbox { get; set; } = { true, true, true, true, true };

        /// <summary>
        /// Only stores the key and object; the controls are built later, in OnLoad.
        /// </summary>
        public void SetData(string key, ComSpotParamConfig config, string menuName)
        {
            this.key = key;
            _param = config;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var p = _param;
            for (int i = 0; i < tabNames.Length; i++)
            {
                // The lambda needs its own copy, because after the loop i would be 5 and every
                // setter would write past the end of the array.
                int index = i;
                // A tab gets a checkbox only when the panel configuration is offered and its
                // Showcheckbox slot is true; a tab without one has no setter, so its stored value
                // is kept on OK.
                if (ShowPanelConfiguration && Showcheckbox[i]) AddCheck("显示" + tabNames[i], p.CheckBoxChecked1[i], v => p.CheckBoxChecked1[index] = v);
            }
            AddCheck("下单前确认", p.BeforeEntrustOrder, v => p.BeforeEntrustOrder = v);
            AddCheck("下单后提示结果", p.EntrustNeedTps, v => p.EntrustNeedTps = v);
            AddCheck("撤单前确认", p.BeforeCancelOrder, v => p.BeforeCancelOrder = v);
            AddCheck("撤单成功提示", p.CancelEntrustNeedTps, v => p.CancelEntrustNeedTps = v);
            AddCheck("双击撤单", p.DoubleCancelOrder, v => p.DoubleCancelOrder = v);
            AddCheck("挂单显示策略委托", p.IsShowPendingAlgo, v => p.IsShowPendingAlgo = v);
            AddCheck("委托显示策略委托", p.IsShowEntrustAlgo, v => p.IsShowEntrustAlgo = v);
            AddCheck("成交显示策略委托", p.IsShowDealAlgo, v => p.IsShowDealAlgo = v);
            // Only the label depends on IsFilterByCombi; both wordings write the same setting.
            AddCheck(IsFilterByCombi ? "成交按所选组合过滤" : "成交按所选资产单元过滤", p.IsFilterByAssetCombiSelect, v => p.IsFilterByAssetCombiSelect = v);
            AddCheck("显示收藏按钮", p.ShowSelfStockPanel, v => p.ShowSelfStockPanel = v);
            AddChoice("买入默认价格", p.EntrustBuyDefaultPrice, v => p.EntrustBuyDefaultPrice = v);
            AddChoice("卖出默认价格", p.EntrustSellDefaultPrice, v => p.EntrustSellDefaultPrice = v);
            AddChoice("风控默认计算", p.RiskControlDefaultCal, v => p.RiskControlDefaultCal = v);
            AddChoice("风控默认持仓", p.RiskDefaultPosition, v => p.RiskDefaultPosition = v);
        }

        private void AddCheck(string text, bool value, Action<bool> set)
        {
            var box = new CheckBox { Text = text, Checked = value, AutoSize = true };
            panel.Controls.Add(box);
            // The box is read when OK runs, not when it is created, so the final ticked state is
            // saved.
            apply.Add(() => set(box.Checked));
        }

        private void AddChoice<T>(string text, T value, Action<T> set)
        {
            var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            // Values are listed in declaration order as boxed enum values.
            foreach (var item in Enum.GetValues(typeof(T))) box.Items.Add(item);
            // The boxed value equals the matching item, so the current setting comes preselected.
            box.SelectedItem = value;
            panel.Controls.Add(new Label { Text = text, AutoSize = true });
            panel.Controls.Add(box);
            // The selected item is unboxed back to T when OK runs.
            apply.Add(() => set((T)box.SelectedItem));
        }
    }
}
