/*
 * Shows the fury bonus panel: a table of fury durations by castle level, and up to three army
 * bonuses (attack, defence, health) with a countdown while fury is active. SetData reads the
 * temporary fury buffs; if none is running, it previews values from the base attack rate and the
 * permanent fury buffs instead. Bonuses with a positive value fill the three labels in order. The
 * layout is centred for one bonus, a single row for two and a taller area for three. TimeProgress
 * ticks the countdown and, once it runs out, switches the panel to its inactive style.
 */
using System.Collections.Generic;
using config;
using nornera.proto;
using UnityEngine;
using FairyGUI;

namespace UI.main
{
    public class FuryBuffView : BaseView<UIFuryBuff>
    {
        /// <summary>
        /// End time of the active fury buffs, compared with GameUtils.NowUTC; 0 means none is
        /// tracked, and then TimeProgress does nothing.
        /// </summary>
        private int endTime;
        private string[] buffIdArr;
        /// <summary>
        /// Label slots are filled in order by positive bonuses and are not bound to a fixed buff.
        /// </summary>
        private GTextField[] buffTfArr;
        /// <summary>
        /// Bonus percent per army buff id; ids missing here count as 0.
        /// </summary>
        private Dictionary<string, float> buffIdValueDict;

        public FuryBuffView()
        {
        }

        protected override UIFuryBuff InitUI()
        {
            return UIFuryBuff.CreateInstance();
        }

        protected override void BeforeData()
        {
            //initilize content
            string title = ViewParam.GetString("title");
            UIUitls.Set(UI.titleText, title);

            //initialize lastTime List
            if (config.Config.Inst.FuryLastTimeList.Array.Count > 0)
            {
                // The description's placeholder takes the lowest tier's minimum castle level.
                UIUitls.Set(UI.descTxt, GameUtils.ReplacePlaceholder(UI.descTxt.text,
                    config.Config.Inst.FuryLastTimeList.Array[0].MinCastleLevel));
            }
            UIUitls.SetList(UI.lastTimeList, 
                (int index, GObject item) => {
                    UIFuryTimeItem target = item as UIFuryTimeItem;
                    FuryLastTime flt = config.Config.Inst.FuryLastTimeList[index];
                    // A tier that covers a range shows "min~max"; otherwise it shows just the
                    // level.
                    if (flt.MinCastleLevel < flt.MaxCastleLevel)
                    {
                        UIUitls.Set(target.levelTxt, flt.MinCastleLevel+"~"+flt.MaxCastleLevel);
                    }
                    else
                    {
                        UIUitls.Set(target.levelTxt, flt.MaxCastleLevel);
                    }
                    UIUitls.Set(target.timeTxt, GameUtils.FormatTimeStr(flt.LastTime));
                });
            UI.lastTimeList.numItems = config.Config.Inst.FuryLastTimeList.Array.Count;

            BuffIds buffIds = config.Config.Inst.BuffIds;

            buffIdArr = new string[]
            {
                buffIds.ArmyATKRateId,
                buffIds.ArmyDEFRateId,
                buffIds.ArmyHPRateId
            };

            buffTfArr = new GTextField[]
            {
                UI.firstBuffLabel, UI.secondBuffLabel, UI.thirdBuffLabel
            };

            buffIdValueDict = new Dictionary<string, float>();
        }

        protected override void SetData()
        {
            // Each running temporary buff overwrites endTime, so the last one found decides the
            // countdown.
            endTime = 0;
            foreach (string buffId in buffIdArr)
            {
                UserBuffTemporary ubt = data.Data.Inst.UserBuffTemporaryByTypeId(buffId, UserBuffTemporary.BuffType.BUFF_TYPE_FURY);
                if (ubt != null)
                {
                    endTime = ubt.endTime;
                    buffIdValueDict[buffId] = ubt.value;
                }                
            }

            // With no active fury, the panel shows what activating would give: attack adds the
            // base rate to any fury attack bonus, while defence and health use only their bonus.
            if(endTime <= GameUtils.NowUTC())
            {
                foreach (string buffId in buffIdArr)
                {
                    if (buffId.Equals(config.Config.Inst.BuffIds.ArmyATKRateId))
                    {
                        float v = 0;
                        v = config.Config.Inst.Constants.FuryInitialATKRate;
                        nornera.proto.UserBuff ubf = data.Data.Inst.UserBuffByBuffId(
                            config.Config.Inst.BuffIds.FuryATKRateId);
                        if(ubf != null)
                        {
                            v += ubf.value;
                        }
                        buffIdValueDict[buffId] = v;
                    }else
                    if (buffId.Equals(config.Config.Inst.BuffIds.ArmyDEFRateId))
                    {
                        nornera.proto.UserBuff ubf = data.Data.Inst.UserBuffByBuffId(
                            config.Config.Inst.BuffIds.FuryDEFRateId);
                        if (ubf != null)
                        {
                            buffIdValueDict[buffId] = ubf.value;
                        }
                    }                    
                    else
                    if (buffId.Equals(config.Config.Inst.BuffIds.ArmyHPRateId))
                    {
                        nornera.proto.UserBuff ubf = data.Data.Inst.UserBuffByBuffId(
                            config.Config.Inst.BuffIds.FuryHPRateId);
                        if (ubf != null)
                        {
                            buffIdValueDict[buffId] = ubf.value;
                        }
                    }
                }
            }
            

            UI.active.selectedPage = (endTime > GameUtils.NowUTC()).ToString().ToLower();

            int count = 0;
            // Value text is green only while fury is active.
            string successStr = UI.active.selectedPage.Equals("true") ? "{0} [color=#10aa00]+{1}%[/color]" : "{0} +{1}%";
            for (int i=0; i < buffIdArr.Length;i++)
            {
                string buffId = buffIdArr[i];
                float v = 0;
                buffIdValueDict.TryGetValue(buffId, out v);
                // Zero bonuses get no label and the rest move up. Example: attack 0 with defence
                // and health positive puts defence in the first label.
                if (v > 0)
                {
                    config.UserBuff ubt = config.Config.Inst.UserBuffHash[buffId];
                    // The "##0.##" format drops trailing zeros. Example: 12.50 shows as 12.5 and
                    // 10 as 10.
                    string str = GameUtils.FormatStr(successStr, ubt.Title, v.ToString("##0.##"));

                    buffTfArr[count].visible = true;
                    buffTfArr[count].text = str;
                    count++;
                }
            }

            //set buffTf position
            if (count <= 1)
            {
                // A single bonus is centred in one 29-pixel row, and the other labels are hidden.
                UI.buffHeightArea.height = 29;
                buffTfArr[0].x = UI.buffHeightArea.x + (UI.buffHeightArea.width - buffTfArr[0].width) / 2;
                buffTfArr[0].align = AlignType.Center;
                buffTfArr[1].visible = false;
                buffTfArr[2].visible = false;
            }else if(count <= 2)
            {
                // Two bonuses share one left-aligned row.
                UI.buffHeightArea.height = 29;
                buffTfArr[0].x = UI.buffHeightArea.x;
                buffTfArr[0].align = AlignType.Left;
                buffTfArr[2].visible = false;
            }
            else
            {
                // Three bonuses need the taller 60-pixel area.
                UI.buffHeightArea.height = 60;
                buffTfArr[0].x = UI.buffHeightArea.x;
                buffTfArr[0].align = AlignType.Left;
            }
            UI.EnsureBoundsCorrect();
        }

        public override void TimeProgress()
        {
            if (endTime > GameUtils.NowUTC())
            {
                int timeLeft = endTime - GameUtils.NowUTC();
                UIUitls.Set(UI.lastTimeLabel, GameUtils.FormatLeftTime(timeLeft));
            }
            else
            {
                // Runs only once on expiry, because endTime is set to 0 afterwards: it clears the
                // countdown and rewrites the same values without the green colour.
                if (endTime > 0)
                {
                    UIUitls.Set(UI.lastTimeLabel, string.Empty);
                    UI.active.SetSelectedPage("false");
                    int count = 0;
                    for (int i = 0; i < buffIdArr.Length; i++)
                    {
                        string buffId = buffIdArr[i];
                        float v = 0;
                        buffIdValueDict.TryGetValue(buffId, out v);
                        if (v > 0)
                        {
                            config.UserBuff ubt = config.Config.Inst.UserBuffHash[buffId];
                            string str = GameUtils.FormatStr("{0} +{1}%", ubt.Title, v.ToString("##0.##"));

                            buffTfArr[count].text = str;
                            count++;
                        }
                    }
                }
                endTime = 0;
            }

        }

        protected override DataType[] DataInterests()
        {
            // Only changes to temporary buffs refresh this panel.
            return new DataType[1] {
                DataType.USER_BUFF_TEMPORARYS
            };
        }
    }
}
