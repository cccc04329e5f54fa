/*
 * Shows one reward as an item icon with a count, and keeps the item tid in a public field for
 * callers.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.union
{
	public class UIRewardItem : GComponent
	{
		public GLabel reward;
		public GTextField num;

		public const string URL = "ui://ndxf9vu1fgge70";

        public string tid;

		public static UIRewardItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRewardItem).Namespace);
            return (UIRewardItem)UIPackage.CreateObject("union", "RewardItem");
        }

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			this.reward = (GLabel)this.GetChildAt(0);
			this.num = (GTextField)this.GetChildAt(1);
		}

	    /// <summary>
	    /// reward must be a UIThingIcon for the cast to work. The count gets a "×" prefix, so 5
	    /// shows as "×5".
	    /// </summary>
	    public void InitData(string tid,int num)
	    {
	        this.tid = tid;
	        (this.reward as UIThingIcon).InitWithTid(tid);
	        UIUitls.Set(this.num, "×"+num);
	    }
	}
}
