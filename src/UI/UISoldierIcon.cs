/*
 * Soldier icon label. InitWithSid takes the icon from the soldier's Type and shows its Star count
 * as the title, while InitWithType sets only the icon and leaves the title unchanged.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI
{
    public class UISoldierIcon : GLabel
    {
        public UISoldierIcon() : base()
        {
        }

        public void InitWithSid(string sid)
        {
            config.Soldier soldier = config.Config.Inst.SoldierHash[sid];
            icon = UIUitls.IconPath("Soldiers", soldier.Type);
            title = soldier.Star.ToString();
        }

        public void InitWithType(string type)
        {
            icon = UIUitls.IconPath("Soldiers", type);
        }
    }
}
