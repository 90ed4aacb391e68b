/*
 * Checks the view's lower tabs: which tab pages the settings show, how the pending, entrust and
 * deal lists fill and filter, cancelling from the pending tab and from the instruction list, and
 * which lists RefreshData reloads. Many steps change host.Server rows directly and then read them
 * back through a panel, which shows when each panel reloads. Cancels go through
 * TradeServer.Cancel, and the tests check its freeing of money and holdings on the server's rows.
 */
using System.Linq;
using System.Windows.Forms;
using BRITEREX.BizControl.Bond;
using BRITEREX.DataService;
using Xunit;

namespace BondTrade.Tests
{
    public class LowerTabTests
    {
        private static string[] TabNames(ViewHost host)
        {
            return host.View.HsTabControlEx2.TabPages.Cast<TabPage>().Select(t => t.Name).ToArray();
        }

        /// <summary>
        /// Selects a tab page by name; callers expect that tab's panel to be available and loaded
        /// once this returns.
        /// </summary>
        private static void Select(ViewHost host, string tab)
        {
            host.View.HsTabControlEx2.SelectedTab = host.View.HsTabControlEx2.TabPages.Cast<TabPage>().Single(t => t.Name == tab);
            Ui.Pump();
        }

        private static int[] EntrustNos(Control panel)
        {
            return Ui.Rows<Entrust>(panel).Select(e => e.EntrustNo).ToArray();
        }

        private static void PressCancel(Control panel)
        {
            Ui.All<Button>(panel).First(b => b.Text == "撤单").PerformClick();
        }

        [Fact]
        public void TabStripFollowsTheSettingsAndKeepsTheSelectedTab()
        {
            using (var host = new ViewHost())
            {
                var param = host.Ticket.ComSpotParam;
                Select(host, "tpEntrust");
                // Switching away and back must reuse the same entrust panel yet reload it, so the
                // status changed on the server shows as cancelled.
                var entrusts = host.Part<AllEntrustTreePanel>("allEntrustTreePanel");
                Assert.NotNull(entrusts);
                host.Server.Entrusts[0].Status = Entrust.Cancelled;
                Select(host, "tpDeal");
                Select(host, "tpEntrust");
                Assert.Same(entrusts, host.Part<AllEntrustTreePanel>("allEntrustTreePanel"));
                Assert.Equal(Entrust.Cancelled, Ui.Rows<Entrust>(entrusts)[0].Status);

                // Clearing settings 1 and 4 removes tpPending and tpDeal, while the selected
                // tpEntrust stays selected.
                param.CheckBoxChecked1[1] = false;
                param.CheckBoxChecked1[4] = false;
                Ui.Call(host.View, "SetPanelDisplay", param);
                Assert.Equal(new[] { "tpEntrust", "tpFixedInfo", "tpIssuerFixedInfo" }, TabNames(host));
                Assert.Equal("tpEntrust", host.View.HsTabControlEx2.SelectedTab.Name);

                // Clearing setting 3 as well removes tpEntrust, and turning all three back on
                // restores the five tabs in their original order.
                param.CheckBoxChecked1[3] = false;
                Ui.Call(host.View, "SetPanelDisplay", param);
                Assert.Equal(new[] { "tpFixedInfo", "tpIssuerFixedInfo" }, TabNames(host));
                param.CheckBoxChecked1[1] = param.CheckBoxChecked1[3] = param.CheckBoxChecked1[4] = true;
                Ui.Call(host.View, "SetPanelDisplay", param);
                Assert.Equal(new[] { "tpPending", "tpEntrust", "tpDeal", "tpFixedInfo", "tpIssuerFixedInfo" }, TabNames(host));
            }
        }

        [Fact]
        public void PendingAndEntrustTabsListTheirEntrustsByStrategySetting()
        {
            using (var host = new ViewHost())
            {
                var pending = host.Part<AllEntrustTreePanel>("_allEntrustTreePanel");
                // By default the pending tab holds only entrust 1 and the entrust tab holds 1, 2,
                // 3 and 5; entrust 4 shows in neither.
                Ui.PumpUntil(() => EntrustNos(pending).SequenceEqual(new[] { 1 }));
                Select(host, "tpEntrust");
                var entrusts = host.Part<AllEntrustTreePanel>("allEntrustTreePanel");
                Ui.PumpUntil(() => EntrustNos(entrusts).SequenceEqual(new[] { 1, 2, 3, 5 }));

                // Once IsShowPendingAlgo is on and the pending tab is selected again, the pending
                // list shows only entrust 4.
                host.Ticket.ComSpotParam.IsShowPendingAlgo = true;
                Select(host, "tpPending");
                Assert.Equal(new[] { 4 }, EntrustNos(pending));
            }
        }

        [Fact]
        public void CancelFromThePendingTabAndTheInstructionListFreesWhatWasFrozen()
        {
            using (var host = new ViewHost())
            {
                var pending = host.Part<AllEntrustTreePanel>("_allEntrustTreePanel");
                pending.RefreshNow();
                // The cancel is confirmed with 是 and its tip closed with 确定, giving exactly the
                // two expected messages.
                Ui.Answer(Ui.Click("是"), Ui.Click("确定"));
                PressCancel(pending);
                Assert.Equal(new[] { "确认|是否撤销委托？|委托号：1", "提示|撤单成功" }, Ui.Seen);
                // Cancel takes an even-direction entrust's Amount off its holding's Frozen, so the
                // holding of combi 112 that entrust 1 froze is expected back at 0.
                Assert.Equal(0, host.Server.Holdings.Single(h => h.CombiId == 112).Frozen);
                Assert.Empty(EntrustNos(pending));

                // Switching to the algo setting and reselecting the pending tab brings up entrust
                // 4, which is cancelled by double-click rather than by the button; Cancel returns
                // its FrozenBalance, leaving asset 11's Frozen at 0.
                host.Ticket.ComSpotParam.IsShowPendingAlgo = true;
                Select(host, "tpDeal");
                Select(host, "tpPending");
                Ui.Answer(Ui.Click("是"), Ui.Click("确定"));
                Ui.DoubleClickRow<Entrust>(pending, e => e.EntrustNo == 4);
                Assert.Equal(Entrust.Cancelled, host.Server.Entrusts.Single(e => e.EntrustNo == 4).Status);
                Assert.Equal(0m, host.Server.Assets.Single(a => a.AssetId == 11).Frozen);

                // Entrust 9 is added straight to the server, so no money was taken for it. Cancel
                // still adds its FrozenBalance of 995.4 to asset 21's money: 30,000,000 + 995.4 =
                // 30,000,995.4.
                host.Server.Entrusts.Add(new Entrust { EntrustNo = 9, InsId = 1003, AssetId = 21, CombiId = 211, StockCode = "112233", MarketNo = 2, Direction = 1, Amount = 10, Status = Entrust.Pending, FrozenBalance = 995.4m });
                var list = host.Part<SpotInsComboTreePanel>("spotInsComboTreePanel1");
                // Opening instruction 1003 lets the instruction list's own cancel button reach
                // entrust 9, which belongs to that instruction.
                Ui.DoubleClickRow<Instruction>(list, i => i.InsId == 1003);
                Ui.Answer(Ui.Click("是"), Ui.Click("确定"));
                PressCancel(list);
                Assert.Equal(Entrust.Cancelled, host.Server.Entrusts.Single(e => e.EntrustNo == 9).Status);
                Assert.Equal(30000995.4m, host.Server.Assets.Single(a => a.AssetId == 21).Money);
                // Three cancels, each with a confirmation and a tip, make six messages.
                Assert.Equal(6, Ui.Seen.Count);
            }
        }

        [Fact]
        public void CancellingAnEntrustNoLongerPendingShowsTheServersError()
        {
            using (var host = new ViewHost())
            {
                var pending = host.Part<AllEntrustTreePanel>("_allEntrustTreePanel");
                pending.RefreshNow();
                // The entrust is cancelled on the server while the panel still lists it, so the
                // second message is the text Cancel returns for an entrust that is not pending.
                host.Server.Cancel(1);
                Ui.Answer(Ui.Click("是"), Ui.Click("确定"));
                PressCancel(pending);
                Assert.Equal("错误|委托1不是未成交委托，不能撤单", Ui.Seen[1]);
            }
        }

        [Fact]
        public void NoMoreTipChoicesAreStoredHandedBackAndRemembered()
        {
            using (var host = new ViewHost())
            {
                // A second pending entrust gives the second press something left to cancel.
                host.Server.Entrusts.Add(new Entrust { EntrustNo = 9, AssetId = 21, CombiId = 211, StockCode = "112233", MarketNo = 2, Direction = 1, Amount = 10, Status = Entrust.Pending });
                var pending = host.Part<AllEntrustTreePanel>("_allEntrustTreePanel");
                pending.RefreshNow();
                // After both messages are answered with the extra argument true, the panel's
                // confirm and tip flags and the instruction list's CancelTwiceTip must be off, so
                // the second press shows nothing and the count stays at 2.
                Ui.Answer(Ui.Click("是", true), Ui.Click("确定", true));
                PressCancel(pending);
                Assert.False(pending.isShowConfirm || pending.isShowTip);
                Assert.False(host.Part<SpotInsComboTreePanel>("spotInsComboTreePanel1").CancelTwiceTip);
                PressCancel(pending);
                Assert.Equal(2, Ui.Seen.Count);
                Assert.Equal(Entrust.Cancelled, host.Server.Entrusts.Single(e => e.EntrustNo == 9).Status);
            }
            // A new host that keeps the settings must read both cancel prompts as off from the
            // saved ComSpotParamConfig.
            using (var host = new ViewHost(clearSettings: false, handOver: false))
            {
                var param = host.Part<ComSpotParamConfig>("_param");
                Assert.False(param.BeforeCancelOrder || param.CancelEntrustNeedTps);
            }
        }

        [Fact]
        public void DealsFilterByTheChosenCombiOrAssetAndByStrategy()
        {
            using (var host = new ViewHost())
            {
                Select(host, "tpDeal");
                var deals = host.Part<AllDealTreePanel>("allDealTreePanel");
                // Two deals show for the default selection, and choosing combi 112 leaves none.
                Ui.PumpUntil(() => Ui.Rows<Deal>(deals).Count == 2);
                var combi = Ui.Field<ComboBox>(host.Ticket, "cmbCombi");
                combi.SelectedItem = combi.Items.Cast<Combi>().Single(c => c.CombiId == 112);
                Assert.Empty(Ui.Rows<Deal>(deals));
                // With CombiEnable off in the global session, setFilter keeps deal 1; with
                // IsFilterByAssetCombiSelect also off, both deals show.
                BRITEREX.GlobalContext.GContext.Get<BRITEREX.GlobalContext.IAppSession>().OperatorInfo.CombiEnable = false;
                Ui.Call(host.View, "setFilter");
                Assert.Equal(new[] { 1 }, Ui.Rows<Deal>(deals).Select(d => d.DealNo));
                host.Ticket.ComSpotParam.IsFilterByAssetCombiSelect = false;
                Ui.Call(host.View, "setFilter");
                Assert.Equal(new[] { 1, 2 }, Ui.Rows<Deal>(deals).Select(d => d.DealNo));
            }
            using (var host = new ViewHost())
            {
                // In a fresh host, the algo setting makes the deal tab list only deal 3.
                host.Ticket.ComSpotParam.IsShowDealAlgo = true;
                Select(host, "tpDeal");
                Ui.PumpUntil(() => Ui.Rows<Deal>(host.Part<AllDealTreePanel>("allDealTreePanel")).Select(d => d.DealNo).SequenceEqual(new[] { 3 }));
            }
        }

        [Fact]
        public void RefreshReloadsTheListsWhoseTabsWereOpened()
        {
            using (var host = new ViewHost())
            {
                Select(host, "tpDeal");
                // The server rows change behind the panels, and RefreshData must then show 5
                // instructions and 1 deal, and an empty pending list because entrust 1 is now
                // cancelled.
                host.Server.Instructions.RemoveAt(0);
                host.Server.Deals.RemoveAt(0);
                host.Server.Entrusts[0].Status = Entrust.Cancelled;
                host.View.RefreshData();
                Assert.Equal(5, Ui.Rows<Instruction>(host.Part<SpotInsComboTreePanel>("spotInsComboTreePanel1")).Count);
                Assert.Single(Ui.Rows<Deal>(host.Part<AllDealTreePanel>("allDealTreePanel")));
                Assert.Empty(EntrustNos(host.Part<AllEntrustTreePanel>("_allEntrustTreePanel")));
            }
        }
    }
}
