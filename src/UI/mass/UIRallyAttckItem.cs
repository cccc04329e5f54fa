/*
 * Fills one rally row. InitWithRallyTask writes the troop count, the state text and the countdown,
 * and fills the ally side when the local user started the rally. SetUserInfo fills the ally side
 * for another initiator, and SetTargetInfo fills the red enemy side according to the runtime type
 * of the target object. TimeProgress reads the stored rallyTask, so InitWithRallyTask must run
 * first. SetTargetInfo sizes the row using whatever initiator name is set at that moment.
 */
using config;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.mass
{
    public class UIRallyAttckItem : GComponent
    {
        public Controller typeControl;
        public GLabel allyUserIcon;
        public GTextField rallyUserName;
        public GTextField rallyTroopLabel;
        public GTextField stateLabel;
        public GProgressBar countDownPb;
        public GLabel enemyIcon;
        public GTextField enemyInfoLabel;
        public GTextField enemyLocationLabel;
        public GButton checkButton;
        public GButton manageButton;
        public GGraph heightArea;

        public const string URL = "ui://acuy146acsay2";
        public RallyTask rallyTask;
        /// <summary>
        /// Set to true by InitWithRallyTask for the local user's own rally, or by SetUserInfo.
        /// </summary>
        public bool isSetUser = false;
        /// <summary>
        /// The target object last passed to SetTargetInfo, kept as given.
        /// </summary>
        public object ElementInfo;

        public static UIRallyAttckItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIRallyAttckItem).Namespace);
            return (UIRallyAttckItem)UIPackage.CreateObject("mass", "RallyAttckItem");
        }

        /// <summary>
        /// Children are bound by position in the package layout, and indices 0 and 3 are not kept.
        /// Reordering the layout breaks these casts.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            typeControl = GetControllerAt(0);
            allyUserIcon = (GLabel)GetChildAt(1);
            rallyUserName = (GTextField)GetChildAt(2);
            rallyTroopLabel = (GTextField)GetChildAt(4);
            stateLabel = (GTextField)GetChildAt(5);
            countDownPb = (GProgressBar)GetChildAt(6);
            enemyIcon = (GLabel)GetChildAt(7);
            enemyInfoLabel = (GTextField)GetChildAt(8);
            enemyLocationLabel = (GTextField)GetChildAt(9);
            checkButton = (GButton)GetChildAt(10);
            manageButton = (GButton)GetChildAt(11);
            heightArea = (GGraph)GetChildAt(12);
        }

        public void InitWithRallyTask(nornera.proto.RallyTask rallyTask)
        {
            this.rallyTask = rallyTask;
            // The label reads used/max, both formatted with thousand separators.
            var rallyTroopLabelStr = GameUtils.FormatThousandNumber(rallyTask.usedTroopsNum) + "/" + GameUtils.FormatThousandNumber(rallyTask.maxTroopsNum);
            UIUitls.Set(rallyTroopLabel, rallyTroopLabelStr);

            LocaleKey stateType = LocaleKey.Common_marching;
            // Unlisted states keep the marching text. Only march and rally update the countdown
            // and show the bar.
            switch (rallyTask.state)
            {
                case RallyTask.RallyState.STATE_MARCH:
                    stateType = LocaleKey.Common_marching;
                    TimeProgress();
                    break;
                case RallyTask.RallyState.STATE_RALLY:
                    stateType = LocaleKey.Common_rallying;
                    TimeProgress();
                    break;
                case RallyTask.RallyState.STATE_RALLY_WAITING:
                    stateType = LocaleKey.Common_awaiting;
                    break;
            }
            countDownPb.visible = (rallyTask.state == RallyTask.RallyState.STATE_RALLY || rallyTask.state == RallyTask.RallyState.STATE_MARCH);
            UIUitls.Set(stateLabel, Locale.Text(stateType));
            // The row switches to the mine page and fills the ally side from local user data only
            // when the initiator uid matches the current user. Otherwise it shows the other page
            // and leaves the ally side for SetUserInfo.
            if (rallyTask.initiateUid == global::data.Data.Inst.User.uid)
            {
                typeControl.selectedPage = "mine";
                var playerIcon = allyUserIcon as UIPlayerIcon;
                playerIcon.BgColor = "blue";
                playerIcon.InitSelf();
                UIUitls.Set(rallyUserName, global::data.Data.Inst.User.name);
                isSetUser = true;
            }
            else
            {
                typeControl.selectedPage = "other";
            }
            UIUitls.Set(enemyLocationLabel, GameUtils.xy2StringKingdom(rallyTask.kingdom, rallyTask.targetXy));
        }

        public void SetUserInfo(nornera.proto.UserInfo userInfo)
        {
            var playerIcon = allyUserIcon as UIPlayerIcon;
            playerIcon.BgColor = "blue";
            playerIcon.InitWithUserRole(userInfo);
            UIUitls.Set(rallyUserName, userInfo.userName); 
            isSetUser = true;
        }

        /// <summary>
        /// 按照不同的攻击目标进行信息设置
        /// </summary>
        /// <param name="elementInfo">要显示在列表中的目标</param>
        public void SetTargetInfo(object elementInfo)
        {
            // The type tests run in order and the first match wins. An object of none of the
            // listed types only turns the icon background red and leaves the icon and label as
            // they were.
            ElementInfo = elementInfo;
            var playerIcon = enemyIcon as UIPlayerIcon;
            playerIcon.BgColor = "red";
            if (elementInfo is WorldCastle)
            {
                var unionCastle = elementInfo as WorldCastle;
                playerIcon.InitWithLeader(unionCastle.leader, unionCastle.lockedFigure);

                if (!string.IsNullOrEmpty(unionCastle.tag))
                {
                    UIUitls.Set(enemyInfoLabel, GameUtils.FormatStr("[{0}]{1}", unionCastle.tag, unionCastle.name));
                }
                else
                {
                    UIUitls.Set(enemyInfoLabel, unionCastle.name);
                }
            }
            else if (elementInfo is WorldBarbarian)
            {
                var barbarian = elementInfo as WorldBarbarian;
                playerIcon.InitWithMapType(MAP_TYPE.BARBARIAN);
                // Combines level and localized name, so level 12 gives Lv.12 followed by that
                // name.
                UIUitls.Set(enemyInfoLabel, GameUtils.FormatStr("Lv.{0} {1}", barbarian.level, Locale.Text(LocaleKey.Common_barbarian)));
            }
            else if (elementInfo is WorldUnionCastle)
            {
                playerIcon.InitWithMapType(MAP_TYPE.UNION_CASTLE);
                // Union castle and vortex names come from the map type name table, keyed by the
                // enum's number as text.
                var type = ((int)MAP_TYPE.UNION_CASTLE).ToString();
                UIUitls.Set(enemyInfoLabel, Config.Inst.MapTypeNameHash[type].Name);
            }
            else if (elementInfo is WorldVortex)
            {
                playerIcon.InitWithMapType(MAP_TYPE.VORTEX);
                var type = ((int)MAP_TYPE.VORTEX).ToString();
                UIUitls.Set(enemyInfoLabel, Config.Inst.MapTypeNameHash[type].Name);
            }
            else if (elementInfo is WorldTemple)
            {
                var temple = elementInfo as WorldTemple;
                playerIcon.InitWithMapType(MAP_TYPE.TEMPLE, temple.tid);
                // The temple name comes from the temple config indexed by the temple's tid.
                var config = Config.Inst.TempleHash[temple.tid];
                UIUitls.Set(enemyInfoLabel, config.Name);
            }
            // The height follows the taller of the initiator and target labels, and
            // EnsureBoundsCorrect recomputes the row's bounds immediately.
            heightArea.SetSize(heightArea.width, Mathf.Max(rallyUserName.actualHeight, enemyInfoLabel.actualHeight));
            this.EnsureBoundsCorrect();
        }

        public void TimeProgress()
        {
            if (rallyTask.state == RallyTask.RallyState.STATE_RALLY || rallyTask.state == RallyTask.RallyState.STATE_MARCH)
            {
                int leftTime = rallyTask.stateEndTime - GameUtils.NowUTC();
                if (leftTime > 0)
                {
                    // The bar shows the percentage elapsed: a span of 200 with 50 left gives
                    // 100*150/200 = 75. Nothing updates once leftTime reaches zero.
                    int totalCountdown = rallyTask.originalEndTime - rallyTask.stateStartTime;
                    countDownPb.value = (float)(100 * (totalCountdown - leftTime)) / totalCountdown;

                    this.countDownPb.GetChild("value").text = GameUtils.FormatLeftTime(leftTime);
                }
            }
        }
    }
}
