/*
 * Label that shows a nobility's icon from the Nobilitys folder, with its configured name as the
 * title.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI
{
    public class UINobilityIcon : GLabel
    {
        public UINobilityIcon() : base()
        {
        }

        public void InitWithNobility(string nid)
        {
            icon = UIUitls.IconPath("Nobilitys", nid);
            config.Nobility nobility = config.Config.Inst.NobilityHash[nid];
            title = nobility.Name;
        }
    }
}
