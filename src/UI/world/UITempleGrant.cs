/*
 * Wraps the TempleGrant asset of the "world" package, exposing its close button, reward list and
 * center group as fields filled in by position once the XML is built.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UITempleGrant : GComponent
	{
		public GButton closeButton;
		public GList rewardList;
		public GGroup center;
		public const string URL = "ui://i60idwkidc8no";

		public static UITempleGrant CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITempleGrant).Namespace);
			return (UITempleGrant)UIPackage.CreateObject("world", "TempleGrant");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices 0 and 1 are left unbound, and the casts depend on the asset's child order.
			closeButton = (GButton)GetChildAt(2);
			rewardList = (GList)GetChildAt(3);
			center = (GGroup)GetChildAt(4);
		}
	}
}
