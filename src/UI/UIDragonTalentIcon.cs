/*
 * Label that shows a dragon talent image from the DragonTalents folder, keyed by talent id.
 */
namespace UI {
	using FairyGUI;

	public class UIDragonTalentIcon : GLabel
	{
		public UIDragonTalentIcon() {}

		public void InitWithTid(string tid)
		{
			this.icon = UIUitls.IconPath("DragonTalents", tid);
		}

	}
}
