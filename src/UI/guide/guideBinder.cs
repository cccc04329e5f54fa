/*
 * Registers all seven guide classes with FairyGUI by their URL constants. It must run before any
 * guide item is created, because the layer and dialog classes cast their children to UIGuideMask,
 * UIIntroduceMask and UIClickContinueTip.
 */
using UnityEngine;
using FairyGUI;

namespace UI.guide
{
	public class guideBinder
	{
		public guideBinder()
		{
		}

		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(UIGameStoryLine.URL, typeof(UIGameStoryLine));
			UIObjectFactory.SetPackageItemExtension(UIGuideMask.URL, typeof(UIGuideMask));
			UIObjectFactory.SetPackageItemExtension(UIClickContinueTip.URL, typeof(UIClickContinueTip));
			UIObjectFactory.SetPackageItemExtension(UIGuideLayer.URL, typeof(UIGuideLayer));
			UIObjectFactory.SetPackageItemExtension(UIIntroduceLayer.URL, typeof(UIIntroduceLayer));
			UIObjectFactory.SetPackageItemExtension(UIIntroduceMask.URL, typeof(UIIntroduceMask));
			UIObjectFactory.SetPackageItemExtension(UIDefaultNpcDialog.URL, typeof(UIDefaultNpcDialog));
		}
	}
}
