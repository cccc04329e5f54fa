/*
 * Label whose icon is set by id from the ActRules icon folder.
 */
using FairyGUI;

namespace UI
{
	public class UIEventRuleIcon : GLabel
	{
		public UIEventRuleIcon()
		{
		}

		public void InitWithRule (string iconId)
		{
			icon = UIUitls.IconPath("ActRules", iconId);
		}
	}
}
