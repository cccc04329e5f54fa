/*
 * One reinforcement troop row in the embassy list: owner icon and name, soldier total, state, a
 * countdown while marching, a send-back button and a collapsible breakdown per soldier type.
 * InitWithData parses the troop's soldier string into id/count pairs, sets the total and the
 * state, and opens the breakdown when there are soldiers. Owner details arrive separately through
 * SetUserInfo, either during rendering or after the embassy view's batch user request. isSetUser
 * records that they were applied, and the view's tick drives TimeProgress.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UI.components;

namespace UI.embassy
{
    public class UIQuarterTroopItem : GComponent
    {
        /// <summary>
        /// These managers are fetched in InitWithData, which must run before the click handlers
        /// that use them can fire.
        /// </summary>
        private manager.ControllerManager controllerManager;
        private manager.UIManager uiManager;
        // 兵种列表
        private List<Dictionary<string, object>> _soldierDictList;
        // 展开收起
        private bool _isExtend = false;
        /// <summary>
        /// Read by EmbassyView.SetListUserInfo to skip rows whose owner details are already shown;
        /// SetUserInfo sets it.
        /// </summary>
        public bool isSetUser = false;

        #region UI
        public Controller extendShow;
        public Controller stateShow;
        public Controller unionTagControl;

        public GTextField allyUserName;
        public GTextField allyTroopLabel;
        public GTextField leftTimeLabel;
        public GLabel allyUserIcon;
        public GLabel unionPosCom;
        public GImage extendArrow;
        public GButton sendBackButton;
        public GList soldierList;

        public const string URL = "ui://a3v2d00scsay3";
        #endregion

        /// <summary>
        /// The troop last passed to InitWithData. It is null until then, which TimeProgress and
        /// SetListUserInfo check for.
        /// </summary>
        public nornera.proto.TargetTroops TargetTroops { get; private set; }

        public bool IsExtend
        {
            get
            {
                return _isExtend;
            }
            set
            {
                if (_isExtend != value)
                {
                    _isExtend = value;
                    SetExtend();
                }

            }
        }

        public void InitWithData(nornera.proto.TargetTroops targetTroops)
        {
            controllerManager = GameSystem.Inst.GetManager<manager.ControllerManager>();
            uiManager = GameSystem.Inst.GetManager<manager.UIManager>();
            TargetTroops = targetTroops;

            int soldierTotal = 0;
            // The list is replaced for every troop, so a recycled row never keeps the breakdown
            // from its previous troop.
            _soldierDictList = new List<Dictionary<string, object>>();
            // soldiers holds id,count pairs, so "101,50,102,30" gives two entries and a total of
            // 80. An unpaired trailing id is dropped, and a non-numeric count makes int.Parse
            // throw.
            if (!string.IsNullOrEmpty(targetTroops.soldiers))
            {
                string[] soldierIds = targetTroops.soldiers.Split(',');
                for (int i = 0; i < (soldierIds.Length / 2); i++)
                {
                    Dictionary<string, object> soldierDict = new Dictionary<string, object>();
                    string sid = soldierIds[i * 2];
                    int number = int.Parse(soldierIds[i * 2 + 1]);
                    soldierDict.Add("sid", sid);
                    soldierDict.Add("number", number);
                    _soldierDictList.Add(soldierDict);
                    soldierTotal += number;
                }
            }
            UIUitls.Set(allyTroopLabel, soldierTotal);
            if (targetTroops.state.Equals(nornera.proto.TargetTroops.TroopState.STATE_STAY))
            {
                stateShow.selectedPage = "stay";
            }
            else
            {
                stateShow.selectedPage = "marching";
                // Fills the countdown at once instead of waiting for the first tick.
                TimeProgress();
            }
            // Assigning the field directly and then calling SetExtend redraws the breakdown even
            // when the expanded state did not change, which the IsExtend setter would skip.
            _isExtend = _soldierDictList != null && _soldierDictList.Count > 0;
            SetExtend();
            this.sendBackButton.onClick.Set((EventContext context) =>
            {
                // Keeps the button click from reaching the row, whose click toggles the breakdown
                // in the embassy view.
                context.StopPropagation();
                int troopsId = targetTroops.id;
                Params _params = new Params() { { "troopsId", troopsId } };
                // The send-back command only goes out after the player confirms.
                uiManager.Confirm(MessageKey.Embassy_sendBack, () =>
                {
                    controllerManager.SendCommand(CommandType.SEND_BACK_REINFORCE_TROOPS, _params);
                });
            });
            this.allyUserIcon.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                // Reads TargetTroops at click time, so it follows the troop from the latest
                // InitWithData.
                Params _param = new Params() { { "roleUid", TargetTroops.sourceUid } };
                uiManager.OpenFull<role.RoleInfoView>(_param);
            });
        }

        public void SetUserInfo(nornera.proto.UserInfo userInfo)
        {
            UIPlayerIcon playerIcon = allyUserIcon as UIPlayerIcon;
            playerIcon.InitWithUserRole(userInfo);
            // The union position badge is only set up when the owner has a union tag; otherwise
            // the "none" page is shown.
            if (!string.IsNullOrEmpty(userInfo.unionTag))
            {
                unionTagControl.SetSelectedPage("tag");
                UI.components.UIUnionPos posCom = unionPosCom as UI.components.UIUnionPos;
                posCom.InitWithUnionPos((int)userInfo.unionPos, (int)userInfo.unionOfficer, false);
            }
            else
            {
                unionTagControl.SetSelectedPage("none");
            }
            UIUitls.Set(allyUserName, userInfo.userName);
            isSetUser = true;
        }

        /// <summary>
        /// Returns all breakdown rows to the pool and rebuilds them. The height is the sum of the
        /// new rows' actual heights, or 0 when the breakdown is collapsed or empty.
        /// </summary>
        private void SetExtend()
        {
            this.soldierList.RemoveChildrenToPool();
            float soldierListHeight = 0f;
            if (_isExtend && _soldierDictList != null && _soldierDictList.Count > 0)
            {
                foreach (Dictionary<string, object> soldierDict in _soldierDictList)
                {
                    UITroopsSoldierItem soldierItem = (UITroopsSoldierItem)this.soldierList.AddItemFromPool();
                    soldierItem.InitWithSoldier(soldierDict["sid"].ToString(), (int)soldierDict["number"]);
                    soldierListHeight += soldierItem.actualHeight;
                }
            }
            extendShow.selectedPage = _isExtend ? "extend" : "none";
            this.soldierList.SetSize(this.soldierList.width, soldierListHeight);
        }

        public void TimeProgress()
        {
            // Only rows showing the "marching" page count down. leftTime is endTime minus the
            // current UTC time in the same units, and at 0 or below the label keeps its last text.
            if (TargetTroops != null && stateShow.selectedPage.Equals("marching"))
            {
                int leftTime = TargetTroops.endTime - GameUtils.NowUTC();
                if (leftTime > 0)
                {
                    UIUitls.Set(leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
                }
            }
        }

        public static UIQuarterTroopItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIQuarterTroopItem).Namespace);
            return (UIQuarterTroopItem)UIPackage.CreateObject("embassy", "QuarterTroopItem");
        }

        /// <summary>
        /// Binds by index, so the indices must match the "QuarterTroopItem" package component.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            extendShow = this.GetControllerAt(0);
            stateShow = this.GetControllerAt(1);
            unionTagControl = this.GetControllerAt(2);
            allyUserName = (GTextField)this.GetChildAt(1);
            allyTroopLabel = (GTextField)this.GetChildAt(3);
            leftTimeLabel = (GTextField)this.GetChildAt(5);
            allyUserIcon = (GLabel)this.GetChildAt(7);
            unionPosCom = (GLabel)this.GetChildAt(8);
            extendArrow = (GImage)this.GetChildAt(9);
            sendBackButton = (GButton)this.GetChildAt(10);
            soldierList = (GList)this.GetChildAt(11);
        }
    }
}
