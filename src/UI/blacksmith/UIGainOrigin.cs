/*
 * Binds a blacksmith panel's two controllers, close button and goods list to fields after FairyGUI
 * builds it from the package.
 */
using FairyGUI;

namespace UI.blacksmith
{
	public class UIGainOrigin: GComponent
	{
		public Controller typeControl;
		public Controller empty;
		public GButton closeButton;
		public GList goodsList;
		public const string URL = "ui://tvbo9qu4kmsf3j";

		public static UIGainOrigin CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIGainOrigin).Namespace);
			return (UIGainOrigin)UIPackage.CreateObject("blacksmith","GainOrigin");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			typeControl = GetControllerAt(0);
			empty = GetControllerAt(1);
			// Child indexes follow the editor's display order, and children 0, 1, 3 and 4 are left
			// unbound.
			closeButton = (GButton)GetChildAt(2);
			goodsList = (GList)GetChildAt(5);
		}
	}
}
