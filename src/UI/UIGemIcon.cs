/*
 * Label that shows a gem image from the Gems folder, keyed by gem id.
 */
namespace UI {
	using FairyGUI;

	public class UIGemIcon : GLabel
	{
		public UIGemIcon() {}

		public void InitWithGid(string gid)
		{
			var gemCfg = config.Config.Inst.GemHash[gid];

			this.icon = UIUitls.IconPath("Gems", gid);
		}
	}
}
