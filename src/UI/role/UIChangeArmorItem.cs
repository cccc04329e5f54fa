/*
 * Grid of armor choices. InitData stores the id list and picks an item type for each entry: the
 * list's default item for 0, another package item otherwise. It renders store-armor cells or sized
 * default cells, then installs a click handler. A click on armor that is being forged shows a tip;
 * any other click clears the ChangeArmorView selection and highlights the clicked cell.
 */
namespace UI.role {
	using FairyGUI;
	using System.Collections.Generic;
	using UI.components;
	using data;
	using manager;
	using nornera.proto;

	public class UIChangeArmorItem : FairyGUI.GComponent {
		public Controller EquipButtonState;
		public GList armorList;
		public const string URL = "ui://bwkihyt8o9k5t";
		/// <summary>
		/// Shared with ListItemProvider, so it must be set before numItems triggers rendering.
		/// </summary>
		private List<int> list;

		public UIChangeArmorItem() {
		}
		public static UIChangeArmorItem CreateInstance() {
			UIManager.Inst.AddPackage(typeof(UIChangeArmorItem).Namespace);
			return (UIChangeArmorItem)UIPackage.CreateObject("role", "ChangeArmorItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			EquipButtonState = GetControllerAt(0);
			armorList = (GList)GetChildAt(1);
		}

		public void InitData(List<int> list, int memoryId) {
			armorList.itemProvider = ListItemProvider;
			this.list = list;
			armorList.itemRenderer = delegate(int index, GObject obj) {
				var uiArmorItem = obj as UIStoreArmorItem;
				if (uiArmorItem != null) {
					uiArmorItem.InitWithArmor(list[index], memoryId, true, true);
				} else {
					var defaultItem = obj as UIArmorDefaultItem;
					defaultItem.SetSize(128, 130);
				}
			};
			armorList.numItems = 0;
			armorList.numItems = list.Count;
			Handle();
		}

		private string ListItemProvider(int index) {
			// An id of 0 marks an empty slot.
			return list[index] == 0 ? armorList.defaultItem : "ui://p6z618ofpfiv2t";
		}

		/// <summary>
		/// Static, so every instance shares this one field, and each Handle call replaces the
		/// delegate stored in it.
		/// </summary>
		private static EventCallback1 ala;

		private void Handle() {
			ala = delegate(EventContext context) {
				// Keeps the click from reaching parent handlers.
				context.StopPropagation();
				var tempArmorItem = context.data as UIStoreArmorItem;
				if (tempArmorItem != null) {
					var uiManager = GameSystem.Inst.GetManager<UIManager>();
					var popView = uiManager.GetCurrentView<ChangeArmorView>();
					if (tempArmorItem.ArmorState == Armor.ArmorState.STATE_FORGING) {
						UIManager.Inst.Tips(MessageKey.ChangeArmor_forging,GameTips.TIPSICON.ALERT);
						tempArmorItem.SetHighLight(false);
						return;
					}
					if (popView != null) {
						popView.ClearSelection(tempArmorItem.armorId);
					}
					tempArmorItem.SetHighLight(true);
				}
			};
			// Set replaces any earlier listener, so repeated InitData calls do not stack handlers.
			armorList.onClickItem.Set(ala);
		}
	}
}
