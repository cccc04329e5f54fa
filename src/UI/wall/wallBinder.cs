/*
 * Registers the two wall classes against their URLs so package creation yields them before any
 * cast.
 */
using FairyGUI;

namespace UI.wall
{
	public class wallBinder
	{
		public wallBinder()
		{
		}

		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(UIDiamondRepair.URL, typeof(UIDiamondRepair));
			UIObjectFactory.SetPackageItemExtension(UIWallDefence.URL, typeof(UIWallDefence));
		}
	}
}
