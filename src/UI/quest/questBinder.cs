/*
 * Registers the listed quest-package item URLs with UIObjectFactory, so that FairyGUI creates each
 * item as its matching C# subclass instead of a plain component.
 */
namespace UI.quest {
	using FairyGUI;

	public class questBinder {
		/// <summary>
		/// Must run before any of these items is created: objects built earlier stay plain FairyGUI
		/// types, and casts to these classes would throw.
		/// </summary>
		public static void BindAll() {
			UIObjectFactory.SetPackageItemExtension("ui://ndmxnd8tmfgv15", typeof(UIAdvRewardItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndmxnd8tnqie1", typeof(UIMainQuest));
			UIObjectFactory.SetPackageItemExtension("ui://ndmxnd8tnqie3", typeof(UIRewardItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndmxnd8tnqie4", typeof(UILordQuestItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndmxnd8tnqie5", typeof(UILordQuestDetailItem));
			UIObjectFactory.SetPackageItemExtension(UITabTitle.URL, typeof(UITabTitle));
			UIObjectFactory.SetPackageItemExtension(UISpecialPosItem.URL, typeof(UISpecialPosItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndmxnd8twpf09", typeof(UICDQuestItem));
		}
	}
}
