// Stand-in for the game server: the blacksmith. Forging an armour takes its ArmorForge recipe's
// materials (and, for an upgrade, the armour it is forged from: the Armor row's forgeArmor) and the Armor row's
// time (forge speed buff), one forge at a time, or is done at once for diamonds; the armour's quality is its
// Armor row's. Materials and gems fuse combineNum / combinedNum into one of the next (nextMaterial, nextGemId)
// and divide back one into as many of the one before. Gems are inlaid into an armour's open slots (the
// Armor row's gemPosition, once the blacksmith reaches the Constants' gemOpenLevel), one of each buff, and
// extracted with one extractGemGoods. Cancel and dismantle give back stopForgeReturnRatio percent of the materials.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Blacksmith
    {
        static JsonData T { get { return Program.Tables; } }

        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_FORGE_ARMOR] = Forge;
            handlers[MsgId.ID_COMPLETE_FORGE_ARMOR] = Complete;
            handlers[MsgId.ID_CANCEL_FORGE] = Cancel;
            handlers[MsgId.ID_GET_FORGE_ARMOR] = Collect;
            handlers[MsgId.ID_DISMANTLE_ARMOR] = Dismantle;
            handlers[MsgId.ID_FUSE_MATERIAL] = FuseMaterial;
            handlers[MsgId.ID_DIVIDE_MATERIAL] = DivideMaterial;
            handlers[MsgId.ID_FUSE_GEM] = FuseGem;
            handlers[MsgId.ID_DIVIDE_GEM] = DivideGem;
            handlers[MsgId.ID_INLAY_GEM] = Inlay;
            handlers[MsgId.ID_EXTRACT_GEM] = Extract;
            handlers[MsgId.ID_SPEED_UP_FORGE] = SpeedUp;
            handlers[MsgId.ID_SPEED_UP_FORGE_WITH_BUY] = SpeedUpWithBuy;
            Program.Ticks.Add(Tick);
        }

        static void Reply(Session s, MsgId id, RetCode code, Changes c = null)
        {
            if (code != RetCode.SUCCESS)
            {
                Console.WriteLine("   " + id + " refused: " + code);
            }
            s.Reply(id, new CommonResp { code = code }, code == RetCode.SUCCESS ? c : null);
        }

        static JsonData Row(string table, string id)
        {
            return T[table].ContainsKey(id ?? "") ? T[table][id] : null;
        }

        /// <summary>The recipe's materials (mid → number).</summary>
        static Dictionary<string, long> Recipe(string aid, double rate = 1)
        {
            Dictionary<string, long> materials = new Dictionary<string, long>();
            JsonData rows = Row("ArmorForge", aid);
            for (int i = 0; rows != null && i < rows.Count; i++)
            {
                string mid = Things.Str(rows[i], "material");
                long n = (long)Math.Floor(Things.Num(rows[i], "number") * rate);
                if (mid != "" && n > 0)
                {
                    long sum;
                    materials.TryGetValue(mid, out sum);
                    materials[mid] = sum + n;
                }
            }
            return materials;
        }

        static Armor FindArmor(Account a, int id)
        {
            return a.UserListData.armors.Find(x => x.id == id);
        }

        static void Changed(Armor armor, Changes c)
        {
            c.Lists.armors.Remove(armor);
            c.Lists.armors.Add(armor);
        }

        /// <summary>Removes an armour; its inlaid gems go back to the store.</summary>
        static void Drop(Account a, Armor armor, Changes c)
        {
            foreach (string gid in armor.gems.Split(','))
            {
                if (gid != "" && gid != "0")
                {
                    Things.Give(a, gid, 1, c);
                }
            }
            a.UserListData.armors.Remove(armor);
            c.Lists.armors.Remove(armor);
            c.Deletes.armorIds.Add(armor.id);
            notified.Remove(armor);
        }

        /// <summary>One slot entry for each gem position any armour has ("0" empty; those past the armour's own gemPosition stay locked).</summary>
        internal static string EmptySlots()
        {
            int slots = 1;
            foreach (string aid in T["Armor"].Keys)
            {
                slots = Math.Max(slots, (int)Things.Num(T["Armor"][aid], "gemPosition"));
            }
            string[] gems = new string[slots];
            for (int i = 0; i < slots; i++)
            {
                gems[i] = "0";
            }
            return string.Join(",", gems);
        }

        /// <summary>832: forges the armour aid (from the armour armorId for an upgrade): a timed forge, or at once for diamonds.</summary>
        static void Forge(Session s, byte[] body)
        {
            ForgeArmorReq req = Program.Parse<ForgeArmorReq>(body);
            Account a = s.Account;
            JsonData row = Row("Armor", req.aid);
            Building smith = a.UserListData.buildings.Find(b => b.bid == T["BuildingIds"]["blacksmithId"].ToString());
            Armor pre = null;
            Dictionary<string, long> materials = Recipe(req.aid);
            RetCode code = RetCode.SUCCESS;
            if (smith == null || smith.level <= 0)
            {
                code = RetCode.BUILDING_NOT_EXIST;
            }
            else if (row == null || (!req.immediately && smith.state != Building.BuildingState.STATE_NORMAL))
            {
                code = RetCode.FAIL;
            }
            else if (Things.Str(row, "forgeArmor") != "" && ((pre = FindArmor(a, req.armorId)) == null || pre.aid != Things.Str(row, "forgeArmor") || pre.state != Armor.ArmorState.STATE_NORMAL))
            {
                code = RetCode.FORGE_ARMOR_PRE_COND;
            }
            else if (Things.Lacking(a, materials) != null)
            {
                code = RetCode.FORGE_MATERIAL_PRE_COND;
            }
            else if (!req.immediately && a.UserListData.armors.Exists(x => x.state == Armor.ArmorState.STATE_FORGING))
            {
                code = RetCode.FAIL;
            }
            if (code != RetCode.SUCCESS)
            {
                Reply(s, MsgId.ID_FORGE_ARMOR, code);
                return;
            }
            int time = Queues.BuffedTime(a, (int)Things.Num(row, "time"), Queues.BuffId("forgeArmorSpeedRateId"));
            Changes c = new Changes();
            if (req.immediately && !Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), Queues.FinishPrice(time), c))
            {
                Reply(s, MsgId.ID_FORGE_ARMOR, RetCode.DIAMOND_SHORTAGE);
                return;
            }
            Things.TakeAll(a, materials, c);
            if (pre != null)
            {
                Drop(a, pre, c);
            }
            int now = Program.Now();
            Armor armor = new Armor { id = a.NewId(), aid = req.aid, gems = EmptySlots() };
            if (!req.immediately)
            {
                armor.state = Armor.ArmorState.STATE_FORGING;
                armor.stateStartTime = now;
                armor.stateEndTime = armor.originalEndTime = now + time;
            }
            a.UserListData.armors.Add(armor);
            c.Lists.armors.Add(armor);
            Reply(s, MsgId.ID_FORGE_ARMOR, RetCode.SUCCESS, c);
        }

        static Armor Forging(Account a, int id)
        {
            return a.UserListData.armors.Find(x => x.id == id && x.state == Armor.ArmorState.STATE_FORGING);
        }

        static void Finish(Armor armor, Changes c)
        {
            armor.state = Armor.ArmorState.STATE_NORMAL;
            Changed(armor, c);
            notified.Remove(armor);
        }

        /// <summary>848: collects a forge whose time is up (the tap on the blacksmith plate).</summary>
        static void Collect(Session s, byte[] body)
        {
            getForgeArmorReq req = Program.Parse<getForgeArmorReq>(body);
            Armor armor = Forging(s.Account, req.armorId);
            Changes c = new Changes();
            RetCode code = armor == null || armor.stateEndTime > Program.Now() ? RetCode.FAIL : RetCode.SUCCESS;
            if (code == RetCode.SUCCESS)
            {
                Finish(armor, c);
            }
            Reply(s, MsgId.ID_GET_FORGE_ARMOR, code, c);
        }

        /// <summary>833: finishes the forge now for the diamond price of its time left.</summary>
        static void Complete(Session s, byte[] body)
        {
            CompleteForgeArmorReq req = Program.Parse<CompleteForgeArmorReq>(body);
            Armor armor = Forging(s.Account, req.armorId);
            Changes c = new Changes();
            RetCode code = armor == null ? RetCode.FAIL : RetCode.SUCCESS;
            if (armor != null && !Things.Take(s.Account, T["ResourceIds"]["diamondId"].ToString(), Queues.FinishPrice(armor.stateEndTime - Program.Now()), c))
            {
                code = RetCode.DIAMOND_SHORTAGE;
            }
            if (code == RetCode.SUCCESS)
            {
                Finish(armor, c);
            }
            Reply(s, MsgId.ID_COMPLETE_FORGE_ARMOR, code, c);
        }

        /// <summary>841: stops a running forge: stopForgeReturnRatio percent of its materials back.</summary>
        static void Cancel(Session s, byte[] body)
        {
            CancelForgeReq req = Program.Parse<CancelForgeReq>(body);
            Armor armor = Forging(s.Account, req.armorId);
            if (armor == null || armor.stateEndTime <= Program.Now())
            {
                Reply(s, MsgId.ID_CANCEL_FORGE, RetCode.FAIL);
                return;
            }
            Changes c = new Changes();
            Things.GiveAll(s.Account, Recipe(armor.aid, Things.Num(T["Constants"], "stopForgeReturnRatio") / 100), c);
            Drop(s.Account, armor, c);
            Reply(s, MsgId.ID_CANCEL_FORGE, RetCode.SUCCESS, c);
        }

        /// <summary>834: dismantles an armour not worn: its gems and stopForgeReturnRatio percent of its materials back.</summary>
        static void Dismantle(Session s, byte[] body)
        {
            DismantleArmorReq req = Program.Parse<DismantleArmorReq>(body);
            Armor armor = FindArmor(s.Account, req.armorId);
            RetCode code = armor == null || armor.state == Armor.ArmorState.STATE_FORGING ? RetCode.FAIL : armor.@using ? RetCode.ARMOR_IS_USING : RetCode.SUCCESS;
            Changes c = new Changes();
            if (code == RetCode.SUCCESS)
            {
                Things.GiveAll(s.Account, Recipe(armor.aid, Things.Num(T["Constants"], "stopForgeReturnRatio") / 100), c);
                Drop(s.Account, armor, c);
            }
            Reply(s, MsgId.ID_DISMANTLE_ARMOR, code, c);
        }

        /// <summary>
        /// Fuses combine of the thing into one of next (all it makes with all), or divides one (all) back into
        /// combine of the thing before; SUCCESS or the shortage code, no change.
        /// </summary>
        static RetCode Convert(Account a, string id, bool fuse, bool all, string table, string nextField, string combineField, RetCode shortage, Changes c)
        {
            JsonData row = Row(table, id);
            long own = Things.Count(a, id);
            if (fuse)
            {
                long combine = (long)Things.Num(row, combineField);
                string next = Things.Str(row, nextField);
                if (next == "" || combine <= 0 || own < combine)
                {
                    return shortage;
                }
                long times = all ? own / combine : 1;
                Things.Take(a, id, times * combine, c);
                Things.Give(a, next, times, c);
                return RetCode.SUCCESS;
            }
            string before = null;
            foreach (string key in T[table].Keys)
            {
                if (Things.Str(T[table][key], nextField) == id)
                {
                    before = key;
                }
            }
            if (before == null || own < 1)
            {
                return shortage;
            }
            long n = all ? own : 1;
            Things.Take(a, id, n, c);
            Things.Give(a, before, n * (long)Things.Num(T[table][before], combineField), c);
            return RetCode.SUCCESS;
        }

        static string Mid(Account a, int id)
        {
            Material m = a.UserListData.materials.Find(x => x.id == id);
            return m == null ? "" : m.mid;
        }

        static string Gid(Account a, int id)
        {
            Gem g = a.UserListData.gems.Find(x => x.id == id);
            return g == null ? "" : g.gid;
        }

        /// <summary>835</summary>
        static void FuseMaterial(Session s, byte[] body)
        {
            FuseMaterialReq req = Program.Parse<FuseMaterialReq>(body);
            Changes c = new Changes();
            Reply(s, MsgId.ID_FUSE_MATERIAL, Convert(s.Account, Mid(s.Account, req.materialId), true, req.fuseAll, "Material", "nextMaterial", "combineNum", RetCode.FUSE_MATERIAL_SHORTAGE, c), c);
        }

        /// <summary>836</summary>
        static void DivideMaterial(Session s, byte[] body)
        {
            DivideMaterialReq req = Program.Parse<DivideMaterialReq>(body);
            Changes c = new Changes();
            Reply(s, MsgId.ID_DIVIDE_MATERIAL, Convert(s.Account, Mid(s.Account, req.materialId), false, req.divideAll, "Material", "nextMaterial", "combineNum", RetCode.DIVIDE_MATERIAL_SHORTAGE, c), c);
        }

        /// <summary>837</summary>
        static void FuseGem(Session s, byte[] body)
        {
            FuseGemReq req = Program.Parse<FuseGemReq>(body);
            Changes c = new Changes();
            Reply(s, MsgId.ID_FUSE_GEM, Convert(s.Account, Gid(s.Account, req.gemId), true, req.fuseAll, "Gem", "nextGemId", "combinedNum", RetCode.FUSE_GEM_SHORTAGE, c), c);
        }

        /// <summary>838</summary>
        static void DivideGem(Session s, byte[] body)
        {
            DivideGemReq req = Program.Parse<DivideGemReq>(body);
            Changes c = new Changes();
            Reply(s, MsgId.ID_DIVIDE_GEM, Convert(s.Account, Gid(s.Account, req.gemId), false, req.divideAll, "Gem", "nextGemId", "combinedNum", RetCode.DIVIDE_GEM_SHORTAGE, c), c);
        }

        /// <summary>An idle armour's open slot (blacksmith at gemOpenLevel, position below the row's gemPosition), else null.</summary>
        static string[] Slots(Account a, Armor armor, int position)
        {
            int highest = 0;
            a.UserListData.buildings.ForEach(b => { if (b.bid == T["BuildingIds"]["blacksmithId"].ToString()) highest = Math.Max(highest, b.level); });
            if (armor == null || armor.state != Armor.ArmorState.STATE_NORMAL || highest < Things.Num(T["Constants"], "gemOpenLevel"))
            {
                return null;
            }
            string[] gems = (armor.gems == "" ? EmptySlots() : armor.gems).Split(',');
            return position >= 0 && position < gems.Length && position < Things.Num(Row("Armor", armor.aid), "gemPosition") ? gems : null;
        }

        /// <summary>839: one of the gems into an empty slot of the armour; no two gems of the same buffs on one armour.</summary>
        static void Inlay(Session s, byte[] body)
        {
            InlayGemReq req = Program.Parse<InlayGemReq>(body);
            Account a = s.Account;
            Armor armor = FindArmor(a, req.armorId);
            string[] gems = Slots(a, armor, req.gemPosition);
            string gid = Gid(a, req.gemId);
            RetCode code = gid == "" ? RetCode.GOODS_SHORTAGE : gems == null || gems[req.gemPosition] != "0" ? RetCode.FAIL : RetCode.SUCCESS;
            for (int i = 0; code == RetCode.SUCCESS && i < gems.Length; i++)
            {
                if (gems[i] != "0" && Things.Str(Row("Gem", gems[i]), "buffs") == Things.Str(Row("Gem", gid), "buffs"))
                {
                    code = RetCode.FAIL;
                }
            }
            Changes c = new Changes();
            if (code == RetCode.SUCCESS)
            {
                Things.Take(a, gid, 1, c);
                gems[req.gemPosition] = gid;
                armor.gems = string.Join(",", gems);
                Changed(armor, c);
            }
            Reply(s, MsgId.ID_INLAY_GEM, code, c);
        }

        /// <summary>840: the slot's gem back to the store for one extractGemGoods.</summary>
        static void Extract(Session s, byte[] body)
        {
            ExtractGemReq req = Program.Parse<ExtractGemReq>(body);
            Account a = s.Account;
            Armor armor = FindArmor(a, req.armorId);
            string[] gems = Slots(a, armor, req.gemPosition);
            string goods = T["GoodsIds"]["extractGemGoodsId"].ToString();
            RetCode code = gems == null || gems[req.gemPosition] == "0" ? RetCode.FAIL : !Things.Has(a, goods, 1) ? RetCode.GOODS_SHORTAGE : RetCode.SUCCESS;
            Changes c = new Changes();
            if (code == RetCode.SUCCESS)
            {
                Things.Take(a, goods, 1, c);
                Things.Give(a, gems[req.gemPosition], 1, c);
                gems[req.gemPosition] = "0";
                armor.gems = string.Join(",", gems);
                Changed(armor, c);
            }
            Reply(s, MsgId.ID_EXTRACT_GEM, code, c);
        }

        /// <summary>849: speed-up goods on the forge; a forge they finish is done.</summary>
        static void SpeedUp(Session s, byte[] body)
        {
            SpeedUpForgeReq req = Program.Parse<SpeedUpForgeReq>(body);
            Armor armor = Forging(s.Account, req.armorId);
            Changes c = new Changes();
            RetCode code = RetCode.FAIL;
            if (armor != null)
            {
                int end = armor.stateEndTime;
                code = Queues.UseGoods(s.Account, req.goodsId, req.number, "speedup", ref end, c);
                SpedUp(armor, end, code, c);
            }
            Reply(s, MsgId.ID_SPEED_UP_FORGE, code, c);
        }

        /// <summary>850: buys the shop's speed-up goods and uses them on the forge.</summary>
        static void SpeedUpWithBuy(Session s, byte[] body)
        {
            SpeedUpForgeWithBuyReq req = Program.Parse<SpeedUpForgeWithBuyReq>(body);
            Armor armor = Forging(s.Account, req.armorId);
            Changes c = new Changes();
            RetCode code = RetCode.FAIL;
            if (armor != null)
            {
                int end = armor.stateEndTime;
                code = Queues.BuyAndUse(s.Account, req.sid, "speedup", ref end, c);
                SpedUp(armor, end, code, c);
            }
            Reply(s, MsgId.ID_SPEED_UP_FORGE_WITH_BUY, code, c);
        }

        static void SpedUp(Armor armor, int end, RetCode code, Changes c)
        {
            if (code != RetCode.SUCCESS)
            {
                return;
            }
            armor.stateEndTime = end;
            if (end <= Program.Now())
            {
                Finish(armor, c);
            }
            else
            {
                Changed(armor, c);
            }
        }

        static readonly HashSet<Armor> notified = new HashSet<Armor>();

        /// <summary>A forge whose time is up stays to be collected: the armour is pushed, so the blacksmith plate turns collectable.</summary>
        static void Tick(int now)
        {
            foreach (Account a in Program.Accounts.All())
            {
                foreach (Armor armor in a.UserListData.armors)
                {
                    if (armor.state == Armor.ArmorState.STATE_FORGING && armor.stateEndTime <= now && notified.Add(armor))
                    {
                        Changes c = new Changes();
                        c.Lists.armors.Add(armor);
                        c.Push(a, MsgId.ID_FORGE_ARMOR);
                    }
                }
            }
        }
    }
}
