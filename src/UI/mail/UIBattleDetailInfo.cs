/*
 * Binds the list, the close button and the centre group of the mail package's BattleDetailInfo
 * component by child position.
 */
namespace UI.mail
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBattleDetailInfo : GComponent
    {
        public GList detailList;
        public GButton closeButton;
        public GGroup center;
        public const string URL = "ui://8r791umben5z1l";

        /// <summary>
        /// Adds the mail package before creating the object, so the component resource can be
        /// found.
        /// </summary>
        public static UIBattleDetailInfo CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIBattleDetailInfo).Namespace);
            return (UIBattleDetailInfo) UIPackage.CreateObject("mail", "BattleDetailInfo");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.detailList = (GList) base.GetChildAt(2);
            this.closeButton = (GButton) base.GetChildAt(3);
            this.center = (GGroup) base.GetChildAt(4);
        }
    }
}
