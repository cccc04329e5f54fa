/*
 * Chooses a mail-type icon from the MailTypes folder by checking the id against config in order:
 * system mails share "sm_gm", reports use their own Icon or fall back to the id, and any other id
 * is used directly as the icon name. Null or empty ids change nothing.
 */
using UnityEngine;
using FairyGUI;
using config;

namespace UI
{
    public class UIMailTypeIcon : GLabel
    {
        public UIMailTypeIcon() { }

        public void InitWithMailTypeId(string mid)
        {
            if (!string.IsNullOrEmpty(mid))
            {
                if (Config.Inst.SystemMailHash.Contains(mid))
                {
                    this.icon = UIUitls.IconPath("MailTypes", "sm_gm");
                }
                else if (Config.Inst.ReportHash.Contains(mid))
                {
                    Report report = Config.Inst.ReportHash[mid];
                    string icon = string.IsNullOrEmpty(report.Icon) ? mid : report.Icon;
                    this.icon = this.icon = UIUitls.IconPath("MailTypes", icon);
                }else
                {
                    this.icon = UIUitls.IconPath("MailTypes", mid);
                }
            }
        }
    }
}
