/*
 * Button that shows a city buff icon from the Citybuffs folder. Its leftTimeControl controller
 * switches between the default icon and a state with a buff-count badge and a countdown title.
 */
using FairyGUI;

namespace UI
{
	public class UICityBufIcon : GButton
	{
		public UICityBufIcon()
		{
		}

		public void InitIcon (string iconId)
		{
			icon = UIUitls.IconPath("Citybuffs", iconId);
		}

		public void SetCityBufDefaultIcon()
		{
			icon = UIUitls.IconPath("Citybuffs", "default");
			GetController("leftTimeControl").SetSelectedPage("no");
		}

		public void SetTip(int bufCount, int leftTime)
		{
			GetController("leftTimeControl").SetSelectedPage("yes");
			var tip = GetChild("tip") as UIRedDot;
			tip.title = bufCount.ToString();
			title = GameUtils.FormatLeftTime(leftTime);
		}

		/// <summary>
		/// Only refreshes the countdown text, so it assumes SetTip has already switched on the time
		/// display.
		/// </summary>
		public void TimeTick(int leftTime)
		{
			title = GameUtils.FormatLeftTime(leftTime);
		}
	}
}
