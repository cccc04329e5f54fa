/*
 * Keeps session-only client state in memory: UI page choices and sort options, a marching troop
 * list kept sorted for binary search, unread mail counts merged by type, world and union chat
 * histories with per-message send flags, camera values, building bubble marks and a slot for
 * passing parameters between screens. Inst lazily creates one shared instance. The constructor and
 * Clear reset most fields, while the troop list, unread mail list, union id, UI parameters and
 * ApkUrl keep their values across Clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using nornera.proto;
using nornera;

namespace data
{
	///
	///  none persistence storage
	///
    public class LocalCache
	{
        /// <summary>
        /// Backing field for Inst, null until Inst is first read; instances made with the public
        /// constructor are separate from it.
        /// </summary>
        private static LocalCache _instance = null;

        private bool _lazyLoginDataComplete;			// 是否已经完成延迟初始化
		
		private string _forgePositionPage;

        private string _forgeQualityPage;

		private string _storePositionPage;

        //按照等级排序 false,按照品质排序 true
        private bool _forgeLevelSort;

        //强化临时缓存套装序号
        private int _forgeSuitIndex;

        // 行军队伍
        private List<MarchingTroops> _relatedTroops;

        /// <上次行军数据被我占领的位置列表/>
        private HashSet<int> _occupiedXy;

        /// <上次搜索的位置/>
        private int _searchXy;

        // 兵营上次选择强化的记录
        private Dictionary<int, string> _barracksRecordDict;

        // 所有已经检查过的预告活动
        private HashSet<int> _upComingEventCheck;

        // 建筑跳转
        private BuildingJump _buildingJump;

        // 当前公会id
        private int _cacheUnionId;

        // 查看世界聊天状态
        private bool _checkWorldChat;
        // 查看联盟聊天
        private bool _checkUnionChat;
        // 缓存的聊天数据
        private List<ChatMessage> _worldChatDatas;
        // 缓存的聊天数据
        private List<ChatMessage> _unionChatDatas;
        // 自己是否上报了聊天信息字典
        private Dictionary<string, bool> _mySendChatLoadDict;

        // 未读邮件
        private List<UnreadMail> _unReadMailList;

        // 公会惰性红点
        private UnionRedDotInfo _unionLazyRedDot;

        // 界面间数据传输参数区域
        private Params _contextParams;

        // 安装包下载地址
        public string ApkUrl;

        // 城市摄像机fov值，0表示未更新过
        public float CityFieldOfView;
        // 城市摄像机坐标
        public Vector3 CityCameraPosition;

        // 世界摄像机fov值，0表示未更新过
        public float WorldFieldOfView;

        // 邮件当前查看的类型
        private OutlineMail.MailType _currentMailTab;

        // 招募战选择领主皮肤
        private int _challengeHeroId;

        // 招募战上榜神龙
        private int _challengeDragonId;

        /// <建筑用于显示头顶小气泡提示的标记字典/>
        private Dictionary<string, bool> _buildingTipDict = new Dictionary<string, bool>();

        // bag选择记忆
        private BagSelectMemory _bagSelectMemory;

        // 构造
        public LocalCache()
        {
            // Clear creates the chat lists, sets and dictionaries, so without this call AddChat or
            // AddEventCheck would hit null fields on a new instance.
            this.Clear();
        }

        public static LocalCache Inst
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new LocalCache();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Resets state by allocating new collections rather than emptying the old ones, so lists
        /// or sets obtained earlier through WorldChatDatas, OccupiedXy and similar getters keep
        /// their old contents and are no longer part of the cache.
        /// </summary>
        public void Clear()
        {
			
            // fields
			this._lazyLoginDataComplete = false;
			
			this._forgePositionPage = "default";
            this._forgeQualityPage = "default";
			this._storePositionPage = "default";
            this._forgeLevelSort = true;
            this._forgeSuitIndex = -1;

            this._barracksRecordDict = new Dictionary<int, string>();

            this._occupiedXy = new HashSet<int>();
            this._searchXy = -1;

            this._upComingEventCheck = new HashSet<int>();

            // 聊天数据
            this._checkWorldChat = true;
            this._checkUnionChat = true;
            this._worldChatDatas = new List<ChatMessage>();
            this._unionChatDatas = new List<ChatMessage>();
            this._mySendChatLoadDict = new Dictionary<string, bool>();

            _unionLazyRedDot = new UnionRedDotInfo();

            // 城市摄像机坐标和fov
            this.CityFieldOfView = -1;
            // Clear sets both field-of-view values to -1 and the city camera position to the
            // origin.
            this.CityCameraPosition = Vector3.zero;

            // 世界摄像机fov
            this.WorldFieldOfView = -1;

            _challengeHeroId = 0;
            _challengeDragonId = 0;

            // New objects replace the previous ones, so results of BuildingJump() or
            // BagSelectMemory() taken before Clear no longer share state with the cache.
            _buildingJump = new BuildingJump();
            _bagSelectMemory = new BagSelectMemory();

            _currentMailTab = OutlineMail.MailType.TYPE_SYSTEM;

            // Emptying the tip dictionary lets every building bubble be marked again.
            _buildingTipDict = new Dictionary<string, bool>();
        }

		///
		///  属性
		///
		public bool LazyLoginDataComplete { 
			// Plain flag; setting it sends no notification.
			get {
				return this._lazyLoginDataComplete;
			} set {
				this._lazyLoginDataComplete = value;
			}
		}
		
		
        public string forgePositionPage
        {
            get
            {
                return this._forgePositionPage;
            }
            set
            {
                this._forgePositionPage = value;
            }
        }

        public string forgeQualityPage
        {
            get
            {
                return this._forgeQualityPage;
            }
            set
            {
                this._forgeQualityPage = value;
            }
        }
		
		
		public string storePositionPage
		{
			get
			{
				return this._storePositionPage;
			}
			set
			{
				this._storePositionPage = value;
			}
		}
		
        #region 强化缓存

        public bool forgeLevelSort
        {
            get
            {
                return this._forgeLevelSort;
            }
            set
            {
                this._forgeLevelSort = value;
            }
        }

        public int forgeSuitIndex
        {
            get
            {
                return this._forgeSuitIndex;
            }
            set
            {
                this._forgeSuitIndex = value;
            }
        }

        #endregion

        #region 搜索坐标

        public int searchXy
        {
            get
            {
                return this._searchXy;
            }
            set
            {
                this._searchXy = value;
            }
        }

        #endregion

        #region 邮件标签

        public OutlineMail.MailType MailTab {
            get {
                return _currentMailTab;
            }
            set {
                _currentMailTab = value;
            }
        }

        #endregion

        #region 招募战

        public int ChallengeHeroId {
            get {
                return _challengeHeroId;
            }
            set {
                _challengeHeroId = value;
            }
        }

        public int ChallengeDragonId {
            get {
                return _challengeDragonId;
            }
            set {
                _challengeDragonId = value;
            }
        }

        #endregion

        #region 建筑跳转

        /// <summary>
        /// Returns the object created by the last Clear; it stays the same until Clear runs again.
        /// </summary>
        public BuildingJump BuildingJump()
        {
            return this._buildingJump;
        }

        #endregion

        #region BagSearch

        public BagSelectMemory BagSelectMemory()
        {
            return this._bagSelectMemory;
        }

        #endregion

        #region 聊天数据Map
        public int CacheUnionId
        {
            get
            {
                return this._cacheUnionId;
            }
            set
            {
                this._cacheUnionId = value;
            }
        }
        public bool CheckWorldChat
        {
            get
            {
                return this._checkWorldChat;
            }
            set
            {
                this._checkWorldChat = value;
            }
        }
        public bool CheckUnionChat
        {
            get
            {
                return this._checkUnionChat;
            }
            set
            {
                this._checkUnionChat = value;
            }
        }
        #endregion

        #region 兵营上次选择强化
        /// <获取指定兵营上次招募记录的型号Id, 如果有多条记录，则取第一条/>
        public string BarracksSoldierType(int buildingId)
        {
            // Records are comma-separated strings and this returns the text before the first
            // comma; for example "3001,2" gives "3001", and a missing or empty record gives an
            // empty string.
            string record = string.Empty;
            // On a missing key TryGetValue sets record to null, replacing the empty-string start
            // value, so the check below covers both missing and empty records.
            this._barracksRecordDict.TryGetValue(buildingId, out record);
            if (!string.IsNullOrEmpty(record))
            {
                string[] subs = record.Split(new char[] { ',' });
                return subs[0];
            }
            return string.Empty;
        }
        /// <获取指定兵营上次招募记录的型号Id 中第一条的Idx, 如果没有返回-1/>
        public int BarracksSoldierFirstIdx(int buildingId)
        {
            string record = string.Empty;
            this._barracksRecordDict.TryGetValue(buildingId, out record);
            if (!string.IsNullOrEmpty(record))
            {
                string[] subs = record.Split(new char[] { ',' });
                // Returns the second comma-separated part as an int, e.g. "3001,2" gives 2; the
                // stored record needs at least two parts with an integer second part, or the index
                // or Parse throws.
                return int.Parse(subs[1]);
            }
            return -1;
        }
        public void SetBarracksRecord(int buildingId, string record)
        {
            // Inserts or overwrites the record for that building without checking its format,
            // which must match the comma layout the two readers split.
            this._barracksRecordDict[buildingId] = record;
        }
        #endregion

        #region 通用行军列表缓存
        /// <外部从服务器返回数据时 直接替换缓存的列表/>
        public List<MarchingTroops> RelatedTroops
        {
            get
            {
                return this._relatedTroops;
            }
            set
            {
                // Stores the caller's list object and sorts it in place with
                // MarchingTroopsCompare; RelatedTroopsChange and RelatedTroopsDelete binary-search
                // it and depend on this order. The value must not be null, since Sort is called on
                // it.
                this._relatedTroops = value;
                this._relatedTroops.Sort(new MarchingTroopsCompare());
            }
        }
        #endregion

        #region 未读邮件
        public List<UnreadMail> UnreadMails {
            get {
                return this._unReadMailList;
            }
            set {
                this._unReadMailList = value;
            }
        }

        public void UpdateUnreadMail(UnreadMail update)
        {
            if (update == null)
                return;

            // Any positive count shows the new-mail tip before merging, even when the type is
            // already in the list.
            if (update.number > 0)
                manager.UIManager.Inst.PlainTips(Locale.Text(LocaleKey.Mail_newCome), GameTips.TIPSICON.NEWMAIL);
            if (null == _unReadMailList)
            {
                _unReadMailList = new List<UnreadMail>();
                _unReadMailList.Add(update);
                return;
            }
            bool add = false;
            // Merges by type: the first entry with the same type absorbs the count, e.g. an entry
            // holding 2 plus an update with 3 becomes 5, and the update object is not stored. A
            // type not yet present is appended as the update object.
            foreach (UnreadMail ur in _unReadMailList)
            {
                if (ur.type == update.type)
                {
                    ur.number += update.number;
                    add = true;
                    break;
                }
            }
            if (!add)
            {
                _unReadMailList.Add(update);
            }
        }

        public int TotalUnreadMails()
        {
            if (null == _unReadMailList)
                return 0;
            int ret = 0;
            foreach (UnreadMail ur in _unReadMailList)
            {
                ret += ur.number;
            }
            return ret;
        }

        public void RemoveUnreadMail(UnreadMail.MailType type)
        {
            if (null == _unReadMailList)
                return;
            // Removes only the first entry of that type; the break is required, since continuing a
            // foreach after Remove on the same list throws.
            foreach (UnreadMail ur in _unReadMailList)
            {
                if (ur.type == type)
                {
                    _unReadMailList.Remove(ur);
                    break;
                }
            }
        }
        #endregion

        #region 公会红点
        public void UpdateAllianceLazyRedDot(int diplomacy)
        {
            // Adds the delta to the union diplomacy count; a negative value lowers it.
            _unionLazyRedDot.diplomacy += diplomacy;
        }

        public void UnionDiplomacyRestZero()
        {
            _unionLazyRedDot.diplomacy = 0;
            // After zeroing the count, sends the LAZY_LOGIN_COMPLETE notification.
            GameNotification.Inst.SendNotifiaction(NotificationType.LAZY_LOGIN_COMPLETE);
        }

        public UnionRedDotInfo RedDot4Union
        {
            get
            {
                return _unionLazyRedDot;
            }
            private set
            {
                this._unionLazyRedDot = value;
            }
        }
        #endregion

        #region 相关队伍列表
        /// <发生变化时自动更新此列表/>
        public void RelatedTroopsChange(List<MarchingTroops> troops)
        {
            MarchingTroopsCompare comp = new MarchingTroopsCompare();

            // With an existing list, each incoming troop is merged by binary search: a hit
            // replaces the troop at that index, a miss inserts it where comparer order is kept.
            if (null != this._relatedTroops)
            {
                foreach (MarchingTroops t in troops)
                {
                    int idx = this._relatedTroops.BinarySearch(t, comp);

                    // BinarySearch returns a non-negative index only for a position inside the
                    // list, so the upper-bound test always passes on a hit.
                    if (idx >= 0 && idx < this._relatedTroops.Count)
                    {
                        this._relatedTroops[idx] = t;
                    }
                    else
                    {
                        // A miss returns the bitwise complement of the insertion point and ~idx
                        // recovers it, e.g. -3 becomes 2, so the troop goes before the item now at
                        // index 2.
                        this._relatedTroops.Insert(~idx, t);
                    }
                }
            }
            else
            {
                // Without a list, the caller's list becomes the cache and is sorted in place, so
                // later changes the caller makes to that list show up here.
                this._relatedTroops = troops;
                this._relatedTroops.Sort(comp);
            }
        }
        /// <删除指定id的相关队伍/>
        public void RelatedTroopsDelete(List<int> deleteIds)
        {
            if (null != this._relatedTroops)
            {
                MarchingTroopsCompare comp = new MarchingTroopsCompare();
                foreach (int deleteId in deleteIds)
                {
                    // Probe troop carrying only the id; it finds a match only if
                    // MarchingTroopsCompare decides order from the id, as its other fields keep
                    // their defaults.
                    MarchingTroops findTroop = new MarchingTroops();
                    findTroop.id = deleteId;

                    int idx = this._relatedTroops.BinarySearch(findTroop, comp);

                    // Ids not in the list are skipped; each removal keeps the remaining items in
                    // order.
                    if (idx >= 0 && idx < this._relatedTroops.Count)
                    {
                        this._relatedTroops.RemoveAt(idx);
                    }
                }
            }
        }
        #endregion

        #region 历史被占领坐标列表
        public HashSet<int> OccupiedXy
        {
            get
            {
                // Returns the set created by the last Clear; callers add and remove positions on
                // it directly.
                return this._occupiedXy;
            }
        }

        #endregion

        #region 活动预告

        // 加入到已经检查预告开启的事件中
        public void AddEventCheck(int eventId)
        {
            this._upComingEventCheck.Add(eventId);
        }

        // 指定的预告是否已经查看过
        public bool EventIsChecked(int eventId)
        {
            // Linear scan over the set; the answer is the same as a Contains lookup.
            foreach (int id in this._upComingEventCheck)
            {
                if (id == eventId)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 聊天数据
        public List<ChatMessage> WorldChatDatas
        {
            get
            {
                // Getters hand out the current list objects; Clear replaces them, so callers must
                // read again after clearing.
                return this._worldChatDatas;
            }
        }
        public List<ChatMessage> UnionChatDatas
        {
            get
            {
                return this._unionChatDatas;
            }
        }
        // 增加聊天记录发送字典
        public void AddMsgSendFlag(string chatMsgId, bool flag)
        {
            if (this._mySendChatLoadDict.ContainsKey(chatMsgId))
            {
                this._mySendChatLoadDict[chatMsgId] = flag;
            }
            else
            {
                this._mySendChatLoadDict.Add(chatMsgId, flag);
            }
        }
        public bool MsgSendFlag(string chatMsgId)
        {
            if (this._mySendChatLoadDict.ContainsKey(chatMsgId))
            {
                return this._mySendChatLoadDict[chatMsgId];
            }
            // Ids never flagged read as true, so only an explicit false flag reports false.
            return true;
        }
        // 初始化一个聊天记录通道
        public void InitChannelChats(ChatChannel channel, List<ChatMessage> chatDatas)
        {
            // Appends the given messages, in order, after any already cached for that channel;
            // other channels are ignored, and chatDatas must not be null for world or union.
            if (ChatChannel.WORLD == channel)
            {
                foreach (ChatMessage s in chatDatas)
                {
                    this._worldChatDatas.Add(s);
                }
            }
            else if (ChatChannel.UNION == channel)
            {
                foreach (ChatMessage s in chatDatas)
                {
                    this._unionChatDatas.Add(s);
                }
            }
        }
        // 插入一条聊天记录
        public void AddChat(ChatChannel channel, ChatMessage chatData)
        {
            if (ChatChannel.WORLD == channel)
            {
                this._worldChatDatas.Add(chatData);
            }
            else if (ChatChannel.UNION == channel)
            {
                this._unionChatDatas.Add(chatData);
            }
        }
        // 修改最后一条聊天记录
        public void ChangeLastChat(ChatChannel channel, ChatMessage chatData)
        {
            if (ChatChannel.WORLD == channel)
            {
                // Replaces the newest message: removes the last one when present, then appends; on
                // an empty list it only appends.
                if (this._worldChatDatas.Count > 0)
                {
                    this._worldChatDatas.RemoveAt(this._worldChatDatas.Count - 1);
                }
                this._worldChatDatas.Add(chatData);
                // After the Add the list has at least one item, so the index is that of the
                // message just written; with three messages the flag key becomes "world2", set to
                // true.
                int flagIdx = this._worldChatDatas.Count > 0 ? (this._worldChatDatas.Count - 1) : 0;
                this.AddMsgSendFlag("world" + flagIdx, true);
            }
            else if (ChatChannel.UNION == channel)
            {
                if (this._unionChatDatas.Count > 0)
                {
                    this._unionChatDatas.RemoveAt(this._unionChatDatas.Count - 1);
                }
                this._unionChatDatas.Add(chatData);
                int flagIdx = this._unionChatDatas.Count > 0 ? (this._unionChatDatas.Count - 1) : 0;
                this.AddMsgSendFlag("union" + flagIdx, true);
            }
        }
        // 清楚某通道双方聊天记录
        public void ClearChats(ChatChannel channel, bool allChannel = false)
        {
            string clearTag = string.Empty;
            // clearTag is set only when a non-empty list was emptied; with allChannel and both
            // lists filled it ends as "union", which is harmless because that path clears the
            // whole flag dictionary.
            if (ChatChannel.WORLD == channel || allChannel)
            {
                if (this._worldChatDatas.Count > 0)
                {
                    this._worldChatDatas.Clear();
                    clearTag = "world";
                }
            }
            if (ChatChannel.UNION == channel || allChannel)
            {
                if (this._unionChatDatas.Count > 0)
                {
                    this._unionChatDatas.Clear();
                    clearTag = "union";
                }
            }
            if (allChannel)
            {
                this._mySendChatLoadDict.Clear();
            }
            else
            {
                // For one channel, removes every flag key containing the tag, such as "world2";
                // keys are copied into a list first because removing while enumerating Keys
                // throws. If the channel list was already empty, its flags stay.
                if (!string.IsNullOrEmpty(clearTag))
                {
                    // 清除字典中同类数据
                    foreach (string key in new List<string>(this._mySendChatLoadDict.Keys))
                    {
                        if (key.Contains(clearTag))
                            this._mySendChatLoadDict.Remove(key);
                    }
                }
            }
        }
        #endregion

        #region 主场景头顶小气泡记录
        public void MarkBuildingTipShow(string bid)
        {
            // Marks a building once and later calls do nothing; only the presence of the key
            // matters, as the stored value is always true.
            if (!this._buildingTipDict.ContainsKey(bid))
            {
                this._buildingTipDict.Add(bid, true);
            }
        }

        public bool IsBuildingTipShowed(string bid)
        {
            return this._buildingTipDict.ContainsKey(bid);
        }
        #endregion

        #region 界面间临时传输参数
        public Params UIContextParams
        {
            get
            {
                // Single slot for passing parameters between screens; a new value overwrites the
                // old one, and Clear leaves it untouched, so ClearUIContextParams is what resets
                // it to null.
                return this._contextParams;
            }
            set
            {
                this._contextParams = value;
            }
        }

        public void ClearUIContextParams()
        {
            this._contextParams = null;
        }

        #endregion
    } // end LocalCache
} // end data
