/*
 * Thin wrapper for the role package's HeroModelCom that exposes its first child as heroModel.
 * UIMainRole binds one of these as its heroImage child.
 */
namespace UI.role {
	using FairyGUI;
	public class UIHeroModelCom : FairyGUI.GComponent {
		public FairyGUI.GComponent heroModel;
		public const string URL = "ui://bwkihyt8qo723u";

		public UIHeroModelCom() {
		}
		public static UIHeroModelCom CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIHeroModelCom).Namespace);
			return (UIHeroModelCom)UIPackage.CreateObject("role", "HeroModelCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.heroModel = (FairyGUI.GComponent)this.GetChildAt(0);
		}
	}
}
