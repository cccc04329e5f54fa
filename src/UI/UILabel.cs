/*
 * A label that, once built from its resource, keeps its title outline colour but sets the outline
 * alpha to 0.25.
 */
namespace UI
{
    public class UILabel : FairyGUI.GLabel
    {
        public UILabel()
            : base()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML cxml)
        {
            base.ConstructFromXML(cxml);
            var curTextField = this.GetChild("title").asTextField;
            var curColor = curTextField.strokeColor;
            curColor.a = 0.25f;
            curTextField.strokeColor = curColor;
        }
    }
}
