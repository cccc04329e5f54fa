/*
 * Describes one step of the new-player guide: its id, the step that follows, its group and kind,
 * and the trigger that starts it. It also holds the dialog lines shown in order and an optional
 * auto-advance TimeTick. Three constructors fill different subsets: UI steps with an optional
 * self-loop check, City3D steps with a trigger, or everything at once. The guide runner reads the
 * public fields and queries the step through its check methods.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Marks a guide step as a key step. The action names how it relates to its group, and
    /// pointGuideId is only used by the PointGuideId action.
    /// </summary>
    public class KeyStep
    {
        public enum StepAction
        {
            PreStep = 1,
            NextStep = 2,
            CheckCompleteStep = 3,
            MinStepInGroup = 4,
            MaxStepInGroup = 5,
            PointGuideId = 6
        }

        public StepAction stepAction;
        public string pointGuideId;

        public KeyStep(StepAction sa, string pointGuideId = null)
        {
            stepAction = sa;
            this.pointGuideId = pointGuideId;
        }
    }

    public class GuideData
    {
        /// <summary>
        /// How many times this step may repeat itself. Together with trigSelfCount and
        /// loopCheckAction, it drives IsLoopSelfCheck.
        /// </summary>
        private int loopSelfCount;
        private IsLoopSelf loopCheckAction;
        private string actionParam;
        private int trigSelfCount;
        public string stepId;
        public string nextStepId;
        public int group;
        public GuideType type;
        public int arrowDirect;
        public TrigCondition trig;
        public Direct direct;

        private List<string> dialogList;
        private int dialogIndex;
        public TimeTick timeTick;
        public KeyStep keyStep;
        private float _delayCall;

        public GuideData(string stepId, string nextStepId, int group, string[] dialogs, string trigValue,
            TrigCond trigCond, int loopSelfCount = 0,
            IsLoopSelf loopCheckAction = null, string loopActionParam = null)
        {
            this.stepId = stepId;
            this.nextStepId = nextStepId;
            this.group = group;
            type = GuideType.UI;
            // UI steps carry no trigger type or condition value, only the trigger value and
            // condition.
            trig = new TrigCondition(TrigType.None, trigValue, trigCond, null);
            dialogList = new List<string>();
            if (dialogs != null)
            {
                for (int i = 0; i < dialogs.Length; i++)
                {
                    dialogList.Add(dialogs[i]);
                }
            }
            this.loopCheckAction = loopCheckAction;
            this.loopSelfCount = loopSelfCount;
            this.actionParam = loopActionParam;
        }

        public GuideData(string stepId, string nextStepId, int group, TrigType trigType, string trigValue,
            TrigCond trigCond, object trigCondValue)
        {
            this.stepId = stepId;
            this.nextStepId = nextStepId;
            this.group = group;
            type = GuideType.City3D;
            trig = new TrigCondition(trigType, trigValue, trigCond, trigCondValue);
            dialogList = new List<string>();
        }

        public GuideData(string stepId, string nextStepId, int group,
            GuideType type, TrigType trigType, string trigValue,
            TrigCond trigCondition, object trigCondValue,
            string[] dialogs, TimeTick timeTick = null, KeyStep keyStep = null, Direct direct = Direct.UP, float delayCall = 0)
        {
            this.stepId = stepId;
            this.nextStepId = nextStepId;
            this.group = group;
            this.type = type;
            trig = new TrigCondition(trigType, trigValue, trigCondition, trigCondValue);
            dialogList = new List<string>();
            if (dialogs != null)
            {
                for (int i = 0; i < dialogs.Length; i++)
                {
                    dialogList.Add(dialogs[i]);
                }
            }
            this.timeTick = timeTick;
            this.keyStep = keyStep;
            this.direct = direct;
            _delayCall = delayCall;
        }
        public float GetDelayCall()
        {
            return _delayCall;
        }
        
        public void AddSelfTrigCount()
        {
            trigSelfCount++;
        }

        /// <summary>
        /// True only while the step has triggered fewer times than loopSelfCount and the callback
        /// agrees. Example: with loopSelfCount 2, after two AddSelfTrigCount calls it returns false
        /// without calling the callback.
        /// </summary>
        public bool IsLoopSelfCheck()
        {
            if (loopSelfCount > trigSelfCount && loopCheckAction != null)
            {
                return loopCheckAction(actionParam);
            }
            return false;
        }

        /// <summary>
        /// A key step without a TimeTick counts as complete at once. Otherwise it waits for the
        /// tick condition.
        /// </summary>
        public bool CheckComplete4KeyStep()
        {
            if (timeTick == null)
            {
                return true;
            }
            return TimeTickNextGuide();
        }

        private GComponent button;

        /// <summary>
        /// Remembers the button so RemoveTrigClick can detach the same callback later. A second
        /// call replaces the stored button.
        /// </summary>
        public void AddTrigClick(GComponent button, EventCallback1 call)
        {
            this.button = button;
            this.button.onClick.Add(call);
        }

        public void RemoveTrigClick(EventCallback1 call)
        {
            if (button != null)
            {
                button.onClick.Remove(call);
                button = null;
            }
        }
        /// <summary>
        /// 显示新手引导自动点击步骤判断条件
        /// </summary>
        /// <returns></returns>
        public bool TimeTickNextGuide()
        {
            // Research, or no TimeTick at all, never auto-advances.
            if (timeTick == null)
            {
                return false;
            }
            if (timeTick.tickType == TimeTick.TickType.BuildingComplete)
            {
                // Any building with this id at tickValue level or above satisfies the step.
                List<nornera.proto.Building> buildingList = data.Data.Inst.GetBuildingsByBid(timeTick.tickKey);
                foreach (nornera.proto.Building b in buildingList)
                {
                    if (b.level >= timeTick.tickValue)
                    {
                        return true;
                    }
                }
            }
            else if (timeTick.tickType == TimeTick.TickType.BuildingToFree)
            {
                List<nornera.proto.Building> buildingList = data.Data.Inst.GetBuildingsByBid(timeTick.tickKey);
                if (buildingList.Count > 0)
                {
                    // Only the first matching building is checked. Example: it finishes in 240
                    // seconds with a 300-second free threshold, so the step advances.
                    int time = buildingList[0].stateEndTime - GameUtils.NowUTC();
                    int configTime = BuildingCommon.Inst.GetBuildingFreeTime();
                    if (time <= configTime)
                    {
                        return true;
                    }
                }
            }
            else if (timeTick.tickType == TimeTick.TickType.Training)
            {
                // The count starts from the task statistic for this soldier id. Recruits of that
                // id that have already finished are added to it; example: 10 recorded plus 5
                // finished meets a tickValue of 15.
                int num = 0;
                foreach (nornera.proto.UserTaskStatistics u in data.Data.Inst.UserTaskStatisticss)
                {
                    if (u.sid == timeTick.tickKey)
                    {
                        num = u.value;
                        break;
                    }
                }

                foreach (nornera.proto.SoldierRecruit sr in data.Data.Inst.SoldierRecruits)
                {
                    if (sr.sid == timeTick.tickKey)
                    {
                        if (sr.stateEndTime < GameUtils.NowUTC())
                        {
                            num = num + sr.count;
                        }
                    }
                }

                if (num >= timeTick.tickValue)
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Returns the next dialog line, localized, and advances the index. Past the last line it
        /// returns null until Reset. Example: with two lines, the calls return line one, line two,
        /// then null.
        /// </summary>
        public string DialogText()
        {
            if (dialogIndex <= dialogList.Count - 1)
            {
                string text = dialogList[dialogIndex];
                dialogIndex++;
                return GuideDataRepo.Inst.I18NText(text);
            }
            return null;
        }

        public void Reset()
        {
            dialogIndex = 0;
        }
    }
}
