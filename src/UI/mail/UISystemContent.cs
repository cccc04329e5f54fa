/*
 * Renders a system mail. InitData stores the outline mail, and InitContent then builds the text
 * from a configured template, fills the award list, picks the invite, claimed or to-claim page and
 * wires the buttons through Handle. outLineMail and content are replaced on each InitData and read
 * by the click handlers at click time, so a tap always acts on the last mail shown.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;
using System.Collections.Generic;
using UI.components;
using UI.union;
using UnityEngine;

namespace UI.mail
{
    public class UISystemContent : GComponent
    {
        public Controller AwardState;
        public GTextField ContentTxt;
        public GList rewardList;
        public GGroup rewardGp;
        public GButton claimBUtton;
        public GButton acceptButton;
        public GButton checkUnionBtn;
        public const string URL = "ui://8r791umbqdbwc";
        /// <summary>
        /// Its type id picks the text template, and its groupId is sent with the claim and accept
        /// commands.
        /// </summary>
        private OutlineMail outLineMail;
        private SystemMail content;

        /// <summary>
        /// Default top of the claim button; InitContent restores it before possibly pushing the
        /// button lower.
        /// </summary>
        private const int claimButtonY = 372;
        /// <summary>
        /// Smallest gap in pixels kept between the bottom of the reward group and the claim button.
        /// </summary>
        private const int listToButttonMinGap = 20;

        public UISystemContent()
        {
        }

        public static UISystemContent CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UISystemContent).Namespace);
            return (UISystemContent) UIPackage.CreateObject("mail", "SystemContent");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.AwardState = this.GetControllerAt(0);
            this.ContentTxt = (GTextField) this.GetChildAt(0);
            this.rewardList = (GList) this.GetChildAt(1);
            this.rewardGp = (GGroup) this.GetChildAt(3);
            this.claimBUtton = (GButton) this.GetChildAt(4);
            this.acceptButton = (GButton) this.GetChildAt(5);
            this.checkUnionBtn = (GButton) this.GetChildAt(6);
        }

        public void InitData(GetMailContentResp resp, OutlineMail mail)
        {
            this.scrollPane.ScrollTop(true);
            this.outLineMail = mail;
            this.InitContent(resp);
        }

        private void InitContent(GetMailContentResp resp)
        {
            // Reset first, because an earlier mail may have moved the button down to clear a tall
            // reward list.
            this.claimBUtton.y = claimButtonY;
            // Only the first system mail in the response is used; an empty systemMail would throw
            // on this index.
            this.content = resp.systemMail[0];
            var tempString = string.Empty;
            if (config.Config.Inst.SystemMailHash.Contains(this.outLineMail.mailTypeId))
            {
                // The body is a comma-separated list of arguments. Tokens tagged as event, map
                // type or purchase group are swapped for their configured title or name, and a
                // token whose key is not found stays as it is. Without a template for this mail
                // type the text stays empty.
                string[] strArr = this.content.content.Split(',');
                string tempStr = string.Empty;
                for (int i = 0; i < strArr.Length; i++)
                {
                    if (strArr[i].ToLower().Contains("mevent"))
                    {
                        // Drops seven characters: the six of the tag plus one separator, leaving
                        // the key used for the event lookup.
                        tempStr = strArr[i].Substring(7);
                        if (config.Config.Inst.EventHash.Contains(tempStr))
                        {
                            strArr[i] = config.Config.Inst.EventHash[tempStr].Title;
                        }
                    }
                    else if (strArr[i].StartsWith("MType"))
                    {
                        // Unlike the other two tags, this one is matched case-sensitively and only
                        // at the start; Remove drops the five tag letters and one separator.
                        tempStr = strArr[i].Remove(0, 6);
                        if (config.Config.Inst.MapTypeNameHash.Contains(tempStr))
                        {
                            strArr[i] = config.Config.Inst.MapTypeNameHash[tempStr].Name;
                        }
                    }
                    else if (strArr[i].ToLower().Contains("mpurchasegroup"))
                    {
                        tempStr = strArr[i].Remove(0, 15);
                        if (config.Config.Inst.PurchaseGroupHash.Contains(tempStr))
                        {
                            strArr[i] = config.Config.Inst.PurchaseGroupHash[tempStr].Title;
                        }
                    }
                }
                tempString = GameUtils.ReplacePlaceholder(config.Config.Inst.SystemMailHash[this.outLineMail.mailTypeId].Content, strArr);
            }
            UIUitls.Set(this.ContentTxt, tempString);
            var awardList = this.content.awards;
            if (awardList != null && awardList.Count > 0)
            {
                this.rewardGp.visible = true;
                this.InitAwardList(awardList);
            }
            else
            {
                // With no awards the list is zeroed and the group hidden. EnsureBoundsCorrect
                // recomputes the group bounds at once, so the y and height read below are current.
                this.rewardList.height = 0;
                this.rewardGp.visible = false;
                this.rewardGp.EnsureBoundsCorrect();
            }
            // An invite takes precedence over the claim state; otherwise hasUnGetAward chooses
            // between the claimed and to-claim pages.
            if (content.inviteUnionId > 0)
            {
                AwardState.SetSelectedPage("unionInvite");
            }
            else
            {
                if (!this.outLineMail.hasUnGetAward)
                {
                    AwardState.SetSelectedPage("BeClaimed");
                }
                else
                {
                    AwardState.SetSelectedPage("ToClaim");
                    // Example: a group at y 200 with height 180 gives 200 + 180 + 20 = 400, which
                    // is past 372, so the button moves to 400. A group ending at 300 leaves the
                    // button at 372.
                    if (this.rewardGp.y + this.rewardGp.height + listToButttonMinGap > this.claimBUtton.y)
                    {
                        this.claimBUtton.y = this.rewardGp.y + this.rewardGp.height + listToButttonMinGap;
                    }
                }
            }
            //联盟邀请已有联盟禁点击
            bool isUnion = global::data.Data.Inst.User.unionId != 0;
            // A player already in a union (unionId not 0) can't tap accept, and the button is
            // grayed to show it.
            this.acceptButton.touchable = !isUnion;
            acceptButton.grayed = isUnion;
            Handle();
        }

        private void InitAwardList(List<ThingInfo> awardList)
        {
            // The renderer captures awardList and runs for each index once numItems is set.
            rewardList.itemRenderer = (index, obj) =>
            {
                var item = obj as UISysRewardItem;
                item.thingId = awardList[index].tid;
                UIThingIcon icon = item.rewardIcon as UIThingIcon;
                icon.InitWithTid(awardList[index].tid);
                if (config.Config.Inst.ResourceHash.Contains(awardList[index].tid))
                {
                    icon.SetNoBorder();
                }
                UIUitls.Set(item.num, "×" + GameUtils.FormatNumber(awardList[index].number));
                // Set replaces any handler left on a reused item, so a tap opens only this award's
                // popup.
                item.onClick.Set(() =>
                {
                    UIThingInfoPop pop = UIThingInfoPop.CreateInstance();
                    pop.InitWithTid(awardList[index].tid, true);
                    manager.UIManager.Inst.PopupV(pop, item);
                });
            };
            this.rewardList.numItems = awardList.Count;
            // Sizes the list to show every award, then refreshes list and group bounds so
            // InitContent can place the claim button from the group height.
            this.rewardList.ResizeToFit(awardList.Count);
            this.rewardList.EnsureBoundsCorrect();
            this.rewardGp.EnsureBoundsCorrect();
        }

        protected void Handle()
        {
            // Set rather than Add, so the handlers are replaced on each InitData instead of
            // stacking. StopPropagation keeps the tap from reaching parent objects.
            claimBUtton.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                Params param;
                param = new Params()
                {
                    { "list", new List<int>() { outLineMail.groupId } }
                };
                ControllerManager controllerManager = GameSystem.Inst.GetManager<ControllerManager>();
                controllerManager.SendCommand(CommandType.READ_MAIL_AND_GET_REWARD, param);
            });
            acceptButton.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                Params param = new Params()
                {
                    { "mailId", outLineMail.groupId }
                };
                ControllerManager controllerManager = GameSystem.Inst.GetManager<ControllerManager>();
                controllerManager.SendCommand(CommandType.ACCEPT_INVITE, param);
            });
            checkUnionBtn.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                Params param = new Params()
                {
                    { "unionId", content.inviteUnionId }
                };
                UIManager uiManager = GameSystem.Inst.GetManager<UIManager>();
                uiManager.OpenFull<UnionInfoView>(param);
            });
        }
    }
}
