/*
 * Drives the idle-challenge main screen. It takes its UI from the scene's UIPanel and wires
 * buttons for leaving, claiming the AFK reward and showing resource info popups. SetData works out
 * which stage to show from the user challenge log, then fills the chapter progress and the stored
 * AFK totals. TimeProgress adds the resources earned since afkStartTime on top of those totals.
 * Claiming sends COLLECT_AFK_AWARD and then shows staggered tips built from the amounts the labels
 * currently display. Observers registered in BeforeData are removed in Dispose.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine.UI;
using data;
using config;
using System.Globalization;
using UI.components;

namespace UI.main
{
    public class ChallengeMainView : BaseView<UIChallengeMain>
    {
        /// <summary>
        /// Stage id used for the chapter progress. It is the stage after the logged one, the logged
        /// stage itself when it has no next stage, or the configured initial stage when nothing is
        /// logged.
        /// </summary>
        private string currentStage;
        /// <summary>
        /// Set to true by _initStage when the logged stage has no next stage.
        /// </summary>
        private bool complete;

        protected override UIChallengeMain InitUI()
        {
            // Needs a scene object named UIPanel whose UIPanel component holds a UIChallengeMain.
            // GameObject.Find returns null when no such object exists, and the next line then
            // throws.
            GameObject uiPanel = GameObject.Find("UIPanel");
            UIPanel up = uiPanel.GetComponent<UIPanel>();
            return (UIChallengeMain)up.ui;
        }

        protected override void Handle()
        {
            // onClick.Set replaces any earlier handler instead of adding one, so running Handle
            // again does not stack handlers.
            UI.closeButton.onClick.Set(delegate ()
            {
                UICommon.Inst.GotoLastScene();
            });
            UI.collectButton.onClick.Set(delegate ()
            {
                // The award is claimed only when a stage is logged. The red tip and the finger
                // hint are cleared in either case.
                if (!string.IsNullOrEmpty(Data.Inst.UserChallengeLog.stage))
                {
                    SendCommand(CommandType.COLLECT_AFK_AWARD);
                    // flyAction reads the amounts from the labels as they are displayed at this
                    // moment.
                    flyAction();
                    MusicUtils.PlaySound("get_reward");
                }
                UI.claimRedTip.visible = false;
                ClearFinger();
            });
            UI.crystalIcon.onClick.Set(delegate ()
            {
                // Each info popup is anchored to the icon that was clicked.
                PopupV(UIThingInfoPop.CreateInstance().InitWithTid(Config.Inst.ResourceIds.CrystalId), ((GObject)UI.crystalIcon));
            });
            UI.heroSoulIcon.onClick.Set(delegate ()
            {
                PopupV(UIThingInfoPop.CreateInstance().InitWithTid(Config.Inst.ResourceIds.HeroSoulId), ((GObject)UI.heroSoulIcon));
            });
            UI.expIcon.onClick.Set(delegate ()
            {
                PopupV(UIThingInfoPop.CreateInstance().InitWithTid(Config.Inst.ResourceIds.ExpId), ((GObject)UI.expIcon));
            });
            UI.detailButton.onClick.Set(delegate ()
            {
                PopupV(UIAfkInfoPop.CreateInstance().Init(), ((GObject)UI.detailButton));
            });
        }
        protected override void BeforeData()
        {
            base.BeforeData();
            // The resource claim group is hidden while a guide is open. OnOpen can show it again
            // for one specific logged stage.
            if (!Guide.Inst.IsOpen)
            {
                UI.resClaimGroup.visible = true;
            }
            else
            {
                UI.resClaimGroup.visible = false;
            }
            ((UIThingIcon)UI.crystalIcon).InitWithTid(Config.Inst.ResourceIds.CrystalId);
            ((UIThingIcon)UI.heroSoulIcon).InitWithTid(Config.Inst.ResourceIds.HeroSoulId);
            ((UIThingIcon)UI.expIcon).InitWithTid(Config.Inst.ResourceIds.ExpId);
            // Both observers are removed again in Dispose.
            GameNotification.Inst.AddObserver(NotificationType.MAIN_BACKGROUND, SetBackground);
            GameNotification.Inst.AddObserver(NotificationType.LONG_TIME_IDLE, FingerTip);
        }

        private void FingerTip(Params param = null)
        {
            // The idle hint pointing at the close button appears only when no other view is open.
            if (!UIManager.HasOpenedView())
                UICommon.Inst.FingerTipShow(
                    UI,
                    UI.closeButton,
                    LocaleText(LocaleKey.IdleTip_backCity),
                    Direct.DOWN);
        }

        private void flyAction()
        {
            try
            {
                // AllowThousands accepts separators in the current culture, so "1,234" parses to
                // 1234. If any of the three labels fails to parse, the catch drops all three tips,
                // because parsing happens before any tip is shown.
                int crystalNum = int.Parse(UI.crystalLabel.text, NumberStyles.AllowThousands);
                int roleExp = int.Parse(UI.expLabel.text, NumberStyles.AllowThousands);
                int heroSoul = int.Parse(UI.heroSoulLabel.text, NumberStyles.AllowThousands);
                // The tips are staggered: crystal shows now with offset 4.0, exp after 0.5 s and
                // hero soul after 1.0 s. Each timer fires once.
                _fly(Config.Inst.ResourceIds.CrystalId, crystalNum, UI.crystalIcon, 4.0f);
                Timers.inst.Add(0.5f, 1, (object param) =>
                {
                    _fly(Config.Inst.ResourceIds.ExpId, roleExp, UI.expIcon);
                });
                Timers.inst.Add(1.0f, 1, (object param) =>
                {
                    _fly(Config.Inst.ResourceIds.HeroSoulId, heroSoul, UI.heroSoulIcon);
                });
            }
            catch (Exception)
            {
            }
        }

        private void _fly(string id, int number, GObject gObject, float offsetSize = 0)
        {
            // A zero or negative amount, or a missing icon, produces no tip.
            if (number <= 0 || gObject == null)
                return;

            // Builds the localized claim text from the resource's configured name and the amount
            // formatted with thousands separators.
            string text = LocaleText(
                LocaleKey.Common_claimSth,
                Config.Inst.ResourceHash[id].Name,
                GameUtils.FormatThousandNumber(number));

            GameTips.PlainTips(text, GameTips.TIPSICON.RESOURCE, id, offsetSize);
        }

        private void HideFinger()
        {

        }

        private void CheckFinger()
        {
            HideFinger();
            // Another screen can leave a context here. For example, ChallengeResultView stores
            // TRAIN_SOLDIER before going to the city.
            Params contextParams = LocalCache.Inst.UIContextParams;
            if (contextParams != null)
            {
                var type = (global::UI.quest.ContextType)contextParams.GetObject("type");
                if (type == global::UI.quest.ContextType.GET_AFK_AWARD)
                {
                    Finger(UI.collectButton.asCom, UI.collectButton, Direct.LEFT);
                    // The context is cleared only when it matches, so the finger shows once and
                    // contexts of other types remain for the screens that use them.
                    LocalCache.Inst.ClearUIContextParams();
                }
            }
        }

        private void CheckRedDot()
        {
            if (string.IsNullOrEmpty(Data.Inst.UserChallengeLog.stage))
            {
                return;
            }
            // Throws if the stage is unknown, since the hash lookup has no fallback.
            ChallengeStage currstage = Config.Inst.ChallengeStageHash[Data.Inst.UserChallengeLog.stage];
            // The elapsed seconds are added to canGetResource, and the red tip turns on once the
            // sum reaches 3600. This method only ever turns the tip on; the collect button turns
            // it off.
            float canGetResource = Data.Inst.UserChallengeLog.afkExp / currstage.AfkExp * 3600f;
            int time = GameUtils.NowUTC() - Data.Inst.UserChallengeLog.afkStartTime;
            if (canGetResource + time >= 3600)
            {
                UI.claimRedTip.visible = true;
            }
        }

        public override void OnOpen()
        {
            base.OnOpen();

            LogUtils.D("+++++++++ onopen trig view=" + this.ToString());

            // 引导挂机奖励引导的处理有问题，保险起见再刷一遍挂机按钮
            if (Data.Inst.UserChallengeLog.stage == "33010005") {
                UI.resClaimGroup.visible = true;
                GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_TRIGGER_GUIDE,
                    new Params() {
                        {"guideId", GuideDataRepo.TRIG_GUIDE_COLLECT_AFK},
                        {"trigImmediately", true},
                        {"setView", this},
                    });
            }
        }
        /// <summary>
        /// The red dot runs first and skips an empty stage, which _initStage's fallback then
        /// handles.
        /// </summary>
        protected override void SetData()
        {
            CheckRedDot();
            CheckFinger();
            SetOnhookThings();

            // Counts the stages that come before currentStage in its chapter list. For example,
            // when currentStage is third in the list the count is 2, which is shown as "3/N".
            int currStageOrder = 0;

            _initStage();

            // The chapter belongs to currentStage, which may be the next stage rather than the
            // logged one.
            string chapter = Config.Inst.ChallengeStageHash[currentStage].Chapter;
            if (Config.Inst.challengeChapterDict.TryGetValue(chapter, out List<ChallengeStage> stageList))
            {
                foreach (var stage in stageList)
                {
                    if (stage.Id.Equals(currentStage))
                    {
                        break;
                    }
                    currStageOrder++;
                }
            }

            string chapterName = Config.Inst.ChallengeChapterHash[chapter].Name;
            // The chapter number is the chapter id modulo 100. For example, chapter "1203" is
            // shown as chapter 3.
            string chapterLabel = Locale.Text(LocaleKey.Challenge_chapter, (int.Parse(chapter) % 100));

            UIUitls.Set(UI.progressLabel, chapterLabel + ": " + chapterName);
            UIUitls.Set(UI.processNumberLabel, GameUtils.FormatStr("{0}/{1}", currStageOrder + 1, stageList.Count));
            // With no logged stage there is no AFK data to detail, so the detail button is hidden.
            UI.detailButton.visible = !string.IsNullOrEmpty(Data.Inst.UserChallengeLog.stage);
        }

        protected override DataType[] DataInterests()
        {
            // USER_CHALLENGE_LOG is the only data type this view declares interest in.
            return new DataType[] {
                DataType.USER_CHALLENGE_LOG,
            };
        }

        /// <summary>
        /// The adds go on top of the stored totals. Exp is passed through the LordExp buff here,
        /// while the crystal and hero soul adds arrive already buffed from TimeProgress.
        /// </summary>
        private void SetOnhookThings(int crystalAdd = 0, int herosoulAdd = 0, int expAdd = 0)
        {
            UIUitls.Set(UI.crystalLabel, Data.Inst.UserChallengeLog.afkCrystal + crystalAdd);
            UIUitls.Set(UI.heroSoulLabel, Data.Inst.UserChallengeLog.afkHeroSoul + herosoulAdd);
            UIUitls.Set(UI.expLabel, Data.Inst.UserChallengeLog.afkExp + buff.OtherBuff.Inst.LordExp(expAdd));
        }

        public override void TimeProgress()
        {
            // Skips when there is no AFK start time or the clock is behind it, so the elapsed time
            // is never negative.
            if (Data.Inst.UserChallengeLog.afkStartTime > 0 && GameUtils.NowUTC() >= Data.Inst.UserChallengeLog.afkStartTime)
            {
                int time = GameUtils.NowUTC() - Data.Inst.UserChallengeLog.afkStartTime;

                ChallengeStage challengeStage = Config.Inst.ChallengeStageHash[Data.Inst.UserChallengeLog.stage];
                // Config rates are per hour. For example, AfkCrystal 360 after 1800 s gives 360 /
                // 3600 * 1800 = 180, rounded and then passed through the crystal buff.
                int crystalAdd = buff.OtherBuff.Inst.AfkCrystal(Mathf.RoundToInt(challengeStage.AfkCrystal / 3600f * time));
                int herosoulAdd = buff.OtherBuff.Inst.AfkHeroSoul(Mathf.RoundToInt(challengeStage.AfkHeroSoul / 3600f * time));
                int expAdd = Mathf.RoundToInt(challengeStage.AfkExp / 3600f * time);

                SetOnhookThings(crystalAdd, herosoulAdd, expAdd);
            }
        }

        private void _initStage()
        {
            string stage = Data.Inst.UserChallengeLog.stage;
            if (string.IsNullOrEmpty(stage))
            {
                currentStage = Config.Inst.Constants.ChallengeInitialStageId;
                return;
            }

            // An unknown stage id makes this lookup throw.
            ChallengeStage currChallengeStage = Config.Inst.ChallengeStageHash[stage];
            string nextStageId = currChallengeStage.NextStage;
            if (!string.IsNullOrEmpty(nextStageId))
            {
                currentStage = nextStageId;
            }
            else
            {
                complete = true;
                currentStage = stage;
            }
        }

        public override void Dispose()
        {
            GameNotification.Inst.RemoveObserver(SetBackground);
            GameNotification.Inst.RemoveObserver(FingerTip);
            // Also removes any idle finger tip the LONG_TIME_IDLE observer may have shown.
            UICommon.Inst.ClearIdleFingerTip();
            RemoveObserver();
        }

        private void SetBackground(Params _params)
        {
            // NORMAL and NONE select their matching pages, and every other option selects the
            // "window" page.
            BackgroundOption option = (BackgroundOption)_params.GetObject("backgroundOption");

            switch (option)
            {
                case BackgroundOption.NORMAL:
                    UI.background.selectedPage = "normal";
                    break;
                case BackgroundOption.NONE:
                    UI.background.selectedPage = "none";
                    break;
                default:
                    UI.background.selectedPage = "window";
                    break;
            }
        }
    }
}
