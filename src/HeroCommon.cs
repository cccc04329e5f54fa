/*
 * Answers questions about a hero's state by combining player-owned hero records from `Data.Inst`
 * with per-hero config tables from `Config.Inst`. The questions cover ownership, fragments, level,
 * star, skills, upgrade readiness and attribute totals. Attribute methods add a level row scaled
 * by a quality rate to a star row and the leading sub-star rows of that star. They return `Params`
 * with the keys develop, assist, military and leadership, and the skill effect, buff and score
 * methods build on those totals. Several checks return 1 or 0 as an int instead of a bool.
 */
using nornera.proto;
using UnityEngine;
using System;
using System.Collections.Generic;
using config;
using data;
using UI;
using Hero = nornera.proto.Hero;

public class HeroCommon
{
	/// <summary>
	/// Created on the first read of `Inst`; the class keeps no other state, so every method reads
	/// fresh data on each call.
	/// </summary>
	private static HeroCommon _instance;

	public static HeroCommon Inst {
		get {
			if (_instance == null) {
				_instance = new HeroCommon ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// A hero with no fragment record counts as 0 fragments.
	/// </summary>
	public int HeroFragmentNumber(string hid) {
		HeroFragment heroFragment = Data.Inst.HeroFragmentByHid (hid);
		if (heroFragment != null) {
			return heroFragment.number;
		}
		return 0;			
	}

	public int HeroIsExist(string hid) {
		Hero hero = Data.Inst.HeroByHid (hid);
		if (hero != null) {
			return 1;
		} else {
			return 0;
		}
	}

	public int HeroLevel(string hid) {
		Hero hero = Data.Inst.HeroByHid (hid);
		if (hero != null) {
			return hero.level;
		}
		return 0;
	}

	public int HeroStar(string hid) {
		Hero hero = Data.Inst.HeroByHid (hid);
		if (hero != null) {
			return hero.star;
		}
		return 0;
	}

	/// <summary>
	/// An owned hero's runtime quality is converted to text by `UICommon`; an unowned hero falls
	/// back to the quality string configured for hid.
	/// </summary>
	public string HeroQuality(string hid) {
		Hero hero = Data.Inst.HeroByHid (hid);
		if (hero != null) {
			return UICommon.Inst.QualityString((int)hero.quality);
		}
		return Config.Inst.HeroHash[hid].Quality;
	}

	/// <summary>
	/// Gives 1 only for a hero not yet owned whose fragments reach the summon threshold. With a
	/// threshold of 30, holding exactly 30 gives 1, while an owned hero gives 0 whatever its
	/// fragment count.
	/// </summary>
	public int HeroFragemntIsReach(string hid) {
		HeroFragment heroFragment = Data.Inst.HeroFragmentByHid (hid);
		Hero hero = Data.Inst.HeroByHid (hid);
		int need = Config.Inst.Constants.SummonNeedFragmentNum;
		if(hero == null && heroFragment != null && heroFragment.number >= need) {
			return 1;
		}
		return 0;
	}

	public bool HeroIsLeader(string hid) {
		return Data.Inst.UserRole.leader.Equals (hid);
	}

	/// <summary>
	/// Keeps config order, which matters because callers treat position i in this list as sub-star
	/// i+1 of that star. If no row has the given Star, the list is empty.
	/// </summary>
	public List<HeroUpSubStar> HeroUpSubStarByStar(string hid, int star) {
		List<HeroUpSubStar> list = new List<HeroUpSubStar> ();
		foreach (HeroUpSubStar heroUpSubStar in Config.Inst.HeroUpSubStarHashList[hid].Array) {
			if (heroUpSubStar.Star == star) {
				list.Add (heroUpSubStar);
			}
		}
		return list;
	}

	/// <summary>
	/// A star of 0 or below means the owned hero's current star. For an unowned hero the passed
	/// value stays, so rows whose Star equals it are counted.
	/// </summary>
	public int HeroSubStarSize(string hid, int star = 0) {
		if (star <= 0) {
			Hero hero = Data.Inst.HeroByHid (hid);
			if (hero != null) {
				star = hero.star;
			}
		}
		List<HeroUpSubStar> list = HeroUpSubStarByStar (hid, star);
		return list.Count;

	}

	/// <summary>
	/// The star row count doubles as the top star. `HeroUpgradeMaxStar` reads the same table and
	/// gives the same number.
	/// </summary>
	public int HeroStarSize(string hid) {
		return Config.Inst.HeroUpStarHashList [hid].Array.Count;
	}

	/// <summary>
	/// Full means the top star with every sub-star of it filled. With 5 star rows and 3 sub-star
	/// rows at star 5, a hero at star 5 and subStar 3 is full. An unowned hero is never full.
	/// </summary>
	public bool HeroStarIsFull(string hid) {
		Hero hero = Data.Inst.HeroByHid (hid);
		if (hero != null && hero.star == HeroStarSize (hid) && hero.subStar == HeroSubStarSize (hid, hero.star)) {
			return true;
		}
		return false;
	}
        
	/// <summary>
	/// One upgrade row per level, and level N reads row N-1.
	/// </summary>
	public int HeroUpgradeMaxLevel(string hid) {
		return Config.Inst.HeroUpgradeHashList [hid].Array.Count;
	}

	public int HeroUpgradeMaxStar(string hid) {
		return Config.Inst.HeroUpStarHashList [hid].Array.Count;
	}

	/// <summary>
	/// Passing white, the default, means "use the hero's own quality"; any other value overrides it
	/// for the level part only. Leadership comes only from the star addon, because the level rows
	/// add just develop, assist and military. An unowned hero gets all zeros.
	/// </summary>
	public Params HeroTotalAttrParams(string hid, 
		Hero.HeroQuality quality = Hero.HeroQuality.QUALITY_WHITE) {
		float develop = 0f;
		float assist = 0f;
		float military = 0f;
		float leadership = 0f;

		Hero hero = Data.Inst.HeroByHid (hid);
		if (hero != null) {
			// base
			if (hero.level > 0 && hero.level <= HeroUpgradeMaxLevel (hid)) {
				HeroUpgrade heroUpgrade = Config.Inst.HeroUpgradeHashList [hid] [hero.level - 1];
				Hero.HeroQuality q = (quality == Hero.HeroQuality.QUALITY_WHITE ? hero.quality : quality);
				// `HeroQualityRate` gives 0 for white, so a white hero's level rows add nothing.
				// For example, Develop 100 at a rate of 1.2 adds 120.
				float rate = HeroQualityRate (q);

				develop += heroUpgrade.Develop * rate;
				assist += heroUpgrade.Assist * rate;
				military += heroUpgrade.Military * rate;
			}
			// star
			Params curStarAddon = HeroCurStarAddon(hid);
			develop += curStarAddon.GetFloat ("develop");
			assist += curStarAddon.GetFloat ("assist");
			military += curStarAddon.GetFloat ("military");
			leadership += curStarAddon.GetFloat ("leadership");
		}

		return new Params {
			{ "develop", develop },
			{ "assist", assist },
			{ "military", military },
			{ "leadership", leadership }
		};
	}

	/// <summary>
	/// Both star and subStar default to -1, which means "take it from the owned hero". Passing both
	/// allows a total for a hero the player does not own. The result is star row hStar-1 plus the
	/// first hSubStar sub-star rows of that star. For example, star 2 with subStar 2 adds row 1 and
	/// sub-star rows 0 and 1 of star 2.
	/// </summary>
	public Params HeroCurStarAddon(string hid, int star=-1, int subStar=-1) {
		float develop = 0f;
		float assist = 0f;
		float military = 0f;
		float leadership = 0f;
		Hero hero = Data.Inst.HeroByHid (hid);
		if (hero != null ||
			(star != -1 && subStar != -1)) {
			int hStar = star == -1 ? hero.star : star;
			int hSubStar = subStar == -1 ? hero.subStar : subStar;

			// star
			if (hStar > 0 && hStar <= HeroUpgradeMaxStar(hid)) {
				HeroUpStar heroUpStar = Config.Inst.HeroUpStarHashList [hid] [hStar - 1];
				develop += heroUpStar.DevelopAddon;
				assist += heroUpStar.AssistAddon;
				military += heroUpStar.MilitaryAddon;
				leadership += heroUpStar.LeadershipAddon;
			}

			// subStar
			List<HeroUpSubStar> list = HeroUpSubStarByStar(hid, hStar);
			// A subStar above the number of rows for this star adds no sub-star addon at all
			// rather than being capped.
			if (hSubStar > 0 && hSubStar <= list.Count) {
				for (int i = 0; i < hSubStar; i++) {
					HeroUpSubStar hUpSubStar = list [i];
					develop += hUpSubStar.DevelopAddon;
					assist += hUpSubStar.AssistAddon;
					military += hUpSubStar.MilitaryAddon;
					leadership += hUpSubStar.LeadershipAddon;
				}
			}
		}
		return new Params {
			{ "develop", develop },
			{ "assist", assist },
			{ "military", military },
			{ "leadership", leadership }
		};
	}

	// 当前星、全部子星属性
	public Params HeroFullStarAttrAddon(string hid, int star) {
		float develop = 0f;
		float assist = 0f;
		float military = 0f;
		float leadership = 0f;
		// An owned hero is required even though only the passed star is used; an unowned hero
		// gives zeros.
		Hero hero = Data.Inst.HeroByHid (hid);
		if (hero != null) {
			// star
			if (star > 0 && star <= HeroUpgradeMaxStar(hid)) {
				HeroUpStar heroUpStar = Config.Inst.HeroUpStarHashList [hid] [star - 1];
				develop += heroUpStar.DevelopAddon;
				assist += heroUpStar.AssistAddon;
				military += heroUpStar.MilitaryAddon;
				leadership += heroUpStar.LeadershipAddon;

			}
			// subStar
			List<HeroUpSubStar> list = HeroUpSubStarByStar (hid, star);
			foreach (HeroUpSubStar subStarInfo in list) {
				develop += subStarInfo.DevelopAddon;
				assist += subStarInfo.AssistAddon;
				military += subStarInfo.MilitaryAddon;
				leadership += subStarInfo.LeadershipAddon;
			}
		}
		return new Params {
			{ "develop", develop },
			{ "assist", assist },
			{ "military", military },
			{ "leadership", leadership }
		};
	}

	/// <summary>
	/// Works purely from config, using the configured quality rather than any owned hero, so it
	/// gives stats for any level, star and subStar of a configured hero.
	/// </summary>
	public Params GetHeroAttrParams(string hid, int level, int star, int subStar) {
		float develop = 0f;
		float assist = 0f;
		float military = 0f;
		float leadership = 0f;
		config.Hero heroConfig = Config.Inst.HeroHash[hid];
		if (level > 0 && level <= HeroUpgradeMaxLevel (hid)) {
			HeroUpgrade heroUpgrade = Config.Inst.HeroUpgradeHashList [hid] [level - 1];
			Hero.HeroQuality quality = HeroQualityToData (heroConfig.Quality);
			float rate = HeroQualityRate (quality);

			develop += heroUpgrade.Develop * rate;
			assist += heroUpgrade.Assist * rate;
			military += heroUpgrade.Military * rate;
		}
		// star
		if (star > 0 && star <= HeroUpgradeMaxStar(hid)) {
			HeroUpStar heroUpStar = Config.Inst.HeroUpStarHashList [hid] [star - 1];
			develop += heroUpStar.DevelopAddon;
			assist += heroUpStar.AssistAddon;
			military += heroUpStar.MilitaryAddon;
			leadership += heroUpStar.LeadershipAddon;
		}
		// subStar
		List<HeroUpSubStar> list = HeroUpSubStarByStar(hid, star);
		if (subStar > 0 && subStar <= list.Count) {
			for (int i = 0; i < subStar; i++) {
				HeroUpSubStar hUpSubStar = list [i];
				develop += hUpSubStar.DevelopAddon;
				assist += hUpSubStar.AssistAddon;
				military += hUpSubStar.MilitaryAddon;
				leadership += hUpSubStar.LeadershipAddon;
			}
		}

		return new Params {
			{ "develop", develop },
			{ "assist", assist },
			{ "military", military },
			{ "leadership", leadership }
		};
	}

	/// <summary>
	/// White, and any value not listed, give a rate of 0.
	/// </summary>
	public float HeroQualityRate(Hero.HeroQuality quality) {
		float rate = 0f;
		switch(quality) {
		case Hero.HeroQuality.QUALITY_GREEN :
			rate = Config.Inst.Constants.HeroGreenRate;
			break;
		case Hero.HeroQuality.QUALITY_BLUE :
			rate = Config.Inst.Constants.HeroBlueRate;
			break;
		case Hero.HeroQuality.QUALITY_PURPLE :
			rate = Config.Inst.Constants.HeroPurpleRate;
			break;
		case Hero.HeroQuality.QUALITY_GOLD :
			rate = Config.Inst.Constants.HeroGoldRate;
			break;
		}
		return rate;
	}

	/// <summary>
	/// The inverse of `HeroQualityToData`; an unmatched value gives an empty string.
	/// </summary>
	public string HeroQualityToConfig(Hero.HeroQuality quality) {
		string result = string.Empty;
		switch(quality) {
		case Hero.HeroQuality.QUALITY_WHITE :
			result = "white";
			break;
		case Hero.HeroQuality.QUALITY_GREEN :
			result = "green";
			break;
		case Hero.HeroQuality.QUALITY_BLUE :
			result = "blue";
			break;
		case Hero.HeroQuality.QUALITY_PURPLE :
			result = "purple";
			break;
		case Hero.HeroQuality.QUALITY_GOLD :
			result = "gold";
			break;			
		}
		return result;
	}

	/// <summary>
	/// Matching is case-sensitive, and unknown strings give white.
	/// </summary>
	public Hero.HeroQuality HeroQualityToData(string quality) {
		Hero.HeroQuality qual = Hero.HeroQuality.QUALITY_WHITE;
		switch(quality) {
		case "white" :
			qual = Hero.HeroQuality.QUALITY_WHITE;
			break;
		case "green" :
			qual = Hero.HeroQuality.QUALITY_GREEN;
			break;
		case "blue" :
			qual = Hero.HeroQuality.QUALITY_BLUE;
			break;
		case "purple" :
			qual = Hero.HeroQuality.QUALITY_PURPLE;
			break;
		case "gold" :
			qual = Hero.HeroQuality.QUALITY_GOLD;
			break;
		}
		return qual;
	}

	/// <summary>
	/// Power is the upgrade row Power times the quality rate, plus the star row Power, truncated by
	/// the int cast. For example, 200 × 1.5 + 50 gives 350. Level and star index rows directly with
	/// no range check, so both must be at least 1.
	/// </summary>
	public int GetHeroPower(string hid, string quality, int level, int star) {
		HeroUpgrade heroUpgrade = Config.Inst.HeroUpgradeHashList [hid] [level - 1];
		HeroUpStar heroUpStar = Config.Inst.HeroUpStarHashList [hid] [star - 1];

		return (int)(heroUpgrade.Power * HeroQualityRate (HeroQualityToData (quality)) + heroUpStar.Power);
	}

	/// <summary>
	/// Same formula, using the owned hero found by numeric id; 0 if there is none.
	/// </summary>
	public int GetHeroPower(int _heroId) {
		var heroData = Data.Inst.HeroById (_heroId);
		if(heroData != null) {
			HeroUpgrade heroUpgrade = Config.Inst.HeroUpgradeHashList[heroData.hid][heroData.level - 1];
			HeroUpStar heroUpStar = Config.Inst.HeroUpStarHashList[heroData.hid][heroData.star - 1];

			return (int)(heroUpgrade.Power * HeroQualityRate(heroData.quality) + heroUpStar.Power);
		}
		return 0;
	}

	/// <summary>
	/// The first configured skill is always included. A later skill at index i is included only
	/// when i ≤ unlockSkill, so unlockSkill 2 with four ids gives indexes 0, 1 and 2. An unowned
	/// hero, or a hid with no skill entry, gives an empty list.
	/// </summary>
	public List<Skill> GetHeroSkills(string hid) {
		List<Skill> skills = new List<Skill> ();
		Hero heroData = Data.Inst.HeroByHid (hid);
		if (heroData != null) {
			int unlockSkill = heroData.unlockSkill;

			List<string> skillIds;
			Config.Inst.heroSkillsDict.TryGetValue (hid, out skillIds);
			if (skillIds != null) {
				for (int i = 0; i < skillIds.Count; i++) {
					if (i == 0) {
						Skill skill = Config.Inst.SkillHash [skillIds [i]];
						skills.Add (skill);
					} else if (i > 0 && i <= unlockSkill) {
						Skill skill = Config.Inst.SkillHash [skillIds [i]];
						skills.Add (skill);
					}
				}
			}
		}
		return skills;
	}

	public List<Skill> GetHeroSkills(int heroId) {
		Hero heroData = Data.Inst.HeroById (heroId);
		if (heroData != null) {
			return GetHeroSkills (heroData.hid);
		}
		return new List<Skill> ();
	}

	/// <summary>
	/// The effect is the chosen stat divided by 100 and multiplied by EffectValue. For example,
	/// military 250 with EffectValue 20 gives 50. Any other Type gives 0, as does an unknown sid.
	/// Totals use the owned hero's own quality.
	/// </summary>
	public float HeroSkillEffect(string hid, string sid) {
		float ret = 0f;
		if(Config.Inst.SkillHash.Contains(sid)) {
			Params total = HeroTotalAttrParams (hid);
			Skill skill = Config.Inst.SkillHash [sid];
			if (skill.Type.Equals ("develop")) {
				ret = total.GetFloat ("develop") / 100f * skill.EffectValue;
			} else if (skill.Type.Equals ("assist")) {
				ret = total.GetFloat ("assist") / 100f * skill.EffectValue;
			} else if (skill.Type.Equals ("military")) {
				ret = total.GetFloat ("military") / 100f * skill.EffectValue;
			}
		}
		return ret;
	}

	/// <summary>
	/// Each comma-separated buff name gets the same effect value and is tagged "skill". Names are
	/// not trimmed, so spaces stay part of the name. Empty Buffs gives an empty list.
	/// </summary>
	public List<Params> HeroSkillBuffs(string hid, string sid) {
		List<Params> ret = new List<Params> ();
		Skill skill = Config.Inst.SkillHash [sid];
		if (!string.IsNullOrEmpty (skill.Buffs)) {
			float effectValue = HeroSkillEffect (hid, sid);
			string[] buffArr = skill.Buffs.Split (new char[]{',' });
			foreach (string s in buffArr) {
				Params p = new Params {
					{ "buff", s },
					{ "effectValue", effectValue },
					{ "mark", "skill" }
				};
				ret.Add (p);
			}
		}
		return ret;
	}

	public Dictionary<string, float> HeroTotalSkillBuffs(int heroId) {
		Hero hero = Data.Inst.HeroById (heroId);
		if (hero != null) {
			return HeroTotalSkillBuffs (hero.hid);
		}
		return new Dictionary<string, float> ();
	}

	/// <summary>
	/// Sums the effect values per buff name over all unlocked skills, so a buff shared by two
	/// skills accumulates both values.
	/// </summary>
	public Dictionary<string, float> HeroTotalSkillBuffs(string hid) {
		Dictionary<string, float> ret = new Dictionary<string, float> ();
		List<Skill> skills = GetHeroSkills (hid);
		foreach (Skill skill in skills) {
			List<Params> ps = HeroSkillBuffs (hid, skill.Id);
			foreach (Params p in ps) {
				string buff = p.GetString ("buff");
				if (ret.ContainsKey (buff)) {
					ret [buff] += p.GetFloat ("effectValue");
				} else {
					ret [buff] = p.GetFloat ("effectValue");
				}
			}
		}
		return ret;
	}

	// 军力计算 军*0.6+统*0.4
	public float HeroMilitaryScore(string hid) {
		// For example, military 100 and leadership 50 give 100×0.6 + 50×0.4 = 80.
		Params P = HeroTotalAttrParams (hid);
		float military = P.GetFloat ("military");
		float leadership = P.GetFloat ("leadership");
		float score = military * 0.6f + leadership * 0.4f;
		return score;
	}

	// 升级 判断英魂够不够
	public bool HeroUpgradeAvailable(string hid) {
		List<HeroUpgrade> list =  Config.Inst.HeroUpgradeHashList[hid].Array;
		Hero curHero = Data.Inst.HeroByHid(hid);
		if(curHero == null) {
			return false;
		}
		// Reads the upgrade row for the current level and needs a level of at least 1. The check
		// passes only when the row's HeroSoul is strictly below the user's stock.
		var currHeroUpGrade = list[curHero.level - 1];
		if(currHeroUpGrade.HeroSoul < Data.Inst.UserResource.heroSoul) {
			return true;
		}
		return false;
	}

    // 升星 判断碎片是否够
    public bool HeroUpgradeStarAvailable(string hid){
		// A full-star hero is rejected before any fragment lookup.
		if(HeroStarIsFull(hid)) {
			return false;
		}
		Hero curHero = Data.Inst.HeroByHid(hid);
        HeroFragment heroFragment = Data.Inst.HeroFragmentByHid(hid);
		if(curHero == null || heroFragment == null) {
			return false;
		}
		List<HeroUpSubStar> list =  HeroUpSubStarByStar(curHero.hid, curHero.star);
		int needFragment = 0;
		// The cost comes from the sub-star row at position subStar, the next one to fill. If
		// subStar is beyond this star's rows, the cost stays 0, and any fragment count passes.
		if(curHero.subStar >= 0 && curHero.subStar < list.Count) {
			var subStarInfo = list[curHero.subStar];
			needFragment = subStarInfo.FragmentNum;
		}
        if(heroFragment.number >= needFragment) {
			return true;
		}
		return false;
    }

	/// <summary>
	/// Stops at the first owned hero that can raise its star.
	/// </summary>
	public bool HaveHeroCanUpgradeStar() {
		foreach (Hero hero in Data.Inst.Heros) {
			if (HeroUpgradeStarAvailable (hero.hid)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A preview variant that uses the explicit state given. The int quality is cast straight to
	/// the enum, and star and subStar go to `HeroCurStarAddon`, where -1 still means "use the owned
	/// hero".
	/// </summary>
	public Params HeroTotalAttrParams(string hid, 
		int quality, int level, int star, int subStar) {
		float develop = 0f;
		float assist = 0f;
		float military = 0f;
		float leadership = 0f;
		// base
		if (level > 0 && level <= HeroUpgradeMaxLevel (hid)) {
			HeroUpgrade heroUpgrade = Config.Inst.HeroUpgradeHashList [hid] [level - 1];
			Hero.HeroQuality q = (Hero.HeroQuality)quality;
			float rate = HeroQualityRate (q);

			develop += heroUpgrade.Develop * rate;
			assist += heroUpgrade.Assist * rate;
			military += heroUpgrade.Military * rate;
		}
		// star
		Params curStarAddon = HeroCurStarAddon(hid, star, subStar);
		develop += curStarAddon.GetFloat ("develop");
		assist += curStarAddon.GetFloat ("assist");
		military += curStarAddon.GetFloat ("military");
		leadership += curStarAddon.GetFloat ("leadership");

		return new Params {
			{ "develop", develop },
			{ "assist", assist },
			{ "military", military },
			{ "leadership", leadership }
		};
	}

	/// <summary>
	/// Same formula as the owned-hero variant, but fed by the explicit-state totals.
	/// </summary>
	public float HeroSkillEffect(string hid, string sid, int quality, int level, int star, int subStar) {
		float ret = 0f;
		if(Config.Inst.SkillHash.Contains(sid)) {
			Params total = HeroTotalAttrParams (hid, quality, level, star, subStar);
			Skill skill = Config.Inst.SkillHash [sid];
			if (skill.Type.Equals ("develop")) {
				ret = total.GetFloat ("develop") / 100f * skill.EffectValue;
			} else if (skill.Type.Equals ("assist")) {
				ret = total.GetFloat ("assist") / 100f * skill.EffectValue;
			} else if (skill.Type.Equals ("military")) {
				ret = total.GetFloat ("military") / 100f * skill.EffectValue;
			}
		}
		return ret;
	}

	/// <summary>
	/// Unmatched specialities pass `LocaleKey.None` to `Locale.Text`.
	/// </summary>
	public string TranslatedSpeciality(string speciality) {
		LocaleKey result = LocaleKey.None;
		if (speciality.Equals ("develop")) {
			 result = LocaleKey.HeroDetail_develop;
		} else if (speciality.Equals ("assist")) {
			result = LocaleKey.HeroDetail_assist;
		} else if (speciality.Equals ("military")) {
			result = LocaleKey.HeroDetail_military;
		}
		return Locale.Text (result);
	}

}
