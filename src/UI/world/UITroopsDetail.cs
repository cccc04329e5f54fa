/*
 * Binds the TroopsDetail asset of the "world" package. It exposes the title, close button, hero
 * and dragon buttons, a total-troops label, a soldier list and the center group, all fetched by
 * child index.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UITroopsDetail : GComponent
	{
		public GLabel dialogTitleLabel;
		public GButton closeButton;
		public GButton heroItem;
		public GButton dragonItem;
		public GTextField sumTroopsLabel;
		public GList soldierList;
		public GGroup center;
		public const string URL = "ui://i60idwkihyqe3";

		public static UITroopsDetail CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITroopsDetail).Namespace);
			return (UITroopsDetail)UIPackage.CreateObject("world", "TroopsDetail");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			dialogTitleLabel = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			// Indices 0, 3, 6 and 7 are unbound, and reordering the asset's children breaks these
			// casts.
			heroItem = (GButton)GetChildAt(4);
			dragonItem = (GButton)GetChildAt(5);
			sumTroopsLabel = (GTextField)GetChildAt(8);
			soldierList = (GList)GetChildAt(9);
			center = (GGroup)GetChildAt(10);
		}
	}
}
