namespace BRITEREX.Authority
{
    public enum LICState { 不满足, 满足 }

    public enum MenuNo { CNS_30002201_债券指令交易单产品交易 = 30002201 }

    /// <summary>
    /// The answer of the licence service for one licence item.
    /// </summary>
    public class LICInfo
    {
        public LICState State { get; set; }
    }

    /// <summary>
    /// Menu permission and licence service of the terminal.
    /// </summary>
    public interface IAuthorityManage
    {
        bool MenuAuthorized(MenuNo menu);

        LICInfo GetLICState(string item);
    }
}
