/*
 * A reward cell for system mails, with an icon label and an amount text; UISystemContent fills one
 * cell per award.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.mail
{
    public class UISysRewardItem : GComponent
    {
        public GLabel rewardIcon;
        public GTextField num;
        public const string URL = "ui://8r791umbjy8e3p";
        /// <summary>
        /// Set by UISystemContent's list renderer to the award's tid; nothing here fills it.
        /// </summary>
        public string thingId;

        public UISysRewardItem()
        {
        }

        public static UISysRewardItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UISysRewardItem).Namespace);
            return (UISysRewardItem) UIPackage.CreateObject("mail", "SysRewardItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.rewardIcon = (GLabel) this.GetChildAt(0);
            this.num = (GTextField) this.GetChildAt(1);
        }
    }
}
