/*
 * Renders one transport record. InitData compares the sender uid with the current user to choose
 * the to-me or to-other page, and fills the time, the unread mark and the other player's name. For
 * a successful transport it turns the resource string into two parallel lists that the list
 * renderer reads by index. Handle makes the name open that player's role view, using otherUid kept
 * from InitData.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;
using System.Collections.Generic;
using UI.role;
using UnityEngine;

namespace UI.mail
{
    public class UITransportItem : GComponent
    {
        public Controller transportState;
        public Controller infoState;
        public GTextField shortMsg;
        public GTextField newTips;
        public GTextField timeTxt;
        public GRichTextField PlayerNameTxt;
        public GList resList;
        public const string URL = "ui://8r791umbghggt";
        /// <summary>
        /// The sender when the report came to the current user, the target when the user sent it.
        /// </summary>
        private int otherUid;
        /// <summary>
        /// Parallel with ridList: entry i of each gives the count and id of the i-th resource
        /// shown.
        /// </summary>
        private List<int> numList;
        private List<string> ridList;

        public UITransportItem()
        {
        }

        public static UITransportItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITransportItem).Namespace);
            return (UITransportItem) UIPackage.CreateObject("mail", "TransportItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.transportState = this.GetControllerAt(0);
            this.infoState = this.GetControllerAt(1);
            this.shortMsg = (GTextField) this.GetChildAt(0);
            this.newTips = (GTextField) this.GetChildAt(2);
            this.timeTxt = (GTextField) this.GetChildAt(3);
            this.PlayerNameTxt = (GRichTextField) this.GetChildAt(4);
            this.resList = (GList) this.GetChildAt(5);
        }

        public void InitData(object rep)
        {
            // A null report leaves the item unchanged and wires no click.
            if(rep != null)
            {
                var mail = rep as TransportReport;
                UIUitls.Set(this.timeTxt, GameUtils.FormatDateTimeLocal(mail.time));
                this.newTips.visible = mail.unRead;
                // Any report not sent by the current user is treated as received.
                if (mail.sendUid != global::data.Data.Inst.User.uid)
                {
                    this.transportState.SetSelectedPage("toMe");
                    UIUitls.Set(this.PlayerNameTxt, Locale.Text(LocaleKey.Mail_transportToMe, FitName(mail.sendName)));
                    this.otherUid = mail.sendUid;
                }
                else
                {
                    this.transportState.SetSelectedPage("toOther");
                    UIUitls.Set(this.PlayerNameTxt, Locale.Text(LocaleKey.Mail_transportToOther, FitName(mail.targetName)));
                    this.otherUid = mail.targetUid;
                }
                if(mail.success == false)
                {
                    this.infoState.SetSelectedPage("fail");
                }
                else
                {
                    this.infoState.SetSelectedPage("notFail");
                    this.numList = new List<int>();
                    this.ridList = new List<string>();
                    // Ids and counts alternate. An id is added at each even position, and a zero
                    // count at the next position removes it again, so both lists stay aligned.
                    // Example: "a,5,b,0,c,3" gives ids a, c and counts 5, 3, which makes two
                    // items. A non-numeric count makes int.Parse throw.
                    var strArr = mail.resource.Split(',');
                    for (int i = 0; i < strArr.Length; i++)
                    {
                        if(i % 2 == 0)
                        {
                            this.ridList.Add(strArr[i]);
                        }
                        else
                        {
                            if(int.Parse(strArr[i]) == 0)
                            {
                                this.ridList.RemoveAt(this.ridList.Count - 1);
                            }
                            else
                            {
                                this.numList.Add(int.Parse(strArr[i]));
                            }
                        }
                    }
                    this.resList.itemRenderer = (index, obj) =>
                    {
                        var item = obj as UIResourceItem;
                        item.InitData(this.ridList[index], this.numList[index]);
                    };
                    // Sized by numList, so a trailing id without a count is never rendered.
                    this.resList.numItems = this.numList.Count;
                }
                this.Handle();
            }
        }

        private string FitName(string name)
        {
            // Names over 12 characters become the first 12 plus "...". A 20-character name
            // therefore shows as 15 characters, and names of 12 or fewer pass unchanged.
            return name.Length > 12 ? name.Substring(0, 12) + "..." : name;
        }

        private void Handle()
        {
            // Set replaces the handler from earlier calls; otherUid is read on click, so it
            // follows the last report shown.
            this.PlayerNameTxt.onClick.Set((context) =>
            {
                context.StopPropagation();
                var controllerManager = GameSystem.Inst.GetManager<UIManager>();
                var param = new Params()
                {
                    { "roleUid", this.otherUid }
                };
                controllerManager.OpenFull<RoleInfoView>(param);
            });
        }
    }
}
