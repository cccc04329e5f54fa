/*
 * A GLabel subclass from the blacksmith package whose first controller is bound to typeControl
 * after the base construction runs.
 */
using FairyGUI;

namespace UI.blacksmith
{
	public class UIStoreDefaultItem: GLabel
	{
		public Controller typeControl;
		public const string URL = "ui://tvbo9qu4qy6j27";

		public static UIStoreDefaultItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIStoreDefaultItem).Namespace);
			return (UIStoreDefaultItem)UIPackage.CreateObject("blacksmith","StoreDefaultItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			typeControl = GetControllerAt(0);
		}
	}
}
