namespace BRITEREX.Menu.Trade.BondInsTrade
{
    /// <summary>
    /// Trade view adds warning, error and tip messages to the shared exception channel.
    /// </summary>
    public interface ITradeView : ISpotBaseView
    {
        /// <summary>
        /// 警告消息显示出来
        /// </summary>
        /// <param name="msg"></param>
        void ShowWarningMsg(string msg);

        /// <summary>
        /// 错误消息显示出来
        /// </summary>
        /// <param name="msg"></param>
        void ShowErrorMsg(string msg);

        void ShowTipMsg(string msg);
    }
}
