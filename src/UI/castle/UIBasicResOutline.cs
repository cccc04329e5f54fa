/*
 * Outline row for one city resource, showing its icon, the amount held, the protection value and
 * the production rate.
 */
using FairyGUI;
using FairyGUI.Utils;
using UI;
using UnityEngine;

namespace UI.castle
{
    public class UIBasicResOutline : GLabel
    {
        public GLabel resIcon;
        public GTextField available;
        public GTextField protection;
        public GTextField production;
        public const string URL = "ui://dgb1cygikgvj1l";

        public UIBasicResOutline()
        {
        }

        public void InitWithId(string resId)
        {
            (resIcon as UIResourceIcon).InitWithRid(resId);
            // Protection uses the total over all resources, not a value for this resource.
            UIUitls.Set(available, UICommon.Inst.GetCityResById(resId));
            UIUitls.Set(protection, BuildingCommon.Inst.TotalResourceProtection());
            int prodRate = BuildingCommon.Inst.TotalResourceProductionRate(resId);
            // The rate is formatted with thousand separators and placed into the localized rate
            // text.
            UIUitls.Set(production, Locale.Text(LocaleKey.Common_timeRate, GameUtils.FormatThousandNumber(prodRate)));
        }

        public static UIBasicResOutline CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIBasicResOutline).Namespace);
            return (UIBasicResOutline)UIPackage.CreateObject("castle", "BasicResOutline");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.resIcon = (GLabel)this.GetChildAt(0);
            this.available = (GTextField)this.GetChildAt(2);
            this.protection = (GTextField)this.GetChildAt(4);
            this.production = (GTextField)this.GetChildAt(6);
        }
    }
}
