/*
 * Registers the three hospital package item URLs with their classes; BindAll must run before any
 * of them is created so the CreateInstance casts succeed.
 */
using FairyGUI;
using UI;

namespace UI.hospital
{
	public class hospitalBinder
	{
		public hospitalBinder()
		{
		}
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(UI.hospital.UIWoundedItem.URL, typeof(UI.hospital.UIWoundedItem));
			UIObjectFactory.SetPackageItemExtension(UI.hospital.UIDismissSoldiers.URL, typeof(UI.hospital.UIDismissSoldiers));
			UIObjectFactory.SetPackageItemExtension(UI.hospital.UIHeal.URL, typeof(UI.hospital.UIHeal));
		}
	}
}
