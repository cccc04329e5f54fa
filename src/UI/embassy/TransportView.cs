/*
 * Lets the player choose gross amounts of five resources to send to a target player and shows the
 * tax, the net load against capacity and the travel time. BeforeData starts the async user-info
 * request, reads resource needs from the view parameters and creates one UIResChooseItem row per
 * resource. SetData then caps each row by city stock and the per-trip gross limit and seeds it
 * with the grossed-up need. Rows call back into AdjustResChooseNum and SetNeedListData as their
 * values change. SetTransportInfoShow recomputes the totals and enables the transport button. Per
 * row, a gross amount g delivers g minus ceil(g × tax / 100).
 */
using config;
using data;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.components;
using UnityEngine;
using FairyGUI;
using nornera.proto;

namespace UI.embassy {
    /// <summary>
    /// SetSupplyLimit sets the tax, capacity and gross limit that SetData, SetFullOrClear,
    /// AdjustResChooseNum and SetTransportInfoShow all read, so it must run before those give
    /// meaningful results.
    /// </summary>
    public class TransportView : BaseView<UITransport> {
        #region 成员变量
        /// <summary>
        /// Uid of the player receiving the resources, read from the "targetUid" view parameter.
        /// Zero or a negative value skips the user-info request and leaves _targetUserInfo null.
        /// </summary>
        private int _targetUid;
        /// <summary>
        /// Set only by a successful LoadUserInfoResp. SetTargetUserInfo does nothing while it is
        /// null.
        /// </summary>
        private UserInfo _targetUserInfo;

        //每次运送上限
        private int eachTransportLimit;
        //运力上限
        private int _supplyCapacity;
        //当前运力
        private int _currentSupply;
        //税收
        private float _transportTax;

        //当前需求资源字典
        private Dictionary<string, long> resourceNeedDict;
        #endregion
        public TransportView() {
        }

        protected override UITransport InitUI() {
            return UITransport.CreateInstance();
        }

        /// <summary>
        /// Wires the three buttons. Clicking transport writes each row's Number into the view
        /// parameters under its tag and sends them with the TRANSPORT command, so the amounts sent
        /// are gross, before tax.
        /// </summary>
        protected override void Handle() {
            UI.transportButton.onClick.Set(new EventCallback0(() => {
                Params paras = ViewParam;
                // A row whose tag is not one of the five names adds nothing to the parameters.
                foreach (GObject child in UI.resChooseList.GetChildren()) {
                    UIResChooseItem item = child as UIResChooseItem;
                    if (item.Tag.Equals("food")) {
                        paras["food"] = item.Number;
                    }
                    else if (item.Tag.Equals("wood")) {
                        paras["wood"] = item.Number;
                    }
                    else if (item.Tag.Equals("rock")) {
                        paras["rock"] = item.Number;
                    }
                    else if (item.Tag.Equals("iron")) {
                        paras["iron"] = item.Number;
                    }
                    else if (item.Tag.Equals("crystal")) {
                        paras["crystal"] = item.Number;
                    }
                }
                SendCommand(CommandType.TRANSPORT, paras);
            }));
            // Clear and full both go through SetFullOrClear, which also refreshes the totals.
            UI.clearButton.onClick.Set(new EventCallback0(() => {
                SetFullOrClear(false);
            }));
            UI.fullButton.onClick.Set(new EventCallback0(() => {
                SetFullOrClear(true);
            }));
        }

        /// <summary>
        /// Does setup that needs only the view parameters: button sound and background, the target
        /// lookup, the need dictionary and the five list rows. The rows get their tags here but no
        /// limits; SetData supplies those.
        /// </summary>
        protected override void BeforeData() {
            MusicUtils.SetButtonSound(UI.transportButton, "start_atroop", true);
            UI.backImg.icon = UIUitls.LoadJpg("embassy", "back_topbar");

            // The request is sent only for a positive uid, and the header is filled later from the
            // response callback.
            _targetUid = ViewParam.GetInt("targetUid");
            if (_targetUid > 0) {
                LoadUserInfoReq req = new LoadUserInfoReq() {
                    searchUid = _targetUid
                };
                HandleProcess((short)MsgId.ID_LOAD_USER_INFO, req.ToArray(), (byte[] pbByteArray) => {
                    LoadUserInfoResp resp = ProtoUtils.ParseFrom<LoadUserInfoResp>(pbByteArray);
                    // Code 0 is success. Any other code is reported through ReportNetError and the
                    // header stays empty.
                    if (resp.code == 0) {
                        _targetUserInfo = resp.userInfo;
                        SetTargetUserInfo();
                    }
                    else {
                        ReportNetError(resp.code);
                    }
                });
            }
            //当前资源需求数组
            string[] paramsNames = new string[] { "food", "wood", "rock", "iron", "crystal" };
            
            // Keys are added in the order food, wood, rock, iron, crystal. SetNeedListData relies
            // on this order matching the need-list rows.
            resourceNeedDict = new Dictionary<string, long>();
            foreach (string p in paramsNames) {
                resourceNeedDict[p] = ViewParam.GetLong(p);
            }

            // Row i gets tag paramsNames[i]. Setting numItems afterwards runs this renderer for
            // the five rows.
            UIUitls.SetList(UI.resChooseList, (int index, GObject obj) => {
                UIResChooseItem item = obj as UIResChooseItem;
                item.Init(paramsNames[index]);
            });
            UI.resChooseList.numItems = paramsNames.Length;
            // Chooses between the "require" and "noRequire" states and builds the need list.
            SetTargetUserResNeed();
        }

        /// <summary>
        /// Recomputes the limits and re-seeds every row. Each row's maximum is the smaller of city
        /// stock and the per-trip gross limit, and its starting value is the target's need grossed
        /// up for tax.
        /// </summary>
        protected override void SetData() {
            City city = Data.Inst.City;
            SetSupplyLimit();
            foreach (GObject child in UI.resChooseList.GetChildren()) {
                UIResChooseItem item = child as UIResChooseItem;
                long max = 0;
                long needNum = 0;
                if (item.Tag.Equals("food")) {
                    max = city.food;
                    needNum = resourceNeedDict["food"];
                }
                else if (item.Tag.Equals("wood")) {
                    max = city.wood;
                    needNum = resourceNeedDict["wood"];
                }
                else if (item.Tag.Equals("rock")) {
                    max = city.rock;
                    needNum = resourceNeedDict["rock"];
                }
                else if (item.Tag.Equals("iron")) {
                    max = city.iron;
                    needNum = resourceNeedDict["iron"];
                }
                else if (item.Tag.Equals("crystal")) {
                    max = city.crystal;
                    needNum = resourceNeedDict["crystal"];
                }

                // Grossed up so that the net after tax covers the need. With need 800 and tax 20,
                // 800 / 0.8 = 1000, and 1000 minus 20% tax delivers 800.
                needNum = Mathf.CeilToInt(needNum / ((100 - _transportTax) * .01f));
                

                // Mathf.Min works in float here, so the result is cast back to long. For example,
                // stock 5000 against a limit of 1250 gives a row maximum of 1250.
                item.InitWithData((long)Mathf.Min(max, eachTransportLimit), needNum, _transportTax);
            }
            // Totals are recomputed after all rows change, so the labels and the button match the
            // new values.
            SetTransportInfoShow();
        }

        //计算运力上限
        private void SetSupplyLimit() {
            // Tax and capacity come from the embassy config entry for the highest embassy level.
            // The list is indexed from zero, so level 1 reads entry 0 and the level must be at
            // least 1.
            int maxLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.EmbassyId);
            EmbassyUpgrade embassyUpgradeConfig = Config.Inst.EmbassyUpgradeList[maxLevel - 1];
            _transportTax = embassyUpgradeConfig.TransportTax;
            // Capacity is the config limit after military buffs and is measured in net units,
            // after tax.
            _supplyCapacity = buff.MilitaryBuff.Inst.TransportCapacity(embassyUpgradeConfig.TransportLimit);
            // Gross per-trip limit, the amount that leaves exactly the capacity after tax.
            // Capacity 1000 at 20% tax gives ceil(1000 / 0.8) = 1250, and 1250 minus its 250 tax
            // is 1000.
            eachTransportLimit = Mathf.CeilToInt(_supplyCapacity / ((100 - _transportTax) * .01f));
            UIUitls.Set(UI.taxLabel, _transportTax + "%");
            // Refreshes the totals because capacity may have changed when this runs from
            // HandleDataChange.
            SetTransportInfoShow();
        }

        /// <summary>
        /// Sums the gross amounts and per-row taxes over all rows, then shows the net load against
        /// capacity and sets whether the transport button can be pressed.
        /// </summary>
        private void SetTransportInfoShow() {
            int totalResource = 0;
            int totalTax = 0;
            foreach (GObject child in UI.resChooseList.GetChildren()) {
                UIResChooseItem item = child as UIResChooseItem;
                totalResource += item.Number;
                totalTax += item.TaxNumber;
            }
            //设置税收
            if (totalTax > 0) {
                // Total tax is shown as a negative amount, such as "-250". Zero is shown without a
                // sign.
                UIUitls.Set(UI.taxNumberLabel, "-" + GameUtils.FormatThousandNumber(totalTax));
            }
            else {
                UIUitls.Set(UI.taxNumberLabel, 0);
            }

            // Net load is gross minus tax, clamped into 0..capacity. Rows of 500 and 500 at 20%
            // tax give 1000 − 200 = 800, shown against a capacity of 1000.
            _currentSupply = Mathf.Clamp(totalResource - totalTax, 0, _supplyCapacity);
            
            UIUitls.Set(UI.supplyCurLabel, _currentSupply);
            UIUitls.Set(UI.supplyLimitLabel, _supplyCapacity);
            // Re-measures the group after its labels change so its layout fits the new text.
            UI.capacityGp.EnsureBoundsCorrect();
            // The button accepts touches and loses its gray only when a positive net amount is
            // selected.
            bool canTrans = _currentSupply > 0 && _currentSupply <= _supplyCapacity;
            UI.transportButton.touchable = canTrans;
            UI.transportButton.grayed = !canTrans;
        }

        /// <summary>
        /// Fills the target header and the travel figures. It is called from the user-info
        /// response, so it runs only after a successful load.
        /// </summary>
        private void SetTargetUserInfo() {
            if (_targetUserInfo != null) {
                (UI.userIcon as UIPlayerIcon).InitWithUserRole(_targetUserInfo);
                (UI.unionPosIcon as UI.components.UIUnionPos).InitWithUnionPos((int)_targetUserInfo.unionPos, (int)_targetUserInfo.unionOfficer);
                UIUitls.Set(UI.userName, _targetUserInfo.userName);
                //计算运送时间
                float dist = GameUtils.CalcLineLength(Data.Inst.City.xy, _targetUserInfo.xy);
                // Base speed is the distance over the rounded-up base time. Distance 10 at rate 3
                // gives time 30 and speed 1/3.
                int needTime = Mathf.CeilToInt(dist * Config.Inst.Constants.TransportTimeRate);
                float speed = dist / needTime;
                //推算buff后的需要时间
                float changeSpeed = buff.CommonBuff.Inst.ValueWithBuff(speed,
                    Config.Inst.BuffIds.MarchSpeedRateId,
                    Config.Inst.BuffIds.MarchSpeedReduceRateId,
                    Config.Inst.BuffIds.TransportSpeedRateId);
                // Speed-up percentage from buffs: base speed 2 buffed to 2.5 gives 100 × (2.5 / 2
                // − 1) = 25%. The label is hidden unless the gain is positive.
                float buffChangeSpeed = 100 * (changeSpeed / speed - 1);
                UI.buffValueLabel.visible = buffChangeSpeed > 0;
                UIUitls.Set(UI.buffValueLabel, Locale.Text(LocaleKey.Transport_speedup, GameUtils.FormatStr("{0}%", Mathf.RoundToInt(buffChangeSpeed))));
                //更新按钮上的时间和buff
                int t = TroopsCommon.Inst.CalcTroopsMarchTime(0, Troops.TroopTask.TASK_TRANSPORT.ToString(), dist);
                // The time on the button comes from CalcTroopsMarchTime for the transport task,
                // not from needTime above.
                GTextField label = (UI.transportButton.GetChild("label") as GTextField);
                UIUitls.Set(label, GameUtils.FormatLeftTime(t));
            }
        }

        /// <summary>
        /// 选择完后设置需求数据
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="trueNum"></param>
        public void SetNeedListData(string tag, long trueNum) {
            // Only in the "noRequire" state is the need list reused to show the net amount each
            // row will deliver. In "require" it keeps the target's stated needs.
            if(UI.transportState.selectedPage == "noRequire") {
                // The row index is the tag's position among the dictionary keys, which must line
                // up with the order _InitResNeedList adds rows: food, wood, rock, iron, crystal.
                int index = resourceNeedDict.Keys.ToList().IndexOf(tag);
                // asLabel yields null when the row is not a label, and the update is then skipped.
                GLabel i = UI.needResList.GetChildAt(index).asLabel;
                if(i != null) {
                    UIUitls.Set(i.GetChild("title") as GLabel, trueNum);
                }
            }            
        }

        //初始化需求列表
        private void _InitResNeedList(long food, long wood, long rock, long iron, long crystal) {
            // Returns existing rows to the pool first, so each call leaves exactly five rows in
            // the fixed order that SetNeedListData indexes into.
            UI.needResList.RemoveChildrenToPool();
            GLabel neededFood = (GLabel)UI.needResList.AddItemFromPool();
            (neededFood.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.FoodId);
            UIUitls.Set(neededFood.GetChild("title") as GLabel, food);

            GLabel neededWood = (GLabel)UI.needResList.AddItemFromPool();
            (neededWood.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.WoodId);
            UIUitls.Set(neededWood.GetChild("title") as GLabel, wood);

            GLabel neededRock = (GLabel)UI.needResList.AddItemFromPool();
            (neededRock.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.RockId);
            UIUitls.Set(neededRock.GetChild("title") as GLabel, rock);

            GLabel neededIron = (GLabel)UI.needResList.AddItemFromPool();
            (neededIron.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.IronId);
            UIUitls.Set(neededIron.GetChild("title") as GLabel, iron);

            GLabel neededCrystal = (GLabel)UI.needResList.AddItemFromPool();
            (neededCrystal.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.CrystalId);
            UIUitls.Set(neededCrystal.GetChild("title") as GLabel, crystal);
        }

        /// <summary>
        /// 从UI传参赋值目标状态
        /// </summary>
        private void SetTargetUserResNeed() {
            // A non-null record switches to the "require" state even when every need is zero. Only
            // a positive total makes the need group visible and rebuilds the list with those
            // amounts.
            ResourceNeed targetResNeed = EmbassyCommon.Inst.ValidResourceNeddByUid(_targetUid);
            if (targetResNeed != null) {
                long total = targetResNeed.needFood + targetResNeed.needWood + targetResNeed.needRock + targetResNeed.needIron + targetResNeed.needCrystal;
                if (total > 0) {
                    // 有需要才显示
                    UI.resNeedGp.visible = true;
                    _InitResNeedList(targetResNeed.needFood, targetResNeed.needWood, targetResNeed.needRock, targetResNeed.needIron, targetResNeed.needCrystal);
                }
                UI.transportState.SetSelectedPage("require");
            }
            else {
                // With no record, the list is still built with zero rows so that SetNeedListData
                // has five rows to update.
                UI.transportState.SetSelectedPage("noRequire");
                _InitResNeedList(0, 0, 0, 0, 0);
            }
        }

        /// <summary>
        /// 满载或清空
        /// </summary>
        /// <param name="flag"></param>
        private void SetFullOrClear(bool flag) {
            // For full, the gross per-trip limit is shared across the rows by repeated levelling;
            // for clear, every row gets 0. Results go through SetFullSelect, so each row still
            // clamps to its own maximum.
            GObject[] children = UI.resChooseList.GetChildren();
            Dictionary<string, int> newLimit = new Dictionary<string, int>();
            if (flag) {
                //满载
                int unEqualNum = 0;
                //已经到达最大值的数目
                while (unEqualNum < 5) {
                    //当前不等于最大值的数量
                    int restNum = 0;
                    //已经分配当前运力值的
                    int usedSupply = 0;
                    // Each pass splits what is left of eachTransportLimit equally among the rows
                    // not yet settled. The loop ends only after five tags are settled, so it
                    // relies on the list holding five distinctly tagged rows.
                    foreach (int v in newLimit.Values) {
                        usedSupply += v;
                    }
                    // Integer division drops the remainder, so the total can fall a few units
                    // short of the limit.
                    int needTransNum = (eachTransportLimit - usedSupply) / (5 - unEqualNum);
                    foreach (GObject child in children) {
                        UIResChooseItem item = child as UIResChooseItem;
                        // A row whose whole maximum fits under this pass's share takes its maximum
                        // and is settled, and the share is not recomputed within the pass.
                        // Example: limit 1250 and maxima 100, 2000, 50, 2000, 2000 give a share of
                        // 250, which settles food at 100 and rock at 50.
                        if (!newLimit.ContainsKey(item.Tag) && item.MaxNumber <= needTransNum) {
                            newLimit[item.Tag] = (int)item.MaxNumber;
                            unEqualNum++;
                            //产生了新的值等于最大值 增加unEqualNum
                            restNum++;
                            //更新当前剩余值 用于后面可能的分配
                        }
                    }
                    //没有以为值达到了最大  把剩余的值直接赋予
                    if (restNum == 0) {
                        // If no row settled in this pass, every unsettled row takes the share and
                        // the loop ends. Continuing the example, 1100 left over 3 rows gives 366
                        // each, 1248 in total.
                        foreach (GObject child in children) {
                            UIResChooseItem item = child as UIResChooseItem;
                            if (!newLimit.ContainsKey(item.Tag)) {
                                newLimit[item.Tag] = needTransNum;
                                unEqualNum++;
                            }
                        }
                    }
                }
            }
            else {
                foreach (GObject child in children) {
                    UIResChooseItem item = child as UIResChooseItem;
                    newLimit[item.Tag] = 0;
                }
            }
            foreach (GObject child in children) {
                UIResChooseItem item = child as UIResChooseItem;
                int availableMax;
                // TryGetValue leaves availableMax at 0 for a tag missing from the map.
                newLimit.TryGetValue(item.Tag, out availableMax);
                item.SetFullSelect(availableMax);
            }
            SetTransportInfoShow();
        }

        /// <summary>
        /// 根据运力自动调整某一练姐资源选择控件的数量
        /// </summary>
        /// <param name="exceptTag"></param>
        public void AdjustResChooseNum(string exceptTag) {
            // Trims the other rows when the net total exceeds capacity, keeping the row named by
            // exceptTag as set. A null or empty exceptTag only refreshes the totals.
            int totalResource = 0;
            int exceptTagResource = 0;
            foreach (GObject child in UI.resChooseList.GetChildren()) {
                UIResChooseItem item = child as UIResChooseItem;
                //计算总选中的运力
                totalResource += item.Number - item.TaxNumber;
                // Only rows other than exceptTag count toward the pool that the overshoot is
                // shared across.
                if (!string.IsNullOrEmpty(exceptTag) && !item.Tag.Equals(exceptTag)) {
                    //根据需求判断是否考虑其他类型如何影响当前类型
                    exceptTagResource += item.Number;
                }
            }
            // Overshoot in net units. A net total of 1080 against capacity 1000 gives 80.
            int exceedNumber = totalResource - _supplyCapacity;
            if (exceedNumber > 0) {
                // Grossed up by tax so that taking it from gross amounts clears the net overshoot:
                // 80 at 20% tax becomes ceil(80 / 0.8) = 100.
                exceedNumber = Mathf.CeilToInt(exceedNumber / ((100 - _transportTax) * .01f));
                foreach (GObject child in UI.resChooseList.GetChildren()) {
                    UIResChooseItem item = child as UIResChooseItem;
                    //分担映照其他部分的影响，好吧
                    if (!string.IsNullOrEmpty(exceptTag) && !item.Tag.Equals(exceptTag)) {
                        // The overshoot is taken from the other rows in proportion to their size,
                        // rounding up, and the edited row stays as it is. If those rows are all
                        // zero, the overshoot is taken from the edited row instead.
                        if (exceptTagResource > 0) {
                            // With the other rows at 300 and 100 and an overshoot of 100, they
                            // drop by 75 and 25, to 225 and 75.
                            item.Number = item.Number - Mathf.CeilToInt(exceedNumber * (item.Number * 1f) / exceptTagResource);
                        }
                    }
                    else if (!string.IsNullOrEmpty(exceptTag) && exceptTagResource == 0) {
                        // The edited row absorbs the whole overshoot, and the Number setter clamps
                        // the result at 0.
                        item.Number = item.Number - exceedNumber;
                    }
                }
            }
            SetTransportInfoShow();
        }

        /// <summary>
        /// Runs the trim once per row, each time treating that row as the edited one, so the
        /// selection fits capacity before the view opens.
        /// </summary>
        public override void BeforeOpen() {
            GObject[] children = UI.resChooseList.GetChildren();
            foreach(GObject child in children) {
                UIResChooseItem item = child as UIResChooseItem;
                AdjustResChooseNum(item.Tag);
            }
        }


        /// <summary>
        /// Only building changes are subscribed, which covers embassy level changes that alter tax
        /// and capacity.
        /// </summary>
        protected override DataType[] DataInterests() {
            return new DataType[] { DataType.BUILDINGS };
        }

        protected override void HandleDataChange(DataType dataType) {

            if (dataType == DataType.BUILDINGS) {
                // A building change only recomputes the limits and totals and leaves row values in
                // place. Any other type re-runs the full SetData, which re-seeds every row.
                RegisterDataHandler(SetSupplyLimit);
            }
            else {
                RegisterDataHandler(SetData);
            }
        }
    }
}
