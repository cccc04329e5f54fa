/*
 * Label that shows a building benefit image by building id, or a generic unlock image.
 */
namespace UI {
	using FairyGUI;

	public class UIBuildBenefitIcon : GLabel
	{
		public UIBuildBenefitIcon() {}

		public void InitWithBid(string bid)
		{
			this.icon = UIUitls.IconPath("BuildingBenefits", bid);
		}

		public void InitWithWord()
		{
			this.icon = UIUitls.IconPath("Others", "unlock");
		}
	}
}
