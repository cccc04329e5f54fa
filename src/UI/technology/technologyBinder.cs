/*
 * Maps each technology component URL to its class so FairyGUI builds these types. BindAll must run
 * before any CreateInstance cast in this package.
 */
using FairyGUI;

namespace UI.technology
{
	public class technologyBinder
	{
		/// <summary>
		/// Each URL here matches the URL constant of the class it names.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension("ui://v1cs421mcww1i", typeof(UITechnologyTree));
			UIObjectFactory.SetPackageItemExtension("ui://v1cs421mg47wq", typeof(UITechnologyResearch));
			UIObjectFactory.SetPackageItemExtension("ui://v1cs421mg47wr", typeof(UIConditionItem));
			UIObjectFactory.SetPackageItemExtension("ui://v1cs421mrqpph", typeof(UITechnologyType));
			UIObjectFactory.SetPackageItemExtension("ui://v1cs421mu06wt", typeof(UITechnology));
			UIObjectFactory.SetPackageItemExtension("ui://v1cs421mvl3zm", typeof(UITechnologyItem));
		}
	}
}
