/*
 * Popup that lists armor buffs. InitData measures each buff's value text and title in a spare text
 * field to find the widest pair. It then sizes the list and each cell to that width plus 80, and
 * to at most eight rows of 25. With no ids it switches to the empty page and restores the list's
 * initial size.
 */
namespace UI.role {
	using FairyGUI;
	using System.Collections.Generic;
	public class UIArmorPopup : FairyGUI.GComponent {
		public FairyGUI.Controller armorState;
		public FairyGUI.GList buffList;
		public FairyGUI.GTextField testTxt;
		public const string URL = "ui://bwkihyt8o9k5u";

		public UIArmorPopup() {
		}
		public static UIArmorPopup CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIArmorPopup).Namespace);
			return (UIArmorPopup)UIPackage.CreateObject("role", "ArmorPopup");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.armorState = this.GetControllerAt(0);
			this.buffList = (FairyGUI.GList)this.GetChildAt(0);
			this.testTxt = (FairyGUI.GTextField)this.GetChildAt(2);
		}

		/// <summary>
		/// idList and valueList are paired by index, so valueList must be at least as long as
		/// idList.
		/// </summary>
		public void InitData(List<string> idList, List<float> valueList) {
			float tempWidth  = 0;
			var w1 = 0f;
			var w2 = 0f;
			for (int i = 0; i < idList.Count; i++) {
				var buff = config.Config.Inst.UserBuffHash[idList[i]];
				// testTxt is used only to measure. Widths come from Value's text, while the cells
				// display ValueFormat's.
				UIUitls.Set(testTxt, RoleCommon.Inst.Value(buff.Type, valueList[i], false));
				w1 = testTxt.width;
				UIUitls.Set(testTxt, buff.Title);
				w2 = testTxt.width;
			    float result = w1 + w2;
				if (result > tempWidth) {
					tempWidth = result;
				}
			}
			if (idList.Count > 0) {
				armorState.SetSelectedPage("notEmpty");
				buffList.itemRenderer = delegate(int index, GObject obj) {
					var cell = obj as UIBuffDetailItem;
					var buff = config.Config.Inst.UserBuffHash[idList[index]];
					cell.width = tempWidth + 80;
				    UIUitls.Set(cell.buffValue, RoleCommon.Inst.ValueFormat(buff.Type, valueList[index], false));
					UIUitls.Set(cell.buffEffect,buff.Title);
				};
				// Clearing to zero before setting the count makes the list build its cells again
				// from scratch.
				buffList.numItems = 0;
				buffList.numItems = idList.Count;
				buffList.width = tempWidth + 80;
				// For example, 12 buffs give a height of 8*25=200 with touch scrolling on, and 3
				// buffs give 75 with it off.
				var item = idList.Count > 8 ? 8 : idList.Count;
				buffList.scrollPane.touchEffect = idList.Count > 8;
				buffList.height = item * 25;
				// Bounds are refreshed on the list first and then on the popup, so the popup
				// measures the list's new size.
				buffList.EnsureBoundsCorrect();
				EnsureBoundsCorrect();
				return;
			}
			armorState.SetSelectedPage("empty");
			buffList.numItems = 0;
			buffList.width = buffList.initWidth;
			buffList.height = buffList.initHeight;
			buffList.EnsureBoundsCorrect();
			EnsureBoundsCorrect();
		}
	}
}
