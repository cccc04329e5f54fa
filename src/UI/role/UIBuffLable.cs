/*
 * Wraps the role package's BuffLable component. Its first controller is bound to colorState and
 * its first two children to the buff name and value fields.
 */
namespace UI.role {
	using FairyGUI;
	public class UIBuffLable : FairyGUI.GComponent {
		public FairyGUI.Controller colorState;
		public FairyGUI.GTextField buffName;
		public FairyGUI.GTextField buffValue;
		public const string URL = "ui://bwkihyt8yn3p2a";

		public UIBuffLable() {
		}
		public static UIBuffLable CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIBuffLable).Namespace);
			return (UIBuffLable)UIPackage.CreateObject("role", "BuffLable");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			// All three bindings are positional, so reordering the package's children breaks the
			// casts.
			this.colorState = this.GetControllerAt(0);
			this.buffName = (FairyGUI.GTextField)this.GetChildAt(0);
			this.buffValue = (FairyGUI.GTextField)this.GetChildAt(1);
		}
	}
}
