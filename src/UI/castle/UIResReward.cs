/*
 * A grid cell showing a resource icon and amount for one CastleUpgradeAward. ConstructFromXML
 * binds the two children by position. InitRes styles the amount text with a black 2-unit stroke
 * and bold font, then sets the value and the resource icon.
 */
namespace UI.castle
{
	using FairyGUI;
    using FairyGUI.Utils;
	using config;

    /// <summary>
    /// UIResReward.
    /// </summary>
	public class UIResReward : GComponent
	{
        public GLabel resIcon;
        public GLabel valueTxt;
        
		public const string URL = "ui://dgb1cygiapae2c";

		public UIResReward()
		{
		}
		
        public void InitRes(CastleUpgradeAward award)
		{
            SetStrokColor();
			UIUitls.Set(valueTxt, award.ThingNumber);
            (resIcon as UIResourceIcon).InitWithRid(award.ThingId);
		}
		
        private void SetStrokColor()
        {
            // Styles the "title" text field inside valueTxt, so that child must exist in the
            // label.
            var field = valueTxt.GetChild("title").asTextField;
            field.stroke = 2;
            field.strokeColor = new UnityEngine.Color(0, 0, 0);
            field.textFormat.bold = true;
        }
        
		public static UIResReward CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIResReward).Namespace);
			return (UIResReward)UIPackage.CreateObject("castle", "ResReward");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

            // Children are bound by position: the icon at 0 and the value at 1.
            resIcon = (GLabel)GetChildAt(0);
            valueTxt = (GLabel)GetChildAt(1);
		}
	}
}
