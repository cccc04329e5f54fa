/*
 * One reward entry: a reward button and a count label. InitData fills the button through
 * UICommonReward and writes the count next to it.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UI.components;
using UnityEngine;

namespace UI.main
{
	public class UIRewardItem : GComponent
	{
		public GButton reward;
		public GTextField numberLabel;
		public const string URL = "ui://cw6b9otjcex58t";

		public UIRewardItem()
		{
		}
		public static UIRewardItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRewardItem).Namespace);
			return (UIRewardItem)(UIPackage.CreateObject("main", "RewardItem"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);
			
			// The reward child is later cast to UICommonReward in InitData, so the package's child
			// 0 must be of that type.
			reward = (GButton)GetChildAt(0);
			numberLabel = (GTextField)GetChildAt(1);
		}

	    /// <summary>
	    /// Fills the reward button with the item id and amount, using the style passed here as a
	    /// ThingStyle.
	    /// </summary>
	    public void InitData(string tid, int num, string page = "")
	    {
	        (this.reward as UICommonReward).InitWithData(tid, num, false, new ThingStyle(STYLE.BORDER, STYLE.NO_BORDER_BOTTOM));
            // The label shows a × sign followed by num as formatted by
            // GameUtils.FormatThousandNumber.
            UIUitls.Set(numberLabel, "×" + GameUtils.FormatThousandNumber(num));
	    }
	}
}
