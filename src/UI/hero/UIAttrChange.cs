/*
 * Shows how one hero attribute changes between two qualities. InitWithAttr looks up the hero's
 * total attributes at white and at gold quality and sets the attribute icon on both sides. It then
 * writes each value, rounded to an integer, into the origin and target labels.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.hero;

namespace UI.hero
{
    public class UIAttrChange : GLabel
    {

        public const string URL = "ui://dko6z4f271zp2d";
        public static UIAttrChange CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.hero.UIAttrChange).Namespace);
			return (UIAttrChange)UIPackage.CreateObject("hero", "AttrChange");
}
        public GTextField attrOriginLabel;
        public GComponent targetIcon;
        public GTextField attrTargetLabel;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			attrOriginLabel = (GTextField)GetChildAt(1);
			targetIcon = (GComponent)GetChildAt(2);
			attrTargetLabel = (GTextField)GetChildAt(3);
}

/// <summary>
/// Both the child named icon and targetIcon must be UIHeroAttrIcon; otherwise the as cast gives
/// null and setting Attr throws. RoundToInt sends halves to the even number, so 12.5 shows 12 and
/// 13.5 shows 14.
/// </summary>
public void InitWithAttr(string speciality, string hid) {
        Params attrParams = HeroCommon.Inst.HeroTotalAttrParams(hid, nornera.proto.Hero.HeroQuality.QUALITY_WHITE);
        (GetChild("icon") as UIHeroAttrIcon).Attr = speciality;
        UIUitls.Set(attrOriginLabel, Mathf.RoundToInt(attrParams.GetFloat(speciality)));
		
        Params attrMaxParams = HeroCommon.Inst.HeroTotalAttrParams(hid, nornera.proto.Hero.HeroQuality.QUALITY_GOLD);
        (targetIcon as UIHeroAttrIcon).Attr = speciality;
        UIUitls.Set(attrTargetLabel, Mathf.RoundToInt( attrMaxParams.GetFloat(speciality)));
    }

	}
}
