/*
 * Fills one reinforcement row from a ReinforceTask and its ReinforceTaskData. The initiator goes
 * on the red side, the defended target on the blue side, followed by the reinforcement count and
 * the task state. InitWithData stores both objects, and TimeProgress reads the stored task, so
 * InitWithData must run first. Afterwards the row height follows the taller name label.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;
using config;
using UnityEngine;

namespace UI.mass
{
    public class UIAssistDefenceItem : GComponent
    {
        public GLabel enemyIcon;
        public GTextField enemyName;
        public GTextField enemyLocationLabel;
        public GTextField stateLabel;
        public GProgressBar countDownPb;
        public GLabel allyIcon;
        public GTextField allyName;
        public GTextField allyReinforceLabel;
        public GButton checkButton;
        public GLabel allyPosIcon;
        public GGraph heightArea;
        public const string URL = "ui://acuy146acsay1";

        /// <summary>
        /// The last task passed to InitWithData. TimeProgress reads its state and times.
        /// </summary>
        public ReinforceTask reinforceTask;
        public ReinforceTaskData reinforceTaskData;

        public static UIAssistDefenceItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIAssistDefenceItem).Namespace);
            return (UIAssistDefenceItem)UIPackage.CreateObject("mass", "AssistDefenceItem");
        }

        /// <summary>
        /// Children are bound by position in the package layout, and indices 0 and 8 are not kept.
        /// The casts fail if the layout order changes.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            enemyIcon = (GLabel)GetChildAt(1);
            enemyName = (GTextField)GetChildAt(2);
            enemyLocationLabel = (GTextField)GetChildAt(3);
            stateLabel = (GTextField)GetChildAt(4);
            countDownPb = (GProgressBar)GetChildAt(5);
            allyIcon = (GLabel)GetChildAt(6);
            allyName = (GTextField)GetChildAt(7);
            allyReinforceLabel = (GTextField)GetChildAt(9);
            checkButton = (GButton)GetChildAt(10);
            allyPosIcon = (GLabel)GetChildAt(11);
            heightArea = (GGraph)GetChildAt(12);
        }

        public void InitWithData(nornera.proto.ReinforceTask reinforceTask, ReinforceTaskData taskData)
        {
            this.reinforceTask = reinforceTask;
            this.reinforceTaskData = taskData;

            //enemy
            var iconObj = enemyIcon as UIPlayerIcon;
            iconObj.BgColor = "red";
            iconObj.InitWithLeader(taskData.initiateLeader, taskData.initiateLockedFigure);
            UIUitls.Set(this.enemyLocationLabel, GameUtils.xy2StringKingdom(reinforceTask.kingdom, taskData.initiateXy));
            // A non-empty tag is prefixed in brackets: tag ABC with name Foo gives [ABC]Foo.
            if (!string.IsNullOrEmpty(taskData.initiateTag))
            {
                UIUitls.Set(this.enemyName, GameUtils.FormatStr("[{0}]{1}", taskData.initiateTag, taskData.initiateName));
            }
            else
            {
                UIUitls.Set(this.enemyName, taskData.initiateName);
            }

            //ally
            var iconObj2 = allyIcon as UIPlayerIcon;
            iconObj2.BgColor = "blue";
            // The blue side depends on the target map type. For any type other than castle, union
            // castle or temple, the ally icon and name keep their previous values.
            if (taskData.targetMapType == (int)MAP_TYPE.CASTLE)
            {
                iconObj2.InitWithLeader(taskData.leader, taskData.lockedFigure);
                UIUitls.Set(this.allyName, taskData.userName);
            }
            else if (taskData.targetMapType == (int)MAP_TYPE.UNION_CASTLE)
            {
                // The name table is keyed by the map type number as text, so a value of 5 would
                // look up "5".
                var type = taskData.targetMapType.ToString();
                iconObj2.InitWithMapType(MAP_TYPE.UNION_CASTLE, null);
                UIUitls.Set(this.allyName, Config.Inst.MapTypeNameHash[type].Name);
            }
            else if (taskData.targetMapType == (int)MAP_TYPE.TEMPLE)
            {
                //找到atl
                string tempid = string.Empty;
                // Temples are matched by comparing each configured temple's encoded coordinates
                // with the task's targetXy. If none matches, the name is unchanged and the icon
                // gets an empty temple id.
                foreach (Temple temple in Config.Inst.TempleHash.Values())
                {
                    var atl = GameUtils.EncodeLocation(temple.X, temple.Y);
                    if (reinforceTask.targetXy == atl)
                    {
                        UIUitls.Set(this.allyName, temple.Name);
                        tempid = temple.Id;
                        break;
                    }
                }
                iconObj2.InitWithMapType(MAP_TYPE.TEMPLE, tempid);
            }
            UIUitls.Set(allyReinforceLabel, GameUtils.FormatThousandNumber(taskData.reinforce) + "/" + GameUtils.FormatThousandNumber(taskData.maxReinforce));

            // States other than the three listed keep the marching text. Only march and rally
            // update the countdown and show the bar.
            LocaleKey stateType = LocaleKey.Common_marching;
            switch (reinforceTask.state)
            {
                case ReinforceTask.RallyState.STATE_MARCH:
                    stateType = LocaleKey.Common_marching;
                    TimeProgress();
                    break;
                case ReinforceTask.RallyState.STATE_RALLY:
                    stateType = LocaleKey.Common_rallying;
                    TimeProgress();
                    break;
                case ReinforceTask.RallyState.STATE_RALLY_WAITING:
                    stateType = LocaleKey.Common_awaiting;
                    break;
            }
            countDownPb.visible = (reinforceTask.state == ReinforceTask.RallyState.STATE_RALLY || reinforceTask.state == ReinforceTask.RallyState.STATE_MARCH);
            UIUitls.Set(stateLabel, Locale.Text(stateType));

            // The area takes the height of the taller name label, and EnsureBoundsCorrect
            // recomputes this row's bounds straight away.
            heightArea.SetSize(heightArea.width, Mathf.Max(allyName.actualHeight, enemyName.actualHeight));
            this.EnsureBoundsCorrect();
        }

        public void TimeProgress()
        {
            // The countdown only moves while rallying or marching and while time remains. At zero
            // or below, the bar and text keep their last values.
            if (reinforceTask.state == ReinforceTask.RallyState.STATE_RALLY || reinforceTask.state == ReinforceTask.RallyState.STATE_MARCH)
            {
                int leftTime = reinforceTask.stateEndTime - GameUtils.NowUTC();
                if (leftTime > 0)
                {
                    // The bar shows the percentage elapsed of the original span: a span of 300
                    // with 60 left gives 100*(300-60)/300 = 80. The multiply is done in int before
                    // the float division.
                    int totalCountdown = reinforceTask.originalEndTime - reinforceTask.stateStartTime;
                    countDownPb.value = (float)(100 * (totalCountdown - leftTime)) / totalCountdown;

                    this.countDownPb.GetChild("value").text = GameUtils.FormatLeftTime(leftTime);
                }
            }
        }
    }
}
