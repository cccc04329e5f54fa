/*
 * Shows one thing with an amount. InitData picks the "res" page with thingIcon for resources, or
 * the "other" page with goodItem for anything else. It then sets the amount text and a click that
 * opens the thing's info popup.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.mail
{
    public class UIThingItem : GComponent
    {
        public Controller typeState;
        public GLabel thingIcon;
        public GLabel value;
        public GLabel goodItem;
        public const string URL = "ui://8r791umbt5sb38";

        public UIThingItem()
        {
        }

        public static UIThingItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIThingItem).Namespace);
            return (UIThingItem) UIPackage.CreateObject("mail", "ThingItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.typeState = this.GetControllerAt(0);
            this.thingIcon = (GLabel) this.GetChildAt(0);
            this.value = (GLabel) this.GetChildAt(1);
            this.goodItem = (GLabel) this.GetChildAt(2);
        }

        /// <summary>
        /// _value is narrowed to int before formatting. addSymbol only matters for resources,
        /// adding a leading "+"; non-resources always get "×" before the number.
        /// </summary>
        public void InitData(string tid, long _value, bool addSymbol = false)
        {
            if (config.Config.Inst.ResourceHash.Contains(tid))
            {
                this.typeState.SetSelectedPage("res");
                (this.thingIcon as UIThingIcon).InitWithTid(tid);
                if (addSymbol)
                {
                    UIUitls.Set(this.value, "+" + GameUtils.FormatNumber((int)_value));
                }
                else
                {
                    UIUitls.Set(this.value, GameUtils.FormatNumber((int)_value));
                }
            }
            else
            {
                this.typeState.SetSelectedPage("other");
                (this.goodItem as UIThingIcon).InitWithTid(tid);
                UIUitls.Set(this.value, "×" + GameUtils.FormatNumber((int)_value));
                (this.goodItem as UIThingIcon).SetTitleScale(1.6f);
            }
            // Set replaces the previous click handler when the item is reused. The popup is
            // anchored at thingIcon even when goodItem is the icon shown.
            this.onClick.Set(() =>
            {
                UI.components.UIThingInfoPop pop = UI.components.UIThingInfoPop.CreateInstance();
                pop.InitWithTid(tid, true);
                manager.UIManager.Inst.PopupV(pop, this.thingIcon);
            });
        }
    }
}
