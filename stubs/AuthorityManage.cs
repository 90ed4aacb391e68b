// Stand-in for the terminal's sign-in, menu permission and licence service. Menu permission comes
// from the operator's granted menus in the trading server stand-in's data; every licence item is
// refused, always.
using System.Linq;
using BRITEREX.Authority;

namespace StandIn
{
    public class AuthorityManage : IAuthorityManage
    {
        private readonly string[] grantedMenus;

        public AuthorityManage(string grantedMenus)
        {
            this.grantedMenus = (grantedMenus ?? "").Split(',').Select(m => m.Trim()).ToArray();
        }

        public bool MenuAuthorized(MenuNo menu)
        {
            return grantedMenus.Contains(((int)menu).ToString());
        }

        public LICInfo GetLICState(string item)
        {
            return new LICInfo { State = LICState.不满足 };
        }
    }
}
