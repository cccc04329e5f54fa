/*
 * Customises FairyGUI buttons built from the resources mapped in CustomBinder. After construction
 * it makes the text outline semi-transparent, and it offers helpers that set the icon from a
 * resource id or a goods id.
 */
using FairyGUI;
using FairyGUI.Utils;
using UI;

namespace UI
{
    public class UIButton : GButton
    {
        public UIButton() : base()
        {

        }

        public override void ConstructFromXML(XML cxml)
        {
            base.ConstructFromXML(cxml);
            var curTextField = this.GetChild("title").asTextField;
            var curColor = curTextField.strokeColor;
            // Only alpha changes and the stroke keeps its RGB, so full-opacity black becomes black
            // at 30%.
            curColor.a = 0.3f;
            curTextField.strokeColor = curColor;

            var objLabel = this.GetChild("label");
            if(objLabel != null)
            {
                var curTextField2 = objLabel.asTextField;
                var curColor2 = curTextField2.strokeColor;
                curColor2.a = 0.3f;
                curTextField2.strokeColor = curColor2;
            }
        }

        public void InitWithResource(string resourceId)
        {
            this.icon = UIUitls.IconPath("BasicResources", resourceId);
        }

        public void InitWithGoods(string gid)
        {
            config.Goods goods = config.Config.Inst.GoodsHash[gid];
            // Goods with an empty Icon fall back to the goods id as the icon name.
            string icon = string.IsNullOrEmpty(goods.Icon) ? gid : goods.Icon;

            this.icon = UIUitls.IconPath("Goods", icon);
        }
    }
}
