/*
 * Detail screen for one dragon, picked by the "dragonId" view parameter. BeforeData resolves the
 * player dragon and stores its config id in _did, which SetConfigDragon and SetDragonUpgrade both
 * read. SetData fills the name and model, then the level, power, talent text for the current and
 * next level, and the next level's costs. The upgrade button sends UPGRADE_DRAGON with the dragon
 * id. RecruitOrUpgradeEffect plays a one-shot Spine effect, and AfterData plays it when the view
 * is opened with "fromRecruit".
 */
using System;
using FairyGUI;

namespace UI.dragoncave
{
	public class DragonDetailView : BaseView<UIDragonDetail>
	{
        private int _dragonId;
		private string _did;
		private GoWrapper upgradeWrapper;

        protected override UIDragonDetail InitUI()
        {
            return UIDragonDetail.CreateInstance();
        }

		public override BackgroundOption Background()
		{
			return BackgroundOption.DIAMOND;
		}

        protected override void Handle()
		{
			Params reqParams = new Params();
			// The request parameters hold the value of _dragonId at the time Handle runs.
			reqParams.Add ("dragonId", _dragonId);
            this.RegisterButton(this.UI.upgradeButton, CommandType.UPGRADE_DRAGON, reqParams); 
			this.RegisterOpenFull<PayTributeView>(this.UI.payTributeButton);
			this.UI.detailButton.onClick.Set ( delegate{
				Popup(PopupKey.DragonDetail_tips, this.UI.detailButton);
			});
		}

		protected override void BeforeData() {
			_dragonId = ViewParam.GetInt("dragonId");
			nornera.proto.Dragon dragonData = data.Data.Inst.DragonById(_dragonId);
			if (dragonData != null) {
				_did = dragonData.gid;
			}
		}

        protected override void SetData()
		{
			SetConfigDragon ();
			SetDragonUpgrade ();
        }

		private void SetConfigDragon()
		{
			config.Dragon configDragon = config.Config.Inst.DragonHash [_did];
			UIUitls.Set (this.UI.nameLabel, configDragon.Name);
			(this.UI.dragonIcon as UIDragonModel).InitWithGid(_did, true);
		}

		private void SetDragonUpgrade()
		{
			nornera.proto.Dragon dragonData = data.Data.Inst.DragonById(_dragonId);
			config.Dragon configDragon = config.Config.Inst.DragonHash [_did];
			if (dragonData != null) {
				UIUitls.Set (this.UI.powerLabel, DragonCommon.Inst.GetDragonPower (dragonData.id));
				this.UI.powerGp.EnsureBoundsCorrect();
			}
			// A dragon the player does not own shows as level 0.
			int currentLevel = dragonData == null ? 0 : dragonData.level;
			UIUitls.Set(this.UI.dragonLevel, "Lv." + currentLevel);
			int upgradeMaxLevel = DragonCommon.Inst.DragonUpgradeMaxLevel(_did);
			// The "max" page is shown once the level reaches the number of upgrade rows; for
			// example 10 rows at level 10 gives "max".
			this.UI.levelState.selectedPage = currentLevel >= upgradeMaxLevel ? "max" : "normal";
			string dspValue = string.Empty;
			// When the talent is missing, dspValue stays empty and the level texts format an empty
			// string.
			if (config.Config.Inst.DragonTalentHash.Contains (configDragon.Talent)) {
				config.DragonTalent talent = config.Config.Inst.DragonTalentHash [configDragon.Talent];
				(this.UI.talentIcon as UIDragonTalentIcon).InitWithTid(configDragon.Talent);
				UIUitls.Set (this.UI.talentName, talent.Name);
				dspValue = talent.Description;
			}
			if (currentLevel > 0) {
				// Row currentLevel-1 holds the current level, and row currentLevel holds the next
				// level, which is read below.
				config.DragonUpgrade currentUpgrade = config.Config.Inst.DragonUpgradeHashList [_did].Array [currentLevel - 1];
				// The talent description is filled with the formatted effect value and with the
				// cast interval multiplied by BattleOneRoundTime, turning a count of rounds into
				// time.
				UIUitls.Set (this.UI.curLevel, GameUtils.FormatStr(dspValue, GameUtils.FormatThousandNumber(currentUpgrade.TalentEffectValue), currentUpgrade.TalentCastInterval * config.Config.Inst.Constants.BattleOneRoundTime));
			}
			if (currentLevel < upgradeMaxLevel) {
				config.DragonUpgrade nextUpgrade = config.Config.Inst.DragonUpgradeHashList [_did].Array [currentLevel];
				// Each cost item is set up only when that cost is above zero.
				if (nextUpgrade.DragonSoul > 0) {
					UIRequireItem dragonSoul = this.UI.dragonSoulItem;
					dragonSoul.InitWithRes (config.Config.Inst.ResourceIds.DragonSoulId, nextUpgrade.DragonSoul, false);
				}
				if (nextUpgrade.Crystal > 0) {
					UIRequireItem crystal = this.UI.crystalItem;
					crystal.InitWithRes (config.Config.Inst.ResourceIds.CrystalId, nextUpgrade.Crystal, false);
				}
				UIUitls.Set (this.UI.nextLevel, GameUtils.FormatStr(dspValue, GameUtils.FormatThousandNumber(nextUpgrade.TalentEffectValue), nextUpgrade.TalentCastInterval * config.Config.Inst.Constants.BattleOneRoundTime));
			}
			UIRequireItem dragonSoulItem = this.UI.dragonSoulItem;
			UIRequireItem crystalItem = this.UI.crystalItem;
			// The tip shows only below max level while neither cost item reports a shortage.
			this.UI.upgradeTip.visible = currentLevel < upgradeMaxLevel && !dragonSoulItem.Lacked && !crystalItem.Lacked;
		}

		public void RecruitOrUpgradeEffect()
		{
			// The Spine wrapper is created on the first call and reused afterwards.
			if (upgradeWrapper == null) {
				upgradeWrapper = SpineManager.Inst.AddSpine2UI(this.UI.dragonEffectHolder, "Spines/LevelUpgrade/Hero", 95 * UnityEngine.Vector3.one, new UnityEngine.Vector3(190, -348, 1000));
			}
			if (upgradeWrapper != null) {
				upgradeWrapper.wrapTarget.SetActive(true);
				Spine.AnimationState aniState = upgradeWrapper.wrapTarget.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState;
				// Tracks are cleared so the one-shot animation restarts from its beginning.
				aniState.ClearTracks();
				this.UI.dragonEffectHolder.visible = true;
				aniState.SetAnimation(0, "yingxiongshengjie", false);
				// When the animation completes, the holder is hidden and the Spine object is
				// deactivated again.
				aniState.Complete += delegate (Spine.TrackEntry trackEntry) {
					this.UI.dragonEffectHolder.visible = false;
					upgradeWrapper.wrapTarget.SetActive(false);
				};
			}
		}

		public void ShowFingerWhenLack(nornera.proto.RetCode code)
		{
			// Points a guide finger at the plus button of whichever resource the server code says
			// is short; any other code does nothing.
			if (code == nornera.proto.RetCode.DRAGON_SOUL_SHORTAGE) {
				Finger(this.UI, this.UI.dragonSoulItem.plusButton, Direct.UP);
			} else if (code == nornera.proto.RetCode.CRYSTAL_SHORTAGE) {
				Finger(this.UI, this.UI.crystalItem.plusButton, Direct.UP);
			}
		}

		protected override void AfterData()
		{
			if (ViewParam.GetBool("fromRecruit")) {
				this.RecruitOrUpgradeEffect();
			}
		}

        protected override DataType[] DataInterests()
        {
			return new DataType[] {DataType.DRAGONS, DataType.CITY, DataType.USER_RESOURCE};
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType) {
                case DataType.DRAGONS:
                    // A DRAGONS change re-runs SetDragonUpgrade, so level, power and costs refresh
                    // after an upgrade.
                    RegisterDataHandler(SetDragonUpgrade);
                    break;
            }
        }
	}
}
