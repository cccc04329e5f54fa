/*
 * Shows the city wall's durability and state and lets the player repair the wall or put out a
 * fire. SetData first works out the maximum durability from the highest built wall level, then
 * SetWallState picks the "normal", "fire" or "broken" page and computes current durability from
 * that maximum, so the maximum must be set first. While burning or broken, the change since the
 * state began is derived from the hourly rate and elapsed seconds, and TimeProgress re-derives it
 * each tick. Data changes re-run only the part that depends on them.
 */
using UnityEngine;
using FairyGUI;
using config;
using buff;
using data;
using nornera.proto;
using manager;

namespace UI.wall
{
    public class WallDefenceView : BaseView<UIWallDefence>
    {
        /// <summary>
        /// Current durability shown on the bar, always clamped to 0..maxWallHealth by
        /// SetCurrentWallDurable.
        /// </summary>
        private int curWallHealth;
        /// <summary>
        /// Keeps its previous value (0 before the first valid level) when the wall level is outside
        /// the upgrade table.
        /// </summary>
        private int maxWallHealth;
        /// <summary>
        /// Durability gained or lost since the state began, recomputed by SetChangeDurable and read
        /// by SetWallState to decide whether a fallback refresh is needed.
        /// </summary>
        private int changeHealth;

        public WallDefenceView()
        {

        }

        protected override UIWallDefence InitUI()
        {
            return UIWallDefence.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void Handle()
        {
            this.UI.repairButton.onClick.Add(() =>
            { 
                // Nothing opens when durability is already full.
                if (DurableIsFull())
                {
                    return;
                }

                Params param = new Params();
                // The amount to repair is the missing durability, e.g. max 1000 and current 770
                // give 230.
                param["number"] = maxWallHealth - curWallHealth;
                // The repair command is not sent here; it is handed to DiamondRepairView as a
                // callback in the params.
                System.Action action = () => {
                    SendCommand(CommandType.REPAIR_WALL);
                };
                param["action"] = action;
                UIManager.OpenWindow<DiamondRepairView>(param);
            });

            RegisterButton(UI.extinguishButton, CommandType.EXTINGUISH_FIRE);

            this.UI.detailButton.onClick.Add((context) =>
            {
                GButton button = (GButton)context.sender;
                Popup(PopupKey.WallDefence_tips, button);
            });
        }

        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("img_wall");
            // The auto-repair label shows the wall repair speed from the building buffs.
            UIUitls.Set(UI.autoRepairLabel, LocaleText(LocaleKey.WallDefence_recover, GameUtils.FormatThousandNumber(BuildingBuff.Inst.WallRepairSpeed())));
        }

        protected override void SetData()
        {
            SetMaxWallDurable();
            SetWallState();
        }

        private void SetMaxWallDurable()
        {
            string buildingId = Config.Inst.BuildingIds.WallId;
            int buildingLevel = BuildingCommon.Inst.GetBuildingMaxLevel(buildingId);
            int buildingMaxLevel = BuildingCommon.Inst.GetBuildingUpgradeMaxLevel(buildingId);

            if (buildingLevel > 0 && buildingLevel <= buildingMaxLevel)
            {
                // Wall level 1 reads entry 0 of the upgrade list, and the configured health is
                // passed through WallHealth before use.
                maxWallHealth = BuildingCommon.Inst.WallHealth(Config.Inst.WallUpgradeList[buildingLevel - 1].WallHealth);
            }

            // Only the bar's maximum changes here; the current value is refreshed by
            // SetCurrentWallDurable.
            UI.wallHpPb.max = maxWallHealth;
        }

        /// <summary>
        /// change is subtracted, so a positive value lowers durability (fire) and a negative value
        /// raises it (broken). With max 1000, originLoseHealth 200 and change 30, the result is
        /// 770; with change -30 it is 830.
        /// </summary>
        private void SetCurrentWallDurable(int change = 0)
        {
            if (Data.Inst.WallState.state == WallState.StateType.STATE_NORMAL)
            {
                // In the normal state the wall is always shown at full durability, whatever
                // originLoseHealth holds.
                curWallHealth = maxWallHealth;
            }
            else
            {
                curWallHealth = maxWallHealth - Data.Inst.WallState.originLoseHealth - change;
            }

            // Keeps the result inside the bar's range, e.g. a broken wall regaining more than it
            // lost stops at max.
            curWallHealth = Mathf.Clamp(curWallHealth, 0, maxWallHealth);

            UI.wallHpPb.value = curWallHealth;
            GTextField loss = UI.wallHpPb.GetChild("value").asTextField;
            // The label reads the bar's own value and max so it matches what the bar shows.
            UIUitls.Set(loss, GameUtils.FormatThousandNumber((int)UI.wallHpPb.value) + "/" + GameUtils.FormatThousandNumber((int)UI.wallHpPb.max));   
        }

        private void SetChangeDurable()
        {
            // Elapsed seconds times the per-second rate, truncated: hourRate 3600 and 30 seconds
            // since stateStartTime give 30.
            changeHealth = (int)((Data.Inst.WallState.hourRate / 3600f) * (GameUtils.NowUTC() - Data.Inst.WallState.stateStartTime));

            // Below one whole point nothing is updated here, so callers fall back to
            // SetCurrentWallDurable with no change.
            if (changeHealth >= 1)
            {
                if (Data.Inst.WallState.state == WallState.StateType.STATE_FIRE)
                {
                    SetCurrentWallDurable(changeHealth);
                }
                else if (Data.Inst.WallState.state == WallState.StateType.STATE_BROKEN)
                {
                    SetCurrentWallDurable(-changeHealth);
                }
            }
        }

        private bool DurableIsFull()
        {
            return curWallHealth >= maxWallHealth;
        }

        /// <summary>
        /// The page chosen here is what FireProgress tests later, so the fire countdown only
        /// updates while the "fire" page is selected.
        /// </summary>
        private void SetWallState()
        {
            if (Data.Inst.WallState.state == WallState.StateType.STATE_FIRE)
            {
                UI.stateShow.SetSelectedPage("fire");
                SetChangeDurable();
                // SetChangeDurable only writes durability once at least one point has changed, so
                // this covers the first seconds of a state.
                if (changeHealth < 1)
                {
                    SetCurrentWallDurable();
                }

                string tid = Config.Inst.GoodsIds.ExtinguishFireGoodsId;
                (UI.thingIcon as UIThingIcon).InitWithTid(tid);
                // The owned count of the extinguish item is shown next to its icon.
                int goodsCount = UICommon.Inst.GetGoodsOwnCount(tid);
                UIUitls.Set(UI.goodsCount, LocaleText(LocaleKey.Common_have, GameUtils.FormatNumber(goodsCount)));

                GTextField goodsLb = UI.extinguishButton.GetChild("label").asTextField;
                // The button reuses the item icon just set on thingIcon, so InitWithTid must run
                // first.
                UI.extinguishButton.icon = UI.thingIcon.icon;
                UIUitls.Set(goodsLb, "×" + 1);

                UIUitls.Set(UI.fireSpeedLabel, LocaleText(LocaleKey.WallDefence_fireSpeed, GameUtils.FormatThousandNumber(Data.Inst.WallState.hourRate)));
                FireProgress();
            }
            else if (Data.Inst.WallState.state == WallState.StateType.STATE_BROKEN)
            {
                UI.stateShow.SetSelectedPage("broken");
                SetChangeDurable();
                if (changeHealth < 1)
                {
                    SetCurrentWallDurable();
                }
            }
            else
            {
                UI.stateShow.SetSelectedPage("normal");
                SetCurrentWallDurable();
            }
        }

        public override void TimeProgress()
        {
            SetChangeDurable();
            FireProgress();
        }

        private void FireProgress()
        {
            if (UI.stateShow.selectedPage.Equals("fire"))
            {
                // Seconds until the fire ends, shown as zero once that time has passed.
                int leftTime = Data.Inst.WallState.fireEndTime - GameUtils.NowUTC();
                if (leftTime <= 0)
                {
                    leftTime = 0;
                }
                UIUitls.Set(UI.fireTimeLabel, LocaleText(LocaleKey.WallDefence_fireTime, GameUtils.FormatLeftTime(leftTime)));
            }
        }

        protected override DataType[] DataInterests()
        {
            // GOODSS is needed because the extinguish item count is displayed.
            return new DataType[] { DataType.BUILDINGS, DataType.WALL_STATE, DataType.GOODSS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.BUILDINGS:
                    // A building change re-reads only the maximum; the current value and label are
                    // left until the next state refresh or tick.
                    RegisterDataHandler(SetMaxWallDurable);
                    break;
                case DataType.WALL_STATE:
                    RegisterDataHandler(SetWallState);
                    break;
                default:
                    // Goods changes land here and redraw everything, including the extinguish item
                    // count.
                    RegisterDataHandler(SetData);
                    break;
            }
        }
    }
}
