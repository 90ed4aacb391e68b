// Stand-in for the terminal's trading server (orders, risk control, instructions, positions and
// market data), which cannot be had here. It runs in-process on the data of TradeServer.xml and
// does the server's work on that data: it validates and enters orders, runs the risk rules,
// freezes and frees money and holdings, cancels entrusts and keeps the instructions' flags.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BRITEREX.BizControl.Bond;
using BRITEREX.DataService;
using BRITEREX.EquityCommon;
using BRITEREX.GlobalContext;

namespace StandIn
{
    public class TradeServer
    {
        public OperatorInfo Operator;
        public List<SysParam> SysParams;
        public List<Fund> Funds;
        public List<Asset> Assets;
        public List<Combi> Combis;
        public List<FundParam> FundParams;
        public List<Stock> Stocks;
        public List<Issuer> Issuers;
        public List<EntrustDirection> Directions;
        public List<SpotEntrustEntity> EntrustRules;
        public List<Quote> Quotes;
        public List<DealQuoteViewEntiy> DealQuotes;
        public List<Instruction> Instructions;
        public List<Holding> Holdings;
        public List<Entrust> Entrusts;
        public List<Deal> Deals;
        public List<EntrustRiskDetail> RiskRules;

        private int riskSerialNo;

        /// <summary>
        /// Reads the server's data; every simple property of a row is an XML attribute.
        /// </summary>
        public static TradeServer Load(string path)
        {
            var overrides = new XmlAttributeOverrides();
            foreach (var field in typeof(TradeServer).GetFields())
            {
                var rowType = field.FieldType.IsGenericType ? field.FieldType.GetGenericArguments()[0] : field.FieldType;
                foreach (var property in rowType.GetProperties().Where(p => p.CanWrite))
                    overrides.Add(rowType, property.Name, new XmlAttributes { XmlAttribute = new XmlAttributeAttribute() });
            }
            using (var stream = File.OpenRead(path))
                return (TradeServer)new XmlSerializer(typeof(TradeServer), overrides).Deserialize(stream);
        }

        /// <summary>
        /// Copies of the rows of type T that match, as a client receives them.
        /// </summary>
        public List<T> Query<T>(Func<T, bool> match) where T : new()
        {
            lock (this)
            {
                var table = (IEnumerable<T>)GetType().GetFields().First(f => f.FieldType == typeof(List<T>)).GetValue(this);
                return table.Where(match ?? (_ => true)).Select(Copy).ToList();
            }
        }

        private static T Copy<T>(T row) where T : new()
        {
            var copy = new T();
            foreach (var property in typeof(T).GetProperties().Where(p => p.CanWrite))
                property.SetValue(copy, property.GetValue(row));
            return copy;
        }

        /// <summary>
        /// Checks and enters an order. With flag '1' a triggered risk rule answers the rule rows
        /// and enters nothing; with no rule triggered, or with flag '0', the order is entered.
        /// </summary>
        public EntrustOutPut Order(OrderIn order, char flag)
        {
            lock (this)
            {
                var output = new EntrustOutPut();
                var detail = new EntrustResultDetail { EntrustAmount = (long)order.EntrustNum };
                output.JyOexchangebizEntrustdetail.Add(detail);

                int combiId, direction, market;
                int.TryParse(order.CombiId, out combiId);
                int.TryParse(order.EntrusDirect, out direction);
                int.TryParse(order.MarketNo, out market);
                var combi = Combis.Find(c => c.CombiId == combiId && c.FundId.ToString() == order.FundNo && c.AssetId.ToString() == order.AssetNo);
                var stock = Stocks.Find(s => s.StockCode == order.StockCode && s.MarketNo == market);
                var asset = combi == null ? null : Assets.Find(a => a.AssetId == combi.AssetId);
                var holding = Holdings.Find(h => h.CombiId == combiId && h.StockCode == order.StockCode && h.MarketNo == market);
                var instruction = Instructions.Find(i => i.InsId == order.InsId);
                bool buy = direction % 2 == 1;
                bool limit = order.OrderType == null || order.OrderType == OrderType.限价单;
                decimal balance = stock == null ? 0 : order.EntrustNum * (order.EntrustPrice + stock.Interest);

                detail.ErrorInfo = combi == null ? "基金、资产单元或组合不存在"
                    : stock == null ? "证券不存在"
                    : !Directions.Exists(d => d.EntrustDirectionId == direction) ? "委托方向不存在"
                    : order.EntrustNum <= 0 ? "委托数量必须大于0"
                    : limit && order.EntrustPrice <= 0 ? "委托价格必须大于0"
                    : instruction != null && order.EntrustNum > instruction.Remain ? "委托数量超过指令剩余数量"
                    : buy && balance > asset.Money ? "可用资金不足"
                    : !buy && (holding == null || order.EntrustNum > holding.Amount - holding.Frozen) ? "可用持仓不足"
                    : null;
                if (detail.ErrorInfo != null)
                {
                    detail.ErrorNo = 1;
                    return output;
                }

                var triggered = flag == '1' ? RiskRules.Where(r => (double)balance > r.SetValue).ToList() : new List<EntrustRiskDetail>();
                if (triggered.Count > 0)
                {
                    detail.RiskWarningFlag = '1';
                    detail.RiskSerialNo = ++riskSerialNo;
                    foreach (var rule in triggered)
                    {
                        var hit = Copy(rule);
                        hit.RiskSerialNo = detail.RiskSerialNo;
                        hit.CombiId = combiId;
                        hit.CalcValue = (double)balance;
                        hit.EntrustDirection = direction;
                        hit.MarketNo = market;
                        hit.ReportCode = order.StockCode;
                        output.JyOexchangebizRiskdetail.Add(hit);
                    }
                    return output;
                }

                detail.BatchSerialNo = Entrusts.Select(e => e.BatchNo).DefaultIfEmpty().Max() + 1;
                detail.EntrustSerialNo = Entrusts.Select(e => e.EntrustNo).DefaultIfEmpty().Max() + 1;
                Entrusts.Add(new Entrust
                {
                    EntrustNo = detail.EntrustSerialNo, BatchNo = detail.BatchSerialNo, InsId = order.InsId,
                    FundId = combi.FundId, AssetId = combi.AssetId, CombiId = combiId, StockCode = order.StockCode, MarketNo = market,
                    Direction = direction, Price = order.EntrustPrice, Amount = detail.EntrustAmount, Status = Entrust.Pending,
                    FrozenBalance = buy ? balance : 0
                });
                if (buy)
                {
                    asset.Money -= balance;
                    asset.Frozen += balance;
                }
                else
                {
                    holding.Frozen += detail.EntrustAmount;
                }
                if (instruction != null) instruction.Remain -= detail.EntrustAmount;
                return output;
            }
        }

        /// <summary>
        /// Cancels a pending entrust and frees what it froze; answers the error text, or null.
        /// </summary>
        public string Cancel(int entrustNo)
        {
            lock (this)
            {
                var entrust = Entrusts.Find(e => e.EntrustNo == entrustNo);
                if (entrust == null || entrust.Status != Entrust.Pending)
                    return "委托" + entrustNo + "不是未成交委托，不能撤单";
                entrust.Status = Entrust.Cancelled;
                var asset = Assets.Find(a => a.AssetId == entrust.AssetId);
                asset.Money += entrust.FrozenBalance;
                asset.Frozen -= entrust.FrozenBalance;
                var holding = Holdings.Find(h => h.CombiId == entrust.CombiId && h.StockCode == entrust.StockCode && h.MarketNo == entrust.MarketNo);
                if (entrust.Direction % 2 == 0) holding.Frozen -= entrust.Amount;
                return null;
            }
        }

        public void UpdateInsNewFlags(List<int> insIds, bool setOld)
        {
            lock (this)
            {
                foreach (var insId in insIds)
                {
                    var instruction = Instructions.Find(i => i.InsId == insId);
                    if (instruction == null) throw new InvalidOperationException("指令" + insId + "不存在");
                    instruction.IsNew = !setOld;
                }
            }
        }
    }
}
