/*
 * Shows one timed quest as a list button driven by two controllers: CDState for the timer display
 * and ButtonState for which action button is visible. InitData keeps the task, looks up its
 * configured duration, name and quality, and lets InitUI pick pages from the task's start and end
 * times. It then binds the action buttons. While the task runs, timeDown is true and TimeLeft
 * redraws the bar; when time runs out, TimeLeft asks the current MainQuestView to refresh that
 * task type's list.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;

namespace UI.quest
{
	public class UICDQuestItem : GButton
	{
		public Controller CDState;
		public Controller ButtonState;
		public Controller qualityState;
		public GLoader questPic;
		public GTextField descTxt;
		public GTextField timeTxt;
		public GButton startButton;
		public GButton claimButton;
		public GButton speedButton;
		public GProgressBar timeProgress;
		public GButton autoFinishButton;
		public const string URL = "ui://ndmxnd8twpf09";
		public TimeTask _task;
		public int awardIndex;
		private bool doingTask;
		public bool timeDown;
		private GTextField progressValue;

		public static UICDQuestItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UICDQuestItem).Namespace);
			return (UICDQuestItem)UIPackage.CreateObject("quest", "CDQuestItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			CDState = GetControllerAt(0);
			ButtonState = GetControllerAt(1);
			qualityState = GetControllerAt(3);
			questPic = (GLoader)GetChildAt(4);
			descTxt = (GTextField)GetChildAt(5);
			timeTxt = (GTextField)GetChildAt(6);
			startButton = (GButton)GetChildAt(9);
			claimButton = (GButton)GetChildAt(10);
			speedButton = (GButton)GetChildAt(11);
			timeProgress = (GProgressBar)GetChildAt(12);
			autoFinishButton = (GButton)GetChildAt(13);
		}

		public void InitData(TimeTask task, string type, bool doingTask)
		{
			progressValue = timeProgress.GetChild("value").asTextField;
			timeDown = false;
            _task = task;
			this.doingTask = doingTask;
			// With no config entry for the tid, InitUI is skipped and the pages keep their
			// previous values, but the buttons are still bound.
			if (config.Config.Inst.TimeTaskHash.Contains(task.tid))
			{
				config.TimeTask TimeTask = config.Config.Inst.TimeTaskHash[task.tid];
				InitUI(TimeTask.Time);
				UIUitls.Set(descTxt, TimeTask.Name);
                descTxt.textFormat.color = UICommon.Inst.GetColorByQuality(TimeTask.Quality);
                qualityState.SetSelectedPage(TimeTask.Quality);
			}
            Handle();
		}

		private void InitUI(int cd)
		{
			// Auto-finish types show the CDOut page with only the auto-finish button, and never
			// start the countdown.
			if (QuestCommon.Inst.IsAutoFinish(_task.type))
			{
				CDState.selectedPage = "CDOut";
				ButtonState.selectedPage = "AutoFinish";
				return;
			}
			// A zero startTime means the task has not started. The full duration is shown as text,
			// and no button is shown when the caller passes doingTask true.
			if (_task.startTime == 0)
			{
                CDState.selectedPage = "None";
                UIUitls.Set(timeTxt, GameUtils.FormatLeftTime(cd));
				if (doingTask)
				{
					ButtonState.selectedPage = "None";
				}
				else
				{
					ButtonState.selectedPage = "Start";
				}
            }
            else if (GameUtils.NowUTC() >= _task.endTime)
            {
                ButtonState.selectedPage = "Claim";
                CDState.selectedPage = "CDOut";
            }
            else
            {
                ButtonState.selectedPage = "Speed";
                CDState.selectedPage = "CDIn";
                timeProgress.max = cd;
                // Progress is the real elapsed time plus the time cut from the end. Example: cd
                // 600, start 1000, originalEndTime 1600, endTime 1400 and now 1100 give 100 + 200
                // = 300 of 600, with 300 left.
                timeProgress.value = (GameUtils.NowUTC() - _task.startTime) + (_task.originalEndTime - _task.endTime);
                UIUitls.Set(progressValue, GameUtils.FormatLeftTime(_task.endTime - GameUtils.NowUTC()));
                timeDown = true;
            }
        }

		/// <summary>
		/// Uses the same progress formula as InitUI. Once endTime has passed, the label shows "0s".
		/// timeDown is cleared only when a MainQuestView is current; without one it stays true and
		/// this branch repeats on later calls.
		/// </summary>
		public void TimeLeft()
		{
			var now = GameUtils.NowUTC();
			UIUitls.Set(progressValue, GameUtils.FormatLeftTime(_task.endTime - now));
            timeProgress.value = now - _task.startTime + (_task.originalEndTime - _task.endTime);
            if (_task.endTime <= now)
            {
                UIUitls.Set(progressValue, "0s");
                var uiMgr = GameSystem.Inst.GetManager<UIManager>();
                var view = uiMgr.GetCurrentView<MainQuestView>();
                if (view != null) {
                    timeDown = false;
                    view.RefreshCdList(_task.type);
                }
            }
        }

        private void Handle()
        {
            // FairyGUI's Set replaces the previous listener, so repeated InitData calls do not
            // stack handlers. StopPropagation keeps the click from also reaching this item button.
            // Each lambda reads _task at click time, so it acts on the latest task.
            startButton.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                var cm = GameSystem.Inst.GetManager<ControllerManager>();
                Params param = new Params();
                param["taskId"] = _task.id;
                cm.SendCommand(CommandType.START_TIME_TASK, param);
            });

            claimButton.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                var cm = GameSystem.Inst.GetManager<ControllerManager>();
                Params param = new Params();
                param["task"] = _task;
                cm.SendCommand(CommandType.GET_TIME_TASK_REWARD, param);
            });

            speedButton.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                UIManager uiMgr = GameSystem.Inst.GetManager<UIManager>();
                Params uiParams = new Params();
                uiParams.Add("queueId", _task.id);
                uiMgr.OpenFull<TimeTaskSpeedView>(uiParams);
            });
            // Sends the same reward command as the claim button, passing the whole task rather
            // than its id.
            autoFinishButton.onClick.Set((EventContext context) => {
                context.StopPropagation();
                var cm = GameSystem.Inst.GetManager<ControllerManager>();
                Params param = new Params();
                param["task"] = _task;
                cm.SendCommand(CommandType.GET_TIME_TASK_REWARD, param);
            });
        }
	}
}
