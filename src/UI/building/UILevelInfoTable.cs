/*
 * Level table component with two table layouts, switched by the extraFlag controller, plus a line
 * for the maximum level's extra effect. InitWithData chooses the layout and fills only the
 * matching table. SetExtraBuff fills the extra line: the blacksmith shows the gem-opening level,
 * the prison shows its own text and a prisoner attack table, and any other building formats its
 * user buff description with the bonus value.
 */
using manager;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using System.Collections.Generic;
using nornera;
using config;

namespace UI.building
{
	public class UILevelInfoTable:GComponent
	{
	 
		public Controller extraFlag;
		public UITableTemplate effectTable;
		public UITableTemplate effectBounsTable;
		public GTextField maxLevel;
		public GTextField maxLevelEffect;
		public GGroup maxLvGroup;
		public UITableTemplate extraBuffTable;

		public const string URL = "ui://ckpnh6td106y21u";

		public UILevelInfoTable () : base()
		{
		 
		}

		public void InitWithData(int level,string[] nameArr,Dictionary<string,List<string>> data,bool haveBouns){
			// Index 1 selects the bonus layout.
			this.extraFlag.selectedIndex=haveBouns?1:0;
			if(haveBouns){
				this.effectBounsTable.InitWithData(level,nameArr,data);
			}else{
				this.effectTable.InitWithData(level,nameArr,data);
			}
		}
		public void SetExtraBuff(int maxBuildingLevel,string extraBuff,int extraBouns,string bid){
			if(bid==Config.Inst.BuildingIds.BlacksmithId)
			{
				UIUitls.Set(this.maxLevel,GameUtils.FormatStr("lv.{0}",Config.Inst.Constants.GemOpenLevel));
				UIUitls.Set(this.maxLevelEffect,Locale.Text(LocaleKey.BuildLevelInfo_openGem));
			}else
			{
				bool isPrison=bid==Config.Inst.BuildingIds.PrisonId;
				UIUitls.Set(this.maxLevel,GameUtils.FormatStr("lv.{0}",maxBuildingLevel));
				if(isPrison)
				{
					UIUitls.Set(this.maxLevelEffect,Locale.Text(LocaleKey.BuildLevelInfo_prisonExtra));
				}else
				{
					// ExtraBonusBuff must be a key of UserBuffHash here; callers reach this branch
					// only when it is non-empty.
					config.UserBuff buff = config.Config.Inst.UserBuffHash [extraBuff];
					string extratxt = buff.DescriptionWithPlaceholder;
					UIUitls.Set(this.maxLevelEffect,GameUtils.FormatStr(extratxt,extraBouns));
				}
				// Wheel scrolling is always turned off in this branch, and touch scrolling stays
				// on only for the prison.
				this.scrollPane.mouseWheelEnabled = false;
				this.scrollPane.touchEffect=isPrison;
				if(isPrison)
				{
					this.effectBounsTable.ResetContentBounds();
					this.extraBuffTable.visible=true;
					string[] namesArr=new string[]{Locale.Text(LocaleKey.BuildLevelInfo_prisonerLv),Config.Inst.UserBuffHash[Config.Inst.BuffIds.ArmyATKRateId].Title};
					this.extraBuffTable.InitWithBouns(namesArr,Config.Inst.prisonerAtkBoostDict);
				}
			}
			// Bounds are recalculated after any branch has changed the content.
			this.EnsureBoundsCorrect();
		}
		public static UILevelInfoTable CreateInstance ()
		{
			UIManager.Inst.AddPackage(typeof(UILevelInfoTable).Namespace);
			return (UILevelInfoTable)UIPackage.CreateObject("building", "LevelInfoTable");
		}

		public override void ConstructFromXML (XML xml)
		{
			base.ConstructFromXML (xml);

			extraFlag = this.GetControllerAt (0);
			effectTable = (UITableTemplate)this.GetChildAt (0);
			effectBounsTable = (UITableTemplate)this.GetChildAt (1);
			// Children 2 to 4 are not bound.
			maxLevel = (GTextField)this.GetChildAt (5);
			maxLevelEffect = (GTextField)this.GetChildAt (6);
			maxLvGroup = (GGroup)this.GetChildAt (7);
			extraBuffTable = (UITableTemplate)this.GetChildAt (8);

		}
	}
}
