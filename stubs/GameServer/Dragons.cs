// Stand-in for the game server: the dragons and the evil dragon of the dragon cave. A dragon is recruited
// at its Dragon row's unlockCastleLevel for unlockDragonSoul and its unlockGoods; it levels up for the dragon soul and
// crystal of DragonUpgrade[gid][level], and each level reaching a DragonAuraUnlock row's unlockLevel opens that aura
// (a DragonSkill at level 1). Auras level up for DragonAuraUpgrade obsidian; an active aura is activated once its
// DragonAura.activeCoolDown has passed since the last activation. Tribute goods give their DragonTributeGoods dragon
// soul and obsidian; one dragon stands in the military position. The evil dragon is attacked for free
// Constants.evilDragonFreeTimes a day, else for Constants.attackEvilDragonArrowNumber elven arrows, by the battle rule.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Dragons
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_RECRUIT_DRAGON] = Recruit;
            handlers[MsgId.ID_UPGRADE_DRAGON] = Upgrade;
            handlers[MsgId.ID_DRAGON_PAY_TRIBUTE] = PayTribute;
            handlers[MsgId.ID_APPOINT_DRAGON] = Appoint;
            handlers[MsgId.ID_UPGRADE_DRAGON_AURA] = UpgradeAura;
            handlers[MsgId.ID_ACTIVE_DRAGON_AURA] = ActiveAura;
            handlers[MsgId.ID_ATTACK_EVIL_DRAGON] = AttackEvilDragon;
        }

        static JsonData T { get { return Program.Tables; } }

        static void Done(Session s, MsgId id, RetCode code, Changes c = null)
        {
            if (code == RetCode.SUCCESS)
            {
                s.Reply(id, new CommonResp(), c);
            }
            else
            {
                s.Send(id, new CommonResp { code = code });
            }
        }

        /// <summary>Opens the dragon's auras whose DragonAuraUnlock level it has reached (new skills added to c).</summary>
        static void UnlockAuras(Account a, Dragon dragon, Changes c)
        {
            string[] auras = T["Dragon"][dragon.gid]["auras"].ToString().Split(',');
            string[] ids = string.IsNullOrEmpty(dragon.auraIds) ? new string[0] : dragon.auraIds.Split(',');
            Array.Resize(ref ids, auras.Length);
            for (int i = 0; i < auras.Length; i++)
            {
                if (string.IsNullOrEmpty(ids[i]) || ids[i] == "0")
                {
                    ids[i] = "0";
                    if (i < T["DragonAuraUnlock"].Count && (int)T["DragonAuraUnlock"][i]["unlockLevel"] <= dragon.level)
                    {
                        DragonSkill skill = new DragonSkill { id = a.NewId(), sid = auras[i], level = 1 };
                        a.UserListData.dragonSkills.Add(skill);
                        c.Lists.dragonSkills.Add(skill);
                        ids[i] = skill.id.ToString();
                    }
                }
            }
            dragon.auraIds = string.Join(",", ids);
        }

        /// <summary>864: the Dragon row's castle level, dragon soul and goods.</summary>
        static void Recruit(Session s, byte[] body)
        {
            string gid = Program.Parse<RecruitDragonReq>(body).gid ?? "";
            Account a = s.Account;
            if (!T["Dragon"].ContainsKey(gid) || a.UserListData.dragons.Exists(d => d.gid == gid))
            {
                Done(s, MsgId.ID_RECRUIT_DRAGON, RetCode.FAIL);
                return;
            }
            JsonData row = T["Dragon"][gid];
            string castleId = T["BuildingIds"]["castleId"].ToString();
            Building castle = a.UserListData.buildings.Find(b => b.bid == castleId);
            if (castle == null || castle.level < (int)row["unlockCastleLevel"])
            {
                Done(s, MsgId.ID_RECRUIT_DRAGON, RetCode.BUILDING_PRE_COND);
                return;
            }
            string[] goods = row["unlockGoods"].ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] numbers = row["unlockGoodsNumber"].ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (Things.Count(a, "dragonSoul") < (int)row["unlockDragonSoul"])
            {
                Done(s, MsgId.ID_RECRUIT_DRAGON, RetCode.DRAGON_SOUL_SHORTAGE);
                return;
            }
            for (int i = 0; i < goods.Length; i++)
            {
                if (Things.Count(a, goods[i]) < int.Parse(numbers[i]))
                {
                    Done(s, MsgId.ID_RECRUIT_DRAGON, RetCode.GOODS_SHORTAGE);
                    return;
                }
            }
            Changes c = new Changes();
            Things.Take(a, "dragonSoul", (int)row["unlockDragonSoul"], c);
            for (int i = 0; i < goods.Length; i++)
            {
                Things.Take(a, goods[i], int.Parse(numbers[i]), c);
            }
            Dragon dragon = new Dragon { id = a.NewId(), gid = gid, level = 1 };
            UnlockAuras(a, dragon, c);
            a.UserListData.dragons.Add(dragon);
            c.Lists.dragons.Add(dragon);
            Buildings.Power(a, c);
            Done(s, MsgId.ID_RECRUIT_DRAGON, RetCode.SUCCESS, c);
        }

        /// <summary>865: one level for the dragon soul and crystal of the level's DragonUpgrade row.</summary>
        static void Upgrade(Session s, byte[] body)
        {
            Account a = s.Account;
            Dragon dragon = a.UserListData.dragons.Find(d => d.id == Program.Parse<UpgradeDragonReq>(body).dragonId);
            if (dragon == null || dragon.level >= T["DragonUpgrade"][dragon.gid].Count)
            {
                Done(s, MsgId.ID_UPGRADE_DRAGON, RetCode.FAIL);
                return;
            }
            JsonData row = T["DragonUpgrade"][dragon.gid][dragon.level];
            if (Things.Count(a, "dragonSoul") < (int)row["dragonSoul"])
            {
                Done(s, MsgId.ID_UPGRADE_DRAGON, RetCode.DRAGON_SOUL_SHORTAGE);
                return;
            }
            if (Things.Count(a, "crystal") < (int)row["crystal"])
            {
                Done(s, MsgId.ID_UPGRADE_DRAGON, RetCode.CRYSTAL_SHORTAGE);
                return;
            }
            Changes c = new Changes();
            Things.Take(a, "dragonSoul", (int)row["dragonSoul"], c);
            Things.Take(a, "crystal", (int)row["crystal"], c);
            dragon.level++;
            UnlockAuras(a, dragon, c);
            c.Lists.dragons.Add(dragon);
            Buildings.Power(a, c);
            Done(s, MsgId.ID_UPGRADE_DRAGON, RetCode.SUCCESS, c);
        }

        /// <summary>868: number tribute goods for their DragonTributeGoods dragon soul and obsidian each.</summary>
        static void PayTribute(Session s, byte[] body)
        {
            DragonPayTributeReq req = Program.Parse<DragonPayTributeReq>(body);
            Account a = s.Account;
            nornera.proto.Goods goods = a.UserListData.goodss.Find(g => g.id == req.goodsId);
            if (goods == null || req.number <= 0 || !T["DragonTributeGoods"].ContainsKey(goods.gid))
            {
                Done(s, MsgId.ID_DRAGON_PAY_TRIBUTE, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, goods.gid, req.number, c))
            {
                Done(s, MsgId.ID_DRAGON_PAY_TRIBUTE, RetCode.GOODS_SHORTAGE);
                return;
            }
            JsonData row = T["DragonTributeGoods"][goods.gid];
            Things.Give(a, "dragonSoul", (long)(int)row["dragonSoul"] * req.number, c);
            Things.Give(a, "obsidian", (long)(int)row["obsidian"] * req.number, c);
            GoodsShop.ReplyKeepingUsedUp(s, MsgId.ID_DRAGON_PAY_TRIBUTE, new CommonResp(), c, goods);
        }

        /// <summary>869: the dragon takes the position; the one in the military position before leaves it.</summary>
        static void Appoint(Session s, byte[] body)
        {
            AppointDragonReq req = Program.Parse<AppointDragonReq>(body);
            Account a = s.Account;
            Dragon dragon = a.UserListData.dragons.Find(d => d.id == req.dragonId);
            if (dragon == null || (req.position == AppointDragonReq.DragonPosition.POSITION_MILITARY && dragon.state != Dragon.DragonState.STATE_FREE))
            {
                Done(s, MsgId.ID_APPOINT_DRAGON, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            Dragon.DragonPosition position = (Dragon.DragonPosition)(int)req.position;
            if (position == Dragon.DragonPosition.POSITION_MILITARY)
            {
                foreach (Dragon other in a.UserListData.dragons.FindAll(d => d != dragon && d.position == Dragon.DragonPosition.POSITION_MILITARY))
                {
                    other.position = Dragon.DragonPosition.POSITION_NONE;
                    c.Lists.dragons.Add(other);
                }
            }
            dragon.position = position;
            c.Lists.dragons.Add(dragon);
            Done(s, MsgId.ID_APPOINT_DRAGON, RetCode.SUCCESS, c);
        }

        /// <summary>866: one aura level for the obsidian of the level's DragonAuraUpgrade row.</summary>
        static void UpgradeAura(Session s, byte[] body)
        {
            Account a = s.Account;
            DragonSkill skill = a.UserListData.dragonSkills.Find(k => k.id == Program.Parse<UpgradeDragonAuraReq>(body).auraId);
            if (skill == null || skill.level >= T["DragonAuraUpgrade"][skill.sid].Count)
            {
                Done(s, MsgId.ID_UPGRADE_DRAGON_AURA, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, "obsidian", (int)T["DragonAuraUpgrade"][skill.sid][skill.level]["obsidian"], c))
            {
                Done(s, MsgId.ID_UPGRADE_DRAGON_AURA, RetCode.OBSIDIAN_SHORTAGE);
                return;
            }
            skill.level++;
            c.Lists.dragonSkills.Add(skill);
            Buildings.Power(a, c);
            Done(s, MsgId.ID_UPGRADE_DRAGON_AURA, RetCode.SUCCESS, c);
        }

        /// <summary>870: an active aura starts its activeLastTime once its activeCoolDown since the last start has passed.</summary>
        static void ActiveAura(Session s, byte[] body)
        {
            Account a = s.Account;
            DragonSkill skill = a.UserListData.dragonSkills.Find(k => k.id == Program.Parse<ActiveDragonAuraReq>(body).auraId);
            int now = Program.Now();
            if (skill == null || T["DragonAura"][skill.sid]["type"].ToString() != "active"
                || (skill.activeTime > 0 && skill.activeTime + (int)T["DragonAura"][skill.sid]["activeCoolDown"] > now))
            {
                Done(s, MsgId.ID_ACTIVE_DRAGON_AURA, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            skill.activeTime = now;
            c.Lists.dragonSkills.Add(skill);
            Done(s, MsgId.ID_ACTIVE_DRAGON_AURA, RetCode.SUCCESS, c);
        }

        /// <summary>
        /// 867: a free attack or one for arrows. The lord's army at home (its leader hero, the dragon in the military
        /// position) fights the evil dragon by the battle rule: the dragon is its Monster row's type with the stats of
        /// its WorldMonster row, one soldier a percent of its health left; its survivors are its new percent (the
        /// player's soldiers only shoot from the cave: none are lost). Each attack drops one thing of each group of the
        /// row's awardPack (TreasurePack); the dragon brought to 0 gives the whole pack and a new dragon (100 %) appears.
        /// </summary>
        static void AttackEvilDragon(Session s, byte[] body)
        {
            bool useArrow = Program.Parse<AttackEvilDragonReq>(body).useArrow;
            Account a = s.Account;
            EvilDragonLog log = a.UserData.evilDragonLog;
            JsonData constants = T["Constants"];
            Changes c = new Changes();
            if (!useArrow)
            {
                if (log.freeAttackDay != Summon.Today())
                {
                    log.freeAttackDay = Summon.Today();
                    log.freeAttackTimes = 0;
                }
                if (log.freeAttackTimes >= (int)constants["evilDragonFreeTimes"])
                {
                    s.Send(MsgId.ID_ATTACK_EVIL_DRAGON, new ThingsResp { code = RetCode.FAIL });
                    return;
                }
                log.freeAttackTimes++;
            }
            else if (!Things.Take(a, "elvenArrow", (int)constants["attackEvilDragonArrowNumber"], c))
            {
                s.Send(MsgId.ID_ATTACK_EVIL_DRAGON, new ThingsResp { code = RetCode.EVILARROW_SHORTAGE });
                return;
            }
            if (log.percent <= 0)
            {
                log.percent = 100;
            }
            JsonData row = T["WorldMonster"][EvilDragonId][0];
            BattleSide army = new BattleSide().Of(a).WithHero(a.UserListData.heros.Find(h => h.hid == a.UserData.userRole.leader))
                .WithDragon(a.UserListData.dragons.Find(d => d.position == Dragon.DragonPosition.POSITION_MILITARY));
            foreach (Soldier soldier in a.UserListData.soldiers.FindAll(x => x.count > 0))
            {
                army.Add(soldier.sid, soldier.count);
            }
            BattleSide dragon = new BattleSide { OneTeam = true };
            dragon.Troops.Add(new BattleTroop { Sid = EvilDragonId, Type = T["Monster"][EvilDragonId]["type"].ToString(), Attack = (float)Things.Num(row, "attack"), Defence = (float)Things.Num(row, "defence"), Health = (float)Things.Num(row, "health"), Count = log.percent });
            Battle.Fight(army, dragon, Program.Now());
            log.percent = dragon.Troops[0].Survive;
            ThingsResp resp = new ThingsResp();
            JsonData pack = T["TreasurePack"][row["awardPack"].ToString()];
            foreach (ThingInfo t in GoodsShop.OpenPack(pack))
            {
                Things.Give(a, t.tid, t.number, c);
                resp.things.Add(t);
            }
            if (log.percent == 0)
            {
                resp.treasurePackId = row["awardPack"].ToString();
                foreach (JsonData thing in pack)
                {
                    Things.Give(a, thing["thingId"].ToString(), (int)thing["number"], c);
                }
                log.percent = 100;
            }
            c.User.evilDragonLog = log;
            s.Reply(MsgId.ID_ATTACK_EVIL_DRAGON, resp, c);
        }

        /// <summary>The evil dragon's id in the Monster and WorldMonster tables.</summary>
        const string EvilDragonId = "evilDragon";
    }
}
