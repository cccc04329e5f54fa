/*
 * One row of UIChangeHero's skill list: an icon label, a name and a description bound by child
 * index. UIChangeHero's renderer casts skillIcon to UISkillIcon and fills all three fields.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.military
{
	public class UIHeroSkillItem : GComponent
	{
		public GLabel skillIcon;
		public GTextField skillName;
		public GTextField descLabel;
		public const string URL = "ui://czyl5vwehdad29";

		public static UIHeroSkillItem CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UIHeroSkillItem).Namespace);
			return (UIHeroSkillItem)UIPackage.CreateObject("military", "HeroSkillItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			skillIcon = (GLabel)this.GetChildAt(0);
			skillName = (GTextField)this.GetChildAt(1);
			descLabel = (GTextField)this.GetChildAt(2);
		}
	}
}
