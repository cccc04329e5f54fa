/*
 * Shows a talent icon, using the config Icon name or the id when that is empty, and sets the title
 * to IconLabel, or to empty text when it is null.
 */
using UnityEngine;
using FairyGUI;
using config;

namespace UI
{
    public class UITelentIcon : GLabel
    {
        public UITelentIcon() { }

        public void InitWithTid(string tid)
        {
            Talent talent= Config.Inst.TalentHash[tid];
            string iconTid = string.IsNullOrEmpty(talent.Icon) ? tid : talent.Icon;
            this.icon = UIUitls.IconPath("Talents", iconTid);
            this.title = talent.IconLabel ?? string.Empty;
        }
    }
}
