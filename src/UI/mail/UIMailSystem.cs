/*
 * Binds the mailbox window layout to typed fields: five controllers, the tab and action buttons,
 * the mail list, the title, time and sender texts, and the content panels for personal mail,
 * system mail, merged reports, hunt, battle and scout reports. CreateInstance loads the mail
 * package and builds the MailSystem component, and ConstructFromXML fills the fields as it is
 * built. It holds no behaviour of its own; callers drive these fields.
 */
using UnityEngine;using FairyGUI;using manager;using nornera.proto;using System;using System.Collections.Generic;
using UI.components;

namespace UI.mail
{
    public class UIMailSystem : FairyGUI.GComponent
    {
        public Controller tabState;
        public Controller checkState;
        public Controller mailType;
        public Controller emptyState;
        public Controller markButtonState;
        public GButton closeButton;
        public UITabTitle_mail markButton;
        public UITabTitle_mail reportButton;
        public UITabTitle_mail mailButton;
        public UITabTitle_mail systemButton;
        public GButton writeMailButton;
        public GButton managerButton;
        public GButton selectAllButton;
        public GButton deleteAllButton;
        public UIMailContent mailContent;
        public UISystemContent systemContent;
        public UIMergeContent mergeContent;
        public UIMonsterBattleContent huntContent;
        public GTextField mailTime;
        public UIBattleReportContent battleContent;
        public GButton readAllButton;
        public GTextField fromInfo;
        /// <summary>
        /// The mailbox list of entries, separate from the message list inside mailContent.
        /// </summary>
        public GList mailList;
        public UIScoutContent scoutContent;
        public GTextField mailTitle;
        public GButton shareButton;
        public GButton deleteButton;
        public GButton markLittleButton;
        public GGroup center;
        public const string URL = "ui://8r791umbj0vd1";

        public static UIMailSystem CreateInstance()
        {
            // The package must be registered before CreateObject can find MailSystem in it.
            UIManager.Inst.AddPackage(typeof(UIMailSystem).Namespace);
            return (UIMailSystem)FairyGUI.UIPackage.CreateObject("mail", "MailSystem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // Base construction builds the children first, so the lookups below find them.
            base.ConstructFromXML(xml);

            // Controllers and children are fetched by position; unbound indices are children with
            // no field, and a layout change that moves a child makes its cast throw
            // InvalidCastException.
            tabState = this.GetControllerAt(0);
            checkState = this.GetControllerAt(1);
            mailType = this.GetControllerAt(2);
            emptyState = this.GetControllerAt(3);
            markButtonState = this.GetControllerAt(4);
            closeButton = (FairyGUI.GButton)this.GetChildAt(1);
            markButton = (UITabTitle_mail)this.GetChildAt(2);
            reportButton = (UITabTitle_mail)this.GetChildAt(3);
            mailButton = (UITabTitle_mail)this.GetChildAt(4);
            systemButton = (UITabTitle_mail)this.GetChildAt(5);
            writeMailButton = (FairyGUI.GButton)this.GetChildAt(7);
            managerButton = (FairyGUI.GButton)this.GetChildAt(8);
            selectAllButton = (FairyGUI.GButton)this.GetChildAt(9);
            deleteAllButton = (FairyGUI.GButton)this.GetChildAt(10);
            mailContent = (UIMailContent)this.GetChildAt(12);
            systemContent = (UISystemContent)this.GetChildAt(13);
            mergeContent = (UIMergeContent)this.GetChildAt(14);
            huntContent = (UIMonsterBattleContent)this.GetChildAt(15);
            mailTime = (FairyGUI.GTextField)this.GetChildAt(16);
            battleContent = (UIBattleReportContent)this.GetChildAt(17);
            readAllButton = (FairyGUI.GButton)this.GetChildAt(18);
            fromInfo = (FairyGUI.GTextField)this.GetChildAt(20);
            mailList = (FairyGUI.GList)this.GetChildAt(24);
            scoutContent = (UIScoutContent)this.GetChildAt(25);
            mailTitle = (FairyGUI.GTextField)this.GetChildAt(26);
            shareButton = (FairyGUI.GButton)this.GetChildAt(28);
            deleteButton = (FairyGUI.GButton)this.GetChildAt(29);
            markLittleButton = (FairyGUI.GButton)this.GetChildAt(30);
            center = (FairyGUI.GGroup)this.GetChildAt(34);
        }
    }
}
