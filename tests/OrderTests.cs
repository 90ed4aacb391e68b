/*
 * Places orders with the ticket's 下单 button and checks the dialogs, what TradeServer.Order enters
 * and freezes, and how the ticket resets. Each order starts from an instruction, so the ticket is
 * prefilled, and the quantity can be overridden. The expected numbers follow Order: a new entrust
 * is numbered one above the highest loaded, money frozen is quantity times price plus the bond's
 * interest, and the instruction's Remain falls by the amount entered.
 */
using System.Linq;
using System.Windows.Forms;
using BRITEREX.BizControl.Bond;
using BRITEREX.DataService;
using Xunit;

namespace BondTrade.Tests
{
    public class OrderTests
    {
        /// <summary>
        /// Opens the instruction in the ticket and, when a quantity is given, replaces the
        /// prefilled one with it.
        /// </summary>
        private static void FillFromInstruction(ViewHost host, int insId, string quantity = null)
        {
            Ui.DoubleClickRow<Instruction>(host.Part<SpotInsComboTreePanel>("spotInsComboTreePanel1"), i => i.InsId == insId);
            if (quantity != null) Ui.Field<TextBox>(host.Ticket, "txtNum").Text = quantity;
        }

        private static void PressOrder(ViewHost host)
        {
            Ui.All<Button>(host.Ticket).First(b => b.Text == "下单").PerformClick();
        }

        [Fact]
        public void ConfirmedOrderIsEnteredFrozenShownAndTheTicketReset()
        {
            using (var host = new ViewHost())
            {
                FillFromInstruction(host, 1001, "300");
                // Kept so the test can show that the buyable amount is recalculated after the
                // order's money is frozen.
                var canBuyBefore = host.Ticket.OrderCanUse.CanBuy;
                Ui.Answer(Ui.Click("是"), Ui.Click("确定"));
                PressOrder(host);
                Assert.Equal(2, Ui.Seen.Count);
                // The confirmation's amount of 30,378 is 300 × 101.26, without interest.
                Assert.Equal("确认|是否下达如下委托？|账户：稳健债券一号\n策略：利率债组合\n证券代码：019547\n证券名称：16国债19\n委托方向：买入\n价格： 委托价格101.260 元\n委托数量：300 张\n委托金额：30,378 元",
                    Ui.Seen[0].Replace("\r", ""));
                Assert.StartsWith("委托结果", Ui.Seen[1]);

                var entrust = host.Server.Entrusts.Last();
                // The six loaded entrusts are numbered up to 6, so Order gives the new one 7.
                Assert.Equal(new object[] { 7, 1001, "019547", 300L, Entrust.Pending }, new object[] { entrust.EntrustNo, entrust.InsId, entrust.StockCode, entrust.Amount, entrust.Status });
                // Order freezes 300 × (101.260 + 0.52 interest) = 300 × 101.78 = 30,534, which is
                // more than the 30,378 the confirmation showed.
                Assert.Equal(49979646m - 300 * 101.78m, host.Server.Assets.Single(a => a.AssetId == 11).Money);
                // Remain falls by the 300 entered (5000 − 300 = 4700) on the server and in the
                // ticket alike, and the ticket's quantity is cleared.
                Assert.Equal(4700, host.Server.Instructions.Single(i => i.InsId == 1001).Remain);
                Assert.Equal(4700, host.Ticket.InsRemainAmount);
                Assert.Equal(0m, host.Ticket.OrderInput.EntrustNum);
                Assert.NotEqual(canBuyBefore, host.Ticket.OrderCanUse.CanBuy);
                Assert.Contains(7, Ui.Rows<Entrust>(host.Part<AllEntrustTreePanel>("_allEntrustTreePanel")).Select(e => e.EntrustNo));
            }
        }

        [Fact]
        public void TriggeredRuleAsksAndOnlyAnAcceptedOrderIsEntered()
        {
            using (var host = new ViewHost())
            {
                // Instruction 1003's full 20,000 at 98.55 gives Order a balance of 20,000 × (98.55
                // + 0.99) = 1,990,800, above rule 9001's 1,000,000. With flag '1' Order therefore
                // answers the rule row and enters nothing.
                FillFromInstruction(host, 1003);
                RuleInfo rule = null;
                Ui.Answer(Ui.Click("是"), dialog =>
                {
                    rule = Ui.Rows<RuleInfo>(dialog).Single();
                    Ui.Click("取消")(dialog);
                });
                PressOrder(host);
                Assert.Equal(new object[] { 9001, 211, 1990800d, 1000000d, "112233", 20000L },
                    new object[] { rule.RuleID, rule.CombiID, rule.CalcValue, rule.SetValue, rule.ReportCode, rule.EntrustAmount });
                // Answering 取消 ends the order after the confirmation and the rule dialog, and the
                // server still holds six entrusts.
                Assert.Equal(2, Ui.Seen.Count);
                Assert.Equal(6, host.Server.Entrusts.Count);

                double amount = 0;
                // Pressing again and choosing 继续 gets the order entered: a third dialog shows the
                // result, making five messages in all. Entrust 7 takes the whole 20,000, and the
                // instruction's Remain drops to 0.
                Ui.Answer(Ui.Click("是"), Ui.Click("继续"), dialog =>
                {
                    amount = Ui.Rows<EntrustResultForm>(dialog).Single().Amount;
                    Ui.Click("确定")(dialog);
                });
                PressOrder(host);
                Assert.Equal(5, Ui.Seen.Count);
                Assert.StartsWith("委托结果", Ui.Seen[4]);
                Assert.Equal(1990800d, amount);
                Assert.Equal(20000, host.Server.Entrusts.Single(e => e.EntrustNo == 7).Amount);
                Assert.Equal(0, host.Server.Instructions.Single(i => i.InsId == 1003).Remain);
            }
        }

        [Fact]
        public void InvalidOrdersShowTheServersErrorAndEnterNothing()
        {
            using (var host = new ViewHost())
            {
                var errors = new System.Collections.Generic.List<string>();
                System.Action<Form> readError = dialog =>
                {
                    errors.Add(Ui.Rows<EntrustResultForm>(dialog).Single().ErrorInfo);
                    Ui.Click("确定", true)(dialog);
                };
                // 6000 exceeds instruction 1001's remaining 5000, and an empty quantity fails
                // Order's greater-than-zero check; each case is answered with Order's own error
                // text.
                FillFromInstruction(host, 1001, "6000");
                Ui.Answer(Ui.Click("是"), readError);
                PressOrder(host);
                Ui.Field<TextBox>(host.Ticket, "txtNum").Text = "";
                Ui.Answer(Ui.Click("是"), readError);
                PressOrder(host);
                Assert.Equal(new[] { "委托数量超过指令剩余数量", "委托数量必须大于0" }, errors);
                Assert.Equal(6, host.Server.Entrusts.Count);
                // Answering an error result with true leaves EntrustNeedTps on, unlike the same
                // answer to a successful result in the next test.
                Assert.True(host.Ticket.ComSpotParam.EntrustNeedTps);
            }
        }

        [Fact]
        public void NoMoreTipInTheResultSavesTheSettingOff()
        {
            using (var host = new ViewHost())
            {
                FillFromInstruction(host, 1001, "100");
                // Answering a successful result with true turns EntrustNeedTps off in the ticket
                // and in the saved configuration.
                Ui.Answer(Ui.Click("是"), Ui.Click("确定", true));
                PressOrder(host);
                Assert.False(host.Ticket.ComSpotParam.EntrustNeedTps);
                Assert.False(new ComSpotParamConfig().Read("102").EntrustNeedTps);
                // Price and quantity are typed again because the ticket was reset after the first
                // order.
                Ui.Field<TextBox>(host.Ticket, "txtPrice").Text = "101.26";
                Ui.Field<TextBox>(host.Ticket, "txtNum").Text = "100";
                Ui.Answer(Ui.Click("是"));
                PressOrder(host);
                // The second order shows only its confirmation, making three messages, and both
                // orders are entered, giving eight entrusts.
                Assert.Equal(3, Ui.Seen.Count);
                Assert.Equal(8, host.Server.Entrusts.Count);
            }
        }

        [Fact]
        public void ConfirmationPriceFollowsTheIntervalAndPriceTypeAndNoSendsNothing()
        {
            using (var host = new ViewHost())
            {
                // Each of the three orders is refused at the confirmation with 否, so only the
                // confirmations' price lines are compared and no entrust is added.
                FillFromInstruction(host, 1003);
                Ui.Answer(Ui.Click("否"));
                PressOrder(host);
                FillFromInstruction(host, 1006);
                Ui.Answer(Ui.Click("否"));
                PressOrder(host);
                host.Ticket.OrderInput.PriceType = 'A';
                Ui.Answer(Ui.Click("否"));
                PressOrder(host);
                // Takes the 价格： line from each confirmation: 98.55 for instruction 1003 with two
                // decimals, 100.020 for 1006 with three, and the bare price type A once PriceType
                // is set to 'A'.
                var prices = Ui.Seen.Select(text => text.Split('\n').Single(line => line.StartsWith("价格：")).TrimEnd('\r')).ToArray();
                Assert.Equal(new[] { "价格： 委托价格98.55 元", "价格： 委托价格100.020 元", "价格：A" }, prices);
                Assert.Equal(6, host.Server.Entrusts.Count);
            }
        }
    }
}
