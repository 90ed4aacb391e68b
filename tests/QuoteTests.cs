/*
 * Tests the bond quote panel and the order ticket inside a ViewHost. EnterBond types a code into
 * the ticket and waits until the quote panel reports that code, so each later check sees the new
 * bond. ClickCell and Ui.DoubleClickRow call the grids' protected click handlers, so the real grid
 * events run without a mouse. Checks read grid rows through Ui.Rows, labels, ticket fields, the
 * server's entrust list and the dialog records in Ui.Seen.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRITEREX.BaseControlWF;
using BRITEREX.BizControl.Bond;
using Xunit;

namespace BondTrade.Tests
{
    public class QuoteTests
    {
        private static CommonQuotationPanel2 EnterBond(ViewHost host, string code)
        {
            var quote = host.Part<CommonQuotationPanel2>("commonQuotationPanel21");
            Ui.Field<TextBox>(host.Ticket, "txtCode").Text = code;
            // An empty code skips the wait, so clearing the box returns at once without checking
            // what the panel shows.
            if (code != "") Ui.PumpUntil(() => quote.StockCode == code);
            return quote;
        }

        private static void ClickCell(CommonQuotationPanel2 quote, string level, string column)
        {
            // The panel holds more than one grid, such as the AvailableShow grid checked below, so
            // the grid is picked by its List<QuoteLevel> source.
            var grid = Ui.All<OGridView>(quote).First(g => g.DataSource is System.Collections.Generic.List<QuoteLevel>);
            var row = grid.Rows.Cast<DataGridViewRow>().First(r => ((QuoteLevel)r.DataBoundItem).Level == level);
            // OnCellClick is protected, so reflection calls it to raise CellClick. The column is
            // found by DataPropertyName rather than by position, so a change in column order does
            // not break the test.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == column).Index, row.Index) });
        }

        [Fact]
        public void EnteredBondShowsItsFiveLevelsLastPriceAndMoney()
        {
            using (var host = new ViewHost())
            {
                var quote = EnterBond(host, "019547");
                Assert.Equal(new[] { "卖5", "卖4", "卖3", "卖2", "卖1", "买1", "买2", "买3", "买4", "买5" }, Ui.Rows<QuoteLevel>(quote).Select(l => l.Level));
                // Rows 0 and 5 are the first row of each five-row half of the ten levels listed
                // above.
                Assert.Equal(new[] { 101.400m, 101.240m }, new[] { Ui.Rows<QuoteLevel>(quote)[0].Price, Ui.Rows<QuoteLevel>(quote)[5].Price });
                Assert.Contains(Ui.All<Label>(quote), l => l.Text == "019547 16国债19  最新价 101.250");
                Assert.Equal(new[] { "资产可用资金", "资产冻结资金", "可用资金", "可买数量", "可卖数量" }, Ui.Rows<AvailableShow>(quote).Select(p => p.Name));
            }
        }

        [Fact]
        public void PriceLimitsReachOnlyTheTicketsBondAndRefuseAnOrderOutsideThem()
        {
            using (var host = new ViewHost())
            {
                var quote = EnterBond(host, "112233");
                // Entering 112233 gives the ticket a price range of 90 to 110.
                Assert.Equal(new[] { 90d, 110d }, new[] { host.Ticket.CurBondChangePriceDown, host.Ticket.CurBondChangePriceUp });
                quote.BeginSubscribe("149876", 2, 2, "N3", false);
                // Subscribing the panel to a different bond zeroes the ticket's limits, because
                // the limits belong only to the ticket's own bond.
                Assert.Equal(new[] { 0d, 0d }, new[] { host.Ticket.CurBondChangePriceDown, host.Ticket.CurBondChangePriceUp });

                // Clearing and then re-entering the code makes StockCode really change, so
                // EnterBond waits for the limits to load again.
                EnterBond(host, "");
                EnterBond(host, "112233");
                Ui.Field<TextBox>(host.Ticket, "txtPrice").Text = "120";
                Ui.Field<TextBox>(host.Ticket, "txtNum").Text = "10";
                // This answer is used by the warning dialog. No confirmation dialog comes first.
                Ui.Answer(Ui.Click("确定"));
                Ui.All<Button>(host.Ticket).First(b => b.Text == "下单").PerformClick();
                Assert.Equal(new[] { "警告|委托价格超出允许范围 90 - 110" }, Ui.Seen);
                // Six is the server's starting count, so no entrust was sent.
                Assert.Equal(6, host.Server.Entrusts.Count);
            }
        }

        [Fact]
        public void ClickingAPriceOrAVolumeFillsTheTicket()
        {
            using (var host = new ViewHost())
            {
                var quote = EnterBond(host, "155123");
                ClickCell(quote, "卖3", "Price");
                ClickCell(quote, "买2", "Volume");
                // The ask-level price sets only the price and the bid-level volume sets only the
                // quantity, so the second click leaves 102.2 in place.
                Assert.Equal(new[] { 102.2m, 600m }, new[] { host.Ticket.OrderInput.EntrustPrice, host.Ticket.OrderInput.EntrustNum });
            }
        }

        [Fact]
        public void CollectButtonRaisesItsEventAndChangesNothingElseHere()
        {
            using (var host = new ViewHost())
            {
                var quote = EnterBond(host, "155123");
                string raised = null;
                quote.ActionisSelfStockClick += (code, market, isSelfStock) => raised = code + ":" + market + ":" + isSelfStock;
                quote.ShowBtnCollect = true;
                // Single also proves that exactly one such button exists once ShowBtnCollect is
                // set.
                Ui.All<Button>(quote).Single(b => b.Text == "收藏").PerformClick();
                Assert.Equal("155123:1:True", raised);
                // The ticket keeps its code, so the click only raises the event.
                Assert.Equal("155123", host.Ticket.OrderInput.StockCode);
            }
        }

        [Fact]
        public void DeclaredQuotesListFilterAndFillTheTicket()
        {
            using (var host = new ViewHost())
            {
                var declared = host.Part<DealDeclareQuotePanel>("dealDeclareQuotePanel");
                // The declared panel fills only after its tab is selected and messages are pumped.
                host.Part<OTabControl>("oTabControl1").SelectedIndex = 1;
                Ui.Pump();
                Assert.Equal(new[] { 1, 2, 3, 4 }, Ui.Rows<DealQuoteViewEntiy>(declared).Select(q => q.QuoteId));
                EnterBond(host, "112233");
                // Entering a bond code filters the list down to that bond's quotes, 2 and 4.
                Assert.Equal(new[] { 2, 4 }, Ui.Rows<DealQuoteViewEntiy>(declared).Select(q => q.QuoteId));
                Ui.DoubleClickRow<DealQuoteViewEntiy>(declared, q => q.QuoteId == 4);
                var order = host.Ticket.OrderInput;
                Assert.Equal(new object[] { "112233", "1", 98.58m, 500m }, new object[] { order.StockCode, order.EntrusDirect, order.EntrustPrice, order.EntrustNum });
            }
        }
    }
}
