/*
 * Shows one resource or item icon with an amount and opens an item info popup when tapped. Both
 * InitData overloads go through ClickEvent, which sets the icon and the click handler, and then
 * write the amount text.
 */
using FairyGUI;
using UI.components;
using manager;
using nornera.proto;

namespace UI.mail
{
    public class UIResourceItem : GComponent
    {
        public GLabel resourceIcon;
        public GLabel value;
        public const string URL = "ui://8r791umbgdi83f";

        public UIResourceItem()
        {
        }

        public static UIResourceItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIResourceItem).Namespace);
            return (UIResourceItem)UIPackage.CreateObject("mail", "ResourceItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            resourceIcon = (GLabel)GetChildAt(0);
            value = (GLabel)GetChildAt(1);
        }

        /// <summary>
        /// The long amount is narrowed to int before FormatNumber; loseRes prefixes a minus sign,
        /// so 1500 lost shows "-" followed by the formatted 1500.
        /// </summary>
        public void InitData(string tid, long _value, bool loseRes = false)
        {
            ClickEvent(tid);
            if (loseRes)
            {
                UIUitls.Set(this.value, "-" + GameUtils.FormatNumber((int)_value));
            }
            else
            {
                UIUitls.Set(this.value, GameUtils.FormatNumber((int)_value));
            }
        }

        /// <summary>
        /// Writes a preformatted amount directly, without number formatting.
        /// </summary>
        public void InitData(string tid, string _value)
        {
            ClickEvent(tid);

            value.text = _value;
        }

        private void ClickEvent(string tid)
        {
            (resourceIcon as UIResourceIcon).InitWithRid(tid);

            // Set replaces the previous handler, so reinitialising the item with a new tid does
            // not open two popups; the popup is placed relative to the icon.
            this.onClick.Set(() => 
            {
                var thingPopup = UI.components.UIThingInfoPop.CreateInstance();
                thingPopup.InitWithTid(tid, true);
                UIManager.Inst.PopupV(thingPopup, resourceIcon);
            });
        }
    }
}
