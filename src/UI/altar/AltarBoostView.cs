/*
 * Shows the four altar army buffs (attack, defence, health, march speed) for one altar building.
 * Values are either the altar level's base values or those of active altar temporary buffs, with a
 * countdown while any of them is active. BeforeData sets up parallel arrays: buff ids, row items
 * and active values share one index order. SetData loads the level row and chooses the state.
 * TimeProgress updates the progress bar and switches the page to inactive once the latest end time
 * has passed.
 */
using UnityEngine;

namespace UI.altar
{
    
    public class AltarBoostView : BaseView<UIAltarBoost>
    {
        private float[] nativeBuffArray;
        private float[] activeBuffArray;
        /// <summary>
        /// The latest end time among active altar buffs, 0 when none is active; startTime belongs
        /// to that same buff.
        /// </summary>
        private int endTime;
        private int startTime;
        private string[] ids;
        private UIbuffEffectItem[] buffItemArray;



        #region setData

        protected override UIAltarBoost InitUI()
        {
            return UIAltarBoost.CreateInstance();
        }

        private void InitViewData()
        {
            int buildingId = ViewParam.GetInt("buildingId");
            nornera.proto.Building building = data.Data.Inst.BuildingById(buildingId);
            // Rows are indexed from zero, so level 1 reads index 0.
            config.AltarUpgrade altarUpgrade = config.Config.Inst.AltarUpgradeList[building.level - 1];
            // The order must match ids and buffItemArray: attack, defence, health, speed.
            nativeBuffArray = new[] { altarUpgrade.AttackAddon, altarUpgrade.DefenceAddon, altarUpgrade.HealthAddon, altarUpgrade.SpeedAddon };
            InitState();
        }

        private void InitState()
        {
            FindEndTime();
            // In the active state each row shows its active value, and a buff with no active entry
            // shows 0.
            if (endTime > GameUtils.NowUTC())
            {
                UI.activeState.SetSelectedPage("active");
                for (int i = 0; i < buffItemArray.Length; i++)
                {
                    buffItemArray[i].activeState.selectedPage = UI.activeState.selectedPage;
                    UIUitls.Set(buffItemArray[i].value, FormatAltarBoost(activeBuffArray[i]));
                }
            }
            else
            {
                UI.activeState.SetSelectedPage("inactive");
                for (int i = 0; i < buffItemArray.Length; i++)
                {
                    buffItemArray[i].activeState.selectedPage = UI.activeState.selectedPage;
                    UIUitls.Set(buffItemArray[i].value, FormatAltarBoost(nativeBuffArray[i]));
                }
            }
        }

        private void FindEndTime()
        {
            for (int i = 0; i < ids.Length; i++)
            {
                foreach (nornera.proto.UserBuffTemporary ubf in data.Data.Inst.UserBuffTemporarys)
                {
                    // Only altar-type buffs with the matching id that have not expired count; each
                    // match stores its value at the same index as the id.
                    if (ubf.buffId == ids[i] && ubf.buffType == nornera.proto.UserBuffTemporary.BuffType.BUFF_TYPE_ALTAR && ubf.endTime > GameUtils.NowUTC())
                    {
                        activeBuffArray[i] = ubf.value;

                        // Keeps the longest-running buff's window; for example, ends at 500 and
                        // 900 leave endTime 900 with that buff's start.
                        if (endTime < ubf.endTime)
                        {
                            endTime = ubf.endTime;
                            startTime = ubf.startTime;
                        }
                    }
                }
            }
        }

        protected override void BeforeData()
        {
            // Reset so that times from an earlier opening do not keep the view active.
            endTime = 0;
            startTime = 0;
            ids = new[]
            {
                config.Config.Inst.BuffIds.ArmyATKRateId,
                config.Config.Inst.BuffIds.ArmyDEFRateId,
                config.Config.Inst.BuffIds.ArmyHPRateId,
                config.Config.Inst.BuffIds.MarchSpeedRateId
            };

            buffItemArray = new[]
            {
                UI.attackItem,
                UI.defenceItem,
                UI.hpItem,
                UI.speedItem
            };
            for (int i = 0; i < ids.Length; i++)
            {
                // Row titles come from the user buff config, using the same index order as ids.
                UIUitls.Set(buffItemArray[i].GetChild("title").asTextField, config.Config.Inst.UserBuffHash[ids[i]].Title);
            }
            activeBuffArray = new float[4];
            UI.backImg.icon = UIUitls.LoadJpg("back_altar");
        }

        protected override void SetData()
        {
            InitViewData();
        }

        private string FormatAltarBoost(float f)
        {
            // For example, 5 becomes "+5%".
            return "+" + f + "%";
        }


        private void LeftTimeDown()
        {
            if (UI.activeState.selectedPage == "active")
            {
                if (endTime > GameUtils.NowUTC())
                {
                    // Example: start 1000, end 4600, now 2800 gives max 3600 and value 1800, and
                    // the label shows 1800 seconds left.
                    UI.progress.max = endTime - startTime;
                    UI.progress.value = GameUtils.NowUTC() - startTime;

                    var tx = UI.progress.GetChild("value").asTextField;
                    UIUitls.Set(tx, GameUtils.FormatLeftTime(endTime - GameUtils.NowUTC()));

                }
                else
                {
                    // Only the page switches here; the row values keep what InitState set.
                    UI.activeState.SetSelectedPage("inactive");
                }
            }
        }

        public override void TimeProgress()
        {
            LeftTimeDown();
        }
        #endregion



        #region listenerAndEvent

        protected override void Handle()
        {
            UI.epitaphButton.onClick.Set(() =>
            {
                UIManager.OpenFull<EpitaphView>();
            });
        }

        #endregion

    }
}
