/*
 * Typed wrapper for the quest package's TabTitle button. After FairyGUI builds it from XML, the
 * second controller and the fourth and fifth children are bound to fields for the dot, number and
 * mark tips.
 */
namespace UI.quest {
	using FairyGUI;
	public class UITabTitle : FairyGUI.GButton {
		public FairyGUI.Controller dotTipControl;
		public FairyGUI.GLabel numberTip;
		public FairyGUI.GLabel markTip;
		public const string URL = "ui://ndmxnd8tnqie6";

		public UITabTitle() {
		}
		public static UITabTitle CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UITabTitle).Namespace);
			return (UITabTitle)UIPackage.CreateObject("quest", "TabTitle");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.dotTipControl = this.GetControllerAt(1);
			this.numberTip = (FairyGUI.GLabel)this.GetChildAt(3);
			this.markTip = (FairyGUI.GLabel)this.GetChildAt(4);
		}
	}
}
