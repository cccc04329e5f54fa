/*
 * A button for one dragon aura skill. InitWithAura shows the configured aura and looks up its data
 * record by id. With no record the item is grayed and shows the normal page. Otherwise
 * SetAuraState picks lasting, cooldown or normal from activeTime and the config durations.
 * TimeProgress shows the remaining time and moves to the next state once the time runs out.
 */
#define UNITY_4_6

using config;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UISkillsItem : GButton
	{
		public Controller stateControl;
		public GTextField stateLabel;
		public GTextField leftTimeLabel;
		public const string URL = "ui://cw6b9otj9p1y27";

		public int AuraId;
        public string Aid;

		/// <summary>
		/// Time, in GameUtils.NowUTC units, at which the current lasting or cooldown state ends. A
		/// value of 0 means there is no countdown.
		/// </summary>
		private int endTime;
		private DragonAura configAura;
		private nornera.proto.DragonSkill dataAura;
		public UISkillsItem()
		{
		}
		public static UISkillsItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UISkillsItem).Namespace);
			return (UISkillsItem)(UIPackage.CreateObject("main", "SkillsItem"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			// stateControl is controller 1, and controller 0 is not bound. Its pages are normal,
			// lasting and cooldown.
			stateControl = GetControllerAt(1);
			stateLabel = (GTextField)GetChildAt(3);
			leftTimeLabel = (GTextField)GetChildAt(5);
		}

	    public void InitWithAura(DragonAura _configAura)
	    {
            configAura = _configAura;
            Aid = configAura.Id;
	        (this.GetChild("icon") as UIAuraIcon).InitWithAid(Aid);
	        this.title = configAura.Name;
            dataAura = global::data.Data.Inst.DragonSkillBySid(Aid);
            // Without a data record the item is grayed and shows the normal page, and AuraId and
            // endTime are set to 0, so TimeProgress does nothing.
            this.grayed = dataAura == null;
            if (dataAura != null)
            {
                AuraId = dataAura.id;
                SetAuraState();
                TimeProgress();
            }
            else
            {
                stateControl.SetSelectedPage("normal");
                AuraId = 0;
                endTime = 0;
            }
        }

        private void SetAuraState()
		{
            if (dataAura != null)
            {
                // Missing durations count as 0, and lasting is checked first. With activeTime
                // 1000, ActiveLastTime 60 and ActiveCoolDown 300, the aura is lasting until 1060,
                // in cooldown until 1300, then normal. Cooldown is counted from activeTime.
                var Duration = configAura.ActiveLastTime ?? 0;
                var coolDuration = configAura.ActiveCoolDown ?? 0;
                if (dataAura.activeTime + Duration > GameUtils.NowUTC())
                {
                    stateControl.SetSelectedPage("lasting");
                    endTime = dataAura.activeTime + Duration;
                }
                else if (dataAura.activeTime + coolDuration > GameUtils.NowUTC())
                {
                    stateControl.SetSelectedPage("cooldown");
                    endTime = dataAura.activeTime + coolDuration;
                }
                else
                {
                    stateControl.SetSelectedPage("normal");
                    endTime = 0;
                }
            }
		}

		public void TimeProgress()
		{
			// Does nothing when endTime is 0. Each call reads the clock again.
			if (endTime > 0)
			{
				int time_left = endTime - GameUtils.NowUTC();
				if (time_left > 0)
				{
				    UIUitls.Set(this.leftTimeLabel, GameUtils.FormatLeftTime(time_left));
				}
				else
				{
                    // When the time runs out the label clears and the state is recomputed, for
                    // example from lasting to cooldown with a new endTime, so the next call counts
                    // down the cooldown.
                    UIUitls.Set(this.leftTimeLabel, string.Empty);
                    SetAuraState();
				}
			}
		}
	}
}
