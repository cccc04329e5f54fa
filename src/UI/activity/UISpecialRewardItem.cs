/*
 * One row of the special event reward list. It shows a tier's target, the player's current
 * standing, the tier's items and a goto or claim button. Init reads the EventAwardData and live
 * user data to choose controller pages for a nobility or castle fund tier, fills and sizes the
 * item list, then wires the buttons through OnButtonClick. ConstructFromXML binds the fields by
 * child index when the package object is created.
 */
using config;
using FairyGUI;
using manager;
using UnityEngine;

namespace UI.activity
{
    public class UISpecialRewardItem : GComponent
    {
        /// <summary>
        /// The tier this row shows; the button handlers read it at click time, so clicks act on the
        /// most recent Init.
        /// </summary>
        private EventAwardData awardData;
        private bool caslteLevelMeet;

        public FairyGUI.Controller state;
        public FairyGUI.Controller isMeet;
        public FairyGUI.Controller textShowType;
        public FairyGUI.GTextField targetDesc;
        public FairyGUI.GLabel targetIcon;
        public FairyGUI.GTextField targetLabel;
        public FairyGUI.GList rewardList;
        public FairyGUI.GButton gotoButton;
        public FairyGUI.GButton claimButton;
        public FairyGUI.GTextField currTxt;
        public FairyGUI.GTextField progressTxt;
        public FairyGUI.GLabel currentIcon;
        public FairyGUI.GTextField currentLabel;

        public const string URL = "ui://t5vm5jngr2ta19";

        public void Init(EventAwardData awardData, string rewardDesc)
        {
            this.awardData = awardData;
            // The description is used as a format string with an empty argument, so a {0}
            // placeholder renders as nothing.
            UIUitls.Set(targetDesc, GameUtils.FormatStr(rewardDesc, string.Empty));
            if(awardData.eid.Equals(Config.Inst.EventIds.NobilityEventId))
            {
                textShowType.selectedPage = "showIcon";
                (targetIcon as UIResourceIcon).InitWithNobility(awardData.awardId);
                UIUitls.Set(targetLabel, Config.Inst.NobilityHash[awardData.awardId].Name);
                // The target counts as met when the user's nobility id compares at or above the
                // award id under string.Compare; for example, user "3" against award "2" is met.
                bool meet = string.Compare(global::data.Data.Inst.User.nobility, awardData.awardId) >= 0;
                isMeet.selectedPage = meet.ToString().ToLower();
                (currentIcon as UIResourceIcon).InitWithNobility(global::data.Data.Inst.User.nobility);
                UIUitls.Set(currentLabel, Config.Inst.NobilityHash[global::data.Data.Inst.User.nobility].Name);

                // Received takes priority over met, so a claimed tier shows the claimed page even
                // though it is still met.
                if(awardData.recieveAward)
                {
                    state.selectedPage = "claimed";
                    currTxt.visible = false;
                }
                else if(meet)
                {
                    state.selectedPage = "claim";
                    currTxt.visible = true;
                }
                else
                {
                    state.selectedPage = "goto";
                    currTxt.visible = true;
                }                    
            }
            else if(awardData.eid.Equals(Config.Inst.EventIds.CastleFundEventId))
            {
                textShowType.selectedPage = "progress";
                int targetLevel = int.Parse(awardData.awardId);
                // The level stays 0 until the castle fund is bought, so any positive target stays
                // unmet before purchase.
                int currentLevel = 0;
                if(global::data.Data.Inst.UserFirstLog.purchaseCastleFund)
                {
                    currentLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
                }
                // The page name comes from the lowercased bool, "true" or "false"; the branch
                // below reads it back.
                isMeet.selectedPage = (currentLevel >= targetLevel).ToString().ToLower();
                UIUitls.Set(targetLabel, GameUtils.FormatStr("Lv.{0}", targetLevel));
                // Places the level text 2 units right of the target icon's x.
                targetLabel.x = targetIcon.x + 2;
                UIUitls.Set(currentLabel, GameUtils.FormatStr("{0}[color=#64503a]/{1}[/color]", currentLevel, targetLevel));
                if(awardData.recieveAward)
                {
                    state.selectedPage = "claimed";
                    progressTxt.visible = false;
                }
                else if(isMeet.selectedPage.Equals("true"))
                {
                    state.selectedPage = "claim";
                    progressTxt.visible = true;
                }
                else
                {
                    state.selectedPage = "goto";
                    progressTxt.visible = true;
                    // While the fund is not bought, the goto button is greyed and ignores touches.
                    gotoButton.grayed = !global::data.Data.Inst.UserFirstLog.purchaseCastleFund;
                    gotoButton.touchable = global::data.Data.Inst.UserFirstLog.purchaseCastleFund;
                }
            }
            UIUitls.SetList(rewardList, (index, item) =>
            {
                GButton child = item as GButton;
                nornera.proto.ThingInfo info = awardData.awardList[index];
                // The thing id is stored on the button so the click handler below can open its
                // info popup.
                child.data = info.tid;
                (child.GetChild("icon") as UIThingIcon).InitWithTid(info.tid);
                // Resources show "+" with a formatted number; other things show "x" with the raw
                // count.
                if (Config.Inst.ResourceHash.Contains(info.tid))
                {
                    child.title = "+" + GameUtils.FormatNumber(info.number);
                }
                else
                {
                    child.title = "x" + info.number; 
                }
            }, context =>
            {
                var child = context.data as FairyGUI.GButton;
                UIManager.Inst.PopupV(UI.components.UIThingInfoPop.CreateInstance().InitWithTid(child.data.ToString(), true), child);
            });

            int itemCount = awardData.awardList.Count;
            // Eight items fit per line. Example: 10 items give 2 lines and a height of 2×80 plus
            // one lineGap.
            int lineCount = Mathf.CeilToInt((float)itemCount / 8f);
            rewardList.lineCount = lineCount;
            rewardList.numItems = itemCount;
            rewardList.SetSize(rewardList.width, lineCount * 80 + (lineCount - 1) * rewardList.lineGap);
            EnsureBoundsCorrect();
            OnButtonClick();
        }

        /// <summary>
        /// onClick.Set replaces earlier handlers, so running Init again on a reused row does not
        /// stack callbacks.
        /// </summary>
        private void OnButtonClick()
        {
            gotoButton.onClick.Set(() =>
            {
                if (awardData.eid.Equals(Config.Inst.EventIds.NobilityEventId))
                {
                    // All views are closed before the nobility view opens.
                    UIManager.Inst.CloseAll();
                    UICommon.Inst.GotoView<nobility.MainNobilityView>();
                }
                else if (awardData.eid.Equals(Config.Inst.EventIds.CastleFundEventId))
                {
                    // Inside the city scene it jumps straight to the castle. Otherwise it moves to
                    // the city first and jumps in the callback, once the scene logic exists.
                    CitySceneLogic logic = ObjectUtils.CitySceneLogic();
                    if (logic != null)
                    {
                        int level = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
                        logic.GotoBuild(level, Config.Inst.BuildingIds.CastleId, 0, false);
                    }
                    else
                    {
                        UICommon.Inst.GotoCity(() => {
                            int level = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
                            ObjectUtils.CitySceneLogic().GotoBuild(level, Config.Inst.BuildingIds.CastleId, 0, false);
                        });
                    }
                }
            });
            claimButton.onClick.Set(() =>
            {
                Params param = new Params { { "eid", awardData.eid }, { "awardId", awardData.awardId } };
                // Only sends the claim command; the row changes state only when its owner calls
                // Init again.
                ControllerManager.Inst.SendCommand(CommandType.GET_EVENT_AWARD, param);
            });
        }

        public static UISpecialRewardItem CreateInstance()
        {
            // The package is added before CreateObject so the component can be found.
            UIManager.Inst.AddPackage(typeof(UISpecialRewardItem).Namespace);
            return (UISpecialRewardItem)UIPackage.CreateObject("activity", "SpecialRewardItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // The controller and child indexes must match the component's order in the package;
            // children 0 and 7 are not bound.
            state = this.GetControllerAt(0);
            isMeet = this.GetControllerAt(1);
            textShowType = this.GetControllerAt(2);
            targetDesc = (FairyGUI.GTextField)this.GetChildAt(1);
            targetIcon = (FairyGUI.GLabel)this.GetChildAt(2);
            targetLabel = (FairyGUI.GTextField)this.GetChildAt(3);
            rewardList = (FairyGUI.GList)this.GetChildAt(4);
            gotoButton = (FairyGUI.GButton)this.GetChildAt(5);
            claimButton = (FairyGUI.GButton)this.GetChildAt(6);
            currTxt = (FairyGUI.GTextField)this.GetChildAt(8);
            progressTxt = (FairyGUI.GTextField)this.GetChildAt(9);
            currentIcon = (FairyGUI.GLabel)this.GetChildAt(10);
            currentLabel = (FairyGUI.GTextField)this.GetChildAt(11);
        }
    }
}
