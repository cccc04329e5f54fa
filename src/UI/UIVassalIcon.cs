/*
 * Label whose icon is set by id from the Vassals icon folder.
 */
using FairyGUI;

namespace UI
{
	public class UIVassalIcon : GLabel
	{
		public UIVassalIcon()
		{
		}

		public void InitWithVassal(string vid)
		{
			icon = UIUitls.IconPath("Vassals", vid);
		}
	}
}
