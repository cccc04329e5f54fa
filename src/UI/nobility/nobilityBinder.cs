/*
 * Registers six nobility UI classes with FairyGUI, so that creating each listed package item URL
 * builds an instance of the matching class. BindAll must run before those items are created, or
 * FairyGUI builds plain components instead.
 */
namespace UI.nobility
{
	public class nobilityBinder
	{
		public nobilityBinder()
		{
		}

		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://mpwycza9b9930", typeof(UIMainNobility));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://mpwycza9b9934", typeof(UINobilityBuffItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://mpwycza9b9935", typeof(UINobilityRequireItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://mpwycza9b9937", typeof(UINobilityItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://mpwycza9oymyk", typeof(UIUpGradeLine));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://mpwycza9u0dkl", typeof(UIBuffPop));
		}
	}
}
