/*
 * Collects one VIP level's config: the free building time, a buff map built from two matching
 * comma lists of ids and values, and every unlock whose UnlockLevel is at or below this level.
 * Because of that rule the unlock list grows with the level, and it ends up sorted by unlock level
 * from low to high.
 */
using System.Collections.Generic;
using System;

namespace UI.vip
{
    public class VipData
    {

        // freeTime
        // buffDic        name,value
        public int freeTime;
        public Dictionary<string, float> buffDic;
        public List<config.VIPUnlock> unlockList;
        

        public VipData(int level)
        {
            buffDic = new Dictionary<string, float>();
            unlockList = new List<config.VIPUnlock>();

            freeTime = config.Config.Inst.UserVipLevelList[level].BuildingFreeTime;

            string Ids = config.Config.Inst.UserVipLevelList[level].Buffs;
            string Values = config.Config.Inst.UserVipLevelList[level].BuffValues;
            if (!string.IsNullOrEmpty(Ids) && !string.IsNullOrEmpty(Values))
            {
                string[] ids = Ids.Split(',');
                string[] values = Values.Split(',');
                float value = 0;
                for (int i = 0; i < ids.Length; i++)
                {
                    // A value that fails to parse drops that buff; a repeated id keeps its last
                    // parsed value.
                    if (float.TryParse(values[i], out value))
                    {
                        buffDic[ids[i]] = value;
                    }
                }
            }

            foreach (config.VIPUnlock item in config.Config.Inst.VIPUnlockHash.Values())
            {
                if (item.UnlockLevel <= level)
                {
                    unlockList.Add(item);
                }
            }

            // Sorts by UnlockLevel from low to high; List.Sort is not stable, so unlocks of equal
            // level keep no set order.
            unlockList.Sort(delegate(config.VIPUnlock x, config.VIPUnlock y)
            {
                return x.UnlockLevel - y.UnlockLevel;
            });

        }
    }
}
