/*
 * A single row inside a troop list, switched by its controller between a hero page and a soldier
 * page and filled from config tables. UIRallyTroopItem.SetExtend takes these rows from a pool and
 * calls InitWithHero or InitWithSoldier on each.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;
using nornera.proto;
using config;

namespace UI.mass
{
	public class UITroopsInfoItem : GComponent
	{
		public Controller type;
		public GLabel soldierIcon;
		public GTextField soldierName;
		public GTextField soldierCount;
		public GLabel heroIcon;
		public GTextField heroName;
		public const string URL = "ui://acuy146azbx1r";

		public static UITroopsInfoItem CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UITroopsInfoItem).Namespace);
			return (UITroopsInfoItem)UIPackage.CreateObject("mass", "TroopsInfoItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			type = this.GetControllerAt(0);
			soldierIcon = (GLabel)this.GetChildAt(2);
			soldierName = (GTextField)this.GetChildAt(3);
			soldierCount = (GTextField)this.GetChildAt(4);
			heroIcon = (GLabel)this.GetChildAt(6);
			heroName = (GTextField)this.GetChildAt(8);
		}

		public void InitWithHero(BHero heroData)
		{
            // The page is switched first so that only the hero widgets are visible.
            type.SetSelectedPage("hero");

            (heroIcon as UIHeroIcon).InitWithDesignedHero(heroData.hid, heroData.level, heroData.star, UICommon.Inst.QualityString((int)heroData.quality));

			// The display name comes from the hero config keyed by hid, not from the BHero itself.
			config.Hero hero = Config.Inst.HeroHash[heroData.hid];
			UIUitls.Set(heroName, hero.Name);
		}

        public void InitWithSoldier(string sid, int count)
        {
            type.SetSelectedPage("soldier");

            // The soldier name is looked up in config by sid; the count is formatted through
            // FormatThousandNumber.
            config.Soldier soldier = Config.Inst.SoldierHash[sid];
            (soldierIcon as UISoldierIcon).InitWithSid(sid);
            UIUitls.Set(soldierName, soldier.Name);
            UIUitls.Set(soldierCount, GameUtils.FormatThousandNumber(count));
        }
    }
}
