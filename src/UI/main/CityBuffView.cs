/*
 * Builds the city boost screen as a list of boost categories from config. A category is hidden
 * when all its boosts are special ones (temple decrees, resource protection, vassal buff) and none
 * of them is active. Public static helpers turn a category's config boosts and live user, city and
 * kingdom data into BoostData with start and end times and a formatted effect value. On open,
 * PointTo scrolls to the category holding the requested buff and points a finger at it. Any change
 * to the four subscribed data types rebuilds the category list, and TimeProgress forwards ticks to
 * each item.
 */
using FairyGUI;
using UI.components;
using System.Collections.Generic;
using config;
using System.Linq;
using nornera.proto;
using data;

namespace UI.main
{

    /// <summary>
    /// Times stay 0 and effectValue stays empty when BuffTime finds no matching active source.
    /// </summary>
    public class TimePair
    {
        //开始时间
        public int startTime = 0;
        //结束时间
        public int endTime = 0;
        //升级加成的效果数值，主要针对资源类boost
        public string effectValue = string.Empty;
    }


	/// <summary>
	/// Filled by _getVassalTitleBuffs; value is the raw string from the vassal title's BuffValues
	/// list.
	/// </summary>
	public class BuffData{
        public string buffId;
        public string title;
        public string value;
	}

	public class BoostData
    {
        //boost Id
        private string boostId;
		//标题
		private string name;
		//描述
		private string desc;
        //增益的数值
        private string value = string.Empty;
		//icon
		private string icon;
        //是否是buff
        private bool isBuff;
        //开始时间, 如果没有保护，标记为0
        private int startTime;
        //结束时间，如果没有保护，标记为0
        private int endTime;


        /// <summary>
        /// This constructor leaves isBuff false and both times 0.
        /// </summary>
        public BoostData(string buffId, string name, string desc, string val, string icon) {
            this.boostId = buffId;
            this.name = name;
            this.desc = desc;
            this.value = val;
            this.icon = icon;
		}

        /// <summary>
        /// For buff-type boosts that also exist in UserBuffHash, the UserBuff title and description
        /// replace the CityBoost ones.
        /// </summary>
        public BoostData(CityBoost cfgBoost) {
            //buff id
            boostId = cfgBoost.Buff;
            //描述
            desc = cfgBoost.Description;
            //标题
            name = cfgBoost.Title;
            //图标
            icon = cfgBoost.Icon;
            //是否是buff
            isBuff = cfgBoost.IsBuff != 0;
            //如果是buff, 需要更换title和desc
            if (cfgBoost.IsBuff != 0 && Config.Inst.UserBuffHash.Contains(cfgBoost.Buff)) {
                name = Config.Inst.UserBuffHash[cfgBoost.Buff].Title;
                desc = Config.Inst.UserBuffHash[cfgBoost.Buff].Description;
            }
        }

        public int StartTime{
            get{ return startTime;}
            set{ startTime = value;}
        }

        public int EndTime{
            get{ return endTime;}
            set{ endTime = value;}
        }
        
		public string Name{
            get{ return name;}
        }

		public string Desc{
            get{ return desc;}
		}

        public string Value
        {
            get{ return value;}
            set{ this.value = value;}
        }

		public string Icon{
            get{ return icon;}
        }

        public string BoostId
        {
            get{ return boostId; }
            set{ boostId = value; }
        }

        public bool IsBuff
        {
            get{ return isBuff; }
            set{ isBuff = value; }
        }
	}

	public class CityBuffView : BaseView<UICityBuff>{
		//需要指向的buff id
        string buff;
        /// <summary>
        /// Category ids in display order; list item index i renders boostCategoryKeyList[i].
        /// </summary>
        private List<string> boostCategoryKeyList = new List<string>();

        public CityBuffView() : base(){
		}

		protected override UICityBuff InitUI(){
            return UICityBuff.CreateInstance ();
		}

		protected override void BeforeData(){
            buff = ViewParam.GetString("buff");
            // 精英关卡开启，引发ScrollToView无效 (不知道原因)
            UI.buffList.scrollItemToViewOnClick = false;

            // The item renderer is registered before _initUIData sets numItems, so it is in place
            // when items are created.
            UIUitls.SetList(UI.buffList, delegate(int index, GObject item)
            {
                var c = item as UICityBuffItem;
                string boostType = boostCategoryKeyList[index];
                c.InitBoostType(boostType);
            });
            this._initUIData ();		
		}

		protected override void SetData(){
            
		}

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        private void _initUIData () {
            boostCategoryKeyList.Clear();
            List<CityBoostCategory> sortedList = Config.Inst.CityBoostCategoryHash.Values().ToList();
            // Categories with different IsNormalCategory values sort by that value ascending (0
            // before 1); equal values fall back to Id order.
            sortedList.Sort((CityBoostCategory a, CityBoostCategory b) =>
                {
                    if (a.IsNormalCategory == b.IsNormalCategory) {
                        return a.Id.CompareTo(b.Id);
                    }else {
                        return a.IsNormalCategory - b.IsNormalCategory;
                    }
                }
            );

            foreach (var category in sortedList) {

                bool isShow = false;
                var boostInfos = Config.Inst.CityBoostHashList[category.Id].Array;

                //判断是否显示。
                foreach (var boost in boostInfos) {
                    if ( _isSpecialBuff(boost.Buff) ) {
                        if (_isSpecialBuffActived(boost.Buff)) {
                            isShow = true;
                            break;
                        }
                    }else {
                        isShow = true;
                        break;
                    }
                }

                if (isShow) {
                    boostCategoryKeyList.Add(category.Id);
                }
            }

            UI.buffList.numItems = boostCategoryKeyList.Count;
        }

        public void _refreshBuffData () {
            LogUtils.D("==============>>>>>>>_refreshBuffData");
            _initUIData ();
        }

        //点击底部buff后,滚动指向相应的boost
        public override void OnOpen(){
            // Runs after base.OnOpen so the list items exist when PointTo searches them for the
            // target buff.
            base.OnOpen ();
            PointTo(buff);
		}

        private void PointTo(string buff){

            if (string.IsNullOrEmpty(buff)) {
                return;
            }
            // The child's position i is passed to ScrollToView as the list index, and the search
            // stops at the first category whose item finds the buff.
            var groups = UI.buffList.GetChildren();
            for (int i = 0; i < groups.Length; i++) {
                var parent = groups[i] as UICityBuffItem;
                if (parent == null) {
                    continue;
                }
                var child = parent.FindPointTarget(buff);
                if (child == null) {
                    continue;
                }
                UI.buffList.ScrollToView (i, true);
                Finger (child, Direct.CENTER);
                break;
            }
        }

        //像素级的进度条
        public override void TimeProgress(){
            // Uses a direct cast, so a child that is not a UICityBuffItem throws
            // InvalidCastException.
            var temples = UI.buffList.GetChildren();
            foreach (var temple in temples) {
                var city = ((UICityBuffItem) temple);
                city.TimeProgress();
            }
		}

		protected override  DataType[] DataInterests(){
            return new DataType[] { DataType.USER_BUFF_TEMPORARYS, DataType.CITY, DataType.KINGDOM_BUFFS, DataType.USER_VASSAL_TITLES };
		}

		/// <summary>
		/// The data type is ignored; any of the four interests triggers a full rebuild.
		/// </summary>
		protected override void HandleDataChange(DataType dataType){
            this._refreshBuffData ();
		}


        /// <summary>
        /// Special means any temple decree id, the resource protection id or the vassal buff id.
        /// </summary>
        public static bool _isSpecialBuff (string buff) {
            if (Config.Inst.TempleDecreeHash.Contains(buff) ||
                buff.Equals(Config.Inst.CityBoostIds.ResourceProtectId) ||
                buff.Equals(Config.Inst.CityBoostIds.VassalBuffId)){
                return true;
            }
            return false;
        }

        /// <summary>
        /// A decree is active while its kingdom buff's endTime is after now, and resource
        /// protection while the city's resourceProtectEndTime is after now. The vassal buff counts
        /// as active whenever the user has at least one vassal title.
        /// </summary>
        private static bool _isSpecialBuffActived (string buff) {
            if (Config.Inst.TempleDecreeHash.Contains(buff)) {
                KingdomBuff kingdomBuff = Data.Inst.KingdomBuffByTypeId(buff);
                if (kingdomBuff != null && kingdomBuff.endTime > GameUtils.NowUTC()) {
                    return true;
                }
            }else if (buff.Equals(Config.Inst.CityBoostIds.ResourceProtectId)) {
                return Data.Inst.City.resourceProtectEndTime > GameUtils.NowUTC();
            }else if (buff.Equals(Config.Inst.CityBoostIds.VassalBuffId)) {
                if (Data.Inst.UserVassalTitles != null && Data.Inst.UserVassalTitles.Count > 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Value-type buffs are stored as fractions and shown scaled by 100, e.g. 0.25 becomes
        /// "25"; other types keep their raw value.
        /// </summary>
        private static string _buffValue (float oriValue, string type) {
            if (type == "valueBuff" || type == "valueDeBuff") {
                return (oriValue * 100).ToString();
            }
            return oriValue.ToString();
        }

        /// <summary>
        /// Protection, anti-scout and resource protection report their duration (end minus start)
        /// as a formatted time. Fury takes the end time of the first fury buff found among ATK, DEF
        /// and HP rates and works out its start from the castle-level duration table. Decrees
        /// format their configured BuffValue, and other ids use the goods-type temporary buff.
        /// </summary>
        public static TimePair BuffTime(string buff){
            TimePair pair = new TimePair();
            int endTime = 0;
            int startTime = 0;
            if (buff.Equals(Config.Inst.CityBoostIds.ProtectId)) {
                endTime = data.Data.Inst.City.protectEndTime;
                startTime = data.Data.Inst.City.protectStartTime;
                pair.effectValue = _formatEffectVal(endTime - startTime, BoostValueType.TIME);
            }else if (buff.Equals(Config.Inst.CityBoostIds.AntiScoutId)) {
                endTime = data.Data.Inst.City.antiScoutEndTime;
                startTime = data.Data.Inst.City.antiScoutStartTime;
                pair.effectValue = _formatEffectVal(endTime - startTime, BoostValueType.TIME);
            }else if(buff.Equals(Config.Inst.CityBoostIds.FuryId)){
				BuffIds ids=Config.Inst.BuffIds;
				string[] furysids=new string[]{ids.ArmyATKRateId,ids.ArmyDEFRateId,ids.ArmyHPRateId};               
				foreach(var fuid in furysids){
					var buf=data.Data.Inst.UserBuffTemporaryByTypeId(fuid,UserBuffTemporary.BuffType.BUFF_TYPE_FURY);
					if(buf !=null){
						endTime=buf.endTime;
						//通过城堡等级获取药剂的持续时间，然后计算出开始时间
						var castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
						// If no castle-level range matches, lastTime stays 0 and start equals end;
						// for example, end 10000 with a 3600 duration gives start 6400.
						int lastTime = 0;
						foreach (FuryLastTime ft in Config.Inst.FuryLastTimeList.Array) {
							if (castleLevel >= ft.MinCastleLevel && castleLevel <= ft.MaxCastleLevel) {
								lastTime = ft.LastTime;
								break;
							}
						}
						startTime = endTime - lastTime;
						break;
					}
				}              
			}else if(Config.Inst.TempleDecreeHash.Contains(buff)){
				//神殿敕书(王国buff)
                KingdomBuff kingdomBuff = data.Data.Inst.KingdomBuffByTypeId(buff);
                if (kingdomBuff != null) {
                    endTime = kingdomBuff.endTime;
                    startTime = kingdomBuff.startTime;
                    if (Config.Inst.TempleDecreeHash[kingdomBuff.hashId].BuffValue.HasValue) {
                        pair.effectValue = _formatEffectVal(Config.Inst.TempleDecreeHash[kingdomBuff.hashId].BuffValue, BoostValueType.BUFF, kingdomBuff.hashId);
                    }
                }
            }
            //城池增益-资源保护
            else if (buff.Equals(Config.Inst.CityBoostIds.ResourceProtectId)) {
                endTime = data.Data.Inst.City.resourceProtectEndTime;
                startTime = data.Data.Inst.City.resourceProtectStartTime;
                pair.effectValue = _formatEffectVal(endTime - startTime, BoostValueType.TIME);
            } else {
                var buf = data.Data.Inst.UserBuffTemporaryByTypeId(buff, UserBuffTemporary.BuffType.BUFF_TYPE_GOODS);
                if (buf != null) {
                    endTime = buf.endTime;
                    startTime = buf.startTime;
                    if (buff.Equals(Config.Inst.BuffIds.FakeArmyRateId)) {
                        // For the fake army rate, value minus 1 is shown as a multiple, e.g. 1.5
                        // gives 0.5.
                        pair.effectValue = _formatEffectVal(buf.value - 1, BoostValueType.MULTIPLE);
                    } else {
                        pair.effectValue = _formatEffectVal(_buffValue(buf.value, Config.Inst.UserBuffHash[buff].Type), BoostValueType.BUFF, buff);
                    }
                }
            }

            pair.endTime = endTime;
            pair.startTime = startTime;
            return pair;
        }

        //获得格式化后的 Value
        private static string _formatEffectVal (object effectValue, BoostValueType valueType, string buffId = "") {
            switch(valueType) {
                case BoostValueType.TIME:
                    return GameUtils.FormatTimeInCityBuff((int)effectValue);
                case BoostValueType.BUFF:
                    config.UserBuff userBuff = Config.Inst.UserBuffHash[buffId];
                    if (userBuff.Type == "valueBuff" || userBuff.Type == "valueDeBuff") {  //牢营加速，巡城时间等
                        return GameUtils.FormatThousandNumber(int.Parse(effectValue.ToString()));
                    } else {        //生产效率百分比
                        return GameUtils.FormatThousandNumber(float.Parse(effectValue.ToString())) + "%";
                    }
                case BoostValueType.MULTIPLE:
                    return Locale.Text(LocaleKey.CityBoost_multiple, (float)effectValue);
                default:
                    return string.Empty;
            }
            
        }

        /// <summary>
        /// Only the first vassal title is used, and its Buffs and BuffValues are parallel comma
        /// lists; it returns null when the user has no title.
        /// </summary>
        public static List<BuffData> _getVassalTitleBuffs () {
            if (data.Data.Inst.UserVassalTitles != null && data.Data.Inst.UserVassalTitles.Count > 0) {
                List<BuffData> list = new List<BuffData>();
                var vassalTitleTid = data.Data.Inst.UserVassalTitles[0].tid;
                string buffs = Config.Inst.VassalTitleHash[vassalTitleTid].Buffs;
                string[] buffList = buffs.Split(',');
                string[] buffValueList = Config.Inst.VassalTitleHash[vassalTitleTid].BuffValues.Split(',');
                for (int i = 0; i < buffList.Length; i++) {
                    string buffKey = buffList[i];
                    string title = Config.Inst.UserBuffHash[buffKey].Title;
                    string desc = Config.Inst.UserBuffHash[buffKey].DescriptionWithPlaceholder;
                    BuffData buff = new BuffData();
                    buff.buffId = buffKey;
                    buff.title = Config.Inst.UserBuffHash[buffKey].Title;
                    buff.value = buffValueList[i];
                    list.Add(buff);
                }
                return list;
            } else {
                return null;
            }
            
        }

        //判断一个buff是哪种类型, 有 gooods, kingdom
        public static BoostClass WhichBuff(string buff){
            if(Config.Inst.TempleDecreeHash.Contains(buff)){
				return BoostClass.KINGDOM ;
			}else if(buff.Equals(Config.Inst.CityBoostIds.ResourceProtectId)){
                return BoostClass.KINGDOM;
            }else if(buff.Equals(Config.Inst.CityBoostIds.VassalBuffId)){
                return BoostClass.VASSAL_TITLE;
            }
			return BoostClass.GOODS ;
		}

        //根据boostType, 获得boostData
        public static List<BoostData> GetBoostDataByType(string boostType){
            List<CityBoost> boostInfos = Config.Inst.CityBoostHashList[boostType].Array;
            List<BoostData> boostDatas = new List<BoostData>();
            // Uses the same special-buff filter as _initUIData, so inactive special boosts are
            // left out here as well.
            foreach (CityBoost boost in boostInfos) {
                if (_isSpecialBuff(boost.Buff) &&   !_isSpecialBuffActived(boost.Buff)) {
                    continue;
                }
                BoostData data = new BoostData(boost);
                TimePair timePair = BuffTime(boost.Buff);
                data.StartTime = timePair.startTime;
                data.EndTime = timePair.endTime;
                data.Value = timePair.effectValue;
                boostDatas.Add(data);
            }
            return boostDatas;
        }

        /// <summary>
        /// Searches the category items already created and their sub-items; it returns the first
        /// matching BoostData, or null if none matches.
        /// </summary>
        public BoostData GetBoostDataById(string boostId){
            foreach (var item in UI.buffList.GetChildren()) {
                var parent = item as UICityBuffItem;
                foreach (var buffItem in parent.buffList.GetChildren()) {
                    var boostSub = buffItem as UICityBuffSubItem;
                    if (boostSub.boostData != null && boostSub.boostData.BoostId.Equals(boostId)) {
                        return boostSub.boostData;
                    }
                }
            }

            return null;
        }

    }

}
