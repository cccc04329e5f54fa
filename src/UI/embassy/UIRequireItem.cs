/*
 * Renders one resource request row: the requested amounts, how long ago it was posted, how often
 * it was helped and who posted it. InitWithData fills everything it can from the request and, for
 * the player's own request, from local user data; for other players, SetUserInfo later supplies
 * icon, name and union position once their info arrives. The share button posts the request to
 * union chat and stays disabled through a countdown driven by a timer calling _CdTime. The
 * transport button opens the transport screen prefilled with the requested amounts.
 */
using config;
using nornera.proto;
using manager;
using FairyGUI;
using data;
using FairyGUI.Utils;

namespace UI.embassy
{
    public class UIRequireItem : FairyGUI.GComponent
    {
        public const string URL = "ui://a3v2d00scsay7";

        /// <summary>
        /// Request currently shown; the owning view reads its needUid to match fetched user info to
        /// this row.
        /// </summary>
        public ResourceNeed resourceNeed;
        /// <summary>
        /// True once icon and name are filled; the owning view skips rows where this is set.
        /// </summary>
        public bool isSetUser;
        private ControllerManager controllerManager;
        private UIManager uiManager;

        private bool faraway;

        /// <summary>
        /// Countdown value shown on the share button; starts at SHARE_CD and is reset to it when
        /// the countdown ends.
        /// </summary>
        private int cdTime = SHARE_CD;
        private const int SHARE_CD = 5;

        public FairyGUI.Controller transporting;
        public FairyGUI.Controller owner;
        public FairyGUI.Controller unionTagControl;
        public FairyGUI.GLabel memberIcon;
        public FairyGUI.GTextField memberName;
        public FairyGUI.GButton shareButton;
        public FairyGUI.GTextField timeLabel;
        public FairyGUI.GButton transportButton;
        public FairyGUI.GTextField helpTimesLabel;
        public FairyGUI.GLabel unionPosCom;
        public FairyGUI.GList needResList;

        public void InitWithData(ResourceNeed resourceNeed)
        {
            this.controllerManager = GameSystem.Inst.GetManager<ControllerManager>();
            this.uiManager = GameSystem.Inst.GetManager<UIManager>();

            this.resourceNeed = resourceNeed;

            // Pooled entries are returned first, so a reused row shows only this request's
            // resources.
            needResList.RemoveChildrenToPool();

            // One entry is added per resource with a positive amount, in the order food, wood,
            // rock, iron, crystal; e.g. food 500 and wood 0 gives a single food entry.
            if (resourceNeed.needFood > 0)
            {
                GLabel item = (GLabel)needResList.AddItemFromPool();
                (item.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.FoodId);
                UIUitls.Set(item.GetChild("title") as GLabel, resourceNeed.needFood);
            }

            if (resourceNeed.needWood > 0)
            {
                GLabel item = (GLabel)this.needResList.AddItemFromPool();
                (item.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.WoodId);
                UIUitls.Set(item.GetChild("title") as GLabel, resourceNeed.needWood);
            }

            if (resourceNeed.needRock > 0)
            {
                GLabel item = (GLabel)this.needResList.AddItemFromPool();
                (item.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.RockId);
                UIUitls.Set(item.GetChild("title") as GLabel, resourceNeed.needRock);
            }

            if (resourceNeed.needIron > 0)
            {
                GLabel item = (GLabel)this.needResList.AddItemFromPool();
                (item.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.IronId);
                UIUitls.Set(item.GetChild("title") as GLabel, resourceNeed.needIron);
            }

            if (resourceNeed.needCrystal > 0)
            {
                GLabel item = (GLabel)this.needResList.AddItemFromPool();
                (item.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.CrystalId);
                UIUitls.Set(item.GetChild("title") as GLabel, resourceNeed.needCrystal);
            }

            UIUitls.Set(this.timeLabel, GameUtils.FormatPastTime(resourceNeed.needTime));
            UIUitls.Set(this.helpTimesLabel, Locale.Text(LocaleKey.Supply_helpedTimes, resourceNeed.helpTimes));

            // Own request: page "mine" with local user data; the union tag shows only when unionId
            // is positive.
            if (resourceNeed.needUid == Data.Inst.User.uid)
            {
                this.owner.selectedPage = "mine";

                (this.memberIcon as UIPlayerIcon).InitSelf();
                nornera.proto.User user = Data.Inst.User;

                if (user.unionId > 0)
                {
                    this.unionTagControl.SetSelectedPage("tag");
                    (this.unionPosCom as UI.components.UIUnionPos).InitWithUnionPos((int)user.unionPos, (int)user.unionOfficer);
                }
                else
                {
                    this.unionTagControl.SetSelectedPage("none");
                }

                UIUitls.Set(this.memberName, user.name);

                isSetUser = true;
            }
            else
            {
                // Other player's request: identity stays empty until SetUserInfo runs.
                this.owner.selectedPage = "other";
            }

            // Set replaces any earlier handler, so re-initialising the row does not stack click
            // handlers.
            this.shareButton.onClick.Set(delegate()
            {
               ChatCommon.Inst.AddTempChatMessage(ChatChannel.UNION, ChatType.RESOURCE_NEED);

               ChatMessage msg = new ChatMessage();
               // The message carries only its type; no request data is attached here.
               msg.chatType = ChatType.RESOURCE_NEED;

               Params p = new Params();
               p["channel"] = ChatChannel.UNION;
               p["chatMessage"] = msg;

               ControllerManager.Inst.SendCommand(CommandType.SEND_CHAT, p);

               this.shareButton.enabled = false;
               // Calls _CdTime once a second, SHARE_CD + 1 = 6 times, exactly enough for the
               // countdown to reach zero and re-enable the button.
               Timers.inst.Add(1, SHARE_CD + 1, _CdTime);
            });

            this.transportButton.onClick.Set(delegate()
            {
                // Nothing opens unless InitWithData has set uiManager and the troop queue check
                // passes.
                if (uiManager != null)
                {
                    if (TroopsCommon.Inst.CheckTroopsQueue())
                    {
                        Params p = new Params();
                        // The target and all five amounts are passed, including those that are
                        // zero.
                        p.Add("targetUid", resourceNeed.needUid);
                        p.Add("food", resourceNeed.needFood);
                        p.Add("wood", resourceNeed.needWood);
                        p.Add("rock", resourceNeed.needRock);
                        p.Add("iron", resourceNeed.needIron);
                        p.Add("crystal", resourceNeed.needCrystal);

                        uiManager.OpenFull<TransportView>(p);
                    }
                }
            });
        }

        public void SetUserInfo(UserInfo userInfo)
        {
            (this.memberIcon as UIPlayerIcon).InitWithUserRole(userInfo);
            // Union tag and position show only when the user has a non-empty union tag.
            if (!string.IsNullOrEmpty(userInfo.unionTag))
            {
                this.unionTagControl.SetSelectedPage("tag");
                (this.unionPosCom as UI.components.UIUnionPos).InitWithUnionPos((int)userInfo.unionPos, (int)userInfo.unionOfficer);
            }
            else
            {
                this.unionTagControl.SetSelectedPage("none");
            }

            UIUitls.Set(this.memberName, userInfo.userName);

            faraway = userInfo.faraway;
            // A faraway user switches the owner page from "other" to "faraway"; otherwise the page
            // set in InitWithData stays.
            if (faraway)
            {
                this.owner.selectedPage = "faraway";
            }

            isSetUser = true;
        }

        private void _CdTime(object param)
        {
            // Trace with SHARE_CD 5: calls one to five show 5 down to 1 and decrement; the sixth
            // shows 0, resets cdTime to 5, re-enables the button and replaces the 0 with the share
            // caption.
            this.shareButton.title = cdTime.ToString();
            if (cdTime > 0)
            {
                cdTime--;
            }
            else
            {
                cdTime = SHARE_CD;
                this.shareButton.enabled = true;
                this.shareButton.title = Locale.Text(LocaleKey.Common_share);
            }
        }

        public static UIRequireItem CreateInstance()
        {
            // Registers the package named after this namespace before creating the component from
            // it.
            UIManager.Inst.AddPackage(typeof(UIRequireItem).Namespace);
            return (UIRequireItem) UIPackage.CreateObject("embassy", "RequireItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children are bound by position, so these indices must match the
            // component's layout; child 0 is not bound.
            this.transporting = this.GetControllerAt(0);
            this.owner = this.GetControllerAt(1);
            this.unionTagControl = this.GetControllerAt(2);
            this.memberIcon = (GLabel) this.GetChildAt(1);
            this.memberName = (GTextField) this.GetChildAt(2);
            this.shareButton = (GButton) this.GetChildAt(3);
            this.timeLabel = (GTextField) this.GetChildAt(4);
            this.transportButton = (GButton) this.GetChildAt(5);
            this.helpTimesLabel = (GTextField) this.GetChildAt(6);
            this.unionPosCom = (GLabel) this.GetChildAt(7);
            this.needResList = (GList) this.GetChildAt(8);
        }
    }
}
