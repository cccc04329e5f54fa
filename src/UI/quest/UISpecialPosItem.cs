/*
 * Wraps the quest package's SpecialPosItem component and exposes its first controller and first
 * child as typed fields once FairyGUI has built it from XML.
 */
namespace UI.quest {
	using FairyGUI;
	public class UISpecialPosItem : FairyGUI.GComponent {
		public FairyGUI.Controller PageState;
		public FairyGUI.GButton infoButton;
		/// <summary>
		/// questBinder registers this URL so that FairyGUI builds this item as this class.
		/// </summary>
		public const string URL = "ui://ndmxnd8tpryx19";

		public UISpecialPosItem() {
		}
		public static UISpecialPosItem CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UISpecialPosItem).Namespace);
			return (UISpecialPosItem)UIPackage.CreateObject("quest", "SpecialPosItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.PageState = this.GetControllerAt(0);
			// The cast throws if the first child is not a button.
			this.infoButton = (FairyGUI.GButton)this.GetChildAt(0);
		}
	}
}
