using System;

namespace BRITEREX.Menu.Trade.BondInsTrade
{
    /// <summary>
    /// View contract for spot trading screens; the presenter reports failures through it instead of
    /// throwing them to the caller.
    /// </summary>
    public interface ISpotBaseView
    {
        /// <summary>
        /// 异常抛出
        /// </summary>
        /// <param name="exception"></param>
        void SpotException(Exception exception);
    }
}
