/*
 * Maps each resource URL of the mass package to its C# component class, so that FairyGUI creates
 * these classes when it builds those items. BindAll must run before any item is created, since
 * CreateInstance casts its result to the bound type.
 */
namespace UI.mass
{
	public class massBinder
	{
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://acuy146acsay0", typeof(UIMass));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://acuy146acsay1", typeof(UIAssistDefenceItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://acuy146acsay2", typeof(UIRallyAttckItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://acuy146acsay3", typeof(UIRallyDetail));
			// This URL equals UIRallyTroopItem.URL; the two must stay in step.
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://acuy146acsay5", typeof(UIRallyTroopItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://acuy146acsay6", typeof(UIAssistDetail));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://acuy146arh9u7", typeof(UIRallyTimeChoose));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://acuy146azbx1r", typeof(UITroopsInfoItem));
		}
	}
}
