/*
 * Shows the recruit screen for one dragon, named by the view parameter "did": its model, name and
 * description, plus a list of requirement rows from DragonCommon. Each UIRequireItem row fills
 * itself from one requirement of type preBuildings, preGoods or resources. It compares owned
 * against needed and switches its controllers to a met or unmet state with a goto or plus button.
 * ShowFingerWhenLack maps a failed return code to a requirement type and points a finger at that
 * row's button. Building, goods and resource changes rebuild only the requirements, while dragon
 * changes refresh the whole view.
 */
using System.Collections.Generic;
using data;
using FairyGUI;
using nornera.proto;
using UI.components;
using config;
using manager;
using UnityEngine;

namespace UI.dragoncave
{
	public class DragonRecruitView : BaseView<UIDragonRecruit>
	{
		/// <summary>
		/// Dragon id from the view parameter; it keys the config lookup, the model and the
		/// requirement list.
		/// </summary>
		private string _did;
		/// <summary>
		/// Rows from the latest SetRequirements; the list renderer indexes into it, so numItems is
		/// set from its count right after it is replaced.
		/// </summary>
		private List<DragonRequireData> _requirementList;

		public DragonRecruitView ()
		{
		}

		protected override UIDragonRecruit InitUI ()
		{
			return UIDragonRecruit.CreateInstance ();
		}

		public override BackgroundOption Background ()
		{
			return BackgroundOption.DIAMOND;
		}

		protected override void Handle ()
		{
			// The recruit command carries the dragon id under the key "gid", using _did as it
			// stands when Handle runs.
			Params commandParams = new Params ();
			commandParams ["gid"] = _did;
			RegisterButton (UI.recruitButton, CommandType.RECRUIT_DRAGON, commandParams);
			UI.detailButton.onClick.Set (delegate {
				Popup(PopupKey.DragonRecruit_tips, UI.detailButton);
			});
		}

		protected override void BeforeData ()
		{
			_did = ViewParam.GetString ("did");
			// Clicking a requirement row does nothing here, because the click callback is empty.
			UIUitls.SetList (UI.requireList, RenderRequireListItem, delegate(EventContext context) {
			}, false);
		}

		protected override void SetData ()
		{
			SetDragon ();
			SetRequirements ();
		}

		/// <summary>
		/// Called by the list for each row; index runs from 0 to numItems - 1, so it stays within
		/// _requirementList.
		/// </summary>
		private void RenderRequireListItem (int index, GObject obj)
		{
			var item = (UIRequireItem)obj;

			var requireData = _requirementList [index];

			item.InitWithData (requireData);
		}

		private void SetDragon ()
		{
			var configDragon = Config.Inst.DragonHash [_did];

			((UIDragonModel)UI.dragonIcon).InitWithGid (_did, true);

			UIUitls.Set (UI.nameLabel, configDragon.Name);
			UIUitls.Set (UI.descLabel, configDragon.Description);
		}

		private void SetRequirements ()
		{
			_requirementList = DragonCommon.Inst.GetDragonRequirements (_did);
			UI.requireList.numItems = _requirementList.Count;
			// An empty requirement list switches the content controller to its "none" page instead
			// of leaving a blank list.
			UI.contentControl.selectedPage = _requirementList.Count == 0 ? "none" : "normal";
		}

		/// <summary>
		/// Return codes other than the three shortages leave viewType null, so nothing is
		/// highlighted.
		/// </summary>
		public void ShowFingerWhenLack (RetCode code)
		{
			string viewType = null;
			if (code == RetCode.DRAGON_SOUL_SHORTAGE) {
				viewType = "resources";
			}
			else if (code == RetCode.BUILDING_PRE_COND) {
				viewType = "preBuildings";
			}
			else if (code == RetCode.GOODS_SHORTAGE) {
				viewType = "preGoods";
			}

			// Walks the list's children in order and counts the index, so that row can be scrolled
			// into view before the finger is placed.
			var children = UI.requireList.GetChildren ();
			if (viewType != null) {
				var index = 0;
				foreach (var child in children) {
					var item = (UIRequireItem)child;
					if (item.type.Equals (viewType)) {
						if (!UI.requireList.IsChildInView (item)) {
							UI.requireList.ScrollToView (index);
						}
						// Building shortfalls point at the goto button, while soul and goods
						// shortfalls point at the plus button; the loop breaks after the first
						// matching row.
						if (code == RetCode.BUILDING_PRE_COND) {
							Finger (UI, item.gotoButton, Direct.UP);
						}
						else if (code == RetCode.DRAGON_SOUL_SHORTAGE) {
							Finger (UI, item.plusButton, Direct.UP);
						}
						else if (code == RetCode.GOODS_SHORTAGE) {
							Finger (UI, item.plusButton, Direct.UP);
						}
						break;
					}
					index++;
				}
			}
		}

		protected override DataType[] DataInterests ()
		{
			return new []{ DataType.DRAGONS, DataType.BUILDINGS, DataType.GOODSS, DataType.USER_RESOURCE };
		}

		protected override void HandleDataChange (DataType dataType)
		{
			// BUILDINGS, USER_RESOURCE and GOODSS change only requirement state, so they rebuild
			// the list; DRAGONS falls to default and refreshes the dragon as well.
			switch (dataType) {
			case DataType.BUILDINGS:
				RegisterDataHandler (SetRequirements);
				break;
			case DataType.USER_RESOURCE:
				RegisterDataHandler (SetRequirements);
				break;
			case DataType.GOODSS:
				RegisterDataHandler (SetRequirements);
				break;
			default:
				RegisterDataHandler (SetData);
				break;
			}
		}

	}

	/// <summary>
	/// One requirement row. ownData and needData hold the owned and needed amounts that
	/// ControlStateShow compares to pick the controller pages.
	/// </summary>
	public class UIRequireItem : GLabel
	{
		public string type;
		public string resourcesId;
		private long ownData;
		private int needData;

		public Controller buttonShow;
		public Controller isMeet;
		public GLabel typeIcon;
		public GButton gotoButton;
		public GLabel curValue;
		public GTextField seqLine;
		public GLabel needValue;
		public GButton plusButton;

		public const string URL = "ui://wx6twwzzqpjs5";

		public UIRequireItem ()
		{
		}

		/// <summary>
		/// True when the last ControlStateShow found the owned amount below the needed amount.
		/// </summary>
		public bool Lacked {
			get{ return isMeet.selectedPage.Equals ("unmeeted"); }
		}

		/// <summary>
		/// Dispatches on the requirement type; for any other type only the type field changes and
		/// the row content stays as it was.
		/// </summary>
		public void InitWithData (DragonRequireData requireData)
		{
			type = requireData.type;
			if (type.Equals ("preBuildings")) {
				InitWithPreBuilding (requireData.key, requireData.value);
			}
			else if (type.Equals ("preGoods")) {
				InitWithPreGoods (requireData.key, requireData.value);
			}
			else if (type.Equals ("resources")) {
				InitWithRes (requireData.key, requireData.value);
			}
		}

		public void InitWithPreBuilding (string bid, int level)
		{
			// For a building, owned is the building's highest level and needed is the required
			// level; max level 3 against required 5 shows the goto button.
			ownData = BuildingCommon.Inst.GetBuildingMaxLevel (bid);
			needData = level;
			((UIBuildNeedIcon)typeIcon).InitWithPreBuilding ();
			var configBuilding = Config.Inst.BuildingHash [bid];
			title = configBuilding.Name;
			// curValue shows the required level and the other two labels are cleared, so the row
			// reads as a single "Lv." value.
			UIUitls.Set (curValue, "Lv. " + level);
			UIUitls.Set (seqLine, string.Empty);
			UIUitls.Set (needValue, string.Empty);
			ControlStateShow ();

			gotoButton.onClick.Set (delegate(EventContext context) {
				// Goto passes the current max level and the building id to the city scene.
				ObjectUtils.CitySceneLogic().GotoBuild((int)ownData,bid);
			});
		}

		public void InitWithPreGoods (string gid, int count)
		{
			((UIBuildNeedIcon)typeIcon).InitWithPreGoods (gid);
			var configGoods = Config.Inst.GoodsHash [gid];
			title = configGoods.Name;
			ownData = UICommon.Inst.GetGoodsOwnCount (gid);
			needData = count;
			UIUitls.Set (curValue, ownData);
			UIUitls.Set (seqLine, "/");
			UIUitls.Set (needValue, needData);
			ControlStateShow ();
			// onClick.Set replaces any earlier handler, so a reused row never keeps a previous
			// item's quick-buy callback.
			plusButton.onClick.Set (delegate {
				UICommon.Inst.OpenQuickBuyView (gid, needData);
			});
			typeIcon.onClick.Set (delegate(EventContext context) {
				var showPop=UI.components.UIThingInfoPop.CreateInstance();
				showPop.InitWithTid(gid);
				manager.UIManager.Inst.PopupV(showPop,typeIcon);
			});
		}

		public void InitWithRes (string resId, int count, bool hidePlus = false)
		{
			// When this is called directly with type still empty, type becomes "resources", so
			// ControlStateShow takes the plus branch.
			if (string.IsNullOrEmpty (type)) {
				type = "resources";
			}
			resourcesId = resId;
			ownData = UICommon.Inst.GetUserResourceById (resId);
			needData = count;
			((UIBuildNeedIcon)typeIcon).InitWithResource (resId);
			title = Config.Inst.ResourceHash [resId].Name;
			UIUitls.Set (curValue, ownData);
			UIUitls.Set (seqLine, "/");
			UIUitls.Set (needValue, needData);
			ControlStateShow ();
			// hidePlus only hides the plus button; nothing in this method makes it visible again.
			if (hidePlus && plusButton.visible) {
				plusButton.visible = false;
			}
			plusButton.onClick.Set (delegate {
				UICommon.Inst.OpenQuickBuyView (resId, needData);
			});
			typeIcon.onClick.Set (delegate(EventContext context) {
				var showPop=UI.components.UIThingInfoPop.CreateInstance();
				showPop.InitWithTid(resId);
				manager.UIManager.Inst.PopupV(showPop,typeIcon);
			});
		}

		/// <summary>
		/// Met means owned is at least needed, equality included: 5 owned of 5 needed selects
		/// "meeted" and the "inital" button page. Unmet building rows select "goto" and all other
		/// types select "plus".
		/// </summary>
		public void ControlStateShow ()
		{
			if (type.Equals ("preBuildings")) {
				buttonShow.selectedPage = ownData >= needData ? "inital" : "goto";
				isMeet.selectedPage = ownData >= needData ? "meeted" : "unmeeted";
			}
			else {
				buttonShow.selectedPage = ownData >= needData ? "inital" : "plus";
				isMeet.selectedPage = ownData >= needData ? "meeted" : "unmeeted";
			}
		}

		/// <summary>
		/// Registers the package named after this class's namespace before creating RequireItem
		/// from the "dragoncave" package.
		/// </summary>
		public static UIRequireItem CreateInstance ()
		{

			manager.UIManager.Inst.AddPackage (typeof(UIRequireItem).Namespace);
			return (UIRequireItem)UIPackage.CreateObject ("dragoncave", "RequireItem");
		}

		/// <summary>
		/// Fields are bound by controller and child position in the package component, so
		/// reordering children there breaks these casts.
		/// </summary>
		public override void ConstructFromXML (FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML (xml);
			buttonShow = GetControllerAt (0);
			isMeet = GetControllerAt (1);
			typeIcon = (GLabel)GetChildAt (0);
			gotoButton = (GButton)GetChildAt (2);
			curValue = (GLabel)GetChildAt (3);
			seqLine = (GTextField)GetChildAt (4);
			needValue = (GLabel)GetChildAt (5);
			plusButton = (GButton)GetChildAt (6);
		}
	}
}
