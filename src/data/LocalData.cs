/*
 * Stores player preferences and small records in Unity PlayerPrefs, reached through a lazily
 * created shared instance. Most values go through _formatKey, which prefixes the key with the
 * current user's uid, so each account on a device keeps its own copy; the two music mute switches
 * use bare keys. Lists are packed into strings: alternating id,value pairs joined by commas for
 * barracks and battalion records, a comma list of guide ids, and comma-separated id-task groups
 * for troop tasks. Each setter rebuilds its string and writes it back whole.
 */
using nornera;
using System;
using UnityEngine;

namespace data
{
    public class LocalData
    {
        /// <summary>
        /// Backing field for Inst, created on first access and reused afterwards.
        /// </summary>
        private static LocalData _instance = null;

        public LocalData()
        {
        }

        public static LocalData Inst
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new LocalData();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Stored under the current user's prefixed key, so it reads back 0 for any other uid or
        /// before it is first set.
        /// </summary>
        public int LocalUid
        {
            get
            {
                return this.GetInt("LocalUid");
            }
            set
            {
                this.Save("LocalUid", value);
            }
        }
        public int ChatChannelIdx
        {
            get
            {
                return this.GetInt("ChatChannelIdx");
            }
            set
            {
                this.Save("ChatChannelIdx", value);
            }
        }
        public string RecommendTid
        {
            get
            {
                return this.GetString("RecommendTid");
            }
            set
            {
                this.Save("RecommendTid", value);
            }
        }
        public int RecommendLevel
        {
            get
            {
                return this.GetInt("RecommendLevel");
            }
            set
            {
                this.Save("RecommendLevel", value);
            }
        }
        /// <summary>
        /// The resource needs are ints stored per user; an absent key reads as 0.
        /// </summary>
        public int FoodNeed
        {
            get
            {
                return this.GetInt("FoodNeed");
            }
            set
            {
                this.Save("FoodNeed", value);
            }
        }
        public int WoodNeed
        {
            get
            {
                return this.GetInt("WoodNeed");
            }
            set
            {
                this.Save("WoodNeed", value);
            }
        }
        public int RockNeed
        {
            get
            {
                return this.GetInt("RockNeed");
            }
            set
            {
                this.Save("RockNeed", value);
            }
        }
        public int IronNeed
        {
            get
            {
                return this.GetInt("IronNeed");
            }
            set
            {
                this.Save("IronNeed", value);
            }
        }
        public int CrystalNeed
        {
            get
            {
                return this.GetInt("CrystalNeed");
            }
            set
            {
                this.Save("CrystalNeed", value);
            }
        }

        #region 兵营、伤兵营强化选择上次的结果
        /// <summary>
        /// Raw record string in the form "buildingId,sid,buildingId,sid", parsed by
        /// SetBarracksRecord and GetBarracksSid.
        /// </summary>
        public string BarracksRecruitRecord
        {
            get
            {
                return this.GetString("BarracksRecruitRecord");
            }
            set
            {
                this.Save("BarracksRecruitRecord", value);
            }
        }
        public void SetBarracksRecord(int buildingId, string sid)
        {
            // Ignores non-positive building ids and empty sids; a sid containing a comma would
            // break the id/value pairing.
            if (buildingId > 0 && !string.IsNullOrEmpty(sid))
            {
                bool added = false;
                string result = string.Empty;
                if (!string.IsNullOrEmpty(this.BarracksRecruitRecord))
                {
                    // Walks id,value pairs, copying each and swapping in the new sid for the
                    // matching building; the stored string needs an even number of parts with
                    // integer ids, or Parse or the i + 1 index throws.
                    string[] subs = this.BarracksRecruitRecord.Split(new char[] { ',' });
                    for (int i = 0; i < subs.Length; i += 2)
                    {
                        int bid = int.Parse(subs[i]);
                        string s = subs[i + 1];
                        result += bid + ",";
                        if (bid == buildingId)
                        {
                            added = true;
                            result += sid + ",";
                        }
                        else
                        {
                            result += s + ",";
                        }
                    }
                    // Drops the trailing comma left by the per-pair appends.
                    result = result.TrimEnd(new char[] { ',' });
                }
                // With no match the rebuilt copy is discarded and the pair is appended:
                // "12,a,15,b" with building 20 and sid d gives "12,a,15,b,20,d", while building 15
                // and sid c gives "12,a,15,c" from the loop.
                if (!added)
                {
                    if (!string.IsNullOrEmpty(this.BarracksRecruitRecord))
                    {
                        result = this.BarracksRecruitRecord + "," + buildingId + "," + sid;
                    }
                    else
                    {
                        result = buildingId + "," + sid;
                    }
                }
                this.BarracksRecruitRecord = result;
            }
        }
        public string GetBarracksSid(int buildingId)
        {
            if (!string.IsNullOrEmpty(this.BarracksRecruitRecord))
            {
                string[] subs = this.BarracksRecruitRecord.Split(new char[] { ',' });
                // Returns the sid of the first pair with that building id, or an empty string when
                // none matches or nothing is stored.
                for (int i = 0; i < subs.Length; i += 2)
                {
                    int bid = int.Parse(subs[i]);
                    string s = subs[i + 1];
                    if (bid == buildingId)
                    {
                        return s;
                    }
                }
            }
            return string.Empty;
        }
        #endregion

        #region 部队总覆盖的记录
        /// <summary>
        /// Same paired layout as the barracks record, but both halves are integers:
        /// "saverId,value,...".
        /// </summary>
        public string BattalionSaverRecord
        {
            get
            {
                return this.GetString("BattalionSaverRecord");
            }
            set
            {
                this.Save("BattalionSaverRecord", value);
            }
        }
        public void SetBattalionSaverRecord(int saverId, int record)
        {
            // Only positive saver ids are written; the value may be any int and replaces the old
            // one in place, or is appended as a new pair.
            if (saverId > 0)
            {
                bool added = false;
                string result = string.Empty;
                if (!string.IsNullOrEmpty(this.BattalionSaverRecord))
                {
                    string[] subs = this.BattalionSaverRecord.Split(new char[] { ',' });
                    for (int i = 0; i < subs.Length; i += 2)
                    {
                        int bid = int.Parse(subs[i]);
                        string r = subs[i + 1];
                        result += bid + ",";
                        if (bid == saverId)
                        {
                            added = true;
                            result += record + ",";
                        }
                        else
                        {
                            result += r + ",";
                        }
                    }
                    result = result.TrimEnd(new char[] { ',' });
                }
                if (!added)
                {
                    if (!string.IsNullOrEmpty(this.BattalionSaverRecord))
                    {
                        result = this.BattalionSaverRecord + "," + saverId + "," + record;
                    }
                    else
                    {
                        result = saverId + "," + record;
                    }
                }
                this.BattalionSaverRecord = result;
            }
        }
        public int GetBattalionSaverValue(int saverId)
        {
            // Both halves of every pair are parsed, so a non-integer value anywhere throws; an
            // absent id returns 0, the same as a stored 0.
            if (!string.IsNullOrEmpty(this.BattalionSaverRecord))
            {
                string[] subs = this.BattalionSaverRecord.Split(new char[] { ',' });
                for (int i = 0; i < subs.Length; i += 2)
                {
                    int sid = int.Parse(subs[i]);
                    int value = int.Parse(subs[i + 1]);
                    if (sid == saverId)
                    {
                        return value;
                    }
                }
            }
            return 0;
        }
        #endregion

        #region 新手触发引导
        // 用户级保存
        private string TrigGuideValue
        {
            get
            {
                // The key embeds the uid and then passes through _formatKey, which prefixes it
                // again, e.g. uid 7 gives "7_triggerGuide-7".
                return this.GetString("triggerGuide-" + Data.Inst.User.uid);
            }
            set
            {
                this.Save("triggerGuide-" + Data.Inst.User.uid, value);
            }
        }
        // 指定的触发引导是否触发过
        public bool HasTrigGuideId(string gid)
        {
            // Checks for an exact match among comma-separated ids; an empty stored value splits
            // into one empty entry, so any non-empty gid returns false.
            string savedGids = this.TrigGuideValue;
            string[] subs = savedGids.Split(new char[] { ',' });
            foreach (string s in subs)
            {
                if (s == gid)
                {
                    return true;
                }
            }
            return false;
        }
        // 保存gid
        public void SaveTrigGuideId(string gid)
        {
            // The first id is stored as is and later ones are appended once, e.g. "g1,g2" plus g3
            // gives "g1,g2,g3" and plus g2 leaves it unchanged.
            string value = this.TrigGuideValue;
            if (string.IsNullOrEmpty(value))
            {
                this.TrigGuideValue = gid;
            }
            else
            {
                string[] subs = value.Split(new char[] { ',' });
                string result = string.Empty;
                bool exist = false;
                foreach (string s in subs)
                {
                    result = result + s + ",";
                    if (s == gid)
                    {
                        exist = true;
                    }
                }
                result = result.TrimEnd(new char[] { ',' });
                if (!exist)
                {
                    result = result + "," + gid;
                }
                this.TrigGuideValue = result;
            }
        }
        #endregion

        #region 出征战斗
        // 角色级保存
        private string TroopsInitTask
        {
            get
            {
                // Stored as comma-separated "troopId-task" groups under the user-prefixed key,
                // e.g. "1-a,2-b".
                return this.GetString("TroopsInitTask");
            }
            set
            {
                this.Save("TroopsInitTask", value);
            }
        }
        // 获取指定队伍的初始任务
        public string GetTroopsInitTask(int troopId)
        {
            string tv = this.TroopsInitTask;
            string[] groups = tv.Split(new char[] { ',' });
            foreach (string g in groups)
            {
                // Each group is split on '-': a task containing '-' comes back cut at its first
                // dash, and a matching group with no dash has no second part, so masked[1] throws.
                // An empty store yields one empty group that fails to parse.
                string[] masked = this.DecodeInitTask(g);
                int id;
                if (masked.Length > 0 && int.TryParse(masked[0], out id) && id == troopId)
                {
                    return masked[1];
                }
            }
            return string.Empty;
        }
        // 记录指定队伍的初始任务
        public void SaveTroopsInitTask(int troopId, string task)
        {
            string tv = this.TroopsInitTask;
            if (string.IsNullOrEmpty(tv))
            {
                this.TroopsInitTask = this.EncodeInitTask(troopId, task);
            }
            else
            {
                bool searched = false;
                // result starts null; C# string concatenation treats null as empty, so the first
                // += works.
                string result = null;
                string[] groups = tv.Split(new char[] { ',' });
                foreach (string g in groups)
                {
                    string[] masked = this.DecodeInitTask(g);
                    int id;
                    // Groups whose id does not parse are dropped from the rewritten value.
                    if (masked.Length > 0 && int.TryParse(masked[0], out id))
                    {
                        if (id == troopId)
                        {
                            // 重复记录
                            if (masked[1].Equals(task))
                            {
                                // Same id with the same task returns without rewriting the stored
                                // value.
                                return;
                            }
                            // Same id with a new task replaces the group in place, e.g. "1-a,2-b"
                            // with troop 2 and task c becomes "1-a,2-c".
                            result += this.EncodeInitTask(troopId, task) + ",";
                            searched = true;
                        }
                        else
                        {
                            result += g + ",";
                        }
                    }
                }
                if (!searched)
                {
                    // Unmatched troop ids are appended, e.g. troop 3 and task d turn "1-a,2-b"
                    // into "1-a,2-b,3-d".
                    result += this.EncodeInitTask(troopId, task);
                }
                this.TroopsInitTask = result.TrimEnd(new char[] { ',' });
            }
        }
        public void ClearTroopsInitTask()
        {
            // Empties the value under the user-prefixed key, after which GetTroopsInitTask returns
            // empty for every troop.
            this.TroopsInitTask = string.Empty;
        }
        #endregion

        #region 音乐和音效开关

        public int MusicBgMute
        {
            get
            {
                // The two mute keys skip _formatKey, so they are shared by every account on the
                // device and readable without a logged-in user.
                return UnityEngine.PlayerPrefs.GetInt("MusicBgMute");
            }
            set
            {
                UnityEngine.PlayerPrefs.SetInt("MusicBgMute", value);
            }
        }

        public int MusicEffectMute
        {
            get
            {
                return UnityEngine.PlayerPrefs.GetInt("MusicEffectMute");
            }
            set
            {
                UnityEngine.PlayerPrefs.SetInt("MusicEffectMute", value);
            }
        }

        #endregion

        #region 聊天显示VIP

        public int ShowVipInChat
        {
            get
            {
                return this.GetInt("ShowVipInChat");
            }
            set
            {
                this.Save("ShowVipInChat", value);
            }
        }

        #endregion

        #region 购买花费确认窗口显示

        public int ShowCostConfirm
        {
            get
            {
                return this.GetInt("ShowCostConfirm");
            }
            set
            {
                this.Save("ShowCostConfirm", value);
            }
        }

        #endregion

        #region 屏幕品质

        public int ScreenHighQuality
        {
            get
            {
                return this.GetInt("ScreenHighQuality");
            }
            set
            {
                this.Save("ScreenHighQuality", value);
            }
        }

        #endregion

        #region 统一提示日期
        public string RemindDay
        {
            get
            {
                return this.GetString("RemindDay");
            }
            set
            {
                this.Save("RemindDay", value);
            }
        }
        #endregion

        #region 野城介绍
        public int HasMapIntroduced
        {
            get
            {
                return this.GetInt("HasMapIntroduced");
            }
            set
            {
                this.Save("HasMapIntroduced", value);
            }
        }
        #endregion

        #region 战报倍速
        public int BattleSpeedScaleIdx
        {
            get
            {
                return this.GetInt("BattleSpeedScaleIdx");
            }
            set
            {
                this.Save("BattleSpeedScaleIdx", value);
            }
        }
        #endregion

        #region 角色重命名
        public void SetRoleRenamed()
        {
            // Writes 1 under the user-prefixed key; IsRoleRenamed is true only for exactly 1, so
            // an unset key, read as 0, means not renamed.
            UnityEngine.PlayerPrefs.SetInt(_formatKey("roleRename"), 1);
        }

        public bool IsRoleRenamed()
        {
            return (UnityEngine.PlayerPrefs.GetInt(_formatKey("roleRename")) == 1);
        }
        #endregion

        private string EncodeInitTask(int troopId, string task)
        {
            // Joins id and task with '-', e.g. 7 and x give "7-x"; a negative id gives "-7-x",
            // whose first part is empty and does not parse on decode.
            return troopId + "-" + task;
        }

        private string[] DecodeInitTask(string initTask)
        {
            return initTask.Split(new char[] { '-' });
        }

        private string GetString(string key)
        {
            // PlayerPrefs returns an empty string for an absent key and 0 for absent int and float
            // keys, which every reader here treats as not set.
            return UnityEngine.PlayerPrefs.GetString(_formatKey(key));
        }

        private int GetInt(string key)
        {
            return UnityEngine.PlayerPrefs.GetInt(_formatKey(key));
        }

        private float GetFloat(string key)
        {
            return UnityEngine.PlayerPrefs.GetFloat(_formatKey(key));
        }

        /// <summary>
        /// The Save overloads pick SetString, SetInt or SetFloat by value type, all under the same
        /// prefixed key.
        /// </summary>
        private void Save(string key, string value)
        {
            UnityEngine.PlayerPrefs.SetString(_formatKey(key), value);
        }

        private void Save(string key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(_formatKey(key), value);
        }

        private void Save(string key, float value)
        {
            UnityEngine.PlayerPrefs.SetFloat(_formatKey(key), value);
        }

        // 做用户区分
        private string _formatKey(string key)
        {
            // Prefixes every key with the current uid and an underscore, e.g. uid 123 and FoodNeed
            // give "123_FoodNeed"; Data.Inst.User must be set before any of these accessors run.
            return Data.Inst.User.uid + "_" + key;
        }
    }
}
