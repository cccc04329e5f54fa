/*
 * One row of the kill history. Its two InitData overloads map a kill log (the prisoner's details,
 * blue icon) or a killed-by log (the killer's details, red icon) onto the same fields through
 * CommonUI. The fields are bound by child index in ConstructFromXML.
 */
using FairyGUI;
using manager;

namespace UI.altar
{
    public class UIKillDetail : GLabel
    {
        public FairyGUI.Controller killState;
        public FairyGUI.GTextField userName;
        public FairyGUI.GTextField level;
        public FairyGUI.GTextField killTime;
        public FairyGUI.GLabel player;

        public const string URL = "ui://xlk5z2alrpqg4";

        public UIKillDetail()
        {
        }

        public void InitData(nornera.proto.RoleKillLog info)
        {
            // A kill entry shows the prisoner's union tag, level, name and leader with a blue icon
            // background.
            CommonUI(info.prisonerUnionTag, info.prisonerLevel, info.prisonerName, info.killedTime, info.prisonerLeader);
            (player as UIPlayerIcon).BgColor = "blue";
        }

        public void InitData(nornera.proto.RoleKilledByLog info)
        {
            // A killed-by entry shows the killer's details with a red icon background.
            CommonUI(info.unionTag, info.userLevel, info.userName, info.killedTime, info.userLeader);
            (player as UIPlayerIcon).BgColor = "red";
        }

        /// <summary>
        /// Fills the level, the combined tag and name, the local kill time and the leader icon.
        /// </summary>
        private void CommonUI(string tag, int ulevel, string uname, int time,string leader)
        {
            UIUitls.Set(level, ulevel);
            UIUitls.Set(userName, GameUtils.FormatTagAndName(tag, uname));
            UIUitls.Set(killTime, GameUtils.FormatDateTimeLocal(time));
            (player as UIPlayerIcon).InitWithLeader(leader);
        }

        public static UIKillDetail CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIKillDetail).Namespace);
            return (UIKillDetail)UIPackage.CreateObject("altar", "KillDetail");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            killState = this.GetControllerAt(0);
            // These indexes must match the child order in the package component.
            userName = (FairyGUI.GTextField)this.GetChildAt(2);
            level = (FairyGUI.GTextField)this.GetChildAt(4);
            killTime = (FairyGUI.GTextField)this.GetChildAt(5);
            player = (FairyGUI.GLabel)this.GetChildAt(6);
        }
    }
}
