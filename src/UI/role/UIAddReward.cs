/*
 * Typed wrapper for the role package's AddReward component. CreateInstance registers the package
 * through UIManager and builds the object. FairyGUI then calls ConstructFromXML, which binds
 * buttons, a label, a text field and a group to fields by child index.
 */
namespace UI.role {
	using FairyGUI;
	public class UIAddReward : FairyGUI.GComponent {
		public FairyGUI.GButton closeButton;
		public FairyGUI.GButton confirnButton;
		public FairyGUI.GButton reduceButton;
		public FairyGUI.GButton addButton;
		public FairyGUI.GLabel addRewardTxt;
		public FairyGUI.GTextField bountyBefore;
		public FairyGUI.GGroup center;
		public const string URL = "ui://bwkihyt8o9k5y";

		public UIAddReward() {
		}
		public static UIAddReward CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIAddReward).Namespace);
			return (UIAddReward)UIPackage.CreateObject("role", "AddReward");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			// Indices skip children that have no field. They must match the package's child order,
			// or the direct casts throw.
			this.closeButton = (FairyGUI.GButton)this.GetChildAt(2);
			this.confirnButton = (FairyGUI.GButton)this.GetChildAt(3);
			this.reduceButton = (FairyGUI.GButton)this.GetChildAt(7);
			this.addButton = (FairyGUI.GButton)this.GetChildAt(8);
			this.addRewardTxt = (FairyGUI.GLabel)this.GetChildAt(9);
			this.bountyBefore = (FairyGUI.GTextField)this.GetChildAt(11);
			this.center = (FairyGUI.GGroup)this.GetChildAt(13);
		}
	}
}
