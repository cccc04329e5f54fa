using FairyGUI;
using FairyGUI.Utils;

namespace UI.mail
{
	/// <summary>
	/// Shows a report header image chosen by a MailTitleJpg value, with an optional replay button.
	/// </summary>
	public class UIImageInfoItem : GComponent
	{
		public GLoader backImg;
		public GButton replayButton;
		public const string URL = "ui://8r791umbihye2n";

		/// <summary>
		/// Ensures the button sound is registered only on the first SetType call, even when the
		/// item is reused.
		/// </summary>
		bool _inited;
		public static UIImageInfoItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIImageInfoItem).Namespace);
			return (UIImageInfoItem)UIPackage.CreateObject("mail", "ImageInfoItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			backImg = (GLoader)GetChildAt(0);
			replayButton = (GButton)GetChildAt(1);
		}

        public void SetType(MailTitleJpg jpg, bool showReplay)
        {
            // The enum name is lowercased and used as the jpg name under "report".
            backImg.icon = UIUitls.LoadJpg("report", jpg.ToString().ToLower());
            replayButton.visible = showReplay;

            if (!_inited)
            {
                MusicUtils.SetButtonSound(replayButton, "start_march", false);
                _inited = true;
            }
        }

        public void HideReplayButton()
        {
            replayButton.visible = false;
        }
	}
}
