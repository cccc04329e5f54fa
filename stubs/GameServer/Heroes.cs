// Stand-in for the game server: the heroes. A hero is summoned from Constants.summonNeedFragmentNum of its
// fragments, levels up for the hero soul of HeroUpgrade[hid][level] up to the level of the HeroUpgrade rows and the
// user level's heroLevelLimit (UserUpgrade), gains sub-stars for the fragments of HeroUpSubStar (a full set of
// sub-stars raises the star, up to the HeroUpStar rows), raises its quality for Hero.qualityUpgradeNum of the
// GoodsIds.heroQualityGoodsId goods, and leads the lord's troops (UserRole.leader = its hid).
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Heroes
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_SUMMON_HERO] = Summon;
            handlers[MsgId.ID_UPGRADE_HERO] = Upgrade;
            handlers[MsgId.ID_UPGRADE_HERO_STAR] = UpgradeStar;
            handlers[MsgId.ID_UPGRADE_HERO_QUALITY] = UpgradeQuality;
            handlers[MsgId.ID_SET_USER_ROLE_HERO] = SetUserRoleHero;
        }

        static JsonData T { get { return Program.Tables; } }

        static void Fail(Session s, MsgId id, RetCode code)
        {
            s.Send(id, new CommonResp { code = code });
        }

        /// <summary>The hero of the hid as a new account's hero: level 1, star 1, the Hero table's quality.</summary>
        public static Hero NewHero(Account a, string hid)
        {
            string[] qualities = { "white", "green", "blue", "purple", "gold" };
            return new Hero { id = a.NewId(), hid = hid, level = 1, star = 1, quality = (Hero.HeroQuality)(Array.IndexOf(qualities, T["Hero"][hid]["quality"].ToString()) + 1) };
        }

        /// <summary>1040: the fragments' hero joins when enough fragments are owned and the hero is not.</summary>
        static void Summon(Session s, byte[] body)
        {
            SummonHeroReq req = Program.Parse<SummonHeroReq>(body);
            Account a = s.Account;
            HeroFragment f = a.UserListData.heroFragments.Find(x => x.id == req.fragmentId);
            if (f == null || a.UserListData.heros.Exists(h => h.hid == f.hid))
            {
                Fail(s, MsgId.ID_SUMMON_HERO, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, f.hid, (int)T["Constants"]["summonNeedFragmentNum"], c))
            {
                Fail(s, MsgId.ID_SUMMON_HERO, RetCode.HERO_FRAGMENT_SHORTAGE);
                return;
            }
            Hero hero = NewHero(a, f.hid);
            a.UserListData.heros.Add(hero);
            c.Lists.heros.Add(hero);
            Buildings.Power(a, c);
            Quests.Check(a, c);
            s.Reply(MsgId.ID_SUMMON_HERO, new CommonResp(), c);
        }

        /// <summary>1041: one level for the hero soul of the level's HeroUpgrade row.</summary>
        static void Upgrade(Session s, byte[] body)
        {
            Account a = s.Account;
            Hero hero = a.UserListData.heros.Find(h => h.id == Program.Parse<UpgradeHeroReq>(body).heroId);
            if (hero == null)
            {
                Fail(s, MsgId.ID_UPGRADE_HERO, RetCode.HERO_NOT_EXIST);
                return;
            }
            JsonData rows = T["HeroUpgrade"][hero.hid];
            if (hero.level >= rows.Count)
            {
                Fail(s, MsgId.ID_UPGRADE_HERO, RetCode.HERO_LEVEL_MAX);
                return;
            }
            if (hero.level >= (int)T["UserUpgrade"][a.UserData.user.level - 1]["heroLevelLimit"])
            {
                Fail(s, MsgId.ID_UPGRADE_HERO, RetCode.HERO_LEVEL_LIMIT);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, "heroSoul", (int)rows[hero.level]["heroSoul"], c))
            {
                Fail(s, MsgId.ID_UPGRADE_HERO, RetCode.HERO_SOUL_SHORTAGE);
                return;
            }
            hero.level++;
            c.Lists.heros.Add(hero);
            Buildings.Power(a, c);
            s.Reply(MsgId.ID_UPGRADE_HERO, new CommonResp(), c);
        }

        /// <summary>
        /// 1042: the next sub-star of the hero's star for its HeroUpSubStar fragments; with every sub-star of the star
        /// filled the hero rises to the next star (sub-star 0) while HeroUpStar has one.
        /// </summary>
        static void UpgradeStar(Session s, byte[] body)
        {
            Account a = s.Account;
            Hero hero = a.UserListData.heros.Find(h => h.id == Program.Parse<UpgradeHeroStarReq>(body).heroId);
            if (hero == null)
            {
                Fail(s, MsgId.ID_UPGRADE_HERO_STAR, RetCode.HERO_NOT_EXIST);
                return;
            }
            List<JsonData> subStars = new List<JsonData>();
            foreach (JsonData row in T["HeroUpSubStar"][hero.hid])
            {
                if ((int)row["star"] == hero.star)
                {
                    subStars.Add(row);
                }
            }
            int maxStar = T["HeroUpStar"][hero.hid].Count;
            if (hero.star >= maxStar && hero.subStar >= subStars.Count)
            {
                Fail(s, MsgId.ID_UPGRADE_HERO_STAR, RetCode.HERO_STAR_MAX);
                return;
            }
            Changes c = new Changes();
            if (hero.subStar < subStars.Count)
            {
                if (!Things.Take(a, hero.hid, (int)subStars[hero.subStar]["fragmentNum"], c))
                {
                    Fail(s, MsgId.ID_UPGRADE_HERO_STAR, RetCode.HERO_FRAGMENT_SHORTAGE);
                    return;
                }
                hero.subStar++;
            }
            if (hero.subStar >= subStars.Count && hero.star < maxStar)
            {
                hero.star++;
                hero.subStar = 0;
            }
            c.Lists.heros.Add(hero);
            Buildings.Power(a, c);
            s.Reply(MsgId.ID_UPGRADE_HERO_STAR, new CommonResp(), c);
        }

        /// <summary>1043: gold quality (the target UpgradeQualityView shows) for the Hero row's qualityUpgradeNum of the hero-quality goods.</summary>
        static void UpgradeQuality(Session s, byte[] body)
        {
            Account a = s.Account;
            Hero hero = a.UserListData.heros.Find(h => h.id == Program.Parse<UpgradeHeroQualityReq>(body).heroId);
            if (hero == null || hero.quality == Hero.HeroQuality.QUALITY_GOLD)
            {
                Fail(s, MsgId.ID_UPGRADE_HERO_QUALITY, hero == null ? RetCode.HERO_NOT_EXIST : RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, T["GoodsIds"]["heroQualityGoodsId"].ToString(), (int)T["Hero"][hero.hid]["qualityUpgradeNum"], c))
            {
                Fail(s, MsgId.ID_UPGRADE_HERO_QUALITY, RetCode.GOODS_SHORTAGE);
                return;
            }
            hero.quality = Hero.HeroQuality.QUALITY_GOLD;
            c.Lists.heros.Add(hero);
            Buildings.Power(a, c);
            s.Reply(MsgId.ID_UPGRADE_HERO_QUALITY, new CommonResp(), c);
        }

        /// <summary>1044: the hero leads the lord's troops; one away on an expedition cannot change places.</summary>
        static void SetUserRoleHero(Session s, byte[] body)
        {
            Account a = s.Account;
            Hero hero = a.UserListData.heros.Find(h => h.id == Program.Parse<SetUserRoleHeroReq>(body).heroId);
            if (hero == null)
            {
                Fail(s, MsgId.ID_SET_USER_ROLE_HERO, RetCode.HERO_NOT_EXIST);
                return;
            }
            if (hero.state != Hero.HeroState.STATE_FREE)
            {
                Fail(s, MsgId.ID_SET_USER_ROLE_HERO, RetCode.CHANGE_USER_ROLE_HERO_NOT_FREE);
                return;
            }
            Changes c = new Changes();
            a.UserData.userRole.leader = hero.hid;
            c.User.userRole = a.UserData.userRole;
            s.Reply(MsgId.ID_SET_USER_ROLE_HERO, new CommonResp(), c);
        }
    }
}
