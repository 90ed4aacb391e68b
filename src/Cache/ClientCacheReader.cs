/*
 * Wraps each reference table that the server answers into a typed lookup table; every table is a
 * list scanned in order by a key predicate. ClientCacheReader fills all six tables once, in its
 * constructor, so they hold a snapshot and never see later server changes. Lookups answer the
 * first matching row, or null when none matches. The one-argument CombiTable.GetPK is the
 * exception and throws instead.
 */
using System;
using System.Collections.Generic;
using BRITEREX.DataService;

namespace BRITEREX.Cache
{
    /// <summary>
    /// One table of the client's reference data cache.
    /// </summary>
    public class CacheTable<T>
    {
        private readonly List<T> rows;

        public CacheTable(List<T> rows)
        {
            this.rows = rows;
        }

        /// <summary>
        /// List.Find returns the first match in list order, so with duplicate keys the earlier row
        /// wins; no match gives default(T), which is null for these row classes.
        /// </summary>
        protected T Find(Predicate<T> match)
        {
            return rows.Find(match);
        }
    }

    public class CombiTable : CacheTable<Combi>
    {
        public CombiTable(List<Combi> rows) : base(rows) { }

        public Combi GetPK(int combiId)
        {
            // This form always throws for a missing combi; callers that want null must call the
            // two-argument overload with false.
            return GetPK(combiId, true);
        }

        /// <summary>
        /// The combi; a missing one throws when throwIfMissing is set and answers null otherwise.
        /// </summary>
        public Combi GetPK(int combiId, bool throwIfMissing)
        {
            var combi = Find(c => c.CombiId == combiId);
            // Example: with no combi 7, GetPK(7, false) gives null, while GetPK(7) throws
            // KeyNotFoundException with a message that contains 7.
            if (combi == null && throwIfMissing) throw new KeyNotFoundException("组合" + combiId + "不存在");
            return combi;
        }
    }

    public class FundTable : CacheTable<Fund>
    {
        public FundTable(List<Fund> rows) : base(rows) { }

        public Fund GetPK(int fundId) { return Find(f => f.FundId == fundId); }
    }

    public class AssetTable : CacheTable<Asset>
    {
        public AssetTable(List<Asset> rows) : base(rows) { }

        public Asset GetPK(int assetId) { return Find(a => a.AssetId == assetId); }
    }

    public class StockTable : CacheTable<Stock>
    {
        public StockTable(List<Stock> rows) : base(rows) { }

        /// <summary>
        /// A code alone is no key here: a row listed under MarketType.Sh is not found when asked
        /// with MarketType.Sz.
        /// </summary>
        public Stock GetPK(string stockCode, int marketNo) { return Find(s => s.StockCode == stockCode && s.MarketNo == marketNo); }
    }

    public class EntrustDirectionTable : CacheTable<EntrustDirection>
    {
        public EntrustDirectionTable(List<EntrustDirection> rows) : base(rows) { }

        public EntrustDirection GetPK(int directionId) { return Find(d => d.EntrustDirectionId == directionId); }
    }

    public class FundParamTable : CacheTable<FundParam>
    {
        public FundParamTable(List<FundParam> rows) : base(rows) { }

        /// <summary>
        /// All three parts must match, so a parameter set for another company or fund is not
        /// returned.
        /// </summary>
        public FundParam GetPK(int paramNo, int companyId, int fundId)
        {
            return Find(p => p.ParamNo == paramNo && p.CompanyId == companyId && p.FundId == fundId);
        }
    }

    public interface IClientCacheReader
    {
        CombiTable Combi { get; }
        FundTable Fund { get; }
        AssetTable Asset { get; }
        StockTable Stock { get; }
        EntrustDirectionTable EntrustDirectionDefine { get; }
        FundParamTable FundParamValue { get; }
    }

    /// <summary>
    /// The reference data, loaded from the trading server at start.
    /// </summary>
    public class ClientCacheReader : IClientCacheReader
    {
        /// <summary>
        /// Each table is filled by one unfiltered Query, so DataBaseAdapter must already be
        /// connected. Nothing here reloads a table afterwards.
        /// </summary>
        public ClientCacheReader(DataBaseAdapter server)
        {
            Combi = new CombiTable(server.Query<Combi>());
            Fund = new FundTable(server.Query<Fund>());
            Asset = new AssetTable(server.Query<Asset>());
            Stock = new StockTable(server.Query<Stock>());
            EntrustDirectionDefine = new EntrustDirectionTable(server.Query<EntrustDirection>());
            FundParamValue = new FundParamTable(server.Query<FundParam>());
        }

        public CombiTable Combi { get; private set; }
        public FundTable Fund { get; private set; }
        public AssetTable Asset { get; private set; }
        public StockTable Stock { get; private set; }
        public EntrustDirectionTable EntrustDirectionDefine { get; private set; }
        public FundParamTable FundParamValue { get; private set; }
    }
}
