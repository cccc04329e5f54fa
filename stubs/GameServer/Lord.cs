// Stand-in for the game server: the lord and the lord captured or killed. Armour: a forged piece is worn
// when the lord's level meets its Armor.userLevelLimit, in place of the piece of its position; presets (ArmorMemory)
// keep a piece a position and dress the lord with them; clearing one takes a GoodsIds.clearEquipmentMemoryGoodsId.
// Talents: a talent group has UserUpgrade[level].talentPoint points plus the talentPoint buff, a talent rises to
// its TalentUpgrade rows once its dependTalent has dependTalentLevel; a reset or a switch of group takes a
// resetTalentPointGoodsId (a switch is free with TechnologyIds.freeChangeTalentId at its top level). Names are
// unique among the accounts and Constants.minUserNameLength..maxUserNameLength long; a rename takes a
// changeNameGoodsId (the first, from the start name, is free without one). Captured or killed: the lord dies by
// suicide for the suicide goods (one per started day of the kill wait left), revives free when the death has passed
// or for a reviveGoodsId, is released for the ransom in crystal (to the captor, less Constants.ransomTax percent),
// and a bounty in crystal is posted on the captor (shown on the captor's prisoner). The worn armour's and the current
// talent group's buffs are the account's UserBuffs (as MainRoleView sums the armour: addons, gems, complete gold
// suits; a talent its TalentUpgrade effectValue).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Lord
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_EQUIP] = Equip;
            handlers[MsgId.ID_UN_EQUIP] = UnEquip;
            handlers[MsgId.ID_APPLY_ARMOR_MEMORY] = ApplyArmorMemory;
            handlers[MsgId.ID_CLEAR_ARMOR_MEMORY] = ClearArmorMemory;
            handlers[MsgId.ID_SET_ARMOR_MEMORY] = SetArmorMemory;
            handlers[MsgId.ID_SET_ARMOR_MEMORY_NAME] = SetArmorMemoryName;
            handlers[MsgId.ID_SET_TALENT_POINT] = SetTalentPoint;
            handlers[MsgId.ID_RESET_TALENT_POINT] = ResetTalentPoint;
            handlers[MsgId.ID_APPLY_TALENT] = ApplyTalent;
            handlers[MsgId.ID_SET_TALENT_MEMORY_NAME] = SetTalentMemoryName;
            handlers[MsgId.ID_CHECK_EXIST] = CheckExist;
            handlers[MsgId.ID_CHANGE_USER_NAME] = ChangeUserName;
            handlers[MsgId.ID_GET_PRISONER_ATK_RATE] = PrisonerAttackRate;
            handlers[MsgId.ID_GET_SUICIDE_GOODS] = SuicideGoods;
            handlers[MsgId.ID_SUICIDE] = Suicide;
            handlers[MsgId.ID_COMPLETE_REVIVE] = Revive;
            handlers[MsgId.ID_PAY_RANSOM] = PayRansom;
            handlers[MsgId.ID_POST_REWARD] = PostReward;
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

        static string Goods(string key)
        {
            return T["GoodsIds"][key].ToString();
        }

        // ---- armour ----

        static string Position(Armor armor)
        {
            return T["Armor"][armor.aid]["position"].ToString();
        }

        /// <summary>Wears the piece in place of the one of its position (both upserted in c); a level limit or a forging piece fails.</summary>
        static RetCode Wear(Account a, Armor armor, Changes c)
        {
            if (armor.state != Armor.ArmorState.STATE_NORMAL || (int)T["Armor"][armor.aid]["userLevelLimit"] > a.UserData.user.level)
            {
                return RetCode.FAIL;
            }
            foreach (Armor other in a.UserListData.armors)
            {
                if (other.@using && other != armor && Position(other) == Position(armor))
                {
                    other.@using = false;
                    c.Lists.armors.Add(other);
                }
            }
            if (!armor.@using)
            {
                armor.@using = true;
                c.Lists.armors.Add(armor);
            }
            Rebuff(a, c);
            return RetCode.SUCCESS;
        }

        /// <summary>The buffs the lord's armour and talents last added to each account's UserBuffs.</summary>
        static readonly ConditionalWeakTable<Account, Dictionary<string, float>> lordBuffs = new ConditionalWeakTable<Account, Dictionary<string, float>>();

        /// <summary>MainRoleView.GetUsingBuffDic's armour buffs (worn pieces' ArmorAddon rows, their gems, gold suits complete) and the current group's talents' TalentUpgrade effectValues.</summary>
        static Dictionary<string, float> LordBuffs(Account a)
        {
            Dictionary<string, float> buffs = new Dictionary<string, float>();
            Dictionary<string, int> suits = new Dictionary<string, int>();
            foreach (Armor armor in a.UserListData.armors)
            {
                if (!armor.@using)
                {
                    continue;
                }
                foreach (JsonData addon in T["ArmorAddon"][armor.aid])
                {
                    Castle.Add(buffs, addon["buff"].ToString(), (float)Things.Num(addon, "effectValue"));
                }
                foreach (string gem in (armor.gems ?? "").Split(','))
                {
                    if (gem != "" && gem != "0" && Things.Str(T["Gem"][gem], "buffs") != "")
                    {
                        string[] values = T["Gem"][gem]["effectValues"].ToString().Split(',');
                        string[] ids = T["Gem"][gem]["buffs"].ToString().Split(',');
                        for (int i = 0; i < ids.Length; i++)
                        {
                            Castle.Add(buffs, ids[i], float.Parse(values[i], System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }
                JsonData row = T["Armor"][armor.aid];
                if (Things.Str(row, "suitId") != "" && Things.Str(row, "quality") == "gold")
                {
                    int n;
                    suits.TryGetValue(row["suitId"].ToString(), out n);
                    suits[row["suitId"].ToString()] = n + 1;
                }
            }
            foreach (KeyValuePair<string, int> suit in suits)
            {
                int pieces = 0;
                foreach (string aid in T["Armor"].Keys)
                {
                    if (Things.Str(T["Armor"][aid], "suitId") == suit.Key && Things.Str(T["Armor"][aid], "quality") == "gold") pieces++;
                }
                if (suit.Value >= pieces)
                {
                    foreach (JsonData addon in T["ArmorSuitAddon"][suit.Key])
                    {
                        Castle.Add(buffs, addon["buff"].ToString(), (float)Things.Num(addon, "effectValue"));
                    }
                }
            }
            foreach (Talent t in a.UserListData.talents)
            {
                int level = Level(t, a.UserData.user.currentTalentGroup);
                if (level > 0)
                {
                    Castle.Add(buffs, T["Talent"][t.talentId]["buff"].ToString(), (float)Things.Num(T["TalentUpgrade"][t.talentId][level - 1], "effectValue"));
                }
            }
            return buffs;
        }

        /// <summary>Brings the account's UserBuffs to the lord's buffs now: each by its difference to what they last added (the changed buffs into c).</summary>
        public static void Rebuff(Account a, Changes c)
        {
            Dictionary<string, float> before = lordBuffs.GetOrCreateValue(a), now = LordBuffs(a);
            HashSet<string> ids = new HashSet<string>(before.Keys);
            ids.UnionWith(now.Keys);
            foreach (string buffId in ids)
            {
                float was, value;
                before.TryGetValue(buffId, out was);
                now.TryGetValue(buffId, out value);
                if (value == was)
                {
                    continue;
                }
                UserBuff buff = a.UserListData.userBuffs.Find(b => b.buffId == buffId);
                if (buff == null)
                {
                    buff = new UserBuff { id = a.NewId(), buffId = buffId };
                    a.UserListData.userBuffs.Add(buff);
                }
                buff.value += value - was;
                c.Lists.userBuffs.Remove(buff);
                c.Lists.userBuffs.Add(buff);
            }
            lordBuffs.AddOrUpdate(a, now);
        }

        static void Equip(Session s, byte[] body)
        {
            Armor armor = s.Account.UserListData.armors.Find(x => x.id == Program.Parse<EquipReq>(body).armorId);
            Changes c = new Changes();
            Done(s, MsgId.ID_EQUIP, armor == null ? RetCode.FAIL : Wear(s.Account, armor, c), c);
        }

        static void UnEquip(Session s, byte[] body)
        {
            Armor armor = s.Account.UserListData.armors.Find(x => x.id == Program.Parse<UnEquipReq>(body).armorId);
            if (armor == null || !armor.@using)
            {
                Done(s, MsgId.ID_UN_EQUIP, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            armor.@using = false;
            c.Lists.armors.Add(armor);
            Rebuff(s.Account, c);
            Done(s, MsgId.ID_UN_EQUIP, RetCode.SUCCESS, c);
        }

        static readonly string[] Slots = { "helmet", "clothes", "trousers", "boots", "weapon", "accessory" };

        static int Slot(ArmorMemory m, string position)
        {
            switch (position)
            {
                case "helmet": return m.helmetId;
                case "clothes": return m.clothesId;
                case "trousers": return m.trousersId;
                case "boots": return m.bootsId;
                case "weapon": return m.weaponId;
                case "accessory": return m.accessoryId;
            }
            return 0;
        }

        static void SetSlot(ArmorMemory m, string position, int armorId)
        {
            switch (position)
            {
                case "helmet": m.helmetId = armorId; break;
                case "clothes": m.clothesId = armorId; break;
                case "trousers": m.trousersId = armorId; break;
                case "boots": m.bootsId = armorId; break;
                case "weapon": m.weaponId = armorId; break;
                case "accessory": m.accessoryId = armorId; break;
            }
        }

        /// <summary>1106: the lord wears every piece the preset keeps.</summary>
        static void ApplyArmorMemory(Session s, byte[] body)
        {
            Account a = s.Account;
            ArmorMemory m = a.UserListData.armorMemorys.Find(x => x.id == Program.Parse<ApplyArmorMemoryReq>(body).memoryId);
            if (m == null)
            {
                Done(s, MsgId.ID_APPLY_ARMOR_MEMORY, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            foreach (string slot in Slots)
            {
                Armor armor = a.UserListData.armors.Find(x => x.id == Slot(m, slot));
                if (armor != null)
                {
                    Wear(a, armor, c);
                }
            }
            Done(s, MsgId.ID_APPLY_ARMOR_MEMORY, RetCode.SUCCESS, c);
        }

        static void ClearArmorMemory(Session s, byte[] body)
        {
            Account a = s.Account;
            ArmorMemory m = a.UserListData.armorMemorys.Find(x => x.id == Program.Parse<ClearArmorMemoryReq>(body).memoryId);
            Changes c = new Changes();
            if (m == null)
            {
                Done(s, MsgId.ID_CLEAR_ARMOR_MEMORY, RetCode.FAIL);
                return;
            }
            if (!Things.Take(a, Goods("clearEquipmentMemoryGoodsId"), 1, c))
            {
                Done(s, MsgId.ID_CLEAR_ARMOR_MEMORY, RetCode.GOODS_SHORTAGE);
                return;
            }
            foreach (string slot in Slots)
            {
                SetSlot(m, slot, 0);
            }
            c.Lists.armorMemorys.Add(m);
            Done(s, MsgId.ID_CLEAR_ARMOR_MEMORY, RetCode.SUCCESS, c);
        }

        /// <summary>1108: the preset keeps the piece for its position.</summary>
        static void SetArmorMemory(Session s, byte[] body)
        {
            SetArmorMemoryReq req = Program.Parse<SetArmorMemoryReq>(body);
            Account a = s.Account;
            ArmorMemory m = a.UserListData.armorMemorys.Find(x => x.id == req.memoryId);
            Armor armor = a.UserListData.armors.Find(x => x.id == req.armorId);
            if (m == null || armor == null || (int)T["Armor"][armor.aid]["userLevelLimit"] > a.UserData.user.level)
            {
                Done(s, MsgId.ID_SET_ARMOR_MEMORY, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            SetSlot(m, Position(armor), armor.id);
            c.Lists.armorMemorys.Add(m);
            Done(s, MsgId.ID_SET_ARMOR_MEMORY, RetCode.SUCCESS, c);
        }

        static void SetArmorMemoryName(Session s, byte[] body)
        {
            SetArmorMemoryNameReq req = Program.Parse<SetArmorMemoryNameReq>(body);
            ArmorMemory m = s.Account.UserListData.armorMemorys.Find(x => x.id == req.memoryId);
            if (m == null || string.IsNullOrWhiteSpace(req.name))
            {
                Done(s, MsgId.ID_SET_ARMOR_MEMORY_NAME, m == null ? RetCode.FAIL : RetCode.NAME_INVALID);
                return;
            }
            Changes c = new Changes();
            m.name = req.name;
            c.Lists.armorMemorys.Add(m);
            Done(s, MsgId.ID_SET_ARMOR_MEMORY_NAME, RetCode.SUCCESS, c);
        }

        // ---- talents ----

        static int Level(Talent t, int group)
        {
            return t == null ? 0 : group == 1 ? t.level1 : group == 2 ? t.level2 : t.level3;
        }

        static void SetLevel(Talent t, int group, int level)
        {
            if (group == 1)
            {
                t.level1 = level;
            }
            else if (group == 2)
            {
                t.level2 = level;
            }
            else
            {
                t.level3 = level;
            }
        }

        /// <summary>The points of a talent group: the user level's UserUpgrade talentPoint and the talentPoint buff (as RoleCommon counts them).</summary>
        public static int TalentPoints(Account a)
        {
            int points = (int)T["UserUpgrade"][a.UserData.user.level - 1]["talentPoint"];
            nornera.proto.UserBuff buff = a.UserListData.userBuffs.Find(b => b.buffId == T["BuffIds"]["talentPointId"].ToString());
            return points + (buff == null ? 0 : (int)buff.value);
        }

        static int TalentPointsLeft(Account a, int group)
        {
            int left = TalentPoints(a);
            foreach (Talent t in a.UserListData.talents)
            {
                left -= Level(t, group);
            }
            return left;
        }

        /// <summary>1088: addPoint levels for the talent in the group.</summary>
        static void SetTalentPoint(Session s, byte[] body)
        {
            SetTalentPointReq req = Program.Parse<SetTalentPointReq>(body);
            Account a = s.Account;
            if (req.addPoint <= 0 || !T["Talent"].ContainsKey(req.tid ?? ""))
            {
                Done(s, MsgId.ID_SET_TALENT_POINT, RetCode.FAIL);
                return;
            }
            JsonData row = T["Talent"][req.tid];
            Talent talent = a.UserListData.talents.Find(t => t.talentId == req.tid);
            string depend = row.ContainsKey("dependTalent") ? row["dependTalent"].ToString() : "";
            if (Level(talent, req.talentGroup) + req.addPoint > T["TalentUpgrade"][req.tid].Count
                || (depend != "" && Level(a.UserListData.talents.Find(t => t.talentId == depend), req.talentGroup) < (int)row["dependTalentLevel"]))
            {
                Done(s, MsgId.ID_SET_TALENT_POINT, RetCode.FAIL);
                return;
            }
            if (TalentPointsLeft(a, req.talentGroup) < req.addPoint)
            {
                Done(s, MsgId.ID_SET_TALENT_POINT, RetCode.TALENT_POINT_SHORTAGE);
                return;
            }
            if (talent == null)
            {
                talent = new Talent { id = a.NewId(), talentId = req.tid };
                a.UserListData.talents.Add(talent);
            }
            SetLevel(talent, req.talentGroup, Level(talent, req.talentGroup) + req.addPoint);
            Changes c = new Changes();
            c.Lists.talents.Add(talent);
            Rebuff(a, c);
            Done(s, MsgId.ID_SET_TALENT_POINT, RetCode.SUCCESS, c);
        }

        /// <summary>1089: every talent of the group back to 0 for a reset goods.</summary>
        static void ResetTalentPoint(Session s, byte[] body)
        {
            int group = Program.Parse<ResetTalentPointReq>(body).talentGroup;
            Account a = s.Account;
            Changes c = new Changes();
            if (!Things.Take(a, Goods("resetTalentPointGoodsId"), 1, c))
            {
                Done(s, MsgId.ID_RESET_TALENT_POINT, RetCode.GOODS_SHORTAGE);
                return;
            }
            foreach (Talent t in a.UserListData.talents)
            {
                SetLevel(t, group, 0);
                c.Lists.talents.Add(t);
            }
            Rebuff(a, c);
            Done(s, MsgId.ID_RESET_TALENT_POINT, RetCode.SUCCESS, c);
        }

        /// <summary>1090: the group becomes the lord's talents; free with the free-change technology at its top level, else a reset goods.</summary>
        static void ApplyTalent(Session s, byte[] body)
        {
            int group = Program.Parse<ApplyTalentReq>(body).talentGroup;
            Account a = s.Account;
            if (group < 1 || group > 3)
            {
                Done(s, MsgId.ID_APPLY_TALENT, RetCode.FAIL);
                return;
            }
            string tid = T["TechnologyIds"]["freeChangeTalentId"].ToString();
            Technology tech = a.UserListData.technologys.Find(t => t.tid == tid);
            bool free = tech != null && T["TechnologyUpgrade"].ContainsKey(tid) && tech.level == T["TechnologyUpgrade"][tid].Count;
            Changes c = new Changes();
            if (!free && !Things.Take(a, Goods("resetTalentPointGoodsId"), 1, c))
            {
                Done(s, MsgId.ID_APPLY_TALENT, RetCode.GOODS_SHORTAGE);
                return;
            }
            a.UserData.user.currentTalentGroup = group;
            c.User.user = a.UserData.user;
            Rebuff(a, c);
            Done(s, MsgId.ID_APPLY_TALENT, RetCode.SUCCESS, c);
        }

        static void SetTalentMemoryName(Session s, byte[] body)
        {
            SetTalentMemoryNameReq req = Program.Parse<SetTalentMemoryNameReq>(body);
            Account a = s.Account;
            if (string.IsNullOrWhiteSpace(req.name))
            {
                Done(s, MsgId.ID_SET_TALENT_MEMORY_NAME, RetCode.NAME_INVALID);
                return;
            }
            TalentMemory m = a.UserListData.talentMemorys.Find(x => x.talentGroup == req.talentGroup);
            if (m == null)
            {
                m = new TalentMemory { id = a.NewId(), talentGroup = req.talentGroup };
                a.UserListData.talentMemorys.Add(m);
            }
            m.name = req.name;
            Changes c = new Changes();
            c.Lists.talentMemorys.Add(m);
            Done(s, MsgId.ID_SET_TALENT_MEMORY_NAME, RetCode.SUCCESS, c);
        }

        // ---- name, statistics ----

        static bool NameTaken(string name, Account except)
        {
            return Program.Accounts.All().Exists(x => x != except && string.Equals(x.UserData.user.name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>532: whether the lord's name is taken by another account (or an alliance's name or tag, or a kingdom has cities).</summary>
        static void CheckExist(Session s, byte[] body)
        {
            CheckExistReq req = Program.Parse<CheckExistReq>(body);
            bool exist = false;
            if (!string.IsNullOrEmpty(req.userName))
            {
                exist = NameTaken(req.userName, s.Account);
            }
            else if (!string.IsNullOrEmpty(req.unionName) || !string.IsNullOrEmpty(req.unionTag))
            {
                exist = Alliances.Taken(req.unionName, req.unionTag);
            }
            else if (!string.IsNullOrEmpty(req.unionName) || !string.IsNullOrEmpty(req.unionTag))
            {
                exist = Alliances.Taken(req.unionName, req.unionTag, Alliances.Of(s.Account));
            }
            else if (!string.IsNullOrEmpty(req.kingdom))
            {
                exist = Program.Accounts.InKingdom(req.kingdom).Count > 0;
            }
            s.Send(MsgId.ID_CHECK_EXIST, new CheckExistResp { code = RetCode.SUCCESS, exist = exist });
        }

        /// <summary>1122: a free unique name of the allowed length for a rename goods; the first rename (from the start name, as the tutorial asks) is free without one.</summary>
        static void ChangeUserName(Session s, byte[] body)
        {
            string name = Program.Parse<ChangeUserNameReq>(body).userName ?? "";
            Account a = s.Account;
            if (string.IsNullOrWhiteSpace(name) || name.Length < (int)T["Constants"]["minUserNameLength"] || name.Length > (int)T["Constants"]["maxUserNameLength"])
            {
                Done(s, MsgId.ID_CHANGE_USER_NAME, RetCode.NAME_INVALID);
                return;
            }
            if (NameTaken(name, a))
            {
                Done(s, MsgId.ID_CHANGE_USER_NAME, RetCode.USER_NAME_EXIST);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, Goods("changeNameGoodsId"), 1, c) && a.UserData.user.name != "Lord" + a.Uid)
            {
                Done(s, MsgId.ID_CHANGE_USER_NAME, RetCode.GOODS_SHORTAGE);
                return;
            }
            a.UserData.user.name = name;
            c.User.user = a.UserData.user;
            Quests.Progress(a, "rename", 1, c); // the rename task (TaskIds.renameId) finishes: the chat strip opens the chat from then on
            Done(s, MsgId.ID_CHANGE_USER_NAME, RetCode.SUCCESS, c);
        }

        /// <summary>4144: the attack bonus of the lord's prisoners, each its level's UserUpgrade attackValue.</summary>
        static void PrisonerAttackRate(Session s, byte[] body)
        {
            float value = 0;
            foreach (Prisoner p in s.Account.UserListData.prisoners)
            {
                Account prisoner = Program.Accounts.Get(p.prisonerUid);
                if (prisoner != null)
                {
                    value += float.Parse(T["UserUpgrade"][prisoner.UserData.user.level - 1]["attackValue"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            s.Send(MsgId.ID_GET_PRISONER_ATK_RATE, new GetPrisonerATKRateResp { code = RetCode.SUCCESS, attackValue = value });
        }

        // ---- captured or killed ----

        static bool Captured(UserRole role)
        {
            return role.capturedByUid != 0 && role.leaderState != UserRole.LeaderState.LEADER_STATE_NORMAL && role.leaderState != UserRole.LeaderState.LEADER_STATE_KILLED;
        }

        /// <summary>The suicide goods a captured lord needs: one per started day of the wait left (at least one).</summary>
        static int SuicideNumber(UserRole role)
        {
            return Math.Max(1, (role.stateEndTime - Program.Now() + 86399) / 86400);
        }

        static void SuicideGoods(Session s, byte[] body)
        {
            UserRole role = s.Account.UserData.userRole;
            if (!Captured(role))
            {
                s.Send(MsgId.ID_GET_SUICIDE_GOODS, new GetSuicideGoodsResp { code = RetCode.FAIL });
                return;
            }
            s.Send(MsgId.ID_GET_SUICIDE_GOODS, new GetSuicideGoodsResp { code = RetCode.SUCCESS, number = SuicideNumber(role) });
        }

        /// <summary>Frees the lord from the captor's prison (its prisoner entry deleted and pushed).</summary>
        static void Release(Account a, MsgId id)
        {
            Account captor = Program.Accounts.Get(a.UserData.userRole.capturedByUid);
            Prisoner p = captor == null ? null : captor.UserListData.prisoners.Find(x => x.prisonerUid == a.Uid);
            if (p != null)
            {
                captor.UserListData.prisoners.Remove(p);
                Changes c = new Changes();
                c.Deletes.prisonerIds.Add(p.id);
                c.Push(captor, id);
            }
        }

        /// <summary>1073: the captured lord dies for the suicide goods; the death lasts the level's UserUpgrade killWaitTime.</summary>
        static void Suicide(Session s, byte[] body)
        {
            Account a = s.Account;
            UserRole role = a.UserData.userRole;
            if (!Captured(role))
            {
                Done(s, MsgId.ID_SUICIDE, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, Goods("suicideGoodsId"), SuicideNumber(role), c))
            {
                Done(s, MsgId.ID_SUICIDE, RetCode.GOODS_SHORTAGE);
                return;
            }
            Release(a, MsgId.ID_SUICIDE);
            int now = Program.Now();
            role.leaderState = UserRole.LeaderState.LEADER_STATE_KILLED;
            role.capturedByUid = 0;
            role.ransom = 0;
            role.reward = 0;
            role.stateStartTime = now;
            role.stateEndTime = now + (int)T["UserUpgrade"][a.UserData.user.level - 1]["killWaitTime"];
            c.User.userRole = role;
            Done(s, MsgId.ID_SUICIDE, RetCode.SUCCESS, c);
        }

        /// <summary>1074: the dead lord comes back, free once the death's time has passed, else for a revive goods.</summary>
        static void Revive(Session s, byte[] body)
        {
            Account a = s.Account;
            UserRole role = a.UserData.userRole;
            if (role.leaderState != UserRole.LeaderState.LEADER_STATE_KILLED)
            {
                Done(s, MsgId.ID_COMPLETE_REVIVE, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            if (role.stateEndTime > Program.Now() && !Things.Take(a, Goods("reviveGoodsId"), 1, c))
            {
                Done(s, MsgId.ID_COMPLETE_REVIVE, RetCode.GOODS_SHORTAGE);
                return;
            }
            role.leaderState = UserRole.LeaderState.LEADER_STATE_NORMAL;
            role.stateStartTime = 0;
            role.stateEndTime = 0;
            c.User.userRole = role;
            Done(s, MsgId.ID_COMPLETE_REVIVE, RetCode.SUCCESS, c);
        }

        /// <summary>1075: the captured lord is freed for the ransom in crystal, which the captor receives less Constants.ransomTax percent.</summary>
        static void PayRansom(Session s, byte[] body)
        {
            Account a = s.Account;
            UserRole role = a.UserData.userRole;
            if (!Captured(role) || role.ransom <= 0)
            {
                Done(s, MsgId.ID_PAY_RANSOM, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, "crystal", role.ransom, c))
            {
                Done(s, MsgId.ID_PAY_RANSOM, RetCode.CRYSTAL_SHORTAGE);
                return;
            }
            Account captor = Program.Accounts.Get(role.capturedByUid);
            if (captor != null)
            {
                Changes paid = new Changes();
                Things.Give(captor, "crystal", role.ransom - role.ransom * (int)T["Constants"]["ransomTax"] / 100, paid);
                paid.Push(captor, MsgId.ID_PAY_RANSOM);
            }
            Release(a, MsgId.ID_PAY_RANSOM);
            role.leaderState = UserRole.LeaderState.LEADER_STATE_NORMAL;
            role.capturedByUid = 0;
            role.ransom = 0;
            role.reward = 0;
            role.stateStartTime = 0;
            role.stateEndTime = 0;
            c.User.userRole = role;
            Done(s, MsgId.ID_PAY_RANSOM, RetCode.SUCCESS, c);
        }

        /// <summary>1076: crystal added to the bounty on the captor of the lord.</summary>
        static void PostReward(Session s, byte[] body)
        {
            int crystal = Program.Parse<PostRewardReq>(body).crystal;
            Account a = s.Account;
            UserRole role = a.UserData.userRole;
            if (!Captured(role) || crystal <= 0)
            {
                Done(s, MsgId.ID_POST_REWARD, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            if (!Things.Take(a, "crystal", crystal, c))
            {
                Done(s, MsgId.ID_POST_REWARD, RetCode.CRYSTAL_SHORTAGE);
                return;
            }
            role.reward += crystal;
            c.User.userRole = role;
            Account captor = Program.Accounts.Get(role.capturedByUid);
            Prisoner p = captor == null ? null : captor.UserListData.prisoners.Find(x => x.prisonerUid == a.Uid);
            if (p != null)
            {
                p.reward = role.reward;
                Changes bounty = new Changes();
                bounty.Lists.prisoners.Add(p);
                bounty.Push(captor, MsgId.ID_POST_REWARD);
            }
            Done(s, MsgId.ID_POST_REWARD, RetCode.SUCCESS, c);
        }
    }
}
