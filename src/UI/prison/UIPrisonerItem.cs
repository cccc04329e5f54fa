/*
 * Renders one prisoner slot as a button whose stateShow page sets what the slot shows: "none" for
 * an empty slot, "default" for a locked slot with its unlock level, or a page chosen from the
 * prisoner's state. InitWithData keeps the prisoner for TimeProgress, which fills the bar and
 * countdown from the stored start and end times. SetUserInfo fills the icon, level and name
 * separately. prisonerUid is 0 whenever no prisoner is shown.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.prison
{
	public class UIPrisonerItem : GButton
	{
		public Controller stateShow;
		public GLoader back;
		public GLabel userIcon;
		public GProgressBar timePb;
		public GTextField level;
		public GLoader border;
		public GTextField leftTimeLabel;
		public GTextField stateLabel;
		public GImage nameBack;
		public GTextField nameLabel;
		public GTextField unlockLabel;
		public Transition alternate;
		public const string URL = "ui://hismbheojwwo1";
		private Prisoner prisoner;

		public static UIPrisonerItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIPrisonerItem).Namespace);
			return (UIPrisonerItem)UIPackage.CreateObject("prison", "PrisonerItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			stateShow = GetControllerAt(0);
			back = (GLoader)GetChildAt(0);
			userIcon = (GLabel)GetChildAt(1);
			timePb = (GProgressBar)GetChildAt(3);
			level = (GTextField)GetChildAt(5);
			border = (GLoader)GetChildAt(6);
			leftTimeLabel = (GTextField)GetChildAt(7);
			stateLabel = (GTextField)GetChildAt(8);
			nameBack = (GImage)GetChildAt(9);
			nameLabel = (GTextField)GetChildAt(10);
			unlockLabel = (GTextField)GetChildAt(12);
			alternate = GetTransitionAt(0);
		}

		public int prisonerUid
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns the controller's current page name, e.g. "killwait".
		/// </summary>
		public string state
		{
			get { return stateShow.selectedPage; }
		}

		public void InitWithEmpty()
		{
			prisonerUid = 0;
			stateShow.selectedPage = "none";
		}

		public void InitWithUnlock(int unlockLevel)
		{
			prisonerUid = 0;
			stateShow.selectedPage = "default";
			UIUitls.Set(unlockLabel, Locale.Text(LocaleKey.Prisoner_unlock, unlockLevel));
		}

		/// <summary>
		/// Any state other than the four timed ones falls to "none". The alternate transition plays
		/// with times -1, which FairyGUI treats as looping, for any non-null prisoner.
		/// </summary>
		public void InitWithData(Prisoner dataPrisoner)
		{
			prisoner = dataPrisoner;
			if (dataPrisoner != null)
			{
				prisonerUid = dataPrisoner.prisonerUid;
				if (dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_KILL_WAIT)
				{
					stateShow.selectedPage = "killwait";
				}
				else if (dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_ESCAPE_WAIT)
				{
					stateShow.selectedPage = "escapewait";
				}
				else if (dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_POISONING)
				{
					stateShow.selectedPage = "poisoning";
				}
				else if (dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_COULD_KILL)
				{
					stateShow.selectedPage = "couldkill";
				}
				else
				{
					stateShow.selectedPage = "none";
				}
				// Runs after the page is chosen, because TimeProgress reads the page to decide
				// whether to draw the timer.
				TimeProgress();
				alternate.Play(-1, 0f, null);
			}
			else
			{
				prisonerUid = 0;
				stateShow.selectedPage = "none";
			}
		}

		public void SetUserInfo(UserInfo userInfo)
		{
			(userIcon as UIPlayerIcon).InitWithUserRole(userInfo);
			UIUitls.Set(level, userInfo.level);
			nameLabel.width = nameLabel.initWidth; // 当赋值太长截断后初始化宽度后修复
			UIUitls.Set(nameLabel, GameUtils.FormatTagAndName(userInfo.unionTag, userInfo.userName));
			// Shrinking the field to its measured text lets the backing image follow the name. A
			// 150-wide name gives a 150-wide back, while an 80-wide name leaves the back at its
			// minWidth.
			nameLabel.width = nameLabel.textWidth;
			nameBack.width = Mathf.Max(nameLabel.width, nameBack.minWidth);
		}

		public void TimeProgress()
		{
			// Draws only on the four timed pages with a stored prisoner. Example: start 1000, end
			// 1600 and now 1200 give leftTime 400, cdTime 600 and a bar at 200 of 600. Once
			// leftTime reaches 0 nothing is updated, so the bar and label keep their last values.
			if ((stateShow.selectedPage.Equals("killwait") || stateShow.selectedPage.Equals("escapewait") || stateShow.selectedPage.Equals("poisoning") || stateShow.selectedPage.Equals("couldkill")) && prisoner != null)
			{
				var leftTime = prisoner.stateEndTime - GameUtils.NowUTC();
				if (leftTime > 0)
				{
					var cdTime = prisoner.stateEndTime - prisoner.stateStartTime;
					timePb.value = cdTime - leftTime;
					timePb.max = cdTime;
					// The bar's own title is blanked; the remaining time goes to leftTimeLabel
					// instead.
					var titleGText = timePb.GetChild("title").asTextField;
					UIUitls.Set(titleGText, string.Empty);
					UIUitls.Set(leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
				}
			}
		}
	}
}
