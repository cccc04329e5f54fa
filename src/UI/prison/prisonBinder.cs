/*
 * Registers the six prison classes with FairyGUI under each class's own URL constant. This lets
 * the CreateInstance casts and the UIInprisonCom child cast in UICaptiveDetail succeed. BindAll
 * must run before any of them is created.
 */
namespace UI.prison
{
	public class prisonBinder
	{
		public prisonBinder()
		{
		}

		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIPrisoner.URL, typeof(UIPrisoner));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIPrisonerItem.URL, typeof(UIPrisonerItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UICaptiveDetail.URL, typeof(UICaptiveDetail));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UISetRansom.URL, typeof(UISetRansom));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIInprisonCom.URL, typeof(UIInprisonCom));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UILockFigure.URL, typeof(UILockFigure));
		}
	}
}
