/*
 * Runs the hospital screen. It lists wounded soldiers, keeps the heal count the player chose for
 * each soldier id, and shows what that choice costs in resources, time and diamonds, or shows the
 * progress of a heal already running. BeforeData creates the selection and cost dictionaries and
 * binds both list renderers. SetData reloads and sorts the wounded list, then ControlStateShow
 * picks the healing, normal or noSoldier page and fills the selection. Every change to the
 * selection goes through UpdateHealNumber and then UpdateHealDatas, which prices it with
 * HospitalCommon and redraws. City, soldier and heal data events rerun parts of this chain.
 */
using System.Collections.Generic;
using System.Linq;
using config;
using data;
using Hashtable = System.Collections.Hashtable;
using FairyGUI;
using nornera.proto;
using buff;
using Soldier = nornera.proto.Soldier;

namespace UI.hospital
{
    public class HealView : BaseView<UIHeal>
    {
        /// <summary>
        /// Id of the running heal. ControlStateShow sets it, and the cancel and speed-up buttons
        /// send it.
        /// </summary>
        private int _healId = 0;
        private bool _isCheckAll = false;//是否全部治疗
        private int _needDiamondNum;

        /// <summary>
        /// Total wounded troops. It is compared with the selection sum to decide whether everything
        /// is selected.
        /// </summary>
        private int _allWoundedCount = 0;//伤兵总数
        private List<Soldier> _woundedSoldiers = null;
        /// <summary>
        /// Heal count per soldier id. On the healing page it holds the counts of the running heal
        /// instead of a selection.
        /// </summary>
        private Dictionary<string, int> _woundNumberDict = null;
        private Dictionary<string, long> _needResDict = null;

        public HealView() { }


        /// <summary>
        /// The diamond price that SetTimeAndDiamond last computed for healing the current selection
        /// at once.
        /// </summary>
        public int needDiamondNm
        {
            get { return _needDiamondNum; }
        }

        protected override UIHeal InitUI()
        {
            return UIHeal.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void Handle()
        {
            // Both heal buttons send the live selection dictionary; only the immediately flag
            // differs between them.
            UI.healButton.onClick.Set(() =>
            {
                Params healParams = new Params();
				healParams.Add ("soldiers", _woundNumberDict);
                healParams.Add("immediately", false);
                SendCommand(CommandType.HEAL_SOLDIER, healParams);
            });

            UI.fastHealButton.onClick.Set(() =>
            {
                Params healParams = new Params();
				healParams.Add ("soldiers", _woundNumberDict);
                healParams.Add("immediately", true);
                SendCommand(CommandType.HEAL_SOLDIER, healParams);
            });

            UI.redoButton.onClick.Set(() =>
            {
                var _cancelHealParams = new Params();
                _cancelHealParams.Add("healId", _healId);
                // Asks for confirmation only when cancelling returns less than 100 percent of the
                // spent resources, and passes that ratio to the message.
                if (Config.Inst.Constants.StopHealReturnRatio < 100)
                {
                    Confirm(MessageKey.Heal_cancel, () =>
                    {
                        SendCommand(CommandType.CANCEL_HEAL_SOLDIER, _cancelHealParams);
                    },
                    null,
					Config.Inst.Constants.StopHealReturnRatio);
                }
                else
                {
                    SendCommand(CommandType.CANCEL_HEAL_SOLDIER, _cancelHealParams);
                }
            });

            UI.speedButton.onClick.Set(() => 
            {
                Params _params = new Params();
                _params.Add("queueId", _healId);
                // The speed-up screen receives the heal id as its queue id.
                UIManager.OpenFull<HealSpeedView>(_params);
            });

            UI.selectButton.onClick.Set(SelectActionChange);
        }

		protected override void BeforeData()
		{
            // Both dictionaries must exist before SetData and the list renderers read them.
            _woundNumberDict = new Dictionary<string, int>();
            _needResDict = new Dictionary<string, long>();

            UIUitls.SetList(UI.woundedList, RenderWoundListItem, (EventContext context) => { }, false);
            UIUitls.SetList(UI.basicResList, RenderResListItem, (EventContext context) => { }, false);
		}

        private void RenderWoundListItem(int index, GObject obj){
            var item = obj as UIWoundedItem;
            // Rows follow the sorted wounded list. A soldier with no entry in the selection is
            // drawn with 0.
            Soldier soldier = _woundedSoldiers[index];
            string sid = soldier.sid;
            int _woundCount = 0;
            _woundNumberDict.TryGetValue(sid, out _woundCount);
            item.InitWithId(soldier,_woundCount);
        }

        private void RenderResListItem(int index, GObject obj){
            var item = obj as UI.components.UIBasicResItem;
            // Rows are indexed by the cost dictionary's key order, which is the fixed resource
            // order that GetHealResourceDict inserts them in.
            var type = _needResDict.Keys.ToList()[index];
            var res = _needResDict[type];
            item.InitWithResType(type,res,BackgroundOption.DIAMOND);
        }

        protected override void SetData()
        {
            _needDiamondNum = 0;
            _allWoundedCount = 0;
            _woundedSoldiers = Data.Inst.WoundedSoldiers();
			// The list must be sorted before any selection is built, because GetDefaultHealNumDict
			// spends resources on soldiers in list order.
			_woundedSoldiers.Sort (new CustomDataSoldierCompare ());
            foreach (Soldier soldier in _woundedSoldiers)
            {
                _allWoundedCount += soldier.woundedCount;
            }

            // Shows the wounded total against hospital capacity after buffs.
            UIUitls.Set(UI.woundedText,
                GameUtils.FormatThousandNumber(HospitalCommon.Inst.TotalWoundedCount()) + "/" + GameUtils.FormatThousandNumber(HospitalCommon.Inst.TotalWoundedCapacity()));

            // ControlStateShow must fill the selection first, because CheckSelectAll reads it to
            // set the select-all label.
            ControlStateShow();
            CheckSelectAll();
        }

        public override void TimeProgress()
        {
            HealsProgress();
        }

        private void SetResItems(){
            // Replaces the cost dictionary and resizes the resource list, which redraws its rows
            // from the new amounts.
            _needResDict = HospitalCommon.Inst.GetHealResourceDict(_woundNumberDict);
			if (_needResDict != null) 
			{
				UI.basicResList.numItems = _needResDict.Count;
				ClearFinger ();
			}
        }

        /// <summary>
        /// Refreshs the res items.
        /// </summary>
        private void RefreshResItems(){
            // Keeps the existing rows and only refreshes each item's current value when city
            // resources change. It then reprices, because the diamond total is built from these
            // items.
            GComponent compent = UI.basicResList;
            for (int i = 0, count = compent.numChildren; i < count; i++)
            {
                UI.components.UIBasicResItem item = compent.GetChildAt(i) as UI.components.UIBasicResItem;
                item.RefreshCurValue();
            }
            SetTimeAndDiamond();
        }

        private void UpdateHealDatas()
        {
            // SetResItems must run first, because SetTimeAndDiamond reads the needed amounts back
            // from the resource items it redraws.
            SetResItems();
            SetTimeAndDiamond();
        }

        private void SetTimeAndDiamond()
        {
            // The time is shown on the normal heal button, and its diamond price starts the fast
            // heal total.
            int time = HospitalCommon.Inst.HealTotalTime(_woundNumberDict);
            GTextField timeText = UI.healButton.GetChild("label") as GTextField;
            UIUitls.Set(timeText, GameUtils.FormatLeftTime(time));

            _needDiamondNum = HospitalCommon.Inst.HealRealDiamond(time);

            long food = 0;
            long wood = 0;
            long rock = 0;
            long iron = 0;
            long crystal = 0;

            GComponent resListCompent = UI.basicResList;
            // Collects each resource's needed amount from the drawn items. A resource with no
            // matching item stays 0.
            for (int i = 0, count = resListCompent.numChildren; i < count; i++)
            {
                UI.components.UIBasicResItem item = resListCompent.GetChildAt(i) as UI.components.UIBasicResItem;
                if (item.resId.Equals(Config.Inst.ResourceIds.FoodId))
                {
                    food = item.NeedCount;
                }
                else if (item.resId.Equals(Config.Inst.ResourceIds.WoodId))
                {
                    wood = item.NeedCount;
                }
                else if (item.resId.Equals(Config.Inst.ResourceIds.RockId))
                {
                    rock = item.NeedCount;
                }
                else if (item.resId.Equals(Config.Inst.ResourceIds.IronId))
                {
                    iron = item.NeedCount;
                }
                else if (item.resId.Equals(Config.Inst.ResourceIds.CrystalId))
                {
                    crystal = item.NeedCount;
                }
            }
            // Adds the diamond price of the needed resources, as CommonBuff computes it, to the
            // time price.
            _needDiamondNum += CommonBuff.Inst.CheckResourceToDiamond(food, wood, rock, iron, crystal);



            GTextField diamondText = UI.fastHealButton.GetChild("label") as GTextField;
            // A total of 0 shows the localized free text instead of a number.
            if (_needDiamondNum > 0)
            {
                UIUitls.Set(diamondText, _needDiamondNum);
            }
            else
            {
                UIUitls.Set(diamondText, LocaleText(LocaleKey.Common_free));
            }
        }

        private void SelectActionChange()
        {
            // Switches between selecting every wounded troop and selecting none. Afterwards the
            // list is redrawn and the costs are recomputed.
            if (!_isCheckAll)
            {
                foreach (Soldier soldier in _woundedSoldiers)
                {
                    UpdateHealNumber(soldier.sid, soldier.woundedCount);
                }
                UI.textControl.selectedPage = "clear";
                _isCheckAll = true;
            }
            else
            {
                foreach (Soldier soldier in _woundedSoldiers)
                {
                    UpdateHealNumber(soldier.sid, 0);
                }
                UI.textControl.selectedPage = "select";
                _isCheckAll = false;
			}
			UI.woundedList.numItems = _woundedSoldiers.Count;
            UpdateHealDatas();
        }

        private void CheckSelectAll()
        {
            // Only the normal page has a selection to compare. A sum at or above the wounded total
            // counts as everything selected.
            if (UI.stateShow.selectedPage.Equals("normal") && _woundNumberDict != null)
            {
                int _checkSelectSum = 0;
                foreach (int num in _woundNumberDict.Values)
                {
                    _checkSelectSum += num;
                }
                _isCheckAll = _checkSelectSum >= _allWoundedCount;
                UI.textControl.selectedPage = _isCheckAll ? "clear" : "select";
            }
        }

        private void ControlStateShow()
        {
            // Clears the previous contents so counts from an earlier state do not carry over.
            if (_woundNumberDict.Count > 0)
            {
                _woundNumberDict.Clear();
            }

			int healCount = Data.Inst.SoldierHeals.Count;
            if (healCount > 0)
            {
                UI.stateShow.selectedPage = "healing";
                int soldierTotalCount = 0;
				// Each heal's soldiers text is read as alternating soldier id and count. A later
				// pair for the same id overwrites the earlier one, and _healId ends up as the last
				// heal's id.
				for (int i = 0; i < healCount; i++)
                {
                    SoldierHeal soldierHeal = Data.Inst.SoldierHeals[i];
                    _healId = soldierHeal.id;
                    string soldiers = soldierHeal.soldiers;
                    if (!string.IsNullOrEmpty(soldiers))
                    {
                        string[] singleSoldiers = soldiers.Split(',');
                        for (int j = 0; j < singleSoldiers.Length; j += 2)
                        {
                            string solider = singleSoldiers[j];
                            int soliderNumber = int.Parse(singleSoldiers[j + 1]);
                            if (_woundNumberDict.ContainsKey(solider))
                            {
                                _woundNumberDict[solider] = soliderNumber;
                            }
                            else
                            {
                                _woundNumberDict.Add(solider, soliderNumber);
                            }
                            // The total in the healing text adds every pair, including repeated
                            // ids.
                            soldierTotalCount += soliderNumber;
                        }
                        UI.woundedList.numItems = _woundedSoldiers.Count; //显示治疗数量
                    }
                }

                UIUitls.Set(UI.healingText, LocaleText(LocaleKey.Heal_healing, GameUtils.FormatThousandNumber(soldierTotalCount)));

                HealsProgress();
            }
            else
            {
                if (_woundedSoldiers.Count > 0)
                {
                    UI.stateShow.selectedPage = "normal";
                    // With no heal running, each soldier starts at the most that current resources
                    // allow.
                    Dictionary<string, int> defaultDict = HospitalCommon.Inst.GetDefaultHealNumDict(_woundedSoldiers);
                    foreach (KeyValuePair<string, int> kvp in defaultDict)
                    {
                        if (_woundNumberDict.ContainsKey(kvp.Key))
                        {
                            _woundNumberDict[kvp.Key] = kvp.Value;
                        }
                        else
                        {
                            _woundNumberDict.Add(kvp.Key, kvp.Value);
                        }
                    }
                    UI.woundedList.numItems = _woundedSoldiers.Count;
                    UpdateHealDatas();
                }
                else
                {
                    UI.stateShow.selectedPage = "noSoldier";
                }
            }
        }

        /// <summary>
        /// Called with a soldier id after that row's heal number changes. The first matching row's
        /// healNumber becomes the selection for the id, and the costs are recomputed.
        /// </summary>
        public void SetHealNumberInChange(string sid)
        {
			GObject[] children = UI.woundedList.GetChildren();//此处把UIWoundedItem转成外部类型，保证是最新的；
			foreach (var obj in children)
			{
				UIWoundedItem item = obj as UIWoundedItem;
                if (item.sid.Equals(sid))
                {
                    UpdateHealNumber(sid, item.healNumber);
                    UpdateHealDatas();
                    break;
                }
            }
        }

        /// <summary>
        /// Only ids already in the selection are changed; an unknown id is ignored. The break ends
        /// the key enumeration right after the write, so the loop never moves on after the
        /// dictionary has changed.
        /// </summary>
        private void UpdateHealNumber(string sid, int newHealNumber)
        {
            foreach (string key in _woundNumberDict.Keys)
            {
                if (key.Equals(sid))
                {
                    _woundNumberDict[key] = newHealNumber;
                    break;
                }
            }
        }

        /// <summary>
        /// 资源不够，显示手指；
        /// </summary>
        /// <param name="rid"></param>
        public void ShowFingerWhenLack(string rid){

			GObject[] children = UI.basicResList.GetChildren ();//此处把UIBasicResItem转成外部类型，保证是最新的；
			foreach (var objItem in children)
			{
				UI.components.UIBasicResItem item = objItem as UI.components.UIBasicResItem;
				// Points the finger at the plus button of the first item for rid. It also adds a
				// click handler on that item's icon that clears the finger.
				if (item.resId.Equals(rid))
                {
                    Finger(UI,item.plusButton,Direct.UP);
                    item.GetChild("icon").asLabel.onClick.Add(()=>{
                        ClearFinger();
                    });
                    break;
                }
            }
        }

        /// <summary>
        /// Runs on each TimeProgress tick, but does work only on the healing page. For a heal with
        /// time left, the bar shows the elapsed share of the heal's full span: a 600 second span
        /// with 150 seconds left reads 75. If no heal has time left, the screen closes.
        /// </summary>
        private void HealsProgress()
        {
            if (UI.stateShow.selectedPage.Equals("healing"))
            {
                bool _isFinished = true;
                int _serverTime = GameUtils.NowUTC();
                for (int i = 0; i < Data.Inst.SoldierHeals.Count; i++)
                {
                    SoldierHeal _soldierHeal = Data.Inst.SoldierHeals[i];
                    int _totalTime = _soldierHeal.originalEndTime - _soldierHeal.stateStartTime;
                    int _leftTime = _soldierHeal.stateEndTime - _serverTime;
                    if (_leftTime > 0)
                    {
                        _isFinished = false;
                        // When several heals are running, the last one with time left sets the bar
                        // and the label.
                        UI.queuePb.value = 100 * (_totalTime - _leftTime) * 1f / _totalTime;
                        UI.queuePb.GetChild("value").text = GameUtils.FormatLeftTime(_leftTime);
                    }
                }
                if (_isFinished) UIManager.CloseCurrent();
            }
        }

        protected override DataType[] DataInterests()
        {
            // Only city, soldier and heal data changes reach HandleDataChange.
            return new DataType[] { DataType.CITY, DataType.SOLDIERS, DataType.SOLDIER_HEALS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                // City changes affect the resources the player has, so the rows only refresh their
                // current values.
                case DataType.CITY:
                    RegisterDataHandler(RefreshResItems);
                    break;
                case DataType.SOLDIERS:
                    // If no wounded troops remain, the screen closes instead of rebuilding.
                    if (HospitalCommon.Inst.TotalWoundedCount() <= 0)
                    {
                        UIManager.CloseCurrent();
                    }
                    else
                    {
                        RegisterDataHandler(SetData);
                    }
                    break;
                default:
                    {
                        RegisterDataHandler(SetData);
                    }
                    break;
            }
        }
    }
}
