/*
 * Builds the per-level upgrade table for one building type, from level 1 to the maximum upgrade
 * level. BeforeData creates a header array that starts with "Lv." and has one column for each
 * comma-separated UpgradeKey. It also fills a dictionary that maps each level string to that
 * level's formatted values, and then passes both to infoCom. The castle adds a trailing effect
 * column for its word benefit. The hospital leaves out the wounded total capacity field. The watch
 * tower appends its word benefit without a header for it. SetData does nothing; all the work
 * happens in BeforeData.
 */
using System;
using manager;
using UnityEngine;
using FairyGUI;
using nornera.proto;
using System.Collections.Generic;
using config;
using buff;
using data;

namespace UI.building
{
	public class BuildLevelInfoView:BaseView<UIBuildLevelInfo>
	{
		private int buildingId = 0;
		private string bid;
		private int level;

		public BuildLevelInfoView () : base()
		{
							 
		}

		protected override UIBuildLevelInfo InitUI ()
		{
			return UIBuildLevelInfo.CreateInstance ();
		}

		public override BackgroundOption Background ()
		{
			return BackgroundOption.BUILD;
		}

		protected override void BeforeData ()
		{
			buildingId = ViewParam.GetInt ("buildingId");

			config.Building configBuild=null;
			nornera.proto.Building dataBuilding = data.Data.Inst.BuildingById (buildingId);
			// If the building is not found, the table is left uninitialised.
			if (dataBuilding != null) {
				bid = dataBuilding.bid;
				level = dataBuilding.level;
				configBuild = config.Config.Inst.BuildingHash [bid];
				int upgradeMaxLevel= BuildingCommon.Inst.GetBuildingUpgradeMaxLevel(bid);
				Dictionary<string,List<string>> detailsDataDict = new Dictionary<string, List<string>>();
				// With an empty UpgradeKey the method returns before anything is handed to
				// infoCom.
				string[] upgradeKeyList = string.IsNullOrEmpty(configBuild.UpgradeKey) ? new string[0] : configBuild.UpgradeKey.Split(new char[]{','});
				int fieldCount = string.IsNullOrEmpty(configBuild.UpgradeKey) ? 0 : upgradeKeyList.Length;
				if(fieldCount == 0)
				{
					return;
				}
				string[] namesArr=null;
				if (bid == config.Config.Inst.BuildingIds.CastleId){
					// Castle headers are "Lv.", then one per upgrade key, then the effect column;
					// for 3 keys the array has 5 slots, with key names in slots 1 to 3.
					namesArr=new string[fieldCount+2];
					for(int i=0;i<namesArr.Length;i++)
					{
						if(i==0)
						{
							namesArr[i]="Lv.";
						}else if(i==fieldCount+1)
						{
							namesArr[i]=LocaleText (LocaleKey.BuildingLevelInfo_effect);
						}else
						{
							namesArr[i]=config.Config.Inst.BuildingUpgradeKeyHash[upgradeKeyList[i-1]].Name;
						}
					}
					for (int k=0;k<upgradeMaxLevel;k++)
					{
						List<BuildingBenifitData> benefits = BuildingCommon.Inst.GetBenefitsList(bid,k+1);
						List<string> benefitsStr=BenefitToString(benefits);
						string wordBenefit=	BuildingCommon.Inst.GetWordBenefit(bid,k+1);
						if(!string.IsNullOrEmpty(wordBenefit))
						{
							benefitsStr.Add(wordBenefit);
						}
						// Keys are level strings, so level 1 is stored under "1".
						detailsDataDict[(k+1).ToString()] = benefitsStr;
					}
				}else if(bid == config.Config.Inst.BuildingIds.HospitalId)
				{
					// The hospital array has fieldCount slots, one fewer than the default layout,
					// because the wounded total capacity key gets no column; the index<fieldCount
					// check stops writes past the end when that key is not in the list.
					namesArr=new string[fieldCount];
					namesArr[0]="Lv.";
					int index=1;
					foreach(string field in upgradeKeyList)
					{
						if(!field.Equals(Config.Inst.BuildingDetailFuncIds.WoundedTotalCapacityId))
						{
							if(index<fieldCount)
							{
								namesArr[index]=config.Config.Inst.BuildingUpgradeKeyHash[field].Name;
								index++;
							}
						}
					}
					for (int k=0;k<upgradeMaxLevel;k++)
					{
						List<BuildingBenifitData> benefits = BuildingCommon.Inst.GetBenefitsList(bid,k+1);
						// Walks backwards so that RemoveAt does not shift unvisited entries and
						// skip one.
						for(int m=benefits.Count-1;m>=0;m--){
							if(benefits[m].field.Equals(Config.Inst.BuildingDetailFuncIds.WoundedTotalCapacityId)){
								benefits.RemoveAt(m);
							}
						}
						List<string> benefitsStr=BenefitToString(benefits);
						detailsDataDict[(k+1).ToString()] = benefitsStr;
					}
				}else
				{
					namesArr=new string[fieldCount+1];
					for(int i=0;i<namesArr.Length;i++)
					{
						if(i==0)
						{
							namesArr[i]="Lv.";
						}else
						{
							namesArr[i]=config.Config.Inst.BuildingUpgradeKeyHash[upgradeKeyList[i-1]].Name;
						}
					}
					// The watch tower appends the word benefit to each row, but namesArr has no
					// header slot for it.
					if (bid == config.Config.Inst.BuildingIds.WatchTowerId)
					{
						for (int k=0;k<upgradeMaxLevel;k++)
						{
							List<BuildingBenifitData> benefits = BuildingCommon.Inst.GetBenefitsList(bid,k+1);
							List<string> benefitsStr=BenefitToString(benefits);
							string wordBenefit=	BuildingCommon.Inst.GetWordBenefit(bid,k+1);
							if(!string.IsNullOrEmpty(wordBenefit))
							{
								benefitsStr.Add(wordBenefit);
							}
							detailsDataDict[(k+1).ToString()] = benefitsStr;
						}
					}else
					{
						for (int k=0;k<upgradeMaxLevel;k++)
						{
							List<BuildingBenifitData> benefits = BuildingCommon.Inst.GetBenefitsList(bid,k+1);
							List<string> benefitsStr=BenefitToString(benefits);
							detailsDataDict[(k+1).ToString()] = benefitsStr;
						}
					}
				}
				if(namesArr!=null)
				{
					// This flag also chooses which of infoCom's two tables gets filled.
					bool haveExtraBuff=!string.IsNullOrEmpty(configBuild.ExtraBonusBuff) || bid == config.Config.Inst.BuildingIds.PrisonId || bid==config.Config.Inst.BuildingIds.BlacksmithId;
					this.UI.infoCom.InitWithData (level, namesArr, detailsDataDict,haveExtraBuff);
					if(haveExtraBuff)
					{
						// A null ExtraBonus is passed as 0.
						this.UI.infoCom.SetExtraBuff(upgradeMaxLevel,configBuild.ExtraBonusBuff,configBuild.ExtraBonus??0,bid);
					}
				}
			}
		}

		/// <summary>
		/// Formats each benefit value, read through its string form, with its numberFormat, keeping
		/// list order so entries line up with the headers after "Lv.".
		/// </summary>
		private List<string> BenefitToString(List<BuildingBenifitData> benefitList)
		{
			List<string> vv=new List<string>();
			foreach(var item in benefitList)
			{
				float baseNumber = float.Parse (item.value.ToString ());
                string vstr = BuildingCommon.Inst.FormatUpgradeValue(item.numberFormat, baseNumber);
                vv.Add(vstr);
			}
			return vv;
		}

		override protected void SetData ()
		{
			 
		}

	}
}
