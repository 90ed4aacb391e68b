/*
 * Keeps the trading screen's settings as XML files written by XmlSerializer, one file per key.
 * Read returns a fresh object with the property-initializer defaults when no file exists, and
 * otherwise deserializes the file. Save creates the folder if needed and overwrites the file.
 * Neither method uses the instance it is called on, so any instance can read or save for any key.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace BRITEREX.BizControl.Bond
{
    public enum ComPriceTypeParam { 五档价1, 一档价1, 最新价1 }

    public enum RiskControlOrderParam { 默认计算勾选, 默认计算不勾选 }

    public enum RiskCursorParam { 专项持仓, 普通持仓 }

    /// <summary>
    /// The trading screen's remembered settings, one file per key in the "settings" folder beside
    /// the program.
    /// </summary>
    public class ComSpotParamConfig
    {
        /// <summary>Tabs shown: 1 pending, 3 entrusts, 4 deals.</summary>
        public bool[] CheckBoxChecked1 { get; set; } = { true, true, true, true, true };
        public bool BeforeEntrustOrder { get; set; } = true;
        public bool EntrustNeedTps { get; set; } = true;
        public bool BeforeCancelOrder { get; set; } = true;
        public bool CancelEntrustNeedTps { get; set; } = true;
        public bool ChangeOrderNeedTips { get; set; } = true;
        public bool StrategyOperateNeedTps { get; set; } = true;
        public bool DoubleCancelOrder { get; set; } = true;
        public bool IsShowPendingAlgo { get; set; }
        public bool IsShowEntrustAlgo { get; set; }
        public bool IsShowDealAlgo { get; set; }
        public bool IsFilterByAssetCombiSelect { get; set; } = true;
        public bool ShowSelfStockPanel { get; set; }
        public ComPriceTypeParam EntrustBuyDefaultPrice { get; set; } = ComPriceTypeParam.一档价1;
        public ComPriceTypeParam EntrustSellDefaultPrice { get; set; } = ComPriceTypeParam.一档价1;
        public RiskControlOrderParam RiskControlDefaultCal { get; set; }
        public RiskCursorParam RiskDefaultPosition { get; set; }

        /// <summary>
        /// The folder is resolved against the application base directory, not the current working
        /// directory.
        /// </summary>
        public static string Folder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings"); }
        }

        /// <summary>
        /// The settings saved under key, or the defaults when none were saved.
        /// </summary>
        public ComSpotParamConfig Read(string key)
        {
            // The key becomes the file name as it is, so key "A" maps to settings\A.xml.
            var file = Path.Combine(Folder, key + ".xml");
            // With no saved file, the caller gets every default set above, such as 一档价1 for both
            // default prices and all five tabs shown.
            if (!File.Exists(file)) return new ComSpotParamConfig();
            using (var stream = File.OpenRead(file))
                return (ComSpotParamConfig)new XmlSerializer(typeof(ComSpotParamConfig)).Deserialize(stream);
        }

        public void Save(ComSpotParamConfig config, string key)
        {
            // CreateDirectory does nothing when the folder already exists; it is needed before the
            // first save, because File.Create cannot create folders.
            Directory.CreateDirectory(Folder);
            // File.Create truncates an existing file, so each save replaces the whole file for
            // that key.
            using (var stream = File.Create(Path.Combine(Folder, key + ".xml")))
                new XmlSerializer(typeof(ComSpotParamConfig)).Serialize(stream, config);
        }
    }
}
