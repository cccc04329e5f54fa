/*
 * Shows one armor slot as a button. InitData resolves the slot's position name from an index. It
 * then shows either a given armor id in the small icon or the armor currently in use at that
 * position in the big icon. SetArmorData fills the chosen icon and records the armor id and
 * position, while controllers switch between the empty and filled pages and the dress and tip
 * markers. InitData picks the icon that SetArmorData and LevelMeet act on, so it should run first.
 */
namespace UI.role {
	using FairyGUI;
	public class UIArmorItem : FairyGUI.GButton {
		public FairyGUI.Controller armorState;
		public FairyGUI.Controller dressState;
		public FairyGUI.Controller tipState;
		public FairyGUI.Controller armorSize;
		public FairyGUI.GLabel armor;
		public FairyGUI.GLabel smallArmor;
		public const string URL = "ui://bwkihyt8o9k5i";
		public string _position;
		/// <summary>
		/// InitData resets this to 0 and SetArmorData sets it, so 0 means no armor has been shown
		/// since the last InitData.
		/// </summary>
		public int armorId = 0;
		private UIArmorIcon uiArmorIcon;

		public UIArmorItem() {
		}
		public static UIArmorItem CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIArmorItem).Namespace);
			return (UIArmorItem)UIPackage.CreateObject("role", "ArmorItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.armorState = this.GetControllerAt(0);
			this.dressState = this.GetControllerAt(1);
			this.tipState = this.GetControllerAt(2);
			this.armorSize = this.GetControllerAt(3);
			this.armor = (FairyGUI.GLabel)this.GetChildAt(1);
			this.smallArmor = (FairyGUI.GLabel)this.GetChildAt(2);
		}

		public void InitData(int index, int id = 0, bool isPre = false) {
			_position = RoleCommon.Inst.GetPosition(index);
			armorId = 0;
			// With isPre, the small icon shows the caller's id, and id 0 means an empty slot.
			// Otherwise the big icon shows whatever armor is in use at the position.
			if (isPre) {
				armorSize.selectedPage = "small";
				uiArmorIcon = smallArmor as UIArmorIcon;
				if (id == 0) {
					armorState.SetSelectedPage("empty");
					uiArmorIcon.InitUI();
				} else {
					armorState.SetSelectedPage("notEmpty");
					SetArmorData(id);
				}
			} else {
				armorSize.selectedPage = "big";
				uiArmorIcon = armor as UIArmorIcon;
				var currentArmor = GetUsingArmor(_position);
				if (currentArmor != null) {
					armorState.SetSelectedPage("notEmpty");
					SetArmorData(currentArmor.id);
				} else {
					armorState.SetSelectedPage("empty");
					uiArmorIcon.InitUI();
				}

				// The tip shows only on an empty slot for which some owned armor could be worn
				// right now.
				if (currentArmor == null && IsArmorUse(_position)) {
					tipState.SetSelectedPage("true");
				} else {
					tipState.SetSelectedPage("false");
				}
			}
		}

		/// <summary>
		/// Returns the first armor in the position's list whose using flag is set, or null if none
		/// is.
		/// </summary>
		private nornera.proto.Armor GetUsingArmor(string positionParam) {
			var list = RoleCommon.Inst.ArmorDic[positionParam];
			foreach (var ar in list) {
				if (ar.@using) {
					return ar;
				}
			}
			return null;
		}

		/// <summary>
		/// True if any armor at the position is in STATE_NORMAL, has a config entry and has a level
		/// limit no higher than the user's level. For example, a limit of 10 with user level 12
		/// qualifies.
		/// </summary>
		private bool IsArmorUse(string positionParam) {
			var armorList = RoleCommon.Inst.ArmorDic[positionParam];
			foreach (var tempArmor in armorList) {
				var armor = config.Config.Inst.ArmorHash[tempArmor.aid];
				if (tempArmor.state == nornera.proto.Armor.ArmorState.STATE_NORMAL && armor != null && armor.UserLevelLimit <= global::data.Data.Inst.User.level) {
					return true;
				}
			}
			return false;
		}

		public void DressTipShow(bool show) {
			// Maps true and false to the page names "true" and "false" by lowercasing
			// bool.ToString.
			dressState.selectedPage = show.ToString().ToLower();
		}

		public void SetArmorData(int id) {
			SetArmorData(global::data.Data.Inst.ArmorById(id));
		}

		public void SetArmorData(nornera.proto.Armor tempArmor) {
			// Falls back to the big icon when InitData has not picked one.
			if (uiArmorIcon == null) {
				uiArmorIcon = armor as UIArmorIcon;
			}
			// A null armor or a missing icon leaves the item unchanged. Otherwise _position is
			// overwritten with the position from the armor's config.
			if (uiArmorIcon != null && tempArmor != null) {
				var armorTemp = config.Config.Inst.ArmorHash[tempArmor.aid];
				armorId = tempArmor.id;
				_position = armorTemp.Position;
				uiArmorIcon.InitWithArmor(tempArmor);
			}
		}

		public void LevelMeet(bool white) {
			if (uiArmorIcon != null) {
				uiArmorIcon.levelMeet = white;
			}
		}
	}
}
