/*
 * VIP button from the main package. It binds a red-dot controller, a level text and a nobility
 * upgrade flag image by index, and as a GButton it keeps the usual click behaviour.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.main {
    public class UIVipItem : GButton {
        public Controller redDotTip;
        public GTextField vipLevel;
        public GImage upNobilityFlag;
        public const string URL = "ui://cw6b9otjegsw45";

        public static UIVipItem CreateInstance() {
            manager.UIManager.Inst.AddPackage(typeof(UIVipItem).Namespace);
            return (UIVipItem)UIPackage.CreateObject("main", "VipItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);

            redDotTip = GetControllerAt(0);
            vipLevel = (GTextField)GetChildAt(1);
            upNobilityFlag = (GImage)GetChildAt(2);
        }
    }
}
