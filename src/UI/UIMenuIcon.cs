/*
 * Menu button that takes its icon and title from the menu config, with a number text and an
 * optional tip loader. ConstructFromXML must bind the number text before InitWithMenu runs,
 * because InitWithMenu writes it without a null check.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI
{
    public class UIMenuIcon : GButton
    {
        public string menuId = string.Empty;
        private GTextField numberText;

        public UIMenuIcon() : base()
        {
        }

        public override void ConstructFromXML(XML cxml)
        {
            base.ConstructFromXML(cxml);
            numberText = GetChild("number").asTextField;
        }

        public void InitWithMenu(string menuId)
        {
            this.menuId = menuId;
            icon = UIUitls.IconPath("Menus", menuId);
            title = config.Config.Inst.MenuHash[menuId].Name;
            // Initialisation clears the number and hides the tip, so both stay empty until
            // RefreshNumber or SetTipIcon is called.
            numberText.text = string.Empty;

            HideTipIcon();
        }

        public void ChangeGoodsIcon(string gid)
        {
            // Only the icon changes, to one from the Goods folder; menuId and title are kept.
            icon = UIUitls.IconPath("Goods", gid);
        }

        public void ChangeMenuIcon(string iconName)
        {
            icon = UIUitls.IconPath("Menus", iconName);
        }

        public void RefreshNumber(int number)
        {
            if (numberText != null)
            {
                numberText.text = GameUtils.FormatNumber(number);
            }
        }

        private void HideTipIcon()
        {
            GetChild("effectIconTip").asLoader.visible = false;
        }

        public void SetTipIcon(string url)
        {
            GetChild("effectIconTip").asLoader.url = url;
            GetChild("effectIconTip").asLoader.visible = true;
        }
    }
}
