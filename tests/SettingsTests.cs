/*
 * Tests the settings dialog that the ticket's settings button opens. OpenSettings queues the
 * dialog's answer first, because the watcher timer has to answer the modal dialog while the click
 * is still running. The first test checks that a saved change reaches the view, the ParamChange
 * listener and the settings file, and that it still applies in a new host that keeps the folder.
 * The second checks that Cancel keeps the current settings and writes nothing, and that turning
 * off confirmation sends an order at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRITEREX.BizControl.Bond;
using BRITEREX.DataService;
using Xunit;

namespace BondTrade.Tests
{
    public class SettingsTests
    {
        private static void OpenSettings(ViewHost host, Action<Form> answer)
        {
            Ui.Answer(answer);
            Ui.All<Button>(host.Ticket).First(b => b.Text == "设置").PerformClick();
        }

        private static Action<Form> Untick(string[] boxes, string button, string[] shown = null)
        {
            return dialog =>
            {
                if (shown != null) Assert.Equal(shown, Ui.All<CheckBox>(dialog).Where(c => c.Checked).Select(c => c.Text).ToArray());
                // Each named box is flipped, not cleared. The collect-button box is not ticked at
                // first, so it becomes ticked, which is why ShowBtnCollect is true afterwards.
                foreach (var box in Ui.All<CheckBox>(dialog).Where(c => boxes.Contains(c.Text))) box.Checked = !box.Checked;
                Ui.Click(button)(dialog);
            };
        }

        [Fact]
        public void SavedSettingsAreAppliedToTheViewAndHandedToTheMenu()
        {
            using (var host = new ViewHost())
            {
                ComSpotParamConfig handed = null;
                host.View.ParamChange += param => handed = param;
                OpenSettings(host, Untick(new[] { "显示成交", "显示收藏按钮" }, "确定", new[]
                {
                    "显示挂单", "显示持仓", "显示委托", "显示成交", "下单前确认", "下单后提示结果", "撤单前确认", "撤单成功提示", "双击撤单", "成交按所选组合过滤"
                }));
                // Same checks identity: the menu receives the view's own _param instance.
                Assert.Same(host.Part<ComSpotParamConfig>("_param"), handed);
                Assert.False(handed.CheckBoxChecked1[4]);
                Assert.True(host.Part<CommonQuotationPanel2>("commonQuotationPanel21").ShowBtnCollect);
                Assert.DoesNotContain("tpDeal", host.View.HsTabControlEx2.TabPages.Cast<TabPage>().Select(t => t.Name));
                // A fresh config read from the ComSpotParam key shows that the change was written
                // to disk.
                Assert.False(new ComSpotParamConfig().Read("ComSpotParam").CheckBoxChecked1[4]);
            }
            // Keeping the folder makes the new host load the saved settings, so the deal tab stays
            // hidden.
            using (var host = new ViewHost(clearSettings: false))
            {
                Assert.DoesNotContain("tpDeal", host.View.HsTabControlEx2.TabPages.Cast<TabPage>().Select(t => t.Name));
            }
        }

        [Fact]
        public void CancelKeepsTheSettingsAndNoConfirmationSendsAtOnce()
        {
            using (var host = new ViewHost())
            {
                OpenSettings(host, Untick(new[] { "下单前确认" }, "取消"));
                Assert.True(host.Ticket.ComSpotParam.BeforeEntrustOrder);
                // Cancel writes no settings file.
                Assert.False(File.Exists(Path.Combine(ComSpotParamConfig.Folder, "ComSpotParam.xml")));

                OpenSettings(host, Untick(new[] { "下单前确认" }, "确定"));
                // Double-clicking instruction 1001 fills the ticket for the order.
                Ui.DoubleClickRow<Instruction>(host.Part<SpotInsComboTreePanel>("spotInsComboTreePanel1"), i => i.InsId == 1001);
                Ui.Answer(Ui.Click("确定"));
                Ui.All<Button>(host.Ticket).First(b => b.Text == "下单").PerformClick();
                // The two settings dialogs are recorded too. The third and only dialog after the
                // order click is the result, so no confirmation was asked.
                Assert.Equal(3, Ui.Seen.Count);
                Assert.StartsWith("委托结果", Ui.Seen[2]);
                // Six starting entrusts plus this order gives seven.
                Assert.Equal(7, host.Server.Entrusts.Count);
            }
        }
    }
}
