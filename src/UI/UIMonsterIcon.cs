/*
 * Label that shows a monster icon from the Monsters folder, with the level number as its title.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI
{
    public class UIMonsterIcon : GLabel
    {
        public UIMonsterIcon() : base()
        {
        }

        public void InitMonster(string mid, int level)
        {
            icon = UIUitls.IconPath("Monsters", mid);
            title = level.ToString();
        }
    }
}
