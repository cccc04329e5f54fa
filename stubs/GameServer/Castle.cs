// Stand-in for the game server: the castle. Officers: a hero sits in one slot (CastlePositionUnlock
// position+index, unlocked by its building's level) at a time; a post whose work is running (CastleCommon.
// CheckAppointPositionIdle) keeps the officers it has. An officer's effects (CastleCommon.PositionEffect: the
// post's buff by the hero's develop or assist attribute, the hero's skills of that post) are added to the
// account's UserBuffs while it serves. Appearances: bought for Appearance.price diamonds, worn by id (0 the default).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LitJson;
using nornera.proto;

namespace GameServer
{
    /// <summary>
    /// Handlers are registered into the message table by id and answer each request with a
    /// CommonResp code, sending the collected Changes only on success. Appointing always runs Check
    /// before touching state. Place then removes any officer holding the hero or the slot, adds the
    /// new one, and records its computed effects per account in the weak table, so Remove later
    /// subtracts exactly those amounts from the shared UserBuffs. Auto-appoint checks every slot
    /// and rejects a repeated hero before placing any of them.
    /// </summary>
    public static class Castle
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_APPOINT] = Appoint;
            handlers[MsgId.ID_CANCEL_APPOINT] = CancelAppoint;
            handlers[MsgId.ID_AUTO_APPOINT] = AutoAppoint;
            handlers[MsgId.ID_BUY_CASTLE_APPEARANCE] = BuyAppearance;
            handlers[MsgId.ID_CASTLE_APPEARANCE] = WearAppearance;
        }

        static JsonData T { get { return Program.Tables; } }

        /// <summary>The buffs each serving officer added to the account's UserBuffs (taken off again when it leaves).</summary>
        static readonly ConditionalWeakTable<Account, Dictionary<int, Dictionary<string, float>>> added = new ConditionalWeakTable<Account, Dictionary<int, Dictionary<string, float>>>();

        /// <summary>773: the hero into the slot, out of any other slot, replacing the slot's officer.</summary>
        static void Appoint(Session s, byte[] body)
        {
            AppointReq req = Program.Parse<AppointReq>(body);
            Changes c = new Changes();
            RetCode code = Place(s.Account, req.heroId, req.position, req.index, c);
            s.Reply(MsgId.ID_APPOINT, new CommonResp { code = code }, code == RetCode.SUCCESS ? c : null);
        }

        /// <summary>774: the officer leaves its slot, unless its post is busy.</summary>
        static void CancelAppoint(Session s, byte[] body)
        {
            CancelAppointReq req = Program.Parse<CancelAppointReq>(body);
            Account a = s.Account;
            CityOfficer officer = a.UserListData.cityOfficers.Find(o => o.id == req.officerId);
            if (officer == null || !Idle(a, (int)officer.position))
            {
                s.Send(MsgId.ID_CANCEL_APPOINT, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            Remove(a, officer, c);
            s.Reply(MsgId.ID_CANCEL_APPOINT, new CommonResp(), c);
        }

        /// <summary>777: each proposed slot as 773 does, all or none.</summary>
        static void AutoAppoint(Session s, byte[] body)
        {
            AutoAppointReq req = Program.Parse<AutoAppointReq>(body);
            Account a = s.Account;
            HashSet<int> heroes = new HashSet<int>();
            RetCode code = req.positions.Count == 0 ? RetCode.FAIL : RetCode.SUCCESS;
            foreach (AutoAppointReq.PositionData p in req.positions)
            {
                RetCode one = Check(a, p.heroId, p.position, p.index);
                if (one != RetCode.SUCCESS || !heroes.Add(p.heroId))
                {
                    code = one != RetCode.SUCCESS ? one : RetCode.FAIL;
                    break;
                }
            }
            Changes c = new Changes();
            if (code == RetCode.SUCCESS)
            {
                foreach (AutoAppointReq.PositionData p in req.positions)
                {
                    Place(a, p.heroId, p.position, p.index, c);
                }
            }
            s.Reply(MsgId.ID_AUTO_APPOINT, new CommonResp { code = code }, code == RetCode.SUCCESS ? c : null);
        }

        static RetCode Check(Account a, int heroId, int position, int index)
        {
            if (!a.UserListData.heros.Exists(h => h.id == heroId))
            {
                return heroId <= 0 ? RetCode.HERO_NOT_SELECT : RetCode.HERO_NOT_EXIST;
            }
            string key = position.ToString() + index;
            if (!T["CastlePosition"].ContainsKey(position.ToString()) || index < 0 || index > 1)
            {
                return RetCode.FAIL;
            }
            if (T["CastlePositionUnlock"].ContainsKey(key))
            {
                JsonData unlock = T["CastlePositionUnlock"][key];
                if (MaxLevel(a, unlock["buildingId"].ToString()) < (int)unlock["level"])
                {
                    return RetCode.BUILDING_PRE_COND;
                }
            }
            CityOfficer holder = a.UserListData.cityOfficers.Find(o => (int)o.position == position && o.index == index);
            CityOfficer current = a.UserListData.cityOfficers.Find(o => o.heroId == heroId);
            if (holder != null && holder.heroId == heroId || holder != null && !Idle(a, position) || current != null && !Idle(a, (int)current.position))
            {
                return RetCode.FAIL;
            }
            return RetCode.SUCCESS;
        }

        static RetCode Place(Account a, int heroId, int position, int index, Changes c)
        {
            RetCode code = Check(a, heroId, position, index);
            if (code != RetCode.SUCCESS)
            {
                return code;
            }
            foreach (CityOfficer o in a.UserListData.cityOfficers.FindAll(o => o.heroId == heroId || (int)o.position == position && o.index == index))
            {
                Remove(a, o, c);
            }
            CityOfficer officer = new CityOfficer { id = a.NewId(), position = (CityOfficer.OfficerPosition)position, index = index, heroId = heroId };
            a.UserListData.cityOfficers.Add(officer);
            c.Lists.cityOfficers.Add(officer);
            Dictionary<string, float> effects = Effects(a, position.ToString(), a.UserListData.heros.Find(h => h.id == heroId));
            added.GetOrCreateValue(a)[officer.id] = effects;
            foreach (KeyValuePair<string, float> e in effects)
            {
                AddBuff(a, e.Key, e.Value, c);
            }
            return RetCode.SUCCESS;
        }

        static void Remove(Account a, CityOfficer officer, Changes c)
        {
            a.UserListData.cityOfficers.Remove(officer);
            c.Lists.cityOfficers.Remove(officer);
            c.Deletes.cityOfficerIds.Add(officer.id);
            Dictionary<string, float> effects;
            if (added.GetOrCreateValue(a).TryGetValue(officer.id, out effects))
            {
                added.GetOrCreateValue(a).Remove(officer.id);
                foreach (KeyValuePair<string, float> e in effects)
                {
                    AddBuff(a, e.Key, -e.Value, c);
                }
            }
        }

        static void AddBuff(Account a, string buffId, float value, Changes c)
        {
            UserBuff buff = a.UserListData.userBuffs.Find(b => b.buffId == buffId);
            if (buff == null)
            {
                buff = new UserBuff { id = a.NewId(), buffId = buffId };
                a.UserListData.userBuffs.Add(buff);
            }
            buff.value += value;
            if (!c.Lists.userBuffs.Contains(buff))
            {
                c.Lists.userBuffs.Add(buff);
            }
        }

        /// <summary>CastleCommon.PositionEffect: the post's first buff at attribute / 100 * heroAddOnRate, and the hero's skills of the post.</summary>
        static Dictionary<string, float> Effects(Account a, string pid, Hero hero)
        {
            Dictionary<string, float> effects = new Dictionary<string, float>();
            JsonData post = T["CastlePosition"][pid];
            Dictionary<string, float> attr = Attributes(hero);
            string type = Things.Str(post, "type");
            string buffs = Things.Str(post, "buffs");
            if (buffs != "" && attr.ContainsKey(type) && type != "military")
            {
                Add(effects, buffs.Split(',')[0], attr[type] / 100f * (float)Things.Num(post, "heroAddOnRate"));
            }
            JsonData row = T["Hero"][hero.hid];
            List<string> skills = new List<string>();
            if (Things.Str(row, "skillId") != "")
            {
                skills.Add(Things.Str(row, "skillId"));
            }
            string[] unlocks = Things.Str(row, "unlockSkillIds").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < unlocks.Length && i < T["SkillUnlock"].Count; i++)
            {
                if (hero.star >= (int)T["SkillUnlock"][i]["unlockStar"])
                {
                    skills.Add(unlocks[i]);
                }
            }
            foreach (string sid in skills)
            {
                JsonData skill = T["Skill"].ContainsKey(sid) ? T["Skill"][sid] : null;
                if (skill != null && Things.Str(skill, "castlePosition") == pid && attr.ContainsKey(Things.Str(skill, "type")))
                {
                    Add(effects, Things.Str(skill, "buffs").Split(',')[0], attr[Things.Str(skill, "type")] / 100f * (float)Things.Num(skill, "effectValue"));
                }
            }
            return effects;
        }

        /// <summary>Adds value to the effect of buffId.</summary>
        public static void Add(Dictionary<string, float> effects, string buffId, float value)
        {
            float v;
            effects.TryGetValue(buffId, out v);
            effects[buffId] = v + value;
        }

        static readonly string[] QualityRates = { "", "", "heroGreenRate", "heroBlueRate", "heroPurpleRate", "heroGoldRate" };

        /// <summary>HeroCommon.HeroQualityRate: the Constants' rate of the hero's quality (0 for white).</summary>
        public static float QualityRate(Hero hero)
        {
            int q = (int)hero.quality;
            return q > 0 && q < QualityRates.Length ? (float)Things.Num(T["Constants"], QualityRates[q]) : 0;
        }

        /// <summary>HeroCommon.HeroTotalAttrParams: the level row times the quality rate, plus the star and sub-star addons.</summary>
        static Dictionary<string, float> Attributes(Hero hero)
        {
            Dictionary<string, float> attr = new Dictionary<string, float> { { "develop", 0 }, { "assist", 0 }, { "military", 0 } };
            JsonData levels = T["HeroUpgrade"].ContainsKey(hero.hid) ? T["HeroUpgrade"][hero.hid] : null;
            float rate = QualityRate(hero);
            List<JsonData> rows = new List<JsonData>();
            if (levels != null && hero.level > 0 && hero.level <= levels.Count)
            {
                foreach (string k in new List<string>(attr.Keys))
                {
                    attr[k] += (float)Things.Num(levels[hero.level - 1], k) * rate;
                }
            }
            JsonData stars = T["HeroUpStar"].ContainsKey(hero.hid) ? T["HeroUpStar"][hero.hid] : null;
            if (stars != null && hero.star > 0 && hero.star <= stars.Count)
            {
                rows.Add(stars[hero.star - 1]);
            }
            List<JsonData> subs = new List<JsonData>();
            if (T["HeroUpSubStar"].ContainsKey(hero.hid))
            {
                foreach (JsonData r in T["HeroUpSubStar"][hero.hid])
                {
                    if ((int)Things.Num(r, "star") == hero.star)
                    {
                        subs.Add(r);
                    }
                }
            }
            if (hero.subStar > 0 && hero.subStar <= subs.Count)
            {
                rows.AddRange(subs.GetRange(0, hero.subStar));
            }
            foreach (JsonData r in rows)
            {
                foreach (string k in new List<string>(attr.Keys))
                {
                    attr[k] += (float)Things.Num(r, k + "Addon");
                }
            }
            return attr;
        }

        /// <summary>CastleCommon.CheckAppointPositionIdle: no research, building, heal or recruit running for the post.</summary>
        static bool Idle(Account a, int position)
        {
            int now = Program.Now();
            UserListData l = a.UserListData;
            switch ((CityOfficer.OfficerPosition)position)
            {
                case CityOfficer.OfficerPosition.POSITION_RESEARCH:
                    return !l.technologys.Exists(t => t.state == Technology.TechnologyState.STATE_UPGRADING);
                case CityOfficer.OfficerPosition.POSITION_BUILDING:
                    return !l.buildings.Exists(b => b.state != Building.BuildingState.STATE_NORMAL);
                case CityOfficer.OfficerPosition.POSITION_CURE:
                    return !l.soldierHeals.Exists(h => h.stateEndTime > now);
                case CityOfficer.OfficerPosition.POSITION_RECRUIT:
                    return !l.soldierRecruits.Exists(r => r.stateEndTime > now);
            }
            return true;
        }

        public static int MaxLevel(Account a, string bid)
        {
            int level = 0;
            foreach (Building b in a.UserListData.buildings)
            {
                if (b.bid == bid && b.level > level)
                {
                    level = b.level;
                }
            }
            return level;
        }

        /// <summary>775: an appearance not yet owned, for its price in diamonds.</summary>
        static void BuyAppearance(Session s, byte[] body)
        {
            BuyCastleAppearanceReq req = Program.Parse<BuyCastleAppearanceReq>(body);
            Account a = s.Account;
            RetCode code = RetCode.SUCCESS;
            Changes c = new Changes();
            if (req.appearance == null || !T["Appearance"].ContainsKey(req.appearance))
            {
                code = RetCode.FAIL;
            }
            else if (a.UserListData.cityAppearances.Exists(x => x.appearance == req.appearance))
            {
                code = RetCode.CITY_APPEARANCE_DUPLICATE;
            }
            else if (!Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), (long)Math.Ceiling(Things.Num(T["Appearance"][req.appearance], "price")), c))
            {
                code = RetCode.DIAMOND_SHORTAGE;
            }
            else
            {
                CityAppearance owned = new CityAppearance { id = a.NewId(), appearance = req.appearance };
                a.UserListData.cityAppearances.Add(owned);
                c.Lists.cityAppearances.Add(owned);
            }
            s.Reply(MsgId.ID_BUY_CASTLE_APPEARANCE, new CommonResp { code = code }, code == RetCode.SUCCESS ? c : null);
        }

        /// <summary>776: the castle wears an owned appearance (id 0: the default look).</summary>
        static void WearAppearance(Session s, byte[] body)
        {
            CastleAppearanceReq req = Program.Parse<CastleAppearanceReq>(body);
            Account a = s.Account;
            CityAppearance owned = a.UserListData.cityAppearances.Find(x => x.id == req.appearanceId);
            if (req.appearanceId != 0 && owned == null)
            {
                s.Send(MsgId.ID_CASTLE_APPEARANCE, new CommonResp { code = RetCode.CITY_APPEARANCE_LACKED });
                return;
            }
            a.UserData.city.castleAppearance = owned == null ? "" : owned.appearance;
            Changes c = new Changes();
            c.User.city = a.UserData.city;
            s.Reply(MsgId.ID_CASTLE_APPEARANCE, new CommonResp(), c);
        }
    }
}
