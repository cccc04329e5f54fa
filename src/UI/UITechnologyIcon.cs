/*
 * Shows a technology icon, using the config Icon name or the id when that is empty, and sets the
 * title to IconLabel, or to empty text when it is null.
 */
using UnityEngine;
using FairyGUI;
using config;

namespace UI
{
    public class UITechnologyIcon : GLabel
    {
        public UITechnologyIcon() { }

        public void InitWithTid(string tid)
        {
            Technology tech = Config.Inst.TechnologyHash[tid];
            string iconTid = string.IsNullOrEmpty(tech.Icon) ? tid : tech.Icon;
            this.icon = UIUitls.IconPath("Technologys", iconTid);
            this.title = tech.IconLabel ?? string.Empty;
        }
    }
}
