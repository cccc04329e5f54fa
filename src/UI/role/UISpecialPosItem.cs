/*
 * Panel with a ransom section and a bounty section. Each section has its own state controller, a
 * value text, an action button and a tips label. CreateInstance and ConstructFromXML only build
 * the object and bind widgets by child index.
 */
using data;
using manager;
using FairyGUI;

namespace UI.role
{
	public class UISpecialPosItem : GComponent
	{
		public Controller ransomState;
		public Controller bountyState;
		public GTextField ransomTxt;
		public GButton payRansomButton;
		public GLabel ransomTipsButton;
		public GTextField rewardsTxt;
		public GButton addRewardsButton;
		public GLabel bountyTipsButton;

		public const string URL = "ui://bwkihyt8h0wx3l";

		public UISpecialPosItem() { }

		public static UISpecialPosItem CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UISpecialPosItem).Namespace);
			return (UISpecialPosItem)UIPackage.CreateObject("role", "SpecialPosItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller 0 drives the ransom section and controller 1 the bounty section.
			ransomState = GetControllerAt(0);
			bountyState = GetControllerAt(1);
			ransomTxt = (GTextField)GetChildAt(1);
			payRansomButton = (GButton)GetChildAt(2);
			ransomTipsButton = (GLabel)GetChildAt(3);
			rewardsTxt = (GTextField)GetChildAt(6);
			addRewardsButton = (GButton)GetChildAt(7);
			bountyTipsButton = (GLabel)GetChildAt(8);
		}
	}
}
