/*
 * Binds the controllers and children of the formation setup panel to typed fields so other code
 * can drive it. These include the leadership and carry readouts, the soldier list, the save and
 * close buttons, the hero and dragon slots with their clear buttons, skill icons and talent icon,
 * and a popup made of a mask and an embedded UIChangeHero. It holds no logic of its own; every
 * field depends on ConstructFromXML having run, and each index must match the child order of the
 * package layout.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;
using nornera.proto;
using config;
using data;
using UI.components;

namespace UI.military
{
	public class UIFormationSet : GComponent
	{
		public Controller empty;
		public Controller heroHave;
		public Controller dragonControl;
		public GButton closeButton;
		public GLoader leaderShipIcon;
		public GTextField leadSoldierLabel;
		public GGroup leadShipGp;
		public GLoader carryIcon;
		public GTextField carryLabel;
		public GGroup carryGp;
		public GList soldierList;
		public GButton saveButton;
		public GButton heroCheckBtn;
		public GButton dragonCheckBtn;
		public GButton heroItem;
		public GButton clearHeroButton;
		public GList heroSkillIconList;
		public GImage leaderFlag;
		public GGroup heroGp;
		public GButton dragonIcon;
		public GButton clearDragonButton;
		public GLabel dragonTalentIcon;
		public GGroup dragonGp;
		public GGroup center;
		public GGraph popupMask;
		public UIChangeHero heroOrDragonChoose;
		public GGroup popupGp;
		public const string URL = "ui://czyl5vwee4nn27";

		public static UIFormationSet CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UIFormationSet).Namespace);
			return (UIFormationSet)UIPackage.CreateObject("military", "FormationSet");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

				// Skipped indexes such as 3, 10, 12 and 13 are children with no field; inserting
				// or reordering children in the layout shifts every later cast.
				empty = this.GetControllerAt(0);
				heroHave = this.GetControllerAt(1);
				dragonControl = this.GetControllerAt(2);
				closeButton = (GButton)this.GetChildAt(2);
				leaderShipIcon = (GLoader)this.GetChildAt(4);
				leadSoldierLabel = (GTextField)this.GetChildAt(5);
				leadShipGp = (GGroup)this.GetChildAt(6);
				carryIcon = (GLoader)this.GetChildAt(7);
				carryLabel = (GTextField)this.GetChildAt(8);
				carryGp = (GGroup)this.GetChildAt(9);
				soldierList = (GList)this.GetChildAt(11);
				saveButton = (GButton)this.GetChildAt(14);
				heroCheckBtn = (GButton)this.GetChildAt(15);
				dragonCheckBtn = (GButton)this.GetChildAt(17);
				heroItem = (GButton)this.GetChildAt(19);
				clearHeroButton = (GButton)this.GetChildAt(21);
				heroSkillIconList = (GList)this.GetChildAt(22);
				leaderFlag = (GImage)this.GetChildAt(24);
				heroGp = (GGroup)this.GetChildAt(25);
				dragonIcon = (GButton)this.GetChildAt(26);
				clearDragonButton = (GButton)this.GetChildAt(27);
				dragonTalentIcon = (GLabel)this.GetChildAt(28);
				dragonGp = (GGroup)this.GetChildAt(32);
				center = (GGroup)this.GetChildAt(33);
				popupMask = (GGraph)this.GetChildAt(34);
				// This cast succeeds only when that child's package item is bound to UIChangeHero
				// as its extension type.
				heroOrDragonChoose = (UIChangeHero)this.GetChildAt(35);
				popupGp = (GGroup)this.GetChildAt(36);
			}
	}
}
