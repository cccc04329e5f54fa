/*
 * Binds the mail package's "ReinforcePlayerItem" component: a player name text, a face icon label
 * and one controller for the row's state, looked up by index after the component is built from
 * XML.
 */
using FairyGUI;
using manager;

namespace UI.mail
{
    public class UIReinforcePlayerItem : GComponent
    {
        public Controller playerState;
        public GTextField userNameTxt;
        public GLabel faceIcon;
        public const string URL = "ui://8r791umben5z18";

        public UIReinforcePlayerItem()
        {
        }

        public static UIReinforcePlayerItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIReinforcePlayerItem).Namespace);
            return (UIReinforcePlayerItem)UIPackage.CreateObject("mail", "ReinforcePlayerItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller index 0 is the only controller this class binds.
            playerState = GetControllerAt(0);
            userNameTxt = (GTextField)GetChildAt(0);
            faceIcon = (GLabel)GetChildAt(1);
        }
    }
}
