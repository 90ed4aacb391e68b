/*
 * Drives the bond trading view through its instruction list, ticket fields and settings, then
 * checks what the ticket, the quotation and detail panels and the TradeServer rows show. Each test
 * works inside its own ViewHost, which is disposed at the end of its using block. The ids, prices
 * and texts expected are those the loaded server data holds: fund 1, asset 11, combi 111,
 * instructions 1001 to 1006 and bond 019547.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRITEREX.BizControl.Bond;
using BRITEREX.DataService;
using Xunit;

namespace BondTrade.Tests
{
    public class InstructionTicketTests
    {
        /// <summary>
        /// Gives the Value of the first AvailableShow row with the given name, or null when there
        /// is none, so a missing field and an emptied panel both read as null.
        /// </summary>
        private static string Info(Control panel, string name)
        {
            var pair = Ui.Rows<AvailableShow>(panel).FirstOrDefault(p => p.Name == name);
            return pair == null ? null : pair.Value;
        }

        [Fact]
        public void ViewLoadWiresAssetMoneyPendingListDefaultsAndTabs()
        {
            using (var host = new ViewHost())
            {
                var money = host.Part<QuotationTradeAssetInfo>("_tradeMoneyInfo");
                // The quotation panel and the ticket must share one QuotationTradeAssetInfo
                // instance, so the money shown in both comes from the same object.
                Assert.Same(money, host.Part<CommonQuotationPanel2>("commonQuotationPanel21").AssetInfo);
                Assert.Same(money, host.Ticket.TradeMoneyInfo);
                var pending = host.Part<AllEntrustTreePanel>("_allEntrustTreePanel");
                // Of the six loaded entrusts, only entrust 1 is expected in the pending list at
                // load.
                Ui.PumpUntil(() => Ui.Rows<Entrust>(pending).Select(e => e.EntrustNo).SequenceEqual(new[] { 1 }));
                // The first fund, asset and combi are chosen by default, both as strings in the
                // order input and in the view's int fields.
                Assert.Equal(new[] { "1", "11", "111" }, new[] { host.Ticket.OrderInput.FundNo, host.Ticket.OrderInput.AssetNo, host.Ticket.OrderInput.CombiId });
                Assert.Equal(new[] { 1, 11, 111 }, new[] { host.Part<int>("fundId"), host.Part<int>("assetId"), host.Part<int>("comboId") });
                Assert.Equal(11, money.AssetNo);
                // 49979646 is asset 11's available money before any order; OrderTests subtracts
                // its frozen amounts from this same figure.
                Assert.Equal(49979646m, host.Ticket.AvailableBalance);
                // With default settings all five lower tabs are present, in this order.
                Assert.Equal(new[] { "tpPending", "tpEntrust", "tpDeal", "tpFixedInfo", "tpIssuerFixedInfo" },
                    host.View.HsTabControlEx2.TabPages.Cast<TabPage>().Select(t => t.Name));
            }
        }

        [Fact]
        public void DoubleClickOnANewInstructionFillsTheTicketAndClearsItsFlag()
        {
            using (var host = new ViewHost())
            {
                var list = host.Part<SpotInsComboTreePanel>("spotInsComboTreePanel1");
                Ui.DoubleClickRow<Instruction>(list, i => i.InsId == 1001);
                var order = host.Ticket.OrderInput;
                // Instruction 1001 fills direction "1", which is odd, and TradeServer.Order treats
                // odd directions as buys; quantity and price come from the instruction.
                Assert.Equal(new object[] { "1", "11", "111", "019547", "1", 5000m, 101.260m, 1001 },
                    new object[] { order.FundNo, order.AssetNo, order.CombiId, order.StockCode, order.EntrusDirect, order.EntrustNum, order.EntrustPrice, order.InsId });
                // No entrust has been entered against 1001 yet, so the ticket's remaining amount
                // is its full 5000.
                Assert.Equal(5000, host.Ticket.InsRemainAmount);
                // Opening the instruction clears its new flag in the list row at once, and the
                // server's own instruction must end up cleared as well.
                Assert.False(Ui.Rows<Instruction>(list).Single(i => i.InsId == 1001).IsNew);
                Ui.PumpUntil(() => !host.Server.Instructions.Single(i => i.InsId == 1001).IsNew);
                Assert.True(host.Ticket.Enabled);
                // Filling the ticket also loads the bond's name and its issuer into the two detail
                // panels.
                Assert.Equal("16国债19", Info(host.Part<FixedInfo>("fixedInfo"), "证券名称"));
                Assert.Equal("中华人民共和国财政部", Info(host.Part<IssuerFixedInfo>("issuerFixedInfo"), "发行人"));
            }
        }

        [Fact]
        public void DefaultPriceFollowsTheSettingOfTheInstructionsSide()
        {
            using (var host = new ViewHost())
            {
                var list = host.Part<SpotInsComboTreePanel>("spotInsComboTreePanel1");
                var param = host.Ticket.ComSpotParam;
                // Each case gives the buy-side and sell-side default price settings and the prices
                // expected for 1001 and 1002. The same setting yields different prices per side:
                // 五档价1 gives 101.400 on the buy side but 101.900 on the sell side.
                var cases = new[]
                {
                    (ComPriceTypeParam.一档价1, ComPriceTypeParam.五档价1, 101.260m, 101.900m),
                    (ComPriceTypeParam.五档价1, ComPriceTypeParam.最新价1, 101.400m, 102.100m),
                    (ComPriceTypeParam.最新价1, ComPriceTypeParam.一档价1, 101.250m, 102.080m)
                };
                foreach (var (buySetting, sellSetting, buyPrice, sellPrice) in cases)
                {
                    param.EntrustBuyDefaultPrice = buySetting;
                    param.EntrustSellDefaultPrice = sellSetting;
                    // Reopening the instructions reapplies the settings just changed, so one host
                    // serves all three cases.
                    Ui.DoubleClickRow<Instruction>(list, i => i.InsId == 1001);
                    Assert.Equal(buyPrice, host.Ticket.OrderInput.EntrustPrice);
                    Ui.DoubleClickRow<Instruction>(list, i => i.InsId == 1002);
                    Assert.Equal(sellPrice, host.Ticket.OrderInput.EntrustPrice);
                }
            }

            // The view's own saved settings reach the ticket before any order or settings dialog.
            if (Directory.Exists(ComSpotParamConfig.Folder)) Directory.Delete(ComSpotParamConfig.Folder, true);
            // Only the sell setting differs from the default, and 102.100 is the price the 最新价1
            // sell case above expects.
            var saved = new ComSpotParamConfig { EntrustSellDefaultPrice = ComPriceTypeParam.最新价1 };
            saved.Save(saved, "ComSpotParam");
            // The host is built with clearSettings false so that the file just saved is the one
            // the view reads.
            using (var host = new ViewHost(clearSettings: false, handOver: false))
            {
                Ui.DoubleClickRow<Instruction>(host.Part<SpotInsComboTreePanel>("spotInsComboTreePanel1"), i => i.InsId == 1002);
                Assert.Equal(102.100m, host.Ticket.OrderInput.EntrustPrice);
            }
        }

        [Fact]
        public void ForbiddenFundStockType63AndCancelledInstructionBranches()
        {
            using (var host = new ViewHost())
            {
                var list = host.Part<SpotInsComboTreePanel>("spotInsComboTreePanel1");
                var fixedInfo = host.Part<FixedInfo>("fixedInfo");
                // Instruction 1004 still fills its stock code, but the ticket is expected to be
                // disabled for it.
                Ui.DoubleClickRow<Instruction>(list, i => i.InsId == 1004);
                Assert.Equal("149876", host.Ticket.OrderInput.StockCode);
                Assert.False(host.Ticket.Enabled);

                // Reopening 1001 re-enables the ticket and fills the bond name, so the next step
                // can show that 1006 leaves that name empty.
                Ui.DoubleClickRow<Instruction>(list, i => i.InsId == 1001);
                Assert.True(host.Ticket.Enabled);
                Assert.NotNull(Info(fixedInfo, "证券名称"));
                // For 1006 the code 131801 is filled, but both detail panels are left empty.
                Ui.DoubleClickRow<Instruction>(list, i => i.InsId == 1006);
                Assert.Equal("131801", host.Ticket.OrderInput.StockCode);
                Assert.Null(Info(fixedInfo, "证券名称"));
                Assert.Empty(Ui.Rows<AvailableShow>(host.Part<IssuerFixedInfo>("issuerFixedInfo")));

                // Instruction 1005 fills no stock code and no remaining amount, yet its new flag
                // is still cleared, both in the list and on the server.
                Ui.DoubleClickRow<Instruction>(list, i => i.InsId == 1005);
                Assert.Null(host.Ticket.OrderInput.StockCode);
                Assert.Equal(0, host.Ticket.InsRemainAmount);
                Assert.False(Ui.Rows<Instruction>(list).Single(i => i.InsId == 1005).IsNew);
                Ui.PumpUntil(() => !host.Server.Instructions.Single(i => i.InsId == 1005).IsNew);
            }
        }

        [Fact]
        public void TicketEventsReachQuoteDeclaredQuotesAndDetails()
        {
            using (var host = new ViewHost())
            {
                var quote = host.Part<CommonQuotationPanel2>("commonQuotationPanel21");
                var fixedInfo = host.Part<FixedInfo>("fixedInfo");
                // A code typed without any instruction must still reach the quotation panel with
                // ten price levels, the declared-quote panel and the accrued interest in the fixed
                // info.
                Ui.Field<TextBox>(host.Ticket, "txtCode").Text = "112233";
                Ui.PumpUntil(() => quote.StockCode == "112233");
                Assert.Equal(10, Ui.Rows<QuoteLevel>(quote).Count);
                Assert.All(Ui.Rows<DealQuoteViewEntiy>(host.Part<DealDeclareQuotePanel>("dealDeclareQuotePanel")), q => Assert.Equal("112233", q.StockCode));
                Assert.Equal("0.99", Info(fixedInfo, "交易应计利息"));
                // The typed price reaches the fixed info exactly as typed, without reformatting.
                Ui.Field<TextBox>(host.Ticket, "txtPrice").Text = "98.6";
                Assert.Equal("98.6", Info(fixedInfo, "交易价格"));

                var fund = Ui.Field<ComboBox>(host.Ticket, "cmbFund");
                // Choosing fund 2 moves asset and combi to 21 and 211 and the available money to
                // asset 21's 30,000,000.
                fund.SelectedItem = fund.Items.Cast<Fund>().Single(f => f.FundId == 2);
                Assert.Equal(new[] { 2, 21, 211 }, new[] { host.Part<int>("fundId"), host.Part<int>("assetId"), host.Part<int>("comboId") });
                Assert.Equal(30000000m, host.Ticket.AvailableBalance);
                Assert.Equal("30,000,000.00", Info(quote, "可用资金"));
                Assert.Equal("1,000", Info(quote, "可卖数量"));
                // 301,235 matches 30,000,000 divided by 99.59 (the typed 98.6 plus the 0.99
                // interest), rounded down: 99.59 × 301,235 = 29,999,993.65, and one unit more
                // would exceed the money.
                Assert.Equal("301,235", Info(quote, "可买数量"));

                // Clearing the code empties the fixed info entirely.
                Ui.Field<TextBox>(host.Ticket, "txtCode").Text = "";
                Assert.Empty(Ui.Rows<AvailableShow>(fixedInfo));
            }
        }

        [Fact]
        public void InstructionListShowsReloadsAndTakesFocus()
        {
            using (var host = new ViewHost())
            {
                var list = host.Part<SpotInsComboTreePanel>("spotInsComboTreePanel1");
                // All six instructions are listed, in id order.
                Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005, 1006 }, Ui.Rows<Instruction>(list).Select(i => i.InsId));
                // The server row is changed directly, and the list shows the new 4000 only after
                // RefreshData reloads it.
                host.Server.Instructions[0].Remain = 4000;
                list.RefreshData();
                Assert.Equal(4000, Ui.Rows<Instruction>(list)[0].Remain);
                // FocusFromOuter is expected to leave focus inside the instruction list.
                host.View.FocusFromOuter();
                Ui.Pump();
                Assert.True(list.ContainsFocus);
            }
        }
    }
}
