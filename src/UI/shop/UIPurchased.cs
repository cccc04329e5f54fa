/*
 * Gives the shop package's Purchased component typed fields, filled in ConstructFromXML from child
 * positions once the base class has built the children.
 */
namespace UI.shop
{
	public class UIPurchased: FairyGUI.GComponent
	{
		public FairyGUI.GLabel title;
		public FairyGUI.GList rewardList;
		public FairyGUI.GTextField diamondCount;
		public FairyGUI.GLoader diamond;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GGroup center;
		public const string URL = "ui://r4r6f6exte23v";

		public static UIPurchased CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIPurchased).Namespace);
			return ((UIPurchased)(FairyGUI.UIPackage.CreateObject("shop", "Purchased")));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices follow the child order in the package layout. Unlisted positions such as 3
			// and 5 stay unbound, and reordering the layout makes these casts throw.
			this.title = (FairyGUI.GLabel)(this.GetChildAt(2));
			this.rewardList = (FairyGUI.GList)(this.GetChildAt(4));
			this.diamondCount = (FairyGUI.GTextField)(this.GetChildAt(6));
			this.diamond = (FairyGUI.GLoader)(this.GetChildAt(7));
			this.closeButton = (FairyGUI.GButton)(this.GetChildAt(10));
			this.center = (FairyGUI.GGroup)(this.GetChildAt(11));
		}
	}
}
