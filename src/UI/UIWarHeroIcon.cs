/*
 * Battle-result icon label that is filled as a hero, soldier or monster. Each initializer sets the
 * icon path, the color controller and the iconType page that picks the layout. Heroes and soldiers
 * also set the star controller, and their data comes from Config lookups by id.
 */
using FairyGUI;
using UnityEngine;
using config;
using nornera.proto;

namespace UI
{
	public class UIWarHeroIcon : GLabel
	{
		public UIWarHeroIcon()
		{
		}

		public void InitWithHero(string hid, int heroStar, int heroLevel, BattleResultSide.HeroQuality quality)
		{
			(GetChild("attrIcon") as UIHeroAttrIcon).Attr = Config.Inst.HeroHash[hid].Speciality;
			icon = UIUitls.IconPath("Heros/Body", hid);
			title = heroLevel.ToString();
			var color = GetController("color");
			// Quality values other than the five listed leave the color page as it was.
			switch (quality)
			{
			case BattleResultSide.HeroQuality.QUALITY_WHITE: color.selectedPage = "white";break;
			case BattleResultSide.HeroQuality.QUALITY_GREEN: color.selectedPage = "green";break;
			case BattleResultSide.HeroQuality.QUALITY_BLUE: color.selectedPage = "blue";break;
			case BattleResultSide.HeroQuality.QUALITY_PURPLE: color.selectedPage = "purple";break;
			case BattleResultSide.HeroQuality.QUALITY_GOLD: color.selectedPage = "gold";break;
			}
			// Star counts are one-based, so 3 stars selects controller index 2.
			GetController("star").selectedIndex = heroStar - 1;
			GetController("iconType").selectedPage = "hero";
		}

		public void InitWithSoldier(string sid)
		{
			var soldier = Config.Inst.SoldierHash[sid];
			icon = UIUitls.IconPath("Soldiers", soldier.Type);
			GetController("star").selectedIndex = soldier.Star - 1;
			GetController("color").selectedPage = "default";
			GetController("iconType").selectedPage = "soldier";
		}

		public void InitWithMonster(string mid, int level)
		{
			icon = UIUitls.IconPath("Monsters", mid);
			title = level.ToString();
			// Monsters set no star page, so the star controller keeps whatever page it had.
			GetController("color").selectedPage = "default";
			GetController("iconType").selectedPage = "monster";
		}
	}
}
