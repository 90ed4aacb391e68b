/*
 * Starts the terminal. Setup loads the server data from TradeServer.xml beside the executable,
 * connects DataBaseAdapter and registers four services in GContext. Main then runs MainWindow,
 * which hosts BondTradeView and sends F5 to every registered menu.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BRITEREX.Authority;
using BRITEREX.Cache;
using BRITEREX.DataService;
using BRITEREX.GlobalContext;
using BRITEREX.Menu.Trade.BondInsTrade;
using StandIn;

[assembly: InternalsVisibleTo("BondTrade.Tests")]

namespace BRITEREX
{
    public static class Program
    {
        [STAThread]
        private static void Main()
        {
            // GContext.Get throws KeyNotFoundException for a type never registered, so Setup has
            // to run before the window is built.
            Setup();
            Application.EnableVisualStyles();
            Application.Run(new MainWindow());
        }

        /// <summary>
        /// Loads the trading server stand-in and registers the services the screen reads from
        /// GContext; answers the server.
        /// </summary>
        public static TradeServer Setup()
        {
            var server = TradeServer.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TradeServer.xml"));
            DataBaseAdapter.Connect(server);
            // GetInstance is set only by Connect, so this read must come after it.
            var db = DataBaseAdapter.GetInstance;
            GContext.Register<IAppSession>(new AppSession { OperatorInfo = db.GetOperator() });
            // Every reference table is queried here, once, for the whole session.
            GContext.Register<IClientCacheReader>(new ClientCacheReader(db));
            GContext.Register<IDataService>(new DataService.DataService());
            GContext.Register<IAuthorityManage>(new AuthorityManage(db.GetOperator().Menus));
            return server;
        }
    }

    /// <summary>
    /// The terminal's main window with the bond trading menu; F5 refreshes the open menus.
    /// </summary>
    public class MainWindow : Form
    {
        public MainWindow()
        {
            Text = "债券交易";
            Size = new System.Drawing.Size(1180, 720);
            KeyPreview = true;
            TradeMenu = new BondTradeView { Dock = DockStyle.Fill };
            Controls.Add(TradeMenu);
        }

        public BondTradeView TradeMenu { get; private set; }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                GContext.Get<IDataService>().TraderInfo.RefreshData();
                // Returning true consumes F5, so the focused control never receives it.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
