/*
 * A reward cell for the castle upgrade list. Depending on whether the id is in SoldierHash, it
 * shows either a soldier icon with a "+N" count or a generic thing reward. ConstructFromXML binds
 * the controller and three children by position, so InitWithData depends on that binding. Tid
 * keeps the id so CastleUpgradeView's click handler can open the matching info popup.
 */
namespace UI.castle
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UI.components;
    
    /// <summary>
    /// UICastleRewardItem.
    /// </summary>
    public class UICastleRewardItem : GButton
    {
        /// <summary>
        /// Set by InitWithData and read by CastleUpgradeView when the cell is clicked.
        /// </summary>
        public string Tid;

        public Controller typeState;
        public GButton reward;
        public GLabel soldier;
        public GTextField num;

        public const string URL = "ui://dgb1cygilmpi2i";

        public UICastleRewardItem()
        {
        }

        public void InitWithData(string tid, int num)
        {
            Tid = tid;

            // Soldier ids switch to the "soldier" page and show the count with a plus sign, for
            // example 5 becomes "+5". Any other id uses the "thing" page.
            if (config.Config.Inst.SoldierHash.Contains(tid))
			{
                typeState.SetSelectedPage("soldier");
				(soldier as UISoldierIcon).InitWithSid(tid);

				UIUitls.Set(this.num, "+" + num);
			}
			else
			{
                typeState.SetSelectedPage("thing");

				var thing = reward as UICommonReward;

                // 设置标题为白色文本，字体大小22
                thing.SetTitleStyle(TITLE_STYLE.STYLE_WHITE, 22);
                // Moves the title up by 16 units, after the style is applied and before
                // InitWithData runs.
                thing.SetTitleOffsetY(-16);

				thing.InitWithData(tid, num, false, new ThingStyle(STYLE.BORDER_BOTTOM, STYLE.BORDER_BOTTOM));
			}
        }

		public static UICastleRewardItem CreateInstance()
		{
			// Registers the package named after this namespace before the object is created from
			// the "castle" package.
			manager.UIManager.Inst.AddPackage(typeof(UICastleRewardItem).Namespace);
			return (UICastleRewardItem)UIPackage.CreateObject("castle", "CastleRewardItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

            // Children are bound by position 0, 1 and 2. If the layout order changes, these casts
            // break.
            typeState = GetControllerAt(0);
            reward = (GButton)GetChildAt(0);
            soldier = (GLabel)GetChildAt(1);
            num = (GTextField)GetChildAt(2);
		}
    }
}
