/*
 * A tab button that, after construction from its resource, assigns the "click_tab" sound through
 * MusicUtils.
 */
using FairyGUI;
using FairyGUI.Utils;
using UI;

namespace UI
{
    /// <summary>
    /// 自定义tab按钮类
    /// </summary>
    public class UITabButton : GButton
    {
        public UITabButton() : base()
        {

        }

        public override void ConstructFromXML(XML cxml)
        {
            base.ConstructFromXML(cxml);
            MusicUtils.SetButtonSound(this, "click_tab", false);
        }
    }
}
