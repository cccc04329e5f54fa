/*
 * Player header widget from the main package. It binds the avatar, level-up effect, VIP and
 * nobility buttons, level, power icon and value, red tip and info group by child index, with no
 * behaviour of its own.
 */
using DG.Tweening;
using FairyGUI;
using nornera.proto;
using UnityEngine;

namespace UI.main {
    public class UIUserHeadInfo : GComponent {
        public GLabel userIcon;
        public GGraph upgradeEffect;
        public UIVipItem vipButton;
        public GTextField userLevel;
        public GLoader powerIcon;
        public GTextField powerValue;
        public UINobilityItem nobilityButton;
        public GLabel redTip;
        public GGroup userInfoGroup;
        public const string URL = "ui://cw6b9otjn3t350";

        public static UIUserHeadInfo CreateInstance() {
            manager.UIManager.Inst.AddPackage(typeof(UIUserHeadInfo).Namespace);
            return (UIUserHeadInfo)UIPackage.CreateObject("main", "UserHeadInfo");
        }

        /// <summary>
        /// Children 0, 4 and 8 are not bound. vipButton and nobilityButton are cast to their own
        /// component classes, so the layout must create those types at indices 3 and 9.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);

            userIcon = (GLabel)GetChildAt(1);
            upgradeEffect = (GGraph)GetChildAt(2);
            vipButton = (UIVipItem)GetChildAt(3);
            userLevel = (GTextField)GetChildAt(5);
            powerIcon = (GLoader)GetChildAt(6);
            powerValue = (GTextField)GetChildAt(7);
            nobilityButton = (UINobilityItem)GetChildAt(9);
            redTip = (GLabel)GetChildAt(10);
            userInfoGroup = (GGroup)GetChildAt(11);
        }
    }
}
