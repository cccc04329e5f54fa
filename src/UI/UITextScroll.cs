/*
 * Shows one line of text. When the text is wider than the label, it scrolls through the scrollTran
 * transition; shorter text is centered and stays still. Setting SText to a new value stops any
 * running scroll and starts again, while setting the same value does nothing.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;


namespace UI
{
	public class UITextScroll : GLabel
	{
		private Transition scrollTrans;
       
        private GTextField titleObj;
		

		private string _stext;

		public UITextScroll()
		{
           
        }

		public override void ConstructFromXML(XML cxml)
		{
			base.ConstructFromXML(cxml);
			scrollTrans = GetTransition("scrollTran");
            titleObj = GetChild("title").asTextField;
        }

		public string SText
		{
			get { return _stext; }
			set {
				if (_stext != value)
				{
					_stext = value;
					titleObj.text = value;

					if (scrollTrans.playing)
						scrollTrans.Stop();

					CustomPlay();
				}
			}
		}

        private void CustomPlay()
        {

            float toWidth = titleObj.actualWidth;
            if (toWidth > width)
            {
                scrollTrans.SetValue("start", this.width, 0);
                // A label width of 200 and a text width of 500 give a start of 200, an end of -400
                // and an offset of 600. The duration is then 600/28, about 21.4 seconds, a steady
                // 28 units per second.
                scrollTrans.SetValue("end", this.width / 2 - toWidth, 0);

                float offset = Mathf.Abs(this.width / 2 - toWidth - this.width);
                scrollTrans.SetDuration("start", offset / 28);
                scrollTrans.Play();
            }
            else
            {
                // Centers the text horizontally and keeps it at y 0.
                titleObj.SetXY((this.width - toWidth) / 2, 0);
                if (scrollTrans.playing)
                    scrollTrans.Stop();
            }
        }
	}
}
