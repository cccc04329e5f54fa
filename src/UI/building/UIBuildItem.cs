/*
 * Draws one row of the building selection list: the name, description and icon for a building id.
 * When prerequisites are unmet, it switches to a locked page that names the required building and
 * level. BuildView reads bid and locked from the clicked row to pick the building and gate the
 * build button.
 */
using System;
using FairyGUI;
using data;
using LitJson;
using config;
using UnityEngine;
namespace UI.building
{
	public  class UIBuildItem:GButton
	{
		public string bid;
	  public string buildingName;
		public Controller locking;
		public GLabel buildingIcon;
		public GTextField buildingDesc;
		public GTextField requireDesc;
    public GGroup descGp;
		public const string URL = "ui://ckpnh6tdqjpg4";

		public UIBuildItem ()
		{
		
		}
		
		/// <summary>
		/// Derived from the controller page, so there is no separate flag to keep in step; true
		/// only on the "lock" page.
		/// </summary>
		public bool  locked
		{
			get
			{
				return this.locking.selectedPage.Equals("lock");
			}
		}
		
		public void InitWithBid(AllowBuildingInfo allowBuildingInfo)
		{
			this.bid= allowBuildingInfo.bid; 
			config.Building building= Config.Inst.BuildingHash[bid];
			UIUitls.Set (buildingDesc, building.Description);
			title = building.Name;
			(buildingIcon as UIBuildingIcon).InitWithBid(bid);
			
			if(!allowBuildingInfo.canBuild)
			{
                // Example: a castle requirement of level 10 shows the castle's name followed by
                // "Lv.10".
                UIUitls.Set (requireDesc, GameUtils.FormatStr("{0} Lv.{1}", Config.Inst.BuildingHash[allowBuildingInfo.requireBid].Name, allowBuildingInfo.requireLevel));
			}
			locking.selectedPage= allowBuildingInfo.canBuild?"normal":"lock";
			// Group bounds are recomputed after the text changes so the layout fits the new
			// content.
			descGp.EnsureBoundsCorrect();
		}
		
		public static  UIBuildItem CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIBuildItem).Namespace);
            return (UIBuildItem)UIPackage.CreateObject("building", "BuildItem");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            // The controller index 1 and the child indexes are tied to the package layout order.
            this.locking = base.GetControllerAt(1);
            this.buildingIcon = (GLabel)base.GetChildAt(2);
            this.buildingDesc = (GTextField)base.GetChildAt(5);
            this.requireDesc = (GTextField)base.GetChildAt(6);
            descGp = (GGroup)base.GetChildAt(8);
		}
	}
}
