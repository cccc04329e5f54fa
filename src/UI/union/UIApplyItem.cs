/*
 * Shows one alliance join application: the applicant's avatar, name, power, troops killed and how
 * long ago it was sent. It also binds accept and refuse buttons that send the matching command
 * with the application id. Both handlers are replaced on each init, so a reused row acts only on
 * the application it was last given.
 */
using data;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;

namespace UI.union
{
    public class UIApplyItem : GComponent
    {
        public GTextField powerLabel;
        public GTextField killPowerLabel;
        public GTextField timeLabel;
        public GButton acceptButton;
        public GTextField userNameLabel;
        public GButton refuseButton;
        public GLabel player;
        public const string URL = "ui://ndxf9vu1n5cs16";

        public static UIApplyItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIApplyItem).Namespace);
            return (UIApplyItem)UIPackage.CreateObject("union", "ApplyItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            powerLabel = (GTextField)GetChildAt(1);
            killPowerLabel = (GTextField)GetChildAt(2);
            timeLabel = (GTextField)GetChildAt(4);
            acceptButton = (GButton)GetChildAt(5);
            userNameLabel = (GTextField)GetChildAt(6);
            refuseButton = (GButton)GetChildAt(8);
            player = (GLabel)GetChildAt(9);
        }

        public void InitWithApply(int applyId, UserInfo applyUserInfo)
        {
            UnionApply data = Data.Inst.UnionApplyById(applyId);
            // The time comes from the application record and is shown as time passed, so a record
            // must exist for this id.
            UIUitls.Set(timeLabel, GameUtils.FormatPastTime(data.time));

            // Without user info only the time label is filled, and the other labels keep what they
            // showed before.
            if (applyUserInfo != null)
            {
                ((UIPlayerIcon)player).InitWithUserRole(applyUserInfo);
                UIUitls.Set(userNameLabel, applyUserInfo.userName);
                UIUitls.Set(powerLabel, applyUserInfo.power);
                UIUitls.Set(killPowerLabel, applyUserInfo.troopsKilled);
            }

            acceptButton.onClick.Set(() =>
            {
                Params parem = new Params();
                parem.Add("applyId", applyId);
                ControllerManager ctlM = GameSystem.Inst.GetManager<ControllerManager>();
                // Only the command is sent; this row does not remove itself or change its own
                // state.
                ctlM.SendCommand(CommandType.ACCEPT_APPLICATION, parem);
            });

            refuseButton.onClick.Set(() =>
            {
                Params parem = new Params();
                parem.Add("applyId", applyId);
                ControllerManager ctlM = GameSystem.Inst.GetManager<ControllerManager>();
                ctlM.SendCommand(CommandType.REFUSE_APPLICATION, parem);
            });
        }
    }
}
