/*
 * Shows the user's diamond count on a button and opens the shop in full view when it is clicked.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using data;
using manager;

namespace UI.main
{
    public class UIMainDiamondLabel : GButton
    {
        public GImage diamondIcon;
        public GLabel number;
        public const string URL = "ui://cw6b9otjbaq2ubm";

        /// <summary>
        /// Set to true by the first Init call, so later calls refresh the number without
        /// registering the click handler again.
        /// </summary>
        private bool isInit;

        public static UIMainDiamondLabel CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIMainDiamondLabel).Namespace);
            return (UIMainDiamondLabel)UIPackage.CreateObject("main", "MainDiamondLabel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            diamondIcon = (GImage)this.GetChildAt(2);
            number = (GLabel)this.GetChildAt(3);
        }

        /// <summary>
        /// Can be called repeatedly. Each call passes Data.Inst.User.diamond to UIUitls.Set for the
        /// number label.
        /// </summary>
        public void Init()
        {
            UIUitls.Set(number, Data.Inst.User.diamond);
            if (!isInit)
            {
                onClick.Set((context) =>
                    {
                        // Clicks that MultiTouchCheck flags for this input event are ignored and
                        // open nothing.
                        if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                        _openShopView();
                    });
            }
            isInit = true;
        }

        private void _openShopView()
        {
            manager.UIManager.Inst.OpenFull<UI.shop.ShopView>(new Params());
        }
    }
}
