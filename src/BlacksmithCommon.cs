/*
 * Answers blacksmith questions from the player's armor data and the static config tables: which
 * armor is forging, what buffs an armor carries once its inlaid gems are added to its base addons,
 * and whether an upgrade's material needs can be met. Materials and gems form upgrade chains. The
 * code walks them forward through NextMaterial and NextGemId, and backward through the
 * nextMaterialDict and nextGemDict lookups. The material chain helper feeds the fuse and divide
 * counts, which feed MaterialIsEnough and then ArmorIsCanUpgrade. The only state is the lazily
 * created shared instance.
 */
using System.Collections.Generic;
using nornera.proto;
using config;
using FairyGUI;

public class BlacksmithCommon
{
    private static BlacksmithCommon _instance;

    public BlacksmithCommon() { }

    /// <summary>
    /// Creates the shared instance on first access and returns that same object afterward; the
    /// class keeps no other state.
    /// </summary>
    public static BlacksmithCommon Inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BlacksmithCommon();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Scans the player's armors in stored order and returns the first one in the forging state, or
    /// null when none is forging.
    /// </summary>
    public nornera.proto.Armor GetArmorInQueue()
    {
        foreach (nornera.proto.Armor armor in data.Data.Inst.Armors)
        {
            if (armor.state == nornera.proto.Armor.ArmorState.STATE_FORGING)
            {
                return armor;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds one dictionary per buff with keys "buff" (the buff id) and "effectValue" (a boxed
    /// float): the armor's configured addons first, then any gem buffs those addons lack. Example:
    /// addons [atk 10] and gems "g1,0", where g1 has buffs "atk,def" with values "5,3", give [atk
    /// 15, def 3]. When armorId matches no armor, only the addons for aid are returned and gems are
    /// ignored.
    /// </summary>
    public List<Dictionary<string, object>> GetArmorSumBuffDicList(int armorId = 0, string aid = "")
    {
        List<Dictionary<string, object>> retList = new List<Dictionary<string, object>>();
        List<Dictionary<string, object>> cfgList = new List<Dictionary<string, object>>();
        List<Dictionary<string, object>> newList = new List<Dictionary<string, object>>();
        var armor = data.Data.Inst.ArmorById(armorId);
        // A found armor's own aid replaces the aid argument, so aid only matters when armorId does
        // not resolve.
        var tempAid = aid;
        if (armor != null)
        {
            tempAid = armor.aid;
        }

        if (!string.IsNullOrEmpty(tempAid) && Config.Inst.ArmorAddonHashList.Contains(tempAid))
        {
            var addonList = Config.Inst.ArmorAddonHashList[tempAid].Array;
            foreach (ArmorAddon armorAddon in addonList)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic["buff"] = armorAddon.Buff;
                dic["effectValue"] = armorAddon.EffectValue;
                cfgList.Add(dic);
            }
        }

        if (armor != null)
        {
            // gems is a comma list of gem ids in which "0" marks an empty socket, and each other
            // id must exist in GemHash. A gem's Buffs and EffectValues are parallel comma lists,
            // read position by position and parsed with the invariant culture.
            var gems = armor.gems.Split(',');
            for (var i = 0; i < gems.Length; i++)
            {
                if (!gems[i].Equals("0"))
                {
                    var gemId = gems[i];
                    var cfgGem = Config.Inst.GemHash[gemId];
                    if (!string.IsNullOrEmpty(cfgGem.Buffs))
                    {
                        var tempBuffs = cfgGem.Buffs.Split(',');
                        var tempEffects = cfgGem.EffectValues.Split(',');
                        for (var j = 0; j < tempBuffs.Length; j++)
                        {
                            // isNew is set when the buff already has an addon entry; that entry's
                            // value is then raised in place and no new entry is made.
                            bool isNew = false;
                            foreach (var item in cfgList)
                            {
                                if (item["buff"].ToString().Equals(tempBuffs[j]))
                                {
                                    isNew = true;
                                    // The unboxing cast requires the stored effectValue to be a
                                    // boxed float.
                                    item["effectValue"] = (float)item["effectValue"] + float.Parse(tempEffects[j], System.Globalization.CultureInfo.InvariantCulture);
                                    break;
                                }
                            }
                            // Only the addon entries are searched, not newList, so a buff with no
                            // addon that appears on two gems produces two separate entries.
                            if (!isNew)
                            {
                                Dictionary<string, object> dic = new Dictionary<string, object>();
                                dic["buff"] = tempBuffs[j];
                                dic["effectValue"] = float.Parse(tempEffects[j], System.Globalization.CultureInfo.InvariantCulture);
                                newList.Add(dic);
                            }
                        }
                    }
                }
            }
        }

        // Addon-based entries come before gem-only ones in the result.
        foreach (var item in cfgList)
        {
            retList.Add(item);
        }
        foreach (var item in newList)
        {
            retList.Add(item);
        }
        return retList;
    }

    /// <summary>
    /// Compares by buff string, not by gem id: returns true when any filled socket holds a gem
    /// whose Buffs string equals that of gid, so a different gem with an identical Buffs string
    /// also counts. Expects armorId to resolve to an armor and every id involved to be in GemHash.
    /// </summary>
    public bool GemIsInlayed(int armorId, string gid)
    {
        nornera.proto.Armor armor = data.Data.Inst.ArmorById(armorId);
        string[] gems = armor.gems.Split(',');
        string temBuffs = Config.Inst.GemHash[gid].Buffs;
        foreach (string g in gems)
        {
            if (!g.Equals("0"))
            {
                var gemBuff = Config.Inst.GemHash[g].Buffs;
                if (gemBuff.Equals(temBuffs))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the whole upgrade chain that contains cfgMaterial: the material itself, every
    /// material reached by following NextMaterial to its end, and every material reached by
    /// repeated nextMaterialDict lookups from its id. The walks stop only at an empty NextMaterial
    /// or a missing dictionary key, so the chain must not loop.
    /// </summary>
    public List<config.Material> GetSameMaterials(config.Material cfgMaterial, int sortDirection = 1) {
        List<config.Material> list = new List<config.Material>();
        list.Add(cfgMaterial);
        int times = 1;
        bool findPre = false;
        bool findLater = false;
        // The outer loop runs the forward walk first (when there is a next material), then the
        // backward walk, and ends on the first pass that adds nothing. Example: with a non-empty
        // NextMaterial, pass one walks forward and pass two walks backward; the loop stops at pass
        // two if the backward walk found nothing, otherwise at pass three.
        while (times > 0) {
            int count = 0;
            if (!findPre && !string.IsNullOrEmpty(cfgMaterial.NextMaterial)) {
                string tmpId = cfgMaterial.NextMaterial;
                while (!string.IsNullOrEmpty(tmpId)) {
                    config.Material next = Config.Inst.MaterialHash[tmpId];
                    list.Add(next);
                    ++count;
                    tmpId = next.NextMaterial;
                }
                findPre = true;
            }
            else if (!findLater) {
                config.Material pre;
                Config.Inst.nextMaterialDict.TryGetValue(cfgMaterial.Id, out pre);
                while (pre != null) {
                    list.Add(pre);
                    ++count;
                    Config.Inst.nextMaterialDict.TryGetValue(pre.Id, out pre);
                }
                findLater = true;
            }
            if (count == 0) {
                times = 0;
            }
        }
        // Orders the chain by quality grade: sortDirection 1 puts the lowest grade first and -1
        // puts the highest first. FuseMaterialCount and DivideMaterialCount depend on this order.
        list.Sort((a, b) => sortDirection * UI.UICommon.Inst.GetQualityGrade(a.Quality).CompareTo(UI.UICommon.Inst.GetQualityGrade(b.Quality)));
        return list;
    }

    /// <summary>
    /// True when mid2 is mid1 itself or anywhere in mid1's chain; mid1 must be in MaterialHash.
    /// </summary>
    public bool IsSameTypeMaterial(string mid1, string mid2) {
        var list = GetSameMaterials(Config.Inst.MaterialHash[mid1]);
        foreach (var item in list) {
            if (item.Id.Equals(mid2)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same two-way chain walk as GetSameMaterials, over NextGemId and nextGemDict, but
    /// always sorts by ascending Level.
    /// </summary>
    public List<config.Gem> GetSameGems(config.Gem cfgGem) {
        var list = new List<config.Gem>();
        list.Add(cfgGem);
        int times = 1;
        bool findPre = false;
        bool findLater = false;
        while (times > 0) {
            int count = 0;
            if (!findPre && !string.IsNullOrEmpty(cfgGem.NextGemId)) {
                string tmpId = cfgGem.NextGemId;
                while (!string.IsNullOrEmpty(tmpId)) {
                    config.Gem next = Config.Inst.GemHash[tmpId];
                    list.Add(next);
                    ++count;
                    tmpId = next.NextGemId;
                }

                findPre = true;
            }
            else if (!findLater) {
                config.Gem pre;
                Config.Inst.nextGemDict.TryGetValue(cfgGem.Id, out pre);
                while (pre != null) {
                    list.Add(pre);
                    ++count;
                    Config.Inst.nextGemDict.TryGetValue(pre.Id, out pre);
                }

                findLater = true;
            }
            if (count == 0) {
                times = 0;
            }
        }
        list.Sort((a, b) => a.Level.CompareTo(b.Level));
        return list;
    }

    /// <summary>
    /// Looks up originAid in nextArmorDict and returns the mapped armor's id, or an empty string
    /// when there is no entry.
    /// </summary>
    public string GetForgeTargetArmorId(string originAid) {
        config.Armor cfgArmor;
        if (Config.Inst.nextArmorDict.TryGetValue(originAid, out cfgArmor))
            return cfgArmor.Id;
        return string.Empty;
    }

    /// <summary>
    /// False when the armor has no forge target. Otherwise true only if every forge requirement of
    /// the target passes MaterialIsEnough, stopping at the first failure; a target with no
    /// requirements yields true. The target must have an ArmorForgeHashList entry.
    /// </summary>
    public bool ArmorIsCanUpgrade(string aid)
    {
        bool retValue = true;
        
        var targetArmorAid = GetForgeTargetArmorId(aid);
        if (!string.IsNullOrEmpty(targetArmorAid))
        {
            var list = Config.Inst.ArmorForgeHashList[targetArmorAid].Array;
            foreach (ArmorForge forge in list)
            {
                if (!MaterialIsEnough(forge.Material, forge.Number))
                {
                    retValue = false;
                    break;
                }
            }
        }
        else
        {
            retValue = false;
        }

        return retValue;
    }

    public bool MaterialIsEnough(string mid, int number)
    {
        // Adds owned units to the units obtainable by fusing lower materials or dividing higher
        // ones in the same chain; the check passes when that sum equals or exceeds number.
        int count = UI.UICommon.Inst.GetMaterialOwnCount(mid) + IndirectMaterialCount(mid);
        if (count < number)
        {
            return false;
        }
        return true;
    }

    public int IndirectMaterialCount (string mid) {
        return FuseMaterialCount(mid) + DivideMaterialCount(mid);
    }

    /// <summary>
    /// Counts how many units of mid can be made by fusing lower-grade materials upward. Walking the
    /// chain lowest grade first, each material's owned count plus what was fused into it is divided
    /// by its CombineNum (default 1) and credited to its NextMaterial. Example for A-&gt;B-&gt;C
    /// with CombineNum 3 each, owning 10 A and 2 B: B gets 10/3 = 3 and C gets (2+3)/3 = 1, so the
    /// result for C is 1. Integer division drops leftovers, and the lowest material gets 0.
    /// </summary>
    public int FuseMaterialCount (string mid) {
        int count = 0;
        config.Material cfgMaterial = Config.Inst.MaterialHash[mid];
        List<config.Material> list = GetSameMaterials(cfgMaterial, 1);
        Dictionary<string, int> dict = new Dictionary<string, int>();
        foreach (var item in list) {
            if (!string.IsNullOrEmpty(item.NextMaterial)) {
                string itemId = item.Id;
                int combineNum = Config.Inst.MaterialHash[itemId].CombineNum ?? 1;

                int num = 0;
                dict.TryGetValue(itemId, out num);
                
                // Relies on the ascending sort placing each material before its NextMaterial, so
                // dict already holds what was fused into the current material. The walk stops once
                // mid has been credited.
                dict[item.NextMaterial] = (UI.UICommon.Inst.GetMaterialOwnCount(itemId) + num) / combineNum;
                if (item.NextMaterial == mid) {
                    break;
                }
            }
        }
        dict.TryGetValue(mid, out count);
        return count;
    }

    /// <summary>
    /// Mirrors FuseMaterialCount going downward. Walking highest grade first, each material is
    /// credited with (owned units of its NextMaterial plus what division already credited to that
    /// next) times its own CombineNum, until mid is credited. Example for A-&gt;B-&gt;C with
    /// CombineNum 3 each, owning 1 C and 0 B: B gets (1+0)*3 = 3 and A gets (0+3)*3 = 9. The top
    /// material of a chain has no NextMaterial and gets 0.
    /// </summary>
    public int DivideMaterialCount (string mid)
    {
        int count = 0;
        config.Material cfgMaterial = Config.Inst.MaterialHash[mid];
        List<config.Material> list = GetSameMaterials(cfgMaterial, -1);
        Dictionary<string, int> dict = new Dictionary<string, int>();
        foreach (var item in list) {
            if (!string.IsNullOrEmpty(item.NextMaterial)) {
                string nextId = item.NextMaterial;
                int combineNum = item.CombineNum ?? 1;

                int num = 0;
                dict.TryGetValue(nextId, out num);
                
                dict[item.Id] = (UI.UICommon.Inst.GetMaterialOwnCount(nextId) + num) * combineNum;
                if (item.Id == mid) {
                    break;
                }
            }
        }
        dict.TryGetValue(mid, out count);
        return count;
    }

    /// <summary>
    /// Both forge helpers pass straight through to buff.MilitaryBuff.Inst.
    /// </summary>
    public int ForgeRealTime(int time)
    {
        return buff.MilitaryBuff.Inst.ForgeTime(time);
    }

    public int ForgeRealDiamond(int realTime)
    {
        return buff.MilitaryBuff.Inst.ForgeTimeDiamond(realTime);
    }
}
