/*
 * A button for one dragon aura that shows its icon, level, lock state and, for active auras, a
 * timer. InitWithData stores the config and unlock level, then RefreshData reads the owned skill.
 * An unowned skill, or a set dragonSkill flag in OnDemandUserListData, gives the locked default.
 * An owned passive aura shows "normal". An owned active aura works out from activeTime whether it
 * is in effect ("last"), cooling down ("cooldown") or ready ("normal"). Each call to TimeProgress
 * updates the mask and countdown and moves to the next state once the current one ends. The
 * activate button sends ACTIVE_DRAGON_AURA with AuraId.
 */
using System;
namespace UI.dragoncave
{
	public class UIButtonAura : FairyGUI.GButton
	{
		/// <summary>
		/// Set from the owned skill in RefreshData and reset to 0 when the skill is not owned; this
		/// is the value sent with the activate command.
		/// </summary>
		public int AuraId; //dragon_skill的id

		private bool _lock;
		private config.DragonAura configAura;
		private nornera.proto.DragonSkill dataAura;
		//以下仅供主动技能使用
		private int stateEndTime;
		private int stateTotalTime;

		public FairyGUI.Controller state;
		public FairyGUI.GLabel auraIcon;
		public FairyGUI.GImage maskImg;
		public FairyGUI.GImage activeFlag;
		public FairyGUI.GTextField stateText;
		public FairyGUI.GTextField effectTime;
		public FairyGUI.GTextField levelLabel;
		public FairyGUI.GButton activeBtn;

		public string Aid {
			get {
				return this.configAura.Id;
			}
		}

		public bool Lock {
			get {
				return _lock;
			}
			// Setting the lock also grays or ungrays the icon, so the look always follows the
			// flag.
			set {
				_lock = value;
				this.auraIcon.grayed = _lock;
			}
		}
		public int UnlockLevel{ get; private set;}

		//调用时必须提供解锁所需的龙战士等级
		public void InitWithData(config.DragonAura configAura, int unlockLevel)
		{
			this.configAura = configAura;
			this.UnlockLevel = unlockLevel;
			(this.auraIcon as UIAuraIcon).InitWithAid(this.Aid);
			this.title = configAura.Name;
			// The active marker shows only when the config Type is exactly "active".
			this.activeFlag.visible = configAura.Type.Equals("active");
			RefreshData ();
			this.activeBtn.onClick.Set (delegate(FairyGUI.EventContext context) {
				// StopPropagation keeps the activate click from also reaching the enclosing aura
				// button.
				context.StopPropagation();
				Params reqParams = new Params();
				reqParams.Add("auraId", this.AuraId);
				manager.ControllerManager.Inst.SendCommand(CommandType.ACTIVE_DRAGON_AURA, reqParams);
			});
		}

		private void RefreshData()
		{
			// While this flag is set, the button shows the locked default without reading the
			// owned skill.
			if (global::data.Data.Inst.OnDemandUserListData.dragonSkill) {
				_defaultSetting (); 
				return;
			}
			this.dataAura = global::data.Data.Inst.DragonSkillBySid(this.Aid);
			if (this.dataAura != null) {
				this.AuraId = this.dataAura.id;
				this.Lock = false;
				UIUitls.Set (this.levelLabel, "Lv." + this.dataAura.level);
				if (this.configAura.Type.Equals ("active")) {
					this._setActiveAuraState ();
				} else {
					this.state.SetSelectedPage ("normal");
				}
			} else {
				this._defaultSetting ();
			}
		}
		private void _defaultSetting()
		{
			this.AuraId = 0;
			this.Lock = true;
			UIUitls.Set (this.levelLabel, " ");
			this.state.SetSelectedPage ("normal");
			this.activeBtn.visible = false;
		}
		//重置主动技能的状态，确定显示是最后可以选择并激活的状态
		private void _setActiveAuraState()
		{
			// Missing durations count as 0.
			int lastTime = this.configAura.ActiveLastTime ?? 0;
			int coolDownTime = this.configAura.ActiveCoolDown ?? 0;
			// Both phases are measured from activeTime. For example, with activeTime 1000, last 60
			// and cooldown 300: at 1030 the state is "last" and ends at 1060; at 1200 it is
			// "cooldown", ending at 1300 with a total of 240; at 1300 it is "normal".
			int lastEndTime = this.dataAura.activeTime + lastTime;
			int coolDownEndTime = this.dataAura.activeTime + coolDownTime;
			if (lastEndTime > GameUtils.NowUTC()) {
				this.stateEndTime = lastEndTime;
				this.stateTotalTime = lastTime;
				this.state.SetSelectedPage("last");
				this.TimeProgress();
			} else if (coolDownEndTime > GameUtils.NowUTC()) {
				this.stateEndTime = coolDownEndTime;
				this.stateTotalTime = coolDownTime - lastTime;
				this.state.SetSelectedPage("cooldown");
				this.TimeProgress();
			} else {
				this.stateEndTime = 0;
				this.state.SetSelectedPage("normal");
			}
			//确保状态是normal的时候才显示激活按钮
			this.activeBtn.visible = this.state.selectedPage.Equals("normal");
			//确保状态是normal的时候不显示title
			this.GetChild("title").visible = !this.activeBtn.visible;
		}
		//时间进度的更新
		public void TimeProgress()
		{
			// A stateEndTime of 0 means there is no running phase, so the call does nothing.
			if (this.stateEndTime > 0) {
				int leftTime = this.stateEndTime - GameUtils.NowUTC();
				if (leftTime > 0) {
					// The mask fill is the fraction of the phase that remains; for example 30
					// seconds left of 60 gives 0.5.
					this.maskImg.fillAmount = (leftTime*1f)/this.stateTotalTime;
					UIUitls.Set(this.effectTime, GameUtils.FormatLeftTime(leftTime));
				} else {
					// When the phase has ended, the state is recomputed, moving from last to
					// cooldown to normal.
					this._setActiveAuraState ();
				}
			}
		}
        public static UIButtonAura CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIButtonAura).Namespace);
            return (UIButtonAura)FairyGUI.UIPackage.CreateObject("dragoncave", "ButtonAura");
        }

        public const string URL = "ui://wx6twwzzqpjs6";

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.state = this.GetControllerAt(0);
            this.auraIcon = (FairyGUI.GLabel)this.GetChildAt(0);
            this.maskImg = (FairyGUI.GImage)this.GetChildAt(1);
            this.activeFlag = (FairyGUI.GImage)this.GetChildAt(2);
            this.stateText = (FairyGUI.GTextField)this.GetChildAt(4);
            this.effectTime = (FairyGUI.GTextField)this.GetChildAt(5);
            this.levelLabel = (FairyGUI.GTextField)this.GetChildAt(6);
            this.activeBtn = (FairyGUI.GButton)this.GetChildAt(7);
        }
    }
}
