/*
 * Label that loads its icon from one of four icon folders, chosen by which Init method is called.
 */
using FairyGUI;
using FairyGUI.Utils;
using config;

namespace UI
{
    public class UIResourceIcon : GLabel
    {
        public UIResourceIcon() : base()
        {
        }

        public void InitWithRid(string resourceId)
        {
            this.icon = UIUitls.IconPath("BasicResources", resourceId);
        }

        public void InitWithGid(string gid)
        {
            Goods goods = Config.Inst.GoodsHash[gid];
            // The local named icon hides the property, which is why the assignment uses this.icon;
            // goods with no icon name fall back to their id.
            string icon = string.IsNullOrEmpty(goods.Icon) ? gid : goods.Icon;
            this.icon = UIUitls.IconPath("Goods", icon);
        }

        public void InitWithNobility(string nid)
        {
            this.icon = UIUitls.IconPath("Nobilitys", nid);
        }

        public void InitWithOther(string name)
        {
            this.icon = UIUitls.IconPath("Others", name);
        }
    }
}
