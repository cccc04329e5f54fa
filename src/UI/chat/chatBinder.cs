/*
 * Maps each chat-package item address to its typed class. This must run before any of these
 * components is created, or their casts to the typed class fail.
 */
namespace UI.chat
{
	public class chatBinder
	{
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0p2135sjgdpwb", typeof(UICheckPlayerPop));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0p2135sjhmik2", typeof(UIChat));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0p2135sjhmik6", typeof(UIChatItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0p2135sjp07d8", typeof(UIEventItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0p2135sjp07d9", typeof(UIMessageItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0p2135sjp07da", typeof(UIUnionRecruitItem));
		}
	}
}
