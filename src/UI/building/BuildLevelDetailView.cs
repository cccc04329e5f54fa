/*
 * Shows one building's benefits at its current level, with any buff bonus beside each value, and
 * lets the player cancel an upgrade in progress. BeforeData reads "buildingId" from the view
 * parameters, looks up the building and its config key, and sets the name. SetData then rebuilds
 * the benefit rows and picks the button page. Handle makes the detail button open
 * BuildLevelInfoView for the same id, and makes the operate button send CANCEL_BUILDING.
 * DataInterests subscribes the view to BUILDINGS changes.
 */
using System;
using manager;
using UnityEngine;
using FairyGUI;
using nornera.proto;
using System.Collections.Generic;
using nornera;
using buff;
using config;
using data;

namespace UI.building
{
	public class BuildLevelDetailView:BaseView<UIBuildLevelDetail>
	{
		/// <summary>
		/// Instance id taken from the view parameters; bid is the config key of the building's type
		/// and indexes BuildingHash.
		/// </summary>
		private int buildingId = 0;
		private string bid;
		private nornera.proto.Building dataBuilding;
		private List<BuildingBenifitData> _currBenifitList;

		public BuildLevelDetailView () : base()
		{
			 
		}

		protected override UIBuildLevelDetail InitUI ()
		{
			return UIBuildLevelDetail.CreateInstance ();
		}

		public override BackgroundOption Background ()
		{
			return BackgroundOption.BUILD;
		}


		protected override void Handle ()
		{
			// One Params object serves both the detail view and the cancel command, carrying the
			// buildingId value held when Handle runs.
			Params op = new Params ();
			op ["buildingId"] = this.buildingId;
			this.RegisterOpenFull<BuildLevelInfoView> (this.UI.detailButton, op);

			this.UI.operateButton.onClick.Set (delegate() {
				// Below a return ratio of 100 the player must confirm first, and the ratio is
				// passed as the message argument; at 100 or more the cancel is sent at once.
				if(config.Config.Inst.Constants.StopBuildReturnRatio<100)
				{
					Confirm (MessageKey.BuildLevelDetail_cancel ,delegate() {
						this.SendCommand(CommandType.CANCEL_BUILDING, op);
					},null,config.Config.Inst.Constants.StopBuildReturnRatio);
				}else
				{
					this.SendCommand(CommandType.CANCEL_BUILDING, op);
				}
			});
		}

		protected override void BeforeData ()
		{
			// BuildingById's result is dereferenced right away, so the id must name an existing
			// building; SetBenefitDatas checks for null separately.
			buildingId = ViewParam.GetInt ("buildingId");
			dataBuilding = data.Data.Inst.BuildingById (buildingId);
			bid = dataBuilding.bid;
			UIUitls.Set (this.UI.buildingName, config.Config.Inst.BuildingHash [bid].Name);
		}

		protected override void SetData ()
		{
			SetBenefitDatas ();
			controlButtonShow ();
		}

		public void controlButtonShow ()
		{
			// Only the upgrading state shows the "cancel upgrade" page; every other state shows
			// "normal".
			if (dataBuilding.state == nornera.proto.Building.BuildingState.STATE_UPGRADING) {
				this.UI.buttonShow.selectedPage = "cancel upgrade";
			} else {
				this.UI.buttonShow.selectedPage = "normal";
			}
		}

		/// <summary>
		/// Rebuilds effectList from the pool with one row per benefit, giving each row a diffValue
		/// to show as its bonus; the value depends on what kind of field the row holds.
		/// </summary>
		private void SetBenefitDatas ()
		{
			if (dataBuilding != null) {
				int level = (int)dataBuilding.level;
				config.Building configBuild = config.Config.Inst.BuildingHash [bid];
				UIUitls.Set (this.UI.descText, configBuild.Description);

				this.UI.effectList.RemoveChildrenToPool ();
				// A level-0 building shows its level-1 benefits, so the list previews what the
				// first level gives.
				if (level > 0) {	
					_currBenifitList = BuildingCommon.Inst.GetBenefitsList (bid, level);
				} else {
					_currBenifitList = BuildingCommon.Inst.GetBenefitsList (bid, 1);
				}
				// Carries the buff bonus of the latest produce-rate row into later capacity rows,
				// so a capacity row gets a bonus only if a produce row comes before it in the
				// list.
				float produceRate = 0f;
				config.BuildingDetailFuncIds uKeys = Config.Inst.BuildingDetailFuncIds;
				for (int i = 0; i < _currBenifitList.Count; i++) {
					UIBenefitItemH curItem = (UIBenefitItemH)this.UI.effectList.AddItemFromPool ();
					BuildingBenifitData benefitData = _currBenifitList [i];
					string field = benefitData.field;
					float diffValue = 0;
					if (!string.IsNullOrEmpty (benefitData.buffs)) {
						string[] buffIds = benefitData.buffs.Split (new char[] {
							','
						});
						// The value is converted through its string form to a float before buffs
						// are applied.
						float baseValue = float.Parse (benefitData.value.ToString ());
						// The bonus is the buffed value minus the base, e.g. a base of 100 buffed
						// to 120 gives 20.
						diffValue = CommonBuff.Inst.ValueWithBuff (baseValue, buffIds) - baseValue;
						if (field.Equals (uKeys.FoodProduceRateId) || field.Equals (uKeys.WoodProduceRateId) ||
						    field.Equals (uKeys.RockProduceRateId) || field.Equals (uKeys.IronProduceRateId) ||
						    field.Equals (uKeys.CrystalProduceRateId)) {
							produceRate = diffValue;
						}
					} else if (field.Equals (uKeys.FoodCapacityId) || field.Equals (uKeys.WoodCapacityId) ||
					           field.Equals (uKeys.RockCapacityId) || field.Equals (uKeys.IronCapacityId) ||
					           field.Equals (uKeys.CrystalCapacityId)) {
						// A capacity row without buffs gets ResourceFullTime times the produce
						// bonus, e.g. a bonus of 20 with a full time of 10 gives 200.
						diffValue = config.Config.Inst.Constants.ResourceFullTime * produceRate;
					} else if (field.Equals (uKeys.ProtectionStorageId)) {
						List<nornera.proto.Building> warehouses = data.Data.Inst.GetBuildingsByBid (config.Config.Inst.BuildingIds.WarehouseId);
						// Needs a warehouse of at least level 1; only the first warehouse counts,
						// and its level minus one indexes WarehouseUpgradeList.
						if (warehouses.Count > 0 && warehouses [0].level > 0) {
							float baseValue = float.Parse (benefitData.value.ToString ());
							config.WarehouseUpgrade configw = config.Config.Inst.WarehouseUpgradeList [warehouses [0].level - 1];
							diffValue = buff.BuildingBuff.Inst.WarehouseCapacity (configw.ProtectionStorage) - baseValue;
						}
					}
					curItem.InitWithBenifit (benefitData, diffValue);
				}
				//specail
				string specialDesc = string.Empty;
				// Only the castle and the watch tower get the extra localized text; for any other
				// building the group is hidden.
				if (bid == Config.Inst.BuildingIds.CastleId) {
					specialDesc = LocaleText (LocaleKey.BuildLevelDetail_castleDesc);
				} else if (bid == Config.Inst.BuildingIds.WatchTowerId) {
					specialDesc = LocaleText (LocaleKey.BuildLevelDetail_watchTowerDesc);
				}
				if (!string.IsNullOrEmpty (specialDesc)) {
					this.UI.specialDescGroup.visible = true;
					UIUitls.Set (this.UI.specialDescTxt, specialDesc);
				} else {
					this.UI.specialDescGroup.visible = false;
				}
			}

		}

		override protected DataType[] DataInterests ()
		{
			return new DataType[] { 
				DataType.BUILDINGS,
			};
		}

	}
	 
}
