/*
 * Fills one VIP level row: InitData shows the level number, picks the controller page by comparing
 * it with the user's VIP level, and renders one numbered reward line per description.
 */
using System.Collections.Generic;
using data;
using FairyGUI;
using FairyGUI.Utils;

namespace UI.vip
{
	public class UIVipItem : GComponent
	{
		public Controller vipState;
		public GList rewardList;
		public GTextField vipNum;
		public const string URL = "ui://b4m2ln7sbq8uf";

		public static UIVipItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIVipItem).Namespace);
			return (UIVipItem)UIPackage.CreateObject("vip", "VipItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			vipState = GetControllerAt(0);
			rewardList = (GList)GetChildAt(0);
			vipNum = (GTextField)GetChildAt(3);
		}

		public void InitData(int _index, List<Describe> descList)
		{
			UIUitls.Set(vipNum, _index);
            // Levels up to the user's own count as reached: with vipLevel 3, rows 1 to 3 show
            // "yes" and row 4 shows "no".
            if (Data.Inst.User.vipLevel >= _index)
            {
				vipState.SetSelectedPage("yes");
			}
			else
            {
				vipState.SetSelectedPage("no");
			}

            #region 奖励初始化
            // The renderer is set before numItems because setting numItems renders the items;
            // lines are numbered from 1, so index 0 gets "1." before its text.
            rewardList.itemRenderer = delegate (int index, GObject obj)
            {
                UIvipDetailItem item = obj as UIvipDetailItem;
                item.colorState.selectedPage = descList[index].color;
                UIUitls.Set(item.rewardTxt, (index + 1) + "."+descList[index].desc);
            };
            rewardList.numItems = descList.Count;
			rewardList.ResizeToFit(descList.Count);
			rewardList.EnsureBoundsCorrect();
            #endregion

			// The row's own bounds are refreshed after the list resizes, so its size includes the
			// new list height.
			this.EnsureBoundsCorrect();
		}

	}
}
