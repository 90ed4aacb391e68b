/*
 * Declares the presenter operations for bond trading: placing an order with a parameter config and
 * owning form, marking instruments as new or old, and starting asynchronous data loading.
 */
using BRITEREX.BizControl.Bond;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BRITEREX.Menu.Trade.BondInsTrade
{
    /// <summary>
    /// Order returns a list of RetrunOrder results, and its isAdvise flag defaults to false when
    /// callers omit it.
    /// </summary>
    public interface ITradePresenter
    {
        /// <summary>
        /// 下单
        /// </summary>
        /// <param name="orderInput"></param>
        /// <returns></returns>
        List<RetrunOrder> Order(OrderIn orderInput, ComSpotParamConfig Param, Form localForm, bool isAdvise = false);

        /// <summary>
        /// 更新标的新债，是否上次报过
        /// </summary>
        void UpdateInsNewFlags(List<int> insNoList, bool setOld);

        /// <summary>
        /// 异步加载标的以及黑名单列表
        /// </summary>
        void AsyncInit();
    }
}
