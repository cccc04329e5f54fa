/*
 * Runs the battle HUD: troop counts, morale bars, round and turn labels, the elapsed-time clock,
 * the pause, speed and exit menu, and guide dialogs and highlight masks. Battle logic calls
 * InitData at the start of each round to cache both sides' MilitaryData and totals, then
 * StartTurn, Die and EndTurn as units fight, and Over and ShowResult when the battle ends. Game
 * speed is a shared global: pausing, resuming, the speed button, OnClose and RecoverTimeScale all
 * write Time.timeScale. The chosen speed index is kept in LocalData so it can be restored after a
 * pause or in the next battle. Guide dialogs and masks pause the battle and hide the menu, and
 * dismissing them restores the menu state InitData saved.
 */
using config;
using data;
using DG.Tweening;
using FairyGUI;
using nornera.proto;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UI.guide;
using UnityEngine;
using UnityEngine.UI;
using war;

namespace UI.main
{
    public class WarMainView : BaseView<UIWarMain>
    {
        /// <summary>
        /// Sum of every unit's original count for this side, computed in InitData; it is the
        /// round's starting label and the morale denominator in mode 0.
        /// </summary>
        private int myOriginal;
        private int enemyOriginal;
        /// <summary>
        /// Survivor counts the battle data reports for the current turn, taken from the attacker or
        /// defender figure depending on isMyAttack; Die never lowers the running count below these.
        /// </summary>
        private int myTurnSurvive;
        private int enemyTurnSurvive;
        /// <summary>
        /// Running survivor counts lowered by Die during a turn and overwritten with the turn
        /// figures in EndTurn.
        /// </summary>
        private int myCurrentSurvive;
        private int enemyCurrentSurvive;
        /// <summary>
        /// Larger of the two sides' total losses for the round; in morale mode 1 both bars are
        /// measured against it.
        /// </summary>
        private int maxDieNum;
        /// <summary>
        /// Time-scale multipliers cycled by the speed button; the speed controller's page names are
        /// these values as strings.
        /// </summary>
        private int[] SPEED_SCALE = new int[] { 1, 2, 4 };
        private int speedScaleIndex;
        /// <summary>
        /// Whether the speed button was visible after InitData; gates both restoring and saving the
        /// speed index.
        /// </summary>
        private bool couldSpeed;
        /// <summary>
        /// Morale formula picked in InitData: 0 measures each side against its own original count,
        /// 1 measures both against maxDieNum, anything else keeps morale at 100.
        /// </summary>
        private int checkMoraleType;
        private Dictionary<string, MilitaryData> selfDataDict;
        private Dictionary<string, MilitaryData> enemyDataDict;
        /// <summary>
        /// Set by Over; stops the elapsed-time clock in TimeProgress.
        /// </summary>
        private bool isOver;
        private bool isMyAttack;
        /// <summary>
        /// Saved menu visibility in the order pause, exit, speed, matching _saveMenuNorVisible and
        /// _setMenuNorVisible.
        /// </summary>
        private bool[] menuNormalVisible = new bool[] { true, true, true };
        /// <summary>
        /// Write-only shortcut that shows or hides all three menu buttons at once without touching
        /// the saved copy, so guide overlays can hide the menu temporarily.
        /// </summary>
        private bool menuTempVisible
        {
            set
            {
                UI.pauseButton.visible = value;
                UI.speedButton.visible = value;
                UI.exitButton.visible = value;
            }
        }
        /// <summary>
        /// Guide arrow spine is created once and reused by later InitData calls.
        /// </summary>
        private GoWrapper _arrowSpine;
        private SkeletonAnimation _arrowAnimation;
        /// <summary>
        /// Attacking side of the current round; gives the hero portrait for guide dialogs that name
        /// none.
        /// </summary>
        private BattleResultSide _attackSide;
        /// <summary>
        /// One-based turn of the open guide dialog; screen clicks rebuild the dialog key from it.
        /// </summary>
        private int _currentTurn;

        public bool IsPause { get; private set; }

        /// <summary>
        /// Takes the view from the UIPanel object in the scene and casts its ui to UIWarMain, so
        /// the scene must contain that object.
        /// </summary>
        protected override UIWarMain InitUI()
        {
            GameObject uiPanel = GameObject.Find("UIPanel");
            UIPanel panel = uiPanel.GetComponent<UIPanel>();
            UIWarMain ui = (UIWarMain)panel.ui;
            return ui;
        }

        /// <summary>
        /// Sets IsPause, pauses the scene logic when one exists and freezes Time.timeScale at 0;
        /// only the pause-button path shows the pause mask, because guide pauses show their own
        /// overlays.
        /// </summary>
        private void _pause(bool isBtnClickPause = false)
        {
            IsPause = true;
            WarSceneLogic warScene = ObjectUtils.WarSceneLogic();
            if (warScene != null)
            {
                warScene.Pause();
            }
            Time.timeScale = 0;

            if (isBtnClickPause)
            {
                _showPauseMask(false);
            }
        }

        /// <summary>
        /// Reverses _pause. _playCacheSpeedScale runs after timeScale is set to 1 so a saved speed
        /// can override it; with the two steps swapped, every resume would drop back to 1x.
        /// </summary>
        private void _resume(bool isBtnClickResume = false)
        {
            IsPause = false;
            WarSceneLogic warScene = ObjectUtils.WarSceneLogic();
            if (warScene != null)
            {
                warScene.Resume();
            }

            Time.timeScale = 1;
            _playCacheSpeedScale();

            if (isBtnClickResume)
            {
                _hidePauseMask();
            }
        }

        protected override void Handle()
        {
            // Closes all views and re-enters the war with clearOnDestroy false, as the restart
            // button does; InitData shows the speed guide arrow only while that flag is true, so
            // replays skip it.
            UI.testReplayButton.onClick.Set(() =>
            {
                UIManager.CloseAll();
                WarSceneLogic.warParams.clearOnDestroy = false;
                UICommon.Inst.GotoWar(false);
            });

            UI.pauseButton.onClick.Set((context) =>
            {
                context.StopPropagation();
                // A click while time is already frozen at 0 is ignored.
                if (Time.timeScale > 0)
                {
                    _pause(true);
                }
            });

            UI.pauseMask.continueButton.onClick.Set((context) =>
            {
                context.StopPropagation();
                _resume(true);
            });

            UI.speedButton.onClick.Set((context) =>
            {
                context.StopPropagation();

                // Cycles through the scales, e.g. index 2 (4x) becomes (2 + 1) % 3 = 0, back to
                // 1x.
                speedScaleIndex = (speedScaleIndex + 1) % SPEED_SCALE.Length;
                int scale = SPEED_SCALE[speedScaleIndex];
                this.UI.speedButton.speed.selectedPage = scale.ToString();
                Time.timeScale = scale;

                // Saved at once, so later resumes and the next battle start at this speed.
                _saveChanllengSpeedScale();

                // A speed click while the arrow guide is showing completes that guide step and
                // hides the arrow.
                if (UI.speedGuideGroup.visible)
                {
                    CloseSpeedArrow();

                    Guide.Inst.SaveGuideStep(GuideDataRepo.SPECIAL_BATTLE_SPEEDUP);   
                }
            });

            UI.exitButton.onClick.Set((context) =>
            {
                context.StopPropagation();
                UICommon.Inst.GotoLastScene();
            });

            UI.pauseMask.exitButton.onClick.Set((context) =>
            {
                // Resets IsPause and timeScale directly rather than through _resume, so the saved
                // speed is not applied again before leaving the scene.
                IsPause = false;
                Time.timeScale = 1;
                context.StopPropagation();
                UICommon.Inst.GotoLastScene();
            });
            UI.pauseMask.restartButton.onClick.Set((context) =>
            {
                IsPause = false;
                Time.timeScale = 1;
                context.StopPropagation();
                WarSceneLogic.warParams.clearOnDestroy = false;
                UICommon.Inst.GotoWar(false);
            });

            // Screen clicks only matter while a guide dialog is open. DialogText is called again
            // on the same entry: a non-null result replaces the shown text, and null closes the
            // dialog, restores the saved menu and resumes.
            UI.onClick.Set(() =>
            {
                if (!UI.dialogGroup.visible) { return; }

                MusicUtils.PlayDefaultSound();

                string challengeStage = WarSceneLogic.warParams.ChallengeStage;
                string hashKey = challengeStage + "-" + _currentTurn;

                string text = GuideDataRepo.Inst.battleDialogDict[hashKey].DialogText();
                if (text == null)
                {
                    UI.dialogGroup.visible = false;
                    _setMenuNorVisible();
                    _resume(false);
                }
                else
                {
                    UI.dialogText.text = text;
                    // The text area grows to fit the text but never shrinks below its initial
                    // height.
                    UI.dialogTextArea.height = Mathf.Max(UI.dialogTextArea.initHeight, UI.dialogText.height);

                    // Right-aligns the continue tip inside the text area, keeping a 48-pixel
                    // margin from its right edge.
                    UI.continueTip.x = UI.dialogTextArea.x + UI.dialogTextArea.width - (UI.continueTip as UIClickContinueTip).label.width - 48;
                    UI.continueTip.alpha = 1;
                    // Plays the tip's transition once and puts alpha back to 1 when it ends.
                    UI.continueTip.GetTransition("t0").Play(1, 1, () =>
                    {
                        UI.continueTip.alpha = 1;
                    });
                }
            });

            // Dismisses the guide highlight mask, restores the menu and resumes.
            UI.fullMask.onClick.Set(() =>
            {
                MusicUtils.PlayDefaultSound();

                UI.maskState.SetSelectedPage("hide");
                _setMenuNorVisible();
                _resume(false);
            });
        }

        /// <summary>
        /// Registers the background observer that Dispose removes, and hides the dialog, menu and
        /// guide until InitData decides what to show.
        /// </summary>
        protected override void BeforeData()
        {
            base.BeforeData();
            GameNotification.Inst.AddObserver(NotificationType.MAIN_BACKGROUND, SetBackground);

            UI.dialogGroup.visible = false;
            menuTempVisible = false;
            Guide.Inst.HideGuide();
        }

        protected override void SetData()
        {
        }

        /// <summary>
        /// Runs only in challenge battles. The key is the stage plus the one-based turn, so stage
        /// "S" at turn index 0 looks up "S-1"; a missing key or null text shows nothing and leaves
        /// the battle running.
        /// </summary>
        private void _guideDialogCheck(int trurn)
        {
            if (WarSceneLogic.warParams.WarType != WarSceneLogic.WarType.CHALLENGE) { return; }

            string challengeStage = WarSceneLogic.warParams.ChallengeStage;
            _currentTurn = trurn + 1;
            string hashKey = challengeStage + "-" + _currentTurn;
            if (!GuideDataRepo.Inst.battleDialogDict.ContainsKey(hashKey)) { return; }

            BattleDialog battleDialog = GuideDataRepo.Inst.battleDialogDict[hashKey];
            string text = battleDialog.DialogText();
            if (text == null) { return; }

            // The battle is paused before the dialog shows; because timeScale is then 0, the hero
            // model is switched to unscaled time so it still animates.
            _pause();

            UI.dialogGroup.visible = true;
            menuTempVisible = false;
            UI.dialogText.text = text;
            UI.dialogTextArea.height = Mathf.Max(UI.dialogTextArea.initHeight, UI.dialogText.height);

            UI.continueTip.x = UI.dialogTextArea.x + UI.dialogTextArea.width - (UI.continueTip as UIClickContinueTip).label.width - 48;
            UI.continueTip.alpha = 1;
            UI.continueTip.GetTransition("t0").Play(1, 1, () =>
            {
                UI.continueTip.alpha = 1;
            });

            // The portrait uses the dialog's own hero first, then the round's attacking hero; with
            // neither, the model is left as it was.
            UIHeroModel heroModel = UI.heroModel as UIHeroModel;
            if (battleDialog.hid != null)
            {
                heroModel.InitWithHid(battleDialog.hid, false, false);
                heroModel.PlayModelAnimation(true);
                heroModel.AdjustTransformInGuide();
                heroModel.ChangeUpdateMode2UnScaleTime();
            }
            else if (_attackSide != null && !string.IsNullOrEmpty(_attackSide.hid))
            {
                heroModel.InitWithHid(_attackSide.hid, false, false);
                heroModel.PlayModelAnimation(true);
                heroModel.AdjustTransformInGuide();
                heroModel.ChangeUpdateMode2UnScaleTime();
            }
        }

        /// <summary>
        /// Unlike the dialog check, this uses the turn index as passed, not plus one, and runs in
        /// any war type.
        /// </summary>
        private void _guideMaskCheck(int turn)
        {
            string challengeStage = WarSceneLogic.warParams.ChallengeStage;
            string hashKey = challengeStage + "-" + turn;
            if (!GuideDataRepo.Inst.battleMaskDict.ContainsKey(hashKey)) { return; }

            BattleMask battleMask = GuideDataRepo.Inst.battleMaskDict[hashKey];
            if (turn == battleMask.turnRound)
            {
                // pointWhere is a path of child names joined by "->". For "a->b->c", a and b are
                // walked as containers and c is looked up in the last one; a segment that is
                // missing or not a component is skipped and the search stays in the current
                // container.
                string[] uiStr = Regex.Split(battleMask.pointWhere, "->", RegexOptions.IgnoreCase);
                GComponent gCom = UI;
                for (int i = 0; i < uiStr.Length - 1; i++)
                {
                    GObject gObj = gCom.GetChild(uiStr[i]);
                    if (gObj != null && gObj is GComponent)
                    {
                        gCom = gObj.asCom;
                    }
                }
                // Only the final segment has to resolve; if it doesn't, no mask is shown and the
                // battle is not paused.
                GObject gObj2 = gCom.GetChild(uiStr[uiStr.Length - 1]);
                if (gObj2 != null)
                {
                    // Raises the mask dialog above the rest of the view while the highlight is
                    // shown.
                    UI.maskDialog.sortingOrder = 1000;

                    _pause();

                    UI.maskState.SetSelectedPage("show");
                    menuTempVisible = false;
                    
                    // The cut-out of the full-screen mask takes the target's position and size.
                    UI.fullMask.maskArea.x = gObj2.x;
                    UI.fullMask.maskArea.y = gObj2.y;
                    UI.fullMask.maskArea.width = gObj2.width;
                    UI.fullMask.maskArea.height = gObj2.height;
                    UI.maskDialogText.text = battleMask.TextTip;

                    // Places the tip to the left of the target with a 25-pixel gap, 10 pixels
                    // below its top.
                    UI.maskDialogText.y = gObj2.y + 10;
                    UI.maskDialogText.x = gObj2.x - UI.maskDialogText.width - 25;
                }
            }
        }

        /// <summary>
        /// Called at the start of each round. In challenge battles the menu is hidden and only the
        /// speed button may show; other battles show all three buttons.
        /// </summary>
        public void InitData(bool _isMyAttack, Dictionary<string, MilitaryData> _selfDataDict, Dictionary<string, MilitaryData> _enemyDataDict, int currentRound, int monsterLevel = 0, bool isChallenge = false)
        {
            if (isChallenge)
            {
                menuTempVisible = false;

                string userStage = Data.Inst.UserChallengeLog.stage;
                // The user's stage must be non-empty and parse to a number at or above this
                // threshold; an empty stage keeps the speed button hidden.
                bool openStage = !string.IsNullOrEmpty(userStage) && int.Parse(userStage) >= 33020001;
                bool show = !Guide.Inst.IsOpen && openStage;
                UI.speedButton.visible = show;
                if (show)
                {
                    string GUIDE_KEY = GuideDataRepo.SPECIAL_BATTLE_SPEEDUP;
                    // The arrow shows only when the speed guide has been triggered neither locally
                    // nor on the server, and only when clearOnDestroy is true, which replays and
                    // restarts clear.
                    if (!LocalData.Inst.HasTrigGuideId(GUIDE_KEY) && !Guide.Inst._hasInServerRecorde(GUIDE_KEY) && WarSceneLogic.warParams.clearOnDestroy)
                    {
                        UI.speedGuideGroup.visible = true;
                        if (_arrowSpine == null)
                        {
                            _arrowSpine = SpineManager.Inst.AddSpine2UI(UI.speedUpHolder, "Spines/GuideArrow", Vector3.one * 120, new Vector3(-50, 50, 1000));
                        }
                        if (_arrowSpine != null)
                        {
                            _arrowAnimation = _arrowSpine.wrapTarget.GetComponent<SkeletonAnimation>();
                            // Rotates the arrow 180 degrees on both axes to flip it.
                            _arrowSpine.rotationX = _arrowSpine.rotationY = 180;
                            // Centres the holder on the speed button using the width difference on
                            // both axes, e.g. holder 200 and button 100 put the holder at 50
                            // pixels left of and above the button.
                            var xOff = UI.speedUpHolder.width - UI.speedButton.width;
                            UI.speedUpHolder.xy = new Vector2(UI.speedButton.x - xOff / 2, UI.speedButton.y - xOff / 2);
                        }
                    }
                }
            }
            else
            {
                menuTempVisible = true;
            }
            // Taken after visibility is settled; the saved menu state is what guide overlays
            // restore when dismissed.
            couldSpeed = UI.speedButton.visible;
            _saveMenuNorVisible();

            selfDataDict = _selfDataDict;
            enemyDataDict = _enemyDataDict;
            isMyAttack = _isMyAttack;

            int battleCnt = WarSceneLogic.warParams.BattleDatas.Count;
            // An out-of-range round skips the labels and side setup, and _attackSide keeps its
            // previous value.
            if (currentRound >= 0 && currentRound < battleCnt)
            {
                UIUitls.Set(UI.round, LocaleText(LocaleKey.Common_round, currentRound + 1));

                RoundBattleResultData battleData = WarSceneLogic.warParams.BattleDatas[currentRound];
                _attackSide = battleData.attackSide;
                _setSideData(battleData.attackSide, !isMyAttack);
                _setSideData(battleData.defenceSide, isMyAttack, monsterLevel);

                // The round fly-in plays only when the battle has more than one round.
                if(battleCnt > 1)
                {
                    UIUitls.Set(UI.roundTxt, currentRound + 1);
                    UI.roundFly.Play();
                }
            }

            myOriginal = 0;
            int mySurvive = 0;
            foreach (MilitaryData data in selfDataDict.Values)
            {
                myOriginal += data.original;
                mySurvive += data.survive;
            }

            enemyOriginal = 0;
            int enemySurvive = 0;
            foreach (MilitaryData data in enemyDataDict.Values)
            {
                enemyOriginal += data.original;
                enemySurvive += data.survive;
            }

            maxDieNum = Mathf.Max(myOriginal - mySurvive, enemyOriginal - enemySurvive);

            UIUitls.Set(UI.mySoldier, myOriginal);
            UIUitls.Set(UI.enemySoldier, enemyOriginal);

            UI.myStand.selectedPage = isMyAttack ? "IamAttacker" : "IamDefender";

            (UI.enemyMorale.GetChild("bar") as GLoader).fillOrigin = 1;
            UI.myMorale.whoAmI.selectedPage = "me";
            UI.enemyMorale.whoAmI.selectedPage = "other";
            // No losses on either side gives mode 2 (fixed 100), a side wiped out gives mode 0,
            // and anything else gives mode 1, where the side with the most losses drains its bar
            // the furthest.
            if (maxDieNum == 0)
            {
                checkMoraleType = 2;
            }
            else if (mySurvive == 0 || enemySurvive == 0)
            {
                checkMoraleType = 0;
            }
            else
            {
                checkMoraleType = 1;
            }

            // Restarts the clock and applies the saved speed for the new round.
            pastTime = 0;
            isOver = false;
            _playCacheSpeedScale();
        }

        /// <summary>
        /// Fills one side's hero icon, hero name, player label and morale. A positive monsterLevel
        /// switches the view to the hunt layout and moves both side backgrounds.
        /// </summary>
        private void _setSideData(BattleResultSide side, bool isEnemy, int monsterLevel = 0)
        {
            if (monsterLevel > 0)
            {
                this.UI.WarType.selectedPage = "hunt";

                UI.mySideBack.xy = new Vector2(UI.mySoldier.x - 42, UI.mySoldier.y + UI.mySoldier.height + 4);
                UI.enemySideBack.xy = new Vector2(UI.enemyUsername.x + UI.enemyUsername.width - 42, UI.enemyUsername.y + UI.enemyUsername.height + 8);
            }

            UIWarHeroIcon currentHero = isEnemy ? (UIWarHeroIcon)UI.enemyHero : (UIWarHeroIcon)UI.myHero;
            Dictionary<string, MilitaryData> currentDataDict = isEnemy ? enemyDataDict : selfDataDict;
            GTextField currentUsername = isEnemy ? UI.enemyUsername : UI.myUsername;
            GTextField currentHeroName = isEnemy ? UI.enemyHeroName : UI.myHeroName;
            UIProgressWarBlood currentMorale = isEnemy ? UI.enemyMorale : UI.myMorale;

            // Star is clamped into 1..5 and level raised to at least 1 before the icon is built.
            if (!string.IsNullOrEmpty(side.hid))
            {
                currentHero.visible = true;
                int heroStar = Mathf.Clamp(side.heroStar, 1, 5);
                int heroLevel = Mathf.Max(side.heroLevel, 1);
                currentHero.InitWithHero(side.hid, heroStar, heroLevel, side.heroQuality);
                UIUitls.Set(currentHeroName, Config.Inst.HeroHash[side.hid].Name);
            }
            else
            {
                //这里其实是有问题的，如果部队战斗数据里面已经有将领了就不进下面
                //但是数据是根据将领配的所以基本没问题
                string soldierOrMonsterSid = null;
                int tempStar = 0;
                string soldierOrMonsterName = null;
                // With no hero, the icon uses the unit with the highest star (the first one wins
                // ties because the test is strict), and the name joins every unit's name with
                // commas. For stars 2, 3, 3 the second unit is chosen.
                foreach (var data in currentDataDict.Values)
                {
                    if (!string.IsNullOrEmpty(data.sid))
                    {
                        if (soldierOrMonsterSid == null || tempStar < data.star)
                        {
                            soldierOrMonsterSid = data.sid;
                            tempStar = data.star;
                        }

                        string nameText = null;
                        if (Config.Inst.SoldierHash.Contains(data.sid))
                        {
                            nameText = Config.Inst.SoldierHash[data.sid].Name;
                        }
                        else if (Config.Inst.MonsterHash.Contains(data.sid))
                        {
                            nameText = Config.Inst.MonsterHash[data.sid].Name;
                        }

                        if (soldierOrMonsterName == null)
                        {
                            soldierOrMonsterName = nameText;
                        }
                        else
                        {
                            soldierOrMonsterName = soldierOrMonsterName + "," + nameText;
                        }
                    }
                }

                // The soldier table is checked before the monster table; an id found in neither
                // hides the icon.
                if (soldierOrMonsterSid != null && Config.Inst.SoldierHash.Contains(soldierOrMonsterSid))
                {
                    currentHero.InitWithSoldier(soldierOrMonsterSid);
                }
                else if (soldierOrMonsterSid != null && Config.Inst.MonsterHash.Contains(soldierOrMonsterSid))
                {
                    currentHero.InitWithMonster(soldierOrMonsterSid, monsterLevel);
                }
                else
                {
                    currentHero.visible = false;
                }

                UIUitls.Set(currentHeroName, soldierOrMonsterName);
            }

            // A side with no user name, or one whose uids contain the current user, gets a generic
            // label: "my troops" for my side, and monster or other troops for the enemy depending
            // on the hunt page. Other sides show the user name, prefixed by "[tag]" when a union
            // tag is set.
            if (string.IsNullOrEmpty(side.userName) || side.uids.Contains(Data.Inst.User.uid))
            {
                string replaceString = this.UI.WarType.selectedPage.Equals("hunt") 
                    ? LocaleText(LocaleKey.WarMain_monsterTroops)
                    : LocaleText(LocaleKey.WarMain_otherTroops);
                string currentUsernameStr = isEnemy ? replaceString : LocaleText(LocaleKey.WarMain_myTroops);
                UIUitls.Set(currentUsername, currentUsernameStr);
            }
            else if (string.IsNullOrEmpty(side.unionTag))
            {
                UIUitls.Set(currentUsername, side.userName);
            }
            else
            {
                UIUitls.Set(currentUsername, GameUtils.FormatStr("[{0}]{1}", side.unionTag, side.userName));
            }

            // Morale starts full every round.
            currentMorale.value = 100;
        }

        /// <summary>
        /// Stores this turn's survivor counts from my point of view, then runs the guide checks:
        /// the dialog check gets turn + 1 and the mask check gets turn.
        /// </summary>
        public void StartTurn(BattleTurn battleTurn, int turn, int totalTurn)
        {
            UIUitls.Set(UI.turn, LocaleText(LocaleKey.Common_roundProcess, turn + 1, totalTurn));
            myTurnSurvive = isMyAttack ? battleTurn.attackSurvive : battleTurn.defenceSurvive;
            enemyTurnSurvive = isMyAttack ? battleTurn.defenceSurvive : battleTurn.attackSurvive;
            
            _guideDialogCheck(turn);
            _guideMaskCheck(turn);
        }

        public void EndTurn(bool enemyWin)
        {
            // WarMain中的myCurrentSurvive，enemyCurrentSurvive在Die方法中会减
            // 但是回合结束了以后单位数值会根据比率再下降一次，然后和后台算出的综合战斗数据进行比较
            // 这就会导致多算了几个数字，如果回合结束了就直接到服务端数值再赋值一次
            myCurrentSurvive = myTurnSurvive;
            enemyCurrentSurvive = enemyTurnSurvive;

            UIUitls.Set(UI.mySoldier, myTurnSurvive);
            UIUitls.Set(UI.enemySoldier, enemyTurnSurvive);

            // A bar already at 0 (set by Over) is left empty; otherwise the new value is clamped
            // into 1..100, so losses alone never empty a bar.
            if (UI.myMorale.value > 0)
            {
                // Kills the running tween before starting a new 0.5-second one, so two tweens
                // never drive the same bar.
                GTween.Kill(UI.myMorale);
                UI.myMorale.TweenValue(Mathf.Clamp(_calMorale(false, myOriginal - myTurnSurvive), 1, 100), 0.5f);
            }
            if (UI.enemyMorale.value > 0)
            {
                GTween.Kill(UI.enemyMorale);
                UI.enemyMorale.TweenValue(Mathf.Clamp(_calMorale(true, enemyOriginal - enemyTurnSurvive), 1, 100), 0.5f);
            }
        }

        /// <summary>
        /// Lowers one side's count for a unit of type stype and floors it at the turn figure.
        /// Example: current 120, numberRate 5, turn survive 100 gives 115. An unknown stype gives
        /// numberRate 0.
        /// </summary>
        public void Die(bool isEnemy, string stype)
        {
            var currentMorale = isEnemy ? UI.enemyMorale : UI.myMorale;
            var currentDataDict = isEnemy ? enemyDataDict : selfDataDict;
            var currentText = isEnemy ? UI.enemySoldier : UI.mySoldier;

            float numberRate = 0f;
            if (currentDataDict.TryGetValue(stype, out var data))
            {
                numberRate = data.numberRate;
            }

            if (isEnemy)
            {
                enemyCurrentSurvive = Mathf.Max(enemyTurnSurvive, (int)(enemyCurrentSurvive * 1f - numberRate));
            }
            else
            {
                myCurrentSurvive = Mathf.Max(myTurnSurvive, (int)(myCurrentSurvive * 1f - numberRate));
            }
            var survive = isEnemy ? enemyCurrentSurvive : myCurrentSurvive;
            var original = isEnemy ? enemyOriginal : myOriginal;

            UIUitls.Set(currentText, survive);
            if (currentMorale.value > 0)
            {
                GTween.Kill(currentMorale);
                currentMorale.TweenValue(Mathf.Clamp(_calMorale(isEnemy, original - survive), 1, 100), 0.5f);
            }
        }

        /// <summary>
        /// Empties the loser's bar at once and stops the clock; Die and EndTurn skip bars at 0, so
        /// it stays empty.
        /// </summary>
        public void Over(bool enemyWin)
        {
            var currentMorale = enemyWin ? UI.myMorale : UI.enemyMorale;
            GTween.Kill(currentMorale);
            currentMorale.value = 0;
            isOver = true;
        }

        /// <summary>
        /// Hides the speed arrow and shows the pause mask in its exit-only layout.
        /// </summary>
        public void ShowResult(bool enemyWin)
        {
            CloseSpeedArrow();

            _showPauseMask(true);
        }

        private void _showPauseMask(bool _battleOver)
        {
            // The "pause" page shows the mask; the type page picks the exit layout after the
            // battle and the pause layout otherwise.
            UI.maskState.selectedPage = "pause";
            UI.pauseMask.type.selectedPage = _battleOver ? "exit" : "pause";
        }

        private void _hidePauseMask()
        {
            // Returns to whatever page was shown before the pause, such as an open guide mask.
            UI.maskState.selectedPage = UI.maskState.previousPage;
        }

        private void _saveMenuNorVisible()
        {
            menuNormalVisible[0] = UI.pauseButton.visible;
            menuNormalVisible[1] = UI.exitButton.visible;
            menuNormalVisible[2] = UI.speedButton.visible;
        }
        private void _setMenuNorVisible()
        {
            UI.pauseButton.visible = menuNormalVisible[0];
            UI.exitButton.visible = menuNormalVisible[1];
            UI.speedButton.visible = menuNormalVisible[2];
        }

        /// <summary>
        /// Clamps the stored index into 0..2 so an out-of-range value can't index past SPEED_SCALE.
        /// The arrow animation is slowed by 1/scale (0.25 at 4x) and never set above 1.
        /// </summary>
        private void _playCacheSpeedScale()
        {
            if (couldSpeed)
            {
                speedScaleIndex = Mathf.Clamp(LocalData.Inst.BattleSpeedScaleIdx, 0, SPEED_SCALE.Length - 1);
                int scale = SPEED_SCALE[speedScaleIndex];
                this.UI.speedButton.speed.selectedPage = scale.ToString();
                Time.timeScale = scale;

                if (UI.speedGuideGroup.visible && _arrowAnimation != null)
                {
                    _arrowAnimation.timeScale = Mathf.Min(1, 1f / scale);
                }
            }
        }

        private void _saveChanllengSpeedScale()
        {
            if (couldSpeed)
            {
                // Persisted only when the speed button is usable, so a battle without it leaves
                // the saved index unchanged.
                LocalData.Inst.BattleSpeedScaleIdx = speedScaleIndex;
            }
        }

        /// <summary>
        /// Relies on the speed controller's page order matching SPEED_SCALE's order.
        /// </summary>
        public void RecoverTimeScale()
        {
            int scaleIdx = this.UI.speedButton.speed.selectedIndex;
            int scale = SPEED_SCALE[scaleIdx];
            Time.timeScale = scale;
        }

        public void CloseSpeedArrow()
        {
            UI.speedGuideGroup.visible = false;
        }

        public override void OnClose()
        {
            base.OnClose();

            // Puts timeScale back to 1 so other scenes run at normal speed, then saves the speed
            // index.
            Time.timeScale = 1;

            _saveChanllengSpeedScale();
        }

        /// <summary>
        /// Turns a loss count into a 0..100 bar value with float division. Mode 0: original 200 and
        /// dieNum 50 give 75, and a side with original 0 gives 100. Mode 1: maxDieNum 50 and dieNum
        /// 20 give 60.
        /// </summary>
        private float _calMorale(bool isEnemy, float dieNum)
        {
            if (checkMoraleType == 0)
            {
                int original = isEnemy ? enemyOriginal : myOriginal;
                if (original == 0)
                {
                    return 100;
                }
                else
                {
                    return 100 - dieNum * 100 / original;
                }
            }
            else if (checkMoraleType == 1)
            {
                if (maxDieNum == 0)
                {
                    return 100;
                }
                else
                {
                    return 100 - dieNum * 100 / maxDieNum;
                }
            }
            else
            {
                return 100;
            }
        }

        private int pastTime;
        /// <summary>
        /// Each call adds one to the counter and shows it through FormatLeftTime, until Over sets
        /// isOver.
        /// </summary>
        public override void TimeProgress()
        {
            if (!isOver)
            {
                pastTime++;
                UI.warLastTime.text = GameUtils.FormatLeftTime(pastTime);
            }
        }

        /// <summary>
        /// Removes the background observer added in BeforeData.
        /// </summary>
        public override void Dispose()
        {
            GameNotification.Inst.RemoveObserver(SetBackground);
            this.RemoveObserver();
        }

        /// <summary>
        /// Maps the background option to a controller page; any option other than NORMAL or NONE
        /// shows "other".
        /// </summary>
        private void SetBackground(Params _params)
        {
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
                    UI.background.selectedPage = "other";
                    break;
            }
        }
    }
}
