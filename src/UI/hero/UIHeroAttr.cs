/*
 * Label for one hero attribute. SetAttrValue sets both the icon's attribute and the rounded value,
 * while SetValue updates only the value.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.hero;

namespace UI.hero
{
    public class UIHeroAttr : GLabel
    {

        public const string URL = "ui://dko6z4f2igio1p";
        public static UIHeroAttr CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.hero.UIHeroAttr).Namespace);
			return (UIHeroAttr)UIPackage.CreateObject("hero", "HeroAttr");
}
        public GLabel label;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			label = (GLabel)GetChildAt(2);
}

        /// <summary>
        /// The child named icon must be a UIHeroAttrIcon, or setting Attr throws. The value is
        /// rounded to an int, so 7.6 becomes 8.
        /// </summary>
        public void SetAttrValue(string attr, float value) {
            (GetChild("icon") as UIHeroAttrIcon).Attr = attr;
            UIUitls.Set(label,  Mathf.RoundToInt(value));
        }

        public void SetValue(float value) {
            UIUitls.Set(label, Mathf.RoundToInt(value));
        }
	}
}
