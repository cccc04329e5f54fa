/*
 * Player row: InitWithData fills the avatar, name, power and troops killed from a UserInfo, and
 * makes the check button open that player's role view. The children are bound by index in
 * ConstructFromXML, with indices 0, 3 and 5 left unbound.
 */
using DG.Tweening;
using FairyGUI;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.main {
    public class UIUserInfoItem : GComponent {
        public GLabel userIcon;
        public GTextField userName;
        public GTextField powerLabel;
        public GTextField killPowerLabel;
        public GButton checkButton;
        public const string URL = "ui://cw6b9otjo1c41y";

        public static UIUserInfoItem CreateInstance() {
            manager.UIManager.Inst.AddPackage(typeof(UIUserInfoItem).Namespace);
            return (UIUserInfoItem)UIPackage.CreateObject("main", "UserInfoItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);

            userIcon = (GLabel)GetChildAt(1);
            userName = (GTextField)GetChildAt(2);
            powerLabel = (GTextField)GetChildAt(4);
            killPowerLabel = (GTextField)GetChildAt(6);
            checkButton = (GButton)GetChildAt(7);
        }

        public void InitWithData(UserInfo userInfo) {
            (userIcon as UIPlayerIcon).InitWithUserRole(userInfo);
            // Union members show as "[tag]name"; players without a union tag show the bare name.
            if (!string.IsNullOrEmpty(userInfo.unionTag)) {
                UIUitls.Set(userName,GameUtils.FormatStr("[{0}]{1}",userInfo.unionTag,userInfo.userName));
            } else {
                UIUitls.Set(userName,userInfo.userName);
            }
            UIUitls.Set(powerLabel,userInfo.power);
            UIUitls.Set(killPowerLabel,userInfo.troopsKilled);
            // Set replaces any earlier handler, so a row re-initialised with another user opens
            // that user's role view.
            checkButton.onClick.Set(delegate() {
                Params param=new Params();
                param.Add("roleUid",userInfo.uid);
                UIManager manager=GameSystem.Inst.GetManager<UIManager>();
                manager.OpenFull<role.RoleInfoView>(param);
            });
        }
    }
}
