/*
 * Tests the real MainWindow after Program.Setup: menu registration, the F5 and F4 keys, the
 * licence-gated tab, the start-up parameter message, dialog captions and background new-flag
 * updates. ProbeMenu counts RefreshData calls, and PressKey calls the protected ProcessCmdKey
 * through reflection and returns whether the key was handled. Tests that build MainWindow
 * themselves call Ui.Reset, since they do not use ViewHost, which would reset the dialog state for
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRITEREX;
using BRITEREX.BizControl.Bond;
using BRITEREX.DataService;
using BRITEREX.GlobalContext;
using BRITEREX.Menu.Trade.BondInsTrade;
using DevExpress.XtraTab;
using Xunit;

namespace BondTrade.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Counts each refresh before running the base refresh, so the test can see how often the
        /// window refreshed this menu.
        /// </summary>
        private class ProbeMenu : BondTradeView
        {
            public int Refreshed;

            public override void RefreshData()
            {
                Refreshed++;
                base.RefreshData();
            }
        }

        private static bool PressKey(Control control, Keys key)
        {
            var message = new Message();
            var args = new object[] { message, key };
            return (bool)control.GetType().GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, args);
        }

        [Fact]
        public void StartOpensTheMenuWhichRegistersAndF5RefreshesIt()
        {
            Ui.Reset();
            Program.Setup();
            using (var window = new MainWindow())
            {
                window.Show();
                Ui.Pump();
                var probe = new ProbeMenu();
                // The registered menus are read from a private list in TraderInfo.
                var menus = Ui.Field<List<BRITEREX.BaseControlWF.OMenuBase>>(GContext.Get<IDataService>().TraderInfo, "menus");
                // Only constructing ProbeMenu added it after the window's trade menu, so
                // construction alone registers a menu.
                Assert.Equal(new BRITEREX.BaseControlWF.OMenuBase[] { window.TradeMenu, probe }, menus);
                Assert.True(PressKey(window, Keys.F5));
                // A single F5 press refreshed the probe exactly once.
                Assert.Equal(1, probe.Refreshed);
                probe.Dispose();
            }
        }

        [Fact]
        public void LicenceGateHidesTheTabSilentlyWithTheShippedData()
        {
            Ui.Reset();
            Program.Setup();
            using (var window = new MainWindow())
            {
                window.Show();
                Ui.Pump();
                var tabs = Ui.Field<BRITEREX.BaseControlWF.ODevTabControl>(window.TradeMenu, "tabBondIns");
                Assert.Empty(tabs.TabPages);
                // An empty tab list with no dialog shows that the gate hides the tab silently.
                Assert.Empty(Ui.Seen);
            }
        }

        [Fact]
        public void BulkBondParameterShowsOneReasonPerLineAndTheViewTakesF4()
        {
            // The parameter is changed on the objects that Setup returns, before the window is
            // built, so the start-up check sees it.
            Program.Setup().SysParams.Single(p => p.Name == "BulkBondTradeSZ").Value = "1";
            // Saving under key 102 gives the menu a config with double-click cancel turned off.
            new ComSpotParamConfig { DoubleCancelOrder = false }.Save(new ComSpotParamConfig { DoubleCancelOrder = false }, "102");
            Ui.Reset();
            int needed = 0, height = 0;
            Ui.Answer(dialog =>
            {
                var label = Ui.All<Label>(dialog).Single();
                // Measures the word-wrapped label text at the label's inner width, plus its
                // vertical padding, to prove that the text fits in the label's client height.
                needed = TextRenderer.MeasureText(label.Text, label.Font, new System.Drawing.Size(label.ClientSize.Width - label.Padding.Horizontal, 0), TextFormatFlags.WordBreak).Height + label.Padding.Vertical;
                height = label.ClientSize.Height;
                Ui.Click("确定")(dialog);
            });
            using (var window = new MainWindow())
            {
                window.Show();
                Ui.PumpUntil(() => Ui.Seen.Count == 1);
                // Carriage returns are removed so that each reason line compares as ending in \n.
                Assert.Equal("提示|12\n72\n", Ui.Seen[0].Replace("\r", ""));
                Assert.True(needed <= height, needed + " > " + height);
                var view = Ui.Field<BondInsTradeView>(window.TradeMenu, "localBondInsTradeView");
                Assert.NotNull(view);
                var param = Ui.Field<ComSpotParamConfig>(window.TradeMenu, "_param");
                Assert.False(param.DoubleCancelOrder);
                // The menu and its view share one settings instance.
                Assert.Same(param, Ui.Field<ComSpotParamConfig>(view, "_param"));
                PressKey(window.TradeMenu, Keys.F4);
                Ui.Pump();
                // F4 moves focus into the instruction tree panel.
                Assert.True(Ui.Field<SpotInsComboTreePanel>(view, "spotInsComboTreePanel1").ContainsFocus);
            }
        }

        [Fact]
        public void ViewMessagesShowInTheirDialogs()
        {
            using (var host = new ViewHost())
            {
                // Four answers are queued for the four dialogs, in order.
                Ui.Answer(Ui.Click("确定"), Ui.Click("确定"), Ui.Click("确定"), Ui.Click("确定"));
                ((ISpotBaseView)host.View).SpotException(new System.Exception("断线"));
                ((ITradeView)host.View).ShowWarningMsg("警告内容");
                ((ITradeView)host.View).ShowErrorMsg("错误内容");
                ((ITradeView)host.View).ShowTipMsg("提示内容");
                // SpotException uses a different title from the other three messages.
                Assert.Equal(new[] { "公募债券交易|断线", "警告|警告内容", "错误|错误内容", "提示|提示内容" }, Ui.Seen);
            }
        }

        [Fact]
        public void NewFlagUpdateRunsInTheBackgroundAndReportsServerErrors()
        {
            using (var host = new ViewHost())
            {
                var presenter = host.Part<ITradePresenter>("_presenter");
                presenter.UpdateInsNewFlags(new List<int> { 1001 }, true);
                // The update runs in the background, so the test pumps until the server clears the
                // flag.
                Ui.PumpUntil(() => !host.Server.Instructions.Single(i => i.InsId == 1001).IsNew);
                // An empty list is sent before any answer is queued. Since the first recorded
                // dialog is the server error, this call showed none.
                presenter.UpdateInsNewFlags(new List<int>(), true);
                Ui.Answer(Ui.Click("确定"));
                presenter.UpdateInsNewFlags(new List<int> { 9999 }, true);
                Ui.PumpUntil(() => Ui.Seen.Count == 1);
                // The server's error code and text appear in the dialog.
                Assert.Equal("公募债券交易|326|指令9999不存在", Ui.Seen[0]);
            }
        }
    }
}
