using System;
using System.Collections.Generic;
using BRITEREX.BaseControlWF;
using BRITEREX.BizControl.Bond;
using BRITEREX.GlobalContext;
using StandIn;

namespace BRITEREX.DataService
{
    public static class MarketType
    {
        /// <summary>上海</summary>
        public const int Sh = 1;
        /// <summary>深圳</summary>
        public const int Sz = 2;
    }

    /// <summary>
    /// Keeps the trader's open menus; the terminal's refresh reaches each of them.
    /// </summary>
    public class TraderInfo
    {
        private readonly List<OMenuBase> menus = new List<OMenuBase>();

        public void RegisterMenu(OMenuBase menu)
        {
            menus.Add(menu);
        }

        public void RefreshData()
        {
            menus.ForEach(menu => menu.RefreshData());
        }
    }

    public interface IDataService
    {
        TraderInfo TraderInfo { get; }
    }

    public class DataService : IDataService
    {
        public TraderInfo TraderInfo { get; } = new TraderInfo();
    }

    /// <summary>
    /// The client's gateway to the trading server: orders, cancels, flag updates and queries.
    /// </summary>
    public class DataBaseAdapter
    {
        private readonly TradeServer server;

        private DataBaseAdapter(TradeServer server)
        {
            this.server = server;
        }

        public static DataBaseAdapter GetInstance { get; private set; }

        public static void Connect(TradeServer server)
        {
            GetInstance = new DataBaseAdapter(server);
        }

        public OperatorInfo GetOperator()
        {
            return server.Operator;
        }

        public List<T> Query<T>(Func<T, bool> match = null) where T : new()
        {
            return server.Query(match);
        }

        public EntrustOutPut Order(OrderIn order, char flag)
        {
            return server.Order(order, flag);
        }

        /// <summary>
        /// Cancels a pending entrust; answers the server's error text, or null on success.
        /// </summary>
        public string CancelEntrust(int entrustNo)
        {
            return server.Cancel(entrustNo);
        }

        public void UpdateInsNewFlags(List<int> insIds, bool setOld)
        {
            server.UpdateInsNewFlags(insIds, setOld);
        }
    }
}
