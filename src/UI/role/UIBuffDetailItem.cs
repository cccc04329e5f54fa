/*
 * Buff row cell with a color controller and text fields for the effect and the value.
 * UIArmorPopup's renderer casts its list cells to this type, sets their width and fills both
 * texts.
 */
namespace UI.role {
	using FairyGUI;
	public class UIBuffDetailItem : FairyGUI.GComponent {
		public FairyGUI.Controller colorState;
		public FairyGUI.GTextField buffEffect;
		public FairyGUI.GTextField buffValue;
		public const string URL = "ui://bwkihyt8o9k5r";

		public UIBuffDetailItem() {
		}
		public static UIBuffDetailItem CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIBuffDetailItem).Namespace);
			return (UIBuffDetailItem)UIPackage.CreateObject("role", "BuffDetailItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.colorState = this.GetControllerAt(0);
			this.buffEffect = (FairyGUI.GTextField)this.GetChildAt(0);
			this.buffValue = (FairyGUI.GTextField)this.GetChildAt(1);
		}
	}
}
