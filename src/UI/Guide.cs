/*
 * Runs a step-by-step tutorial overlay. A lazily created singleton owns a full-screen FairyGUI
 * layer, the id of the current step and the id of a parked step, and looks up each step's
 * definition by id in a shared dictionary. Setting CurrentGuideId calls Trig, which sends a save
 * request for the step and then, by step type, shows a dialog, points the arrow at a UI object, or
 * moves the camera to a 3D object; a step whose condition is not met yet is parked in
 * WaitTrigGuide. Notification handlers pass server responses, scene changes and opened views to
 * the Check methods, which show the parked step once its condition matches. Clicks on the
 * highlighted target go to _trigClick, which advances or closes, and a 0.1 s timer runs
 * _checkTimeTick for timed jumps. InitGuide must run after player data is loaded; it resumes from
 * the step stored in PlayerPrefs and registers the observers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using nornera.proto;
using DG.Tweening;
using FairyGUI;

using Spine.Unity;
using data;
using config;
using manager;

using UI.guide;
namespace UI
{
    /// <summary>
    /// 引导服务类
    /// </summary>
    public class Guide
    {
        /// <summary>
        /// Overlay layer built once in _init. It holds the mask, the arrow circle, the dialog text
        /// and the finger texts. Every method that shows or hides guide elements reads it, and
        /// Dispose sets it back to null.
        /// </summary>
        private UIGuideLayer ui;
        /// <summary>
        /// View that _openUIGuide asks for the target object through ObjectForGuide. It is set by
        /// the trigger checks, CheckOpenUI, CheckOpenMenu, _trigUI for MainUI steps and
        /// JustShowArrow, and the value persists between steps until one of them replaces it.
        /// </summary>
        private IView currentView;

        /// <summary>
        /// First step id, used by InitGuide when no step has ever been saved for this user.
        /// </summary>
        const string INIT_STEP = "0001";

        /// <summary>
        /// Numeric boundary of the forced tutorial. Step ids up to this value are saved as novice
        /// steps, trigger checks are skipped while the current step is below it, and a dialog for
        /// this exact step that ends without text starts PlayGameStory.
        /// </summary>
        const string END_FORCE_STEP = "9999";
        /// <summary>
        /// Force-check notifications are ignored once the current step's number reaches this value.
        /// </summary>
        const string TRIG_INIT_STEP = "100000";

        /// <summary>
        /// Id of a step that is waiting for its trigger condition. CheckResponse, CheckEnterScene,
        /// CheckOpenUI and CheckOpenMenu all compare incoming events against this step, and each
        /// does nothing while it is null.
        /// </summary>
        private string _waitTrigGuideId;
        
        public string WaitTrigGuide
        {
            get
            { 
                return _waitTrigGuideId;
            }
            set
            { 
                // Parking a step hides the arrow and the mask cut-out, so nothing points at a
                // target until the condition fires. Clearing the value to null leaves the pointer
                // as it is; whatever shows the step next sets it.
                _waitTrigGuideId = value;
                if(_waitTrigGuideId != null){
                    _pointerVisible(false);
                }else{
                }
            }
        }

        /// <summary>
        /// Id of the step being shown, with null meaning the guide is closed. Writing this field
        /// directly changes the step without triggering it, and the code does this wherever it
        /// calls Trig(true) itself or must not trigger at all.
        /// </summary>
        private string currentGuideId = "-1";
        /// <summary>
        /// Arrow animation created in _init. _pointerVisible flips it by 180 degrees for downward
        /// pointers.
        /// </summary>
        private GoWrapper _arrowSpine = null;
        
        private static Guide _inst;
        
        //记录当前引导到的步骤
        public string CurrentGuideId
        {
            get
            {
                return currentGuideId;
            }
            set
            {
                // Setting the property always calls Trig with immediately set to false. Steps with
                // OpenUI, ChangeScene or Responce conditions are therefore parked instead of shown
                // right away.
                currentGuideId = value;
                Trig();
            }
        }


        public static Guide Inst
        {
            get
            {
                // Created on first access. _init builds the overlay, and because Dispose clears
                // _inst, the next access after Dispose builds a fresh instance and layer.
                if (_inst == null)
                {
                    _inst = new Guide();
                    _inst._init();
                }
                return _inst;
            }
        }
        
        public bool IsOpen
        {
            get
            {
                // Open means the layer is attached to a parent and a step is set. CloseGuide and
                // the close button detach the layer and clear the step together.
                return ui.parent != null && CurrentGuideId != null;
            }
        }

        public Rect ArrowRect
        {
            get
            {
                // The circle is placed by its centre, so the rectangle is taken from half its
                // size. For example, a circle at (300, 500) that is 120 by 120 gives Rect(240,
                // 440, 120, 120).
                if (ui.parent != null && ui.circle.visible)//箭头已出现过且箭头可见
                {
                    return new Rect(ui.circle.x - ui.circle.actualWidth/2,
                        ui.circle.y - ui.circle.actualHeight/2, 
                        ui.circle.actualWidth, 
                        ui.circle.actualHeight);
                }
                else
                {
                    // When the layer is detached or the arrow is hidden, an empty rectangle is
                    // returned, so callers can test its size.
                    return new Rect(0,0,0,0);
                }
            }
        }
        
        /// <summary>
        /// Player uid taken in InitGuide. SaveKey uses it so that each account keeps its own
        /// PlayerPrefs entry.
        /// </summary>
        int uid;

        /// <summary>
        /// Step definitions keyed by step id. The field points at GuideDataRepo's dictionary once
        /// InitGuide runs, and every lookup in this class goes through it.
        /// </summary>
        Dictionary<string, GuideData> guideDict;
        
        /// <summary>
        /// Builds the overlay once. The null check makes repeated calls do nothing, and the
        /// handlers registered here stay attached to the layer for its whole life.
        /// </summary>
        void _init()
        {
            if (ui == null)
            {
                ui = UIGuideLayer.CreateInstance();
                // A higher sortingOrder in FairyGUI draws above components with lower values.
                // MakeFullScreen lets the layer catch clicks anywhere on screen.
                ui.sortingOrder = 2100;
                ui.MakeFullScreen();
                // The disable layer starts hidden. _pointerVisible always sets it to the opposite
                // of the pointer, and _trigClick shows it while a click is being handled.
                ui.disableLayer.visible = false;

                BlendModeUtils.Override(FairyGUI.BlendMode.Screen,
                    UnityEngine.Rendering.BlendMode.Zero, UnityEngine.Rendering.BlendMode.One);

                SpineManager.Inst.AddSpine2UI(ui.guiderHolder, "Spines/Npc/Guider", new Vector3(84, 84, 84), 
                    new Vector3(110, -464, 1000));
                // The arrow animation handle is kept so _pointerVisible can rotate it later. The
                // guider animation above is only placed in its holder.
                _arrowSpine = SpineManager.Inst.AddSpine2UI(ui.circleSpineHolder, "Spines/GuideArrow", Vector3.one*120,
                    new Vector3(0, 0, 1000));

                // Handles clicks on the background. StopPropagation stops the event bubbling to
                // objects underneath. Dialog steps go back to _playDialog, which shows text,
                // advances or closes. Introduce steps advance on any click, but only while no step
                // is parked. Other step types ignore background clicks, so the player has to click
                // the highlighted target.
                ui.onClick.Set(delegate(EventContext context)
                {
                    context.StopPropagation();
                    MusicUtils.PlayDefaultSound();
                    if (CurrentGuideId == null)
                    {
                        CloseGuide();
                    }
                    else
                    {
                        GuideData guideData = null;
                        // An id missing from the dictionary makes the background click do nothing
                        // rather than close the guide.
                        guideDict.TryGetValue(CurrentGuideId, out guideData);
                        if (guideData == null)
                        {
                            return;
                        }

                        if (guideData.type == GuideType.Dialog)
                        {
                            _playDialog(guideData);
                        }
                        else if (guideData.type == GuideType.Introduce && _waitTrigGuideId == null)
                        {
                            if (guideData.nextStepId == null)
                            {
                                CloseGuide();
                            }
                            else
                            {
                                // Advancing through the property calls Trig without immediately,
                                // so the next step may be parked rather than shown.
                                CurrentGuideId = guideData.nextStepId;
                            }
                        }
                    }
                });
                
                // Clicks on the arrow circle are handled like clicks on the target. _trigClick
                // does not read its context, so null is passed.
                ui.circle.onClick.Set(delegate(EventContext context)
                {
                    context.StopPropagation();
                    _trigClick(null);
                });

                // The close button clears the step field directly so that Trig is not called,
                // stops the tick timer, detaches the layer and brings back the recommended-task
                // panel. Unlike CloseGuide, it does not remove the force-check observer. Trig
                // hides this button each time a step is shown.
                ui.closeButton.onClick.Set(delegate(EventContext context)
                {
                    context.StopPropagation();
                    this.currentGuideId = null;
                    FairyGUI.Timers.inst.Remove(this._checkTimeTick);
                    ui.RemoveFromParent();
                    if (manager.UIManager.Inst.MainView != null)
                    {
                        manager.UIManager.Inst.MainView.UI.recommendTask.visible = true;
                    }
                });
            }
        }

        void _trigByUnlockBuilding(string bid, string action)
        {
            string newStepId = null;
            if (newStepId != null)
            {
                currentGuideId = newStepId;
                Trig(true);
            }
        }

        /// <summary>
        /// Turns a step id into its number for comparisons, so leading zeros do not matter: "0001"
        /// gives 1. A null or non-numeric id throws inside int.Parse and is caught, giving -1,
        /// which the callers treat as no active numbered step.
        /// </summary>
        int __guideIdToInt(string stepId)
        {
            try
            {
                return int.Parse(stepId);
            }
            catch 
            {
                return -1;
            }
        }

        /// <summary>
        /// Handles CHECK_TRIGGER_GUIDE notifications. The parameters carry either a building id
        /// ("bid"), an opened view ("view") or an explicit step id ("guideId"). For a view, each
        /// known view type has rules that decide whether one optional trigger tutorial should
        /// start.
        /// </summary>
        private void _notificationTriggerCheck(Params _params)
        {
            int curStep = __guideIdToInt(currentGuideId);
            
            // Trigger tutorials wait while a forced step is running. For example, a current step
            // of "0045" is 45, which is below 9999, so the method returns. A closed guide (null,
            // so -1) or a step such as "100003" continues.
            if(curStep != -1 && 
               curStep < __guideIdToInt(END_FORCE_STEP))
            {
                return;
            }

            // Starts the repeating tick timer if it is not already running. The Exists check stops
            // a second copy from being added on each notification.
            if (!FairyGUI.Timers.inst.Exists(this._checkTimeTick))
            {
                FairyGUI.Timers.inst.Add(0.1f, 0, this._checkTimeTick);
            }
            
            
            // A building notification first closes all open views before handing the building and
            // action on.
            if (_params.ContainsKey("bid"))
            {
                manager.UIManager.Inst.CloseAll();
                string bid = _params.GetString("bid");
                string action = _params.GetString("action");
                _trigByUnlockBuilding(bid, action);
            }
            else if (_params.ContainsKey("view"))
            {
                var view = _params.GetObject("view") as IView;
                if (view != null)
                {                    
                    // Records whether one of the view rules below wrote a step id into
                    // currentGuideId. The field is written directly, so nothing triggers until the
                    // end of this branch.
                    bool useTriger = false;

                    if (view is UI.hero.HeroView)
                    {
                        // A trigger tutorial counts as done when it is recorded in LocalData or in
                        // the server's trigger record. The same test is used for each tutorial
                        // below.
                        bool everUpgradeHero = LocalData.Inst.HasTrigGuideId(GuideDataRepo.TRIG_GUIDE_HERO_UPGRADE_ID)
                            || this._hasInServerRecorde(GuideDataRepo.TRIG_GUIDE_HERO_UPGRADE_ID);

                        if (!everUpgradeHero)
                        {
                            string hid = GuideDataRepo.SECOND_HERO;
                            nornera.proto.Hero hero1 = Data.Inst.HeroByHid(hid);
                            var heroUpgradeData = Config.Inst.HeroUpgradeHashList[hid].Array;

                            if (heroUpgradeData != null && hero1 != null)
                            {
                                // Upgrade rows are read by level minus one, so a level 1 hero
                                // reads index 0.
                                HeroUpgrade heroUpgrade = heroUpgradeData[hero1.level - 1];
                                // The upgrade tutorial starts only when the second hero is below
                                // level 20, below the player's level, and the player has enough
                                // hero soul for the next level. For example, a hero at level 5
                                // with the player at level 8, a cost of 300 and 500 soul held
                                // starts it.
                                if (hero1.level < 20 && hero1.level < Data.Inst.User.level && heroUpgrade.HeroSoul <= Data.Inst.UserResource.heroSoul)
                                {
                                    currentGuideId = GuideDataRepo.TRIG_GUIDE_HERO_UPGRADE_ID;
                                    useTriger = true;
                                }
                            }
                        }
                        else
                        {
                            // Once the upgrade tutorial is done, the star-upgrade tutorial is
                            // offered instead, but only if HeroCommon reports a hero that can
                            // upgrade its star.
                            bool everUpgradeStarHero = LocalData.Inst.HasTrigGuideId(GuideDataRepo.TRIG_GUIDE_HERO_UPGRADE_STAR_ID)
                                                       || this._hasInServerRecorde(GuideDataRepo.TRIG_GUIDE_HERO_UPGRADE_STAR_ID);

                            if (!everUpgradeStarHero)
                            {
                                bool canUpgrade = HeroCommon.Inst.HaveHeroCanUpgradeStar();
                                if (canUpgrade)
                                {
                                    currentGuideId = GuideDataRepo.TRIG_GUIDE_HERO_UPGRADE_STAR_ID;
                                    useTriger = true;
                                }
                            }
                        }               
                    }
                    else if (view is UI.role.MainRoleView)
                    {
                        // The talent tutorial needs unspent points in the current talent group and
                        // must not have been done. Otherwise the code checks whether the leader
                        // can be exchanged.
                        bool everUpgradeTalent = LocalData.Inst.HasTrigGuideId(GuideDataRepo.TRIG_GUIDE_TALENT_ID)
                            || this._hasInServerRecorde(GuideDataRepo.TRIG_GUIDE_TALENT_ID);
                        int left = role.RoleCommon.Inst.TalentPointLeft(Data.Inst.User.currentTalentGroup);
                        if (left > 0 && !everUpgradeTalent)
                        {
                            currentGuideId = GuideDataRepo.TRIG_GUIDE_TALENT_ID;
                            useTriger = true;
                        }
                        else
                        {
                            int heroCount = 0;
                            // Counts heroes in the free state, not counting the current leader.
                            // The leader tutorial needs at least one such hero and a touchable
                            // leader button.
                            foreach (nornera.proto.Hero hero in Data.Inst.Heros)
                            {
                                if (hero.hid != Data.Inst.UserRole.leader && hero.state == nornera.proto.Hero.HeroState.STATE_FREE)//除队长外的可使用英雄数
                                {
                                    heroCount++;
                                }
                            }
                            
                            if ((view as UI.role.MainRoleView).UI.LeaderButton.touchable && heroCount >= 1)//队长可交换
                            {
                                currentGuideId = GuideDataRepo.TRIG_GUIDE_EXCHANGE_LORD_HERO;
                                useTriger = true;
                            }
                        }
                    }
                    else if (view is UI.castle.AppointOfficerView)
                    {
                        bool everAppointResource = LocalData.Inst.HasTrigGuideId(GuideDataRepo.TRIG_GUIDE_APPOINT_RESOURCE_ID)
                               || this._hasInServerRecorde(GuideDataRepo.TRIG_GUIDE_APPOINT_RESOURCE_ID);

                        // The resource officer tutorial takes priority. The recruit officer
                        // tutorial is checked only when the resource one is done or that position
                        // cannot be appointed.
                        if (!everAppointResource && CastleCommon.Inst.OfficerAppointAvailable(CityOfficer.OfficerPosition.POSITION_RESOURCE, 0, false))
                        {
                            currentGuideId = GuideDataRepo.TRIG_GUIDE_APPOINT_RESOURCE_ID;
                            useTriger = true;
                        }
                        else
                        {
                            bool everAppointRecruit = LocalData.Inst.HasTrigGuideId(GuideDataRepo.TRIG_GUIDE_APPOINT_RECRUIT_ID)
                                  || this._hasInServerRecorde(GuideDataRepo.TRIG_GUIDE_APPOINT_RECRUIT_ID);
                            
                            if (!everAppointRecruit && CastleCommon.Inst.OfficerAppointAvailable(CityOfficer.OfficerPosition.POSITION_RECRUIT, 0, true))
                            {
                                currentGuideId = GuideDataRepo.TRIG_GUIDE_APPOINT_RECRUIT_ID;
                                useTriger = true;
                            }
                        }
                    }
                    else if (view is UI.main.ChallengeAtkView)
                    {
                        nornera.proto.Hero initFirstHero = Data.Inst.HeroById(LocalCache.Inst.ChallengeHeroId);
                        nornera.proto.Hero now = Data.Inst.HeroByHid(Config.Inst.Constants.FirstCallHero);
                        // The battle-hero exchange tutorial starts when the cached challenge hero
                        // is the configured initial hero and the configured first-call hero is
                        // owned.
                        if (initFirstHero != null && now != null 
                            && initFirstHero.hid == Config.Inst.Constants.InitHero)
                        {
                            currentGuideId = GuideDataRepo.TRIG_GUIDE_EXCHANGE_BATTLE_HERO;
                            useTriger = true;
                        }
                        
                        
                    }
                    
                    // Stops if the chosen step was already recorded. && binds tighter than ||, so
                    // a local record counts only for ids that GuideDataRepo.IsStartTrigId accepts,
                    // while a server record always counts. A null id counts as recorded through
                    // _hasInServerRecorde.
                    if (LocalData.Inst.HasTrigGuideId(currentGuideId) && GuideDataRepo.IsStartTrigId(currentGuideId) || this._hasInServerRecorde(currentGuideId))
                    {
                        return;
                    }
                    
                    // When a rule chose a step, its view becomes the target and the step is shown
                    // at once. Otherwise the view goes to CheckOpenUI so that an already parked
                    // OpenUI step can match it.
                    if (useTriger)
                    {
                        currentView = view;
                        Trig(true);
                    }
                    else
                    {        
                        CheckOpenUI(view);
                    }
                }
            }
            else if (_params.ContainsKey("guideId"))
            {
                // An explicit step request is dropped when that id is already recorded locally or
                // on the server.
                string newGuideId = _params.GetString("guideId");
                if (LocalData.Inst.HasTrigGuideId(newGuideId) || this._hasInServerRecorde(newGuideId))
                {
                    return;
                }
                
                // "setView" supplies the view whose objects the step will point at. Without it,
                // all views are closed so the step starts from the main screen.
                if (_params.ContainsKey("setView"))
                {
                    currentView = _params.GetObject("setView") as IView;
                }
                else
                {
                    manager.UIManager.Inst.CloseAll();
                }

                // Without trigImmediately, the property setter runs Trig(false), which may park
                // the step. With it, the field is set and Trig(true) shows the step at once.
                bool trigImmediately = _params.GetBool("trigImmediately");
                if (!trigImmediately)
                {
                    CurrentGuideId = newGuideId;
                }
                else
                {
                    LogUtils.D("-------------->trig currentGuideId=" + newGuideId);
                    currentGuideId = newGuideId;
                    Trig(true);
                }
            }
        }
        
        /// <summary>
        /// Handles CHECK_FORCE_GUIDE notifications for the forced tutorial. A message id goes to
        /// CheckResponse, a scene name to CheckEnterScene, and a view to CheckOpenUI, and each of
        /// these can only release a step already parked in WaitTrigGuide.
        /// </summary>
        private void _notificationForceCheck(Params _params)
        {
            int curStep = __guideIdToInt(currentGuideId);
            
            // Only runs for numeric steps below 100000. For example, "0001" (1) continues, while a
            // closed guide (null, so -1) and "100002" return.
            if(curStep == -1 || 
               curStep >= __guideIdToInt(TRIG_INIT_STEP))
            {
                return;
            }
            
            if (_params.ContainsKey("msgId"))
            {
                // The short message id is widened to int and turned into text, because the step's
                // condition value is compared as a string. For example, 1203 becomes "1203".
                short msgId = _params.GetShort("msgId");
                int temp = msgId;
                CheckResponse(temp.ToString());
            }
            else if (_params.ContainsKey("sceneName"))
            {
                string sceneName = _params.GetString("sceneName");
                CheckEnterScene(sceneName);
            }
            else if (_params.ContainsKey("view"))
            {
                var view = _params.GetObject("view") as IView;
                if (view != null)
                {
                    CheckOpenUI(view);
                }
            }
        }

        /// <summary>
        /// 找到guideId对应步骤的前一个步骤
        /// </summary>
        /// <returns></returns>
        string _findPreGuideId(string guideId)
        {
            // Returns the first step, in dictionary order, whose nextStepId equals the given id
            // exactly. Returns null when the id is unknown or has no predecessor. A branching
            // nextStepId such as "A|B" never matches, because the whole string is compared.
            GuideData guideData = null;
            guideDict.TryGetValue(guideId, out guideData);
            if (guideData == null)
            {
                return null;
            }
            foreach (KeyValuePair<string, GuideData> kv in guideDict)
            {
                if (kv.Value.nextStepId == guideId)
                {
                    return kv.Value.stepId;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Returns the step with the lowest number in the same group, keeping its original text,
        /// leading zeros included. For group 3 holding "0012", "0010" and "0011", the result is
        /// "0010". A group of -1 returns the step itself, ids that are not numeric are skipped, and
        /// string.Empty is returned if none of the ids parse.
        /// </summary>
        string _findMinGuideIdInGroup(string guideId)//用于第一次登陆初始阶段寻找，因为数量少，确定引导顺序就ok
        {
            GuideData guideData = null;
            guideDict.TryGetValue(guideId, out guideData);
            if (guideData == null)
            {
                return null;
            }

            if (guideData.group == -1)
            {
                return guideData.stepId;
            }

            int min = int.MaxValue;
            string minSid = string.Empty;
            foreach (KeyValuePair<string, GuideData> kv in guideDict)
            {
                if (kv.Value.group == guideData.group)
                {
                    try
                    {
                        int tempMin = int.Parse(kv.Value.stepId);
                        if (tempMin < min)
                        {
                            minSid = kv.Value.stepId;
                            min = tempMin;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return minSid;
        }

        /// <summary>
        /// Mirror of _findMinGuideIdInGroup. For the same group it returns "0012". It starts from
        /// -1, so any id that parses to 0 or more can win, and it returns string.Empty if nothing
        /// parses.
        /// </summary>
        string _findMaxGuideInGroup(string guideId)
        {
            GuideData guideData = null;
            guideDict.TryGetValue(guideId, out guideData);
            if (guideData == null)
            {
                return null;
            }
            
            if (guideData.group == -1)//-1不处理group
            {
                return guideData.stepId;
            }
            
            int max = -1;
            string maxSid = string.Empty;
            foreach (KeyValuePair<string, GuideData> kv in guideDict)
            {
                if (kv.Value.group == guideData.group)
                {
                    try
                    {
                        int tempMax = int.Parse(kv.Value.stepId);
                        if (tempMax > max)
                        {
                            maxSid = kv.Value.stepId;
                            max = tempMax;
                        }
                    }
                    catch
                    {
                    }
                    
                }
            }
            return maxSid;
        }
        
        /// <summary>
        /// Runs when the highlighted target is clicked, either the arrow circle or a UI object
        /// hooked by AddTrigClick. It sends the tap on to the scene for 3D steps and then moves to
        /// the next step, a branch, the same step again, or closes.
        /// </summary>
        void _trigClick(EventContext context)
        {
            // Shows the disable layer so that further input is blocked until the next step shows
            // its pointer, because _pointerVisible(true) hides the disable layer again.
            ui.disableLayer.visible = true;
            
            GuideData guideData = null;
            if (currentGuideId == null ||
                !this.guideDict.TryGetValue(currentGuideId, out guideData))
            {
                CloseGuide();
                return;
            }
            
            // The circle stops the click from propagating, so for City3D steps the tap is passed
            // to the scene logic for the named land, building or static building. Without a scene
            // logic, the guide closes.
            if (guideData.type == GuideType.City3D)
            {
                CitySceneLogic csl = ObjectUtils.CitySceneLogic();
                if (csl == null)
                {
                    CloseGuide();
                    return;
                }

                if (guideData.trig.trigType == TrigType.Land)
                {
                    GameObject go = GameObject.Find("land_" + guideData.trig.trigValue);
                    if (go != null)
                    {
                        csl.TapOnLand(go);
                    }
                }
                //3D城市完全版，玩家点击筑造
                else if (guideData.trig.trigType == TrigType.Building)
                {
                    string buildingId = guideData.trig.trigValue;
                    // Collect targets are written as ">Collect|<building id>", and the part after
                    // the bar is the building id. For example, ">Collect|2001" gives "2001".
                    if (buildingId.StartsWith(">Collect", StringComparison.Ordinal))
                    {
                        buildingId = buildingId.Split(new char[]{'|'})[1];
                    }
                    // Among buildings with this id, the one with the highest level receives the
                    // tap.
                    nornera.proto.Building building = _buildingData(buildingId);
                    if(building != null)
                    {
                        GameObject go = GameObject.Find("building_" + building.id);
                        if (go != null)
                        {
                            csl.TapOnBuilding(go, false);
                        }
                    }
                }
                else if (guideData.trig.trigType == TrigType.StaticBuilding)
                {
                    var go = GameObject.Find("staticbuilding_" + guideData.trig.trigValue);
                    if (go != null)
                    {
                        csl.TapOnStaticBuilding(go, false);
                    }
                }
            }
            else if (guideData.type == GuideType.UI)
            {
                // For UI steps, the click counter is increased and this handler is unhooked, so
                // the same object does not advance the guide again.
                guideData.AddSelfTrigCount();
                guideData.RemoveTrigClick(this._trigClick);
            }
            else if (guideData.type == GuideType.Challege3D)
            {
                ChallengeSceneLogic csl = ObjectUtils.ChallengeSceneLogic();
                if (csl == null)
                {
                    CloseGuide();
                    return;
                }

                if (guideData.trig.trigType == TrigType.Chapter)
                {
                    // The stage object name uses the last digit of the chapter value. For example,
                    // 1023 gives "stage3".
                    int chapter = int.Parse(guideData.trig.trigValue);
                    int stage = chapter % 10;
                    
                    GameObject go = GameObject.Find("stage" + stage);
                    if (go != null)
                    {
                        csl.TapOnStage(go.transform);
                    }
                }
            }

            if (guideData.nextStepId != null)
            {
                // This step branches: its nextStepId holds two ids joined by '|'. The first id is
                // used when any soldier recruit is still running, meaning its end time is later
                // than now; otherwise the second id is used.
                if (guideData.stepId == "00141")
                {
                    bool hasRecruit = false;
                    foreach (SoldierRecruit info in Data.Inst.SoldierRecruits)
                    {
                        if (info.stateEndTime > GameUtils.NowUTC())
                        {
                            hasRecruit = true;
                            break;
                        }
                    }

                    string[] idArr = guideData.nextStepId.Split(new char[]{'|'});
                    if (hasRecruit)
                    {
                        CurrentGuideId = idArr[0];
                    }
                    else
                    {
                        CurrentGuideId = idArr[1];
                    }
                }
                else if(guideData.IsLoopSelfCheck()){
                    currentGuideId = guideData.stepId;
                    Trig(true);
                }else{
                    CurrentGuideId = guideData.nextStepId;
                }
            }
            else
            {
                CloseGuide();
            }
        }

        /// <summary>
        /// Dialog steps with a ChangeScene or OpenUI condition are parked unless shown immediately.
        /// CheckEnterScene and CheckOpenUI play them when the scene or view arrives.
        /// </summary>
        void _trigDialogGuide(GuideData guideData, bool immediately = false)
        {
            if (guideData.trig.condition == TrigCond.ChangeScene || guideData.trig.condition == TrigCond.OpenUI)
            {
                if (!immediately)
                {
                    WaitTrigGuide = guideData.stepId;
                    return;
                }
            }

            _playDialog(guideData);
        }

        /// <summary>
        /// Introduce steps are parked only for the OpenUI condition when not shown immediately. Any
        /// other condition plays them straight away.
        /// </summary>
        void _trigIntroduce(GuideData guideData, bool immediately = false)
        {
            if (guideData.trig.condition == TrigCond.OpenUI && !immediately)
            {
                WaitTrigGuide = guideData.stepId;
                return;
            }

            _playIntroduce(guideData);
        }
        
        /// <summary>
        /// Clears the parked step and makes the circle clickable, so clicking the arrow runs
        /// _trigClick, then points at the step's UI object.
        /// </summary>
        void _playIntroduce(GuideData guideData, bool immediately = false)
        {
            WaitTrigGuide = null;
            
            _circleTouch(true);
            _openUIGuide(guideData);
        }
        /// <summary>
        /// Shows the guider's dialog text. When the step has no text, it advances or closes
        /// instead, and the end of the forced tutorial starts the story sequence.
        /// </summary>
        void _playDialog(GuideData guideData)
        {
            WaitTrigGuide = null;
            
            ui.textPos.selectedPage = "guider";
            
            string txt = guideData.DialogText();
            if (txt != null)
            {
                UIUitls.Set(ui.guideText, txt);
                
                // The text area grows to fit the text but never shrinks below its designed height.
                ui.guideTextArea.height = Mathf.Max((float)ui.guideTextArea.initHeight, 
                    this.ui.guideText.height);
                
                ui.continueTip.EnsureBoundsCorrect();
                // Right-aligns the continue tip inside the text area with a 48-pixel margin.
                // EnsureBoundsCorrect first updates the label width that this position depends on.
                ui.continueTip.x = ui.guideTextArea.x + ui.guideTextArea.width - ui.continueTip.label.width - 48;
                ui.continueTip.alpha = 1;
                
                // Plays transition "t0" once and sets the tip's alpha back to full when it ends.
                ui.continueTip.GetTransition("t0").Play(1, 1, delegate
                {
                    ui.continueTip.alpha = 1;
                });
                
                // Dialog mode hides the arrow and uses a darker mask (0.6, against 0.2 set in
                // Trig).
                _showClickFingerTip();
            }   
            else if (guideData.nextStepId != null)
            {
                // No text means this step has no dialog of its own, so the guide moves on through
                // the property, which may park the next step.
                CurrentGuideId = guideData.nextStepId;
            }
            else
            {
                CloseGuide();
                
                if (guideData.stepId == END_FORCE_STEP)
                {
                    PlayGameStory();
                }
            }
        }

        /// <summary>
        /// City3D steps make the circle clickable. A Responce condition parks the step until
        /// CheckResponse sees the matching message, unless the step is shown immediately. A
        /// Directly condition points the camera and arrow at once. Other conditions show nothing.
        /// </summary>
        void _trig3DInCity(GuideData guideData, bool immediately)
        {
            _circleTouch(true);
            if (guideData.trig.condition == TrigCond.Responce)
            {
                if(!immediately)
                {
                    WaitTrigGuide = guideData.stepId;
                }
                else
                {
                    if (guideData.trig.trigType == TrigType.Building)
                    {
                        _pointToBuilding(guideData.trig.trigValue);
                    }
                    else if (guideData.trig.trigType == TrigType.StaticBuilding)
                    {
                        _pointToStaticBuilding(guideData.trig.trigValue);
                    }
                    else if (guideData.trig.trigType == TrigType.Land)
                    {
                        _pointToLand(guideData.trig.trigValue);
                    }
                }
            }
            else if (guideData.trig.condition == TrigCond.Directly)
            {
                if (guideData.trig.trigType == TrigType.Building)
                {
                    _pointToBuilding(guideData.trig.trigValue);
                }
                else if (guideData.trig.trigType == TrigType.StaticBuilding)
                {
                    _pointToStaticBuilding(guideData.trig.trigValue);
                }
                else if (guideData.trig.trigType == TrigType.Land)
                {
                    _pointToLand(guideData.trig.trigValue);
                }
            }
        }
        
        /// <summary>
        /// Challenge steps only park for ChangeScene. CheckEnterScene later points at the stage
        /// once the challenge scene is loaded.
        /// </summary>
        void _trig3DInChallege(GuideData guideData)
        {
            _circleTouch(true);
            if (guideData.trig.condition == TrigCond.ChangeScene)
            {
                WaitTrigGuide = guideData.stepId;
            }
        }
        
        /// <summary>
        /// UI steps make the circle not clickable, so only the real UI object's hooked click
        /// advances the guide. MainUI steps target the city main view, or the world main view if
        /// that is the one open. OpenUI and Responce conditions park unless shown immediately, and
        /// Directly shows at once.
        /// </summary>
        void _trigUI(GuideData guideData, bool immediately)
        {
            _circleTouch(false);
            
            if (guideData.type == GuideType.MainUI)
            {
                if (manager.UIManager.Inst.MainView != null)
                {
                    currentView = manager.UIManager.Inst.MainView;
                }
                else if (manager.UIManager.Inst.WorldMainView != null)
                {
                    currentView = manager.UIManager.Inst.WorldMainView;
                }
            }
            
            if (guideData.trig.condition == TrigCond.OpenUI)
            {
                if (!immediately)
                {
                    WaitTrigGuide = guideData.stepId;
                }
                else
                {
                    _openUIGuide(guideData);
                }
            }
            else if (guideData.trig.condition == TrigCond.Directly)
            {
                _openUIGuide(guideData);
            }
            else if (guideData.trig.condition == TrigCond.Responce)
            {
                if (!immediately)
                {
                    WaitTrigGuide = guideData.stepId;
                }
                else
                {
                    _openUIGuide(guideData);
                }
            }
        }
        /// <summary>
        /// Menu steps park until CheckOpenMenu is called for the opened menu.
        /// </summary>
        void _trigMenu(GuideData guideData)
        {
            _circleTouch(false);
            if (guideData.trig.condition == TrigCond.OpenMenu)
            {
                WaitTrigGuide = guideData.stepId;
            }
        }
        /// <summary>
        /// Dims the screen without showing an arrow, for dialogs, where the whole background
        /// accepts the click.
        /// </summary>
        void _showClickFingerTip()
        {
            _pointerVisible(false);
            ui.maskLayer.alpha = 0.6f;
        }


        /// <summary>
        /// Last visibility passed to _pointerVisible. Trig reads it to put the pointer back after a
        /// delay.
        /// </summary>
        bool _isPointerVisible;
        /// <summary>
        /// Shows the current step. It attaches the layer, resets the mask and text position, and
        /// closes when the id is unknown. The step is saved before it is handed on by type, so a
        /// step that is only parked is already recorded and will be resumed by InitGuide.
        /// </summary>
        public void Trig(bool immediately = false)
        {
            GRoot.inst.AddChild(ui);
            ui.closeButton.visible = false;
            ShowGuide();

            ui.maskLayer.alpha = 0.2f;
            ui.textPos.selectedPage = "none";

            GuideData guideData = null;
            guideDict.TryGetValue(CurrentGuideId, out guideData);
            if (guideData == null)
            {
                CloseGuide();
                return;
            }
            
            LogUtils.D(">>>>>>>>>>>>>>>>>>>>>>Trig Guide: " + CurrentGuideId + "Trig Guide type: " + guideData.type);

            SaveGuideStep(CurrentGuideId);

            if (guideData.type == GuideType.Dialog)
            {
                _trigDialogGuide(guideData, immediately);
            }
            else if (guideData.type == GuideType.Introduce)
            { 
                _trigIntroduce(guideData, immediately);
            }
            else if (guideData.type == GuideType.UI || guideData.type == GuideType.MainUI)
            {
                _trigUI(guideData, immediately);
            }
            else if (guideData.type == GuideType.City3D)
            {
                _trig3DInCity(guideData, immediately);
            }
            else if (guideData.type == GuideType.Challege3D)
            {
                _trig3DInChallege(guideData);
            }
            else if (guideData.type == GuideType.Menu)
            {
                _trigMenu(guideData);
            }
            
            // A positive delay hides the pointer and makes the circle clickable until the one-shot
            // timer runs, then restores the earlier state. Values up to 1e-08 count as no delay.
            float delay = guideData.GetDelayCall();
            if (delay > 1e-08)
            {
                bool touchable = ui.circle.touchable;
                ui.circle.touchable = true;
                bool markPointerVisible = _isPointerVisible;
                _pointerVisible(false);
                FairyGUI.Timers.inst.Add(delay, 1, delegate(object obj)
                {     
                    ui.circle.touchable = touchable;
                    _pointerVisible(markPointerVisible);
                });
            }
        }
        
        /// <summary>
        /// PlayerPrefs key per user. For example, uid 12345 gives "guide-12345".
        /// </summary>
        string SaveKey()
        {
            return "guide-" + uid;
        }

        /// <summary>
        /// 记录最近完成的一次引导操作的引导id
        /// </summary>
        /// <param name="stepId"></param>
        public void SaveGuideStep(string stepId)
        {
            //强制引导点击
            if (Int32.Parse(stepId) <= Int32.Parse(END_FORCE_STEP))
            {
                // Steps numbered up to 9999 are stored locally and sent as novice steps. For
                // example, "0045" is 45, so it is saved as a novice step.
                PlayerPrefs.SetString(SaveKey(), stepId);
                SaveGuideReq req = new SaveGuideReq();
                req.guideId = stepId;
                req.type = SaveGuideReq.GuideType.TYPE_NOVICE;
                var nwMgr = GameSystem.Inst.GetManager<NetworkManager>();
                nwMgr.HandleProcess((short)MsgId.ID_SAVE_GUIDE , ProtoUtils.ToArray(req));
            }
            else
            {
                //局部强制引导点击
                PlayerPrefs.SetString(SaveKey(), stepId);
                // Later steps, such as "100003", are also added to LocalData's trigger record.
                // This is what makes the trigger checks treat them as done, and the server request
                // marks them as trigger steps.
                LocalData.Inst.SaveTrigGuideId(stepId);
                SaveGuideReq req = new SaveGuideReq();
                req.guideId = stepId;
                req.type = SaveGuideReq.GuideType.TYPE_TRIGGER;
                var nwMgr = GameSystem.Inst.GetManager<NetworkManager>();
                nwMgr.HandleProcess((short)MsgId.ID_SAVE_GUIDE , ProtoUtils.ToArray(req));
            }
        }

        /// <summary>
        /// Tells whether the server's trigger record holds this id. A null id counts as recorded,
        /// so callers holding no chosen step return early.
        /// </summary>
        public bool _hasInServerRecorde(string gid)
        {
            if (gid == null)
            {
                return true;
            }
            return trigDictInServer.ContainsKey(gid);
        }

        /// <summary>
        /// Set of trigger-type step ids loaded from the server's guide data. InitGuide clears and
        /// refills it.
        /// </summary>
        Dictionary<string, bool> trigDictInServer = new Dictionary<string, bool>();
        /// <summary>
        /// Starts the guide after login. It removes earlier observers, loads the server record and
        /// step data, reads the saved step, and then either stays idle, resumes a trigger tutorial,
        /// starts the tutorial from the beginning, or resumes the forced tutorial. Each path
        /// registers only the observers it needs.
        /// </summary>
        public void InitGuide()
        {
            // Observers are removed first, so calling InitGuide again does not register the
            // handlers twice.
            GameNotification.Inst.RemoveObserver(_notificationForceCheck);            
            GameNotification.Inst.RemoveObserver(_notificationTriggerCheck);
            trigDictInServer.Clear();
            // Only trigger-type server records are kept, and the ContainsKey check skips duplicate
            // ids, which Dictionary.Add would reject.
            foreach (nornera.proto.Guide guide2020 in Data.Inst.Guides)
            {
                if (guide2020.type == nornera.proto.Guide.GuideType.TYPE_TRIGGER && 
                    !trigDictInServer.ContainsKey(guide2020.guideId))
                {
                    trigDictInServer.Add(guide2020.guideId, true);
                }
            }
            
            guideDict = GuideDataRepo.Inst.guideDict;
            GuideDataRepo.Inst.Init();
            uid = Data.Inst.User.uid;

            // PlayerPrefs.GetString returns an empty string when the key has never been set, which
            // stands for a first login below.
            string curStepId = PlayerPrefs.GetString(SaveKey());
            
            LogUtils.D("Data.Inst.User.uid=" + uid + " curStepId=" + curStepId);
            // A player with more than four buildings and no saved step gets no guide and no
            // observers at all.
            if (Data.Inst.Buildings.Count > 4 && string.IsNullOrEmpty(curStepId))
            {
                return;
            }

            LogUtils.D("-----------InitGuideId="+curStepId);
            // An empty saved step gives -1 here, so only saved steps numbered 9999 or higher take
            // this branch. After the forced tutorial, only trigger notifications are observed.
            if (__guideIdToInt(curStepId) >= __guideIdToInt(END_FORCE_STEP))//新手教程结束
            {                
                GameNotification.Inst.AddObserver(NotificationType.CHECK_TRIGGER_GUIDE, _notificationTriggerCheck);
                if (__guideIdToInt(curStepId) > __guideIdToInt(END_FORCE_STEP))//新手教程结束后存储的最近一次引导
                {
                    GuideData guideData = null;
                    if (!guideDict.TryGetValue(curStepId, out guideData))
                    {
                        return;
                    }
                    
                    // Saved trigger steps outside a group are not resumed.
                    if (guideData.group == -1)//-1不处理group
                    {
                        return;
                    }

                    string nextStepId = null;
                    
                    // A key step can only name a restart step through PointGuideId here. Any other
                    // key-step action leaves nothing to resume.
                    if (guideData.keyStep != null)
                    {
                        if (guideData.keyStep.stepAction == KeyStep.StepAction.PointGuideId)
                        {
                            nextStepId = guideData.keyStep.pointGuideId;
                        }
                    }
                    else
                    {
                        //因为在教程结束之后，存储的值是小任务的最大步骤guideId，但是需要寻找出菜单，所以需要先找同group步骤中
                        //最小步骤进行强制指引，最小步骤一定是中断保存的步骤，而指引从中断保存的步骤继续向下。
                        string maxSid = _findMaxGuideInGroup(curStepId);

                        // A saved id that is not the highest in its group means the group is
                        // unfinished, so it restarts from the group's lowest step. For example, in
                        // a group of "100001" to "100004" with "100002" saved, it restarts at
                        // "100001".
                        if (curStepId != maxSid)//同组不需处理
                        {
                            nextStepId = _findMinGuideIdInGroup(curStepId);//找该group之前未引导的步骤
                        }
                    }


                    if (nextStepId != null)
                    {
                        manager.UIManager.Inst.CloseAll();
                        currentGuideId = nextStepId;
                        Trig(true);
                    }
                }

                return;
            }
            
            //第一次登陆游戏，没有进行过任何一个引导步骤
            if (string.IsNullOrEmpty(curStepId))//第一次进入
            {
                // First login sets the first step through the property, which triggers it, then
                // starts the tick timer and both observers.
                CurrentGuideId = INIT_STEP;
                FairyGUI.Timers.inst.Add(0.1f, 0, this._checkTimeTick);
                GameNotification.Inst.AddObserver(NotificationType.CHECK_FORCE_GUIDE, _notificationForceCheck);
                GameNotification.Inst.AddObserver(NotificationType.CHECK_TRIGGER_GUIDE, _notificationTriggerCheck);
            }
            else//服务器数据一致，内存异常，按照服务端数据进行引导；因为在引导过程中因存储到PlayerPrefs中数据。多为单步引导。
            {
                GuideData guideData = null;
                guideDict.TryGetValue(curStepId, out guideData);
                // An unknown saved step closes the guide, and no observers are registered on this
                // path.
                if (guideData == null)
                {
                    CloseGuide();
                    return;
                }
                
                string nextStepId = null;
                
                // A key step decides where to restart. CheckCompleteStep repeats the saved step,
                // PreStep goes back to the step that leads to it, MinStepInGroup and
                // MaxStepInGroup pick the group's ends, and PointGuideId names a step directly.
                // Without a key step, the saved step itself is shown again.
                if (guideData.keyStep != null)
                {
                    LogUtils.D("-----------InitGuide KeyStep curid="+guideData.stepId);
                    if (guideData.keyStep.stepAction == KeyStep.StepAction.CheckCompleteStep)
                    {
                        nextStepId = guideData.stepId;
                    }
                    else if (guideData.keyStep.stepAction == KeyStep.StepAction.PreStep)
                    {
                        nextStepId = _findPreGuideId(guideData.stepId);
                    }
                    else if (guideData.keyStep.stepAction == KeyStep.StepAction.MinStepInGroup)
                    {
                        nextStepId = _findMinGuideIdInGroup(guideData.stepId);
                    }
                    else if (guideData.keyStep.stepAction == KeyStep.StepAction.MaxStepInGroup)
                    {
                        nextStepId = _findMaxGuideInGroup(guideData.stepId);
                    }
                    else if (guideData.keyStep.stepAction == KeyStep.StepAction.PointGuideId)
                    {
                        nextStepId = guideData.keyStep.pointGuideId;
                    }
                }
                else
                {
                    nextStepId = guideData.stepId;
                }
                

                if (nextStepId != null)
                {
                    GuideData guideData1 = null;
                    guideDict.TryGetValue(nextStepId, out guideData1);
                    currentGuideId = nextStepId;
                    // A step whose time condition is already met is handed to _checkTimeTick at
                    // once, so it jumps ahead instead of being shown.
                    if (guideData1.TimeTickNextGuide())
                    {
                        _checkTimeTick(null);
                    }
                    else
                    {
                        Trig(true);
                    }
                    // FairyGUI runs a timer added with repeat 0 until it is removed. CloseGuide,
                    // the close button and Dispose remove it.
                    FairyGUI.Timers.inst.Add(0.1f, 0, this._checkTimeTick);
                    GameNotification.Inst.AddObserver(NotificationType.CHECK_FORCE_GUIDE, _notificationForceCheck);
                    GameNotification.Inst.AddObserver(NotificationType.CHECK_TRIGGER_GUIDE, _notificationTriggerCheck);
                }
                else
                {
                    // When there is nothing to resume, the guide is closed but trigger tutorials
                    // can still start.
                    CloseGuide();
                    GameNotification.Inst.AddObserver(NotificationType.CHECK_TRIGGER_GUIDE, _notificationTriggerCheck);
                }
            }
        }

        
        /// <summary>
        /// Releases the parked step when a server response arrives whose id, as text, equals the
        /// step's condition value. Only City3D building steps and UI or MainUI steps with a
        /// Responce condition are released; other parked steps stay parked.
        /// </summary>
        void CheckResponse(string msgeId)
        {
            if (_waitTrigGuideId == null)
            {
                return;
            }
            GuideData guideData = null;
            guideDict.TryGetValue(_waitTrigGuideId, out guideData);

            if (guideData == null ||
                guideData.trig == null ||
                guideData.trig.conditionValue == null)
            {
                return;
            }
                        
            LogUtils.D("------------------ response id = " + msgeId);
            
            if(msgeId != guideData.trig.conditionValue.ToString()){
                return;
            }
            
            

            if (guideData.type == GuideType.City3D &&
                guideData.trig.trigType == TrigType.Building)
            {
                _pointToBuilding(guideData.trig.trigValue);
                WaitTrigGuide = null;
            }
            if (guideData.type == GuideType.UI || guideData.type == GuideType.MainUI)
            {
                if (guideData.trig.condition == TrigCond.Responce)
                {
                    _openUIGuide(guideData);
                    WaitTrigGuide = null;
                }    
            }
        }

        /// <summary>
        /// Releases the parked step when a scene named by its condition value is entered. City3D
        /// steps stay parked. Challenge steps with a ChangeScene condition point at the stage once
        /// the challenge scene logic exists. Dialog steps play and become the current step.
        /// </summary>
        void CheckEnterScene(string sceneName)
        {
            if (_waitTrigGuideId == null)
            {
                return;
            }

            GuideData guideData = null;
            this.guideDict.TryGetValue(_waitTrigGuideId, out guideData);
            
            if (guideData == null ||
                guideData.trig == null ||
                sceneName != guideData.trig.conditionValue.ToString())
            {
                return;
            }
            
            if (guideData.type == GuideType.City3D)
            {
                CitySceneLogic csl = ObjectUtils.CitySceneLogic();
                if (csl == null)
                {
                    return;
                }
            }
            else if (guideData.type == GuideType.Challege3D)
            {
                ChallengeSceneLogic csl = ObjectUtils.ChallengeSceneLogic();
                if (csl == null)
                {
                    return;
                }
                if (guideData.trig.condition == TrigCond.ChangeScene)
                {
                    _pointToStage(guideData.trig.trigValue);
                    WaitTrigGuide = null;
                }
            }
            else if (guideData.type == GuideType.Dialog)
            {
                _playDialog(guideData);
                // The field is written after _playDialog and without calling Trig, because the
                // dialog is already on screen.
                currentGuideId = guideData.stepId;
            }
        }

        /// <summary>
        /// Releases a parked UI, Introduce or Dialog step with an OpenUI condition when the opened
        /// view matches the view name in its trigger value. UI and Introduce steps become anchored
        /// to that view.
        /// </summary>
        void CheckOpenUI(IView view)
        {
            if (_waitTrigGuideId == null)
            {
                return;
            }

            GuideData guideData = null;
            guideDict.TryGetValue(_waitTrigGuideId, out guideData);
            if (guideData == null)
            {
                return;
            }
            
            if (guideData.type == GuideType.UI || guideData.type == GuideType.Introduce)
            {
                if (guideData.trig.condition == TrigCond.OpenUI)
                {
                    LogUtils.D("==========>_waitTrigGuideId=" + _waitTrigGuideId + " view=" + view);
                    string selectId = _isSameView(guideData, view);
                    if (selectId == null)
                    {
                        return;
                    }
                
                    currentView = view;
                    _openUIGuide(guideData);
                    WaitTrigGuide = null;
                }
            }
            else if (guideData.type == GuideType.Dialog)
            {
                if (guideData.trig.condition == TrigCond.OpenUI)
                {
                    string temp = _isSameView(guideData, view);
                    if (temp == null)
                    {
                        return;
                    }

                    _playDialog(guideData);
                    currentGuideId = guideData.stepId;
                }
            }
        }

        /// <summary>
        /// Called from outside when a menu opens. It shows a parked Menu step on that view without
        /// checking the view's name.
        /// </summary>
        public void CheckOpenMenu(IView view)
        {
            if (_waitTrigGuideId == null)
            {
                return;
            }

            GuideData guideData = null;
            guideDict.TryGetValue(_waitTrigGuideId, out guideData);
            if (guideData == null)
            {
                return;
            }

            if (guideData.type == GuideType.Menu)
            {
                if (guideData.trig.condition == TrigCond.OpenMenu)
                {
                    currentView = view;
                    _openUIGuide(guideData);
                    WaitTrigGuide = null;
                }
            }
        }
        
        /// <summary>
        /// Compares the view's name with a trigger value of the form "ViewName:objectId" and
        /// returns the object id, or null on a mismatch. The name is the last dot-separated part of
        /// ToString, which by default is the full type name. For example, "UI.hero.HeroView" with
        /// "HeroView:upgradeBtn" gives "upgradeBtn".
        /// </summary>
        string _isSameView(GuideData g, IView view)
        {
            var array = view.ToString().Split(new char[]{'.'});
            var viewName = array[array.Length-1];

            string[] temp = g.trig.trigValue.Split(new char[]{':'});

            if (viewName != temp[0])
            {
                return null;
            }

            return temp[1];
        }

        /// <summary>
        /// Points at a UI object inside the current view. It closes the guide when there is no
        /// view, when the view name does not match, or when the object or its transform is missing.
        /// </summary>
        void _openUIGuide(GuideData g)
        {
            GRoot.inst.AddChild(ui);
            ShowGuide();

            if (this.currentView == null)
            {
                CloseGuide();
                return;
            }

            string selectId = _isSameView(g, currentView);
            if (selectId == null)
            {
                CloseGuide();
                return;
            }

            GObject obj = currentView.ObjectForGuide(selectId);

            if (obj == null || obj.displayObject == null || obj.displayObject.cachedTransform == null)
            {
                CloseGuide();
                return;
            }

            // LocalToRoot gives the object's top-left corner in root coordinates. Adding half the
            // actual size gives the centre that the arrow is placed on.
            Vector2 ve2d = obj.LocalToRoot(new Vector2(0, 0), GRoot.inst);

            this.ui.maskLayer.maskArea.visible = true;
            //调整箭头与Panel在x方向上的距离
            float d = Mathf.Min(obj.width, obj.height) + 10;
            this.ui.maskLayer.maskArea.size = new Vector2(d, d);
            _pointToPos(ve2d + new Vector2(obj.actualWidth / 2, obj.actualHeight / 2), g.direct, obj);
            if (obj is GComponent)
            {
                // Only components can take the hooked click that advances the guide; for a plain
                // object, only the circle click advances it.
                g.AddTrigClick((GComponent)obj, this._trigClick);
            }
        }

        /// <summary>
        /// Points at a given object for a step without going through Trig. There is no dispatch by
        /// type and no delay, the arrow always points up, the offset shifts the centre point, and
        /// the step is still saved.
        /// </summary>
        public void JustShowArrow(IView view, GObject o, string guideId, Vector2 offset)
        {
            GuideData guideData = null;
            if (!guideDict.TryGetValue(guideId, out guideData))
            {
                return;
            }

            currentGuideId = guideId;
            currentView = view;
            
            GRoot.inst.AddChild(ui);
            ShowGuide();
            
            Vector2 ve2d = o.LocalToRoot(new Vector2(0, 0), GRoot.inst);

            this.ui.maskLayer.maskArea.visible = true;
            //调整箭头与Panel在x方向上的距离
            float d = Mathf.Min(o.width, o.height) + 10;
            this.ui.maskLayer.maskArea.size = new Vector2(d, d);
            if (o is GComponent)
            {
                guideData.AddTrigClick((GComponent)o, this._trigClick);
            }
            
            ve2d += offset;
            _pointToPos(ve2d + new Vector2(o.width / 2, o.height / 2), Direct.UP, o);
            
            Inst.SaveGuideStep(guideId);
        }
        
        /// <summary>
        /// Closes the guide. It clears the step field without triggering, stops the tick timer,
        /// removes only the force-check observer so trigger tutorials can still start, detaches the
        /// layer and brings back the recommended-task panel.
        /// </summary>
        public void CloseGuide()
        {
            LogUtils.D("----------------------->close guide");
            currentGuideId = null;
            FairyGUI.Timers.inst.Remove(this._checkTimeTick);
            
            GameNotification.Inst.RemoveObserver(_notificationForceCheck);
            ui.RemoveFromParent();

            if (UIManager.Inst != null && UIManager.Inst.MainView != null)
            {
                UIManager.Inst.MainView.UI.recommendTask.visible = true;
            }
        }

        //释放资源，每次进入或离开游戏的时候调用
        public void Dispose()
        {
            // The null check makes a second call do nothing. Clearing _inst makes the next Inst
            // access build a new guide and layer.
            if (ui != null)
            {
                GameNotification.Inst.RemoveObserver(_notificationForceCheck);
                GameNotification.Inst.RemoveObserver(_notificationTriggerCheck);
                FairyGUI.Timers.inst.Remove(this._checkTimeTick);
                ui.Dispose();
                ui = null;
                _inst = null;
            }
        }
        
        /// <summary>
        /// Only changes visibility; the step, the observers and the timer keep running.
        /// </summary>
        public void HideGuide()
        {
            if (ui != null)
            {
                ui.visible = false;
            }
        }
        
        public void ShowGuide()
        {
            if (ui != null)
            {
                ui.visible = true;
            }
        }

        /// <summary>
        /// Registers both observers and shows the given step immediately, bypassing the saved
        /// progress.
        /// </summary>
        public void TestTrig(string guideId)
        {
            GameNotification.Inst.AddObserver(NotificationType.CHECK_FORCE_GUIDE, _notificationForceCheck);
            GameNotification.Inst.AddObserver(NotificationType.CHECK_TRIGGER_GUIDE, _notificationTriggerCheck);
            currentGuideId = guideId;
            Trig(true);
        }

        void _circleTouch(bool touchable)
        {
            ui.circle.touchable = touchable;
        }

        /// <summary>
        /// Runs every 0.1 s while the timer is active. When the current step's time condition is
        /// met, it closes all views, unhooks the UI click, and jumps to the step's time-tick
        /// target. Without a target, it jumps to the step after the group's highest step; for
        /// example, if the highest step "0015" has nextStepId "0016", the guide goes to "0016", and
        /// it closes when that next id is null.
        /// </summary>
        void _checkTimeTick(System.Object o)
        {
            if (CurrentGuideId == null)
            {
                return;
            }
            
            GuideData guideData = null;
            guideDict.TryGetValue(CurrentGuideId, out guideData);
            if (guideData == null)
            {
                return;
            }
            
            if (guideData.TimeTickNextGuide())
            {
                manager.UIManager.Inst.CloseAll();
                if (guideData.type == GuideType.UI)
                {
                    guideData.RemoveTrigClick(this._trigClick);
                }
                
                if (guideData.timeTick.nextStepId == null)
                {
                    string maxSid = this._findMaxGuideInGroup(guideData.stepId);
                    LogUtils.D(" current group = " 
                               + guideData.group + " maxStedId = " + maxSid);
                    currentGuideId = guideDict[maxSid].nextStepId;
                    if (currentGuideId == null)
                    {
                        CloseGuide();
                        return;
                    }
                    Trig(true);
                }
                else 
                {
                    LogUtils.D(" guideData.timeTick.nextStepId= "+guideData.timeTick.nextStepId);
                    currentGuideId = guideData.timeTick.nextStepId;
                    Trig(true);
                }                
            }
            
        }
        
        /// <summary>
        /// Returns the building with the highest level among those with this id, or null when there
        /// are none. On equal levels, the first one in the list is kept.
        /// </summary>
        nornera.proto.Building _buildingData(string bid)
        {
            int maxLevel = -1;
            nornera.proto.Building building = null;
            
            List<nornera.proto.Building> buildingList = Data.Inst.GetBuildingsByBid(bid);
            foreach (nornera.proto.Building child in buildingList)
            {
                if (child.level > maxLevel)
                {
                    maxLevel = child.level;
                    building = child;
                }
            }

            return building;
        }

        /// <summary>
        /// Chooses the building to point at. A resource collect target picks the first building
        /// whose production started more than MinResourceTime ago. A barracks collect target picks
        /// the first building whose recruit has finished, meaning a non-zero end time already
        /// passed. Any other id picks the highest-level building. If no building qualifies, the
        /// guide closes.
        /// </summary>
        void _pointToBuilding(string bid)
        {
            nornera.proto.Building building = null;
            
            if (bid.StartsWith(">Collect", StringComparison.Ordinal))
            {
                bid = bid.Split(new char[]{'|'})[1];
                if (bid == Config.Inst.BuildingIds.ResourceFoodId ||
                    bid == Config.Inst.BuildingIds.ResourceIronId ||
                    bid == Config.Inst.BuildingIds.ResourceRockId ||
                    bid == Config.Inst.BuildingIds.ResourceWoodId ||
                    bid == Config.Inst.BuildingIds.ResourceCrystalId)
                {
                    List<nornera.proto.Building> buildings = Data.Inst.GetBuildingsByBid(bid);
                    int now = GameUtils.NowUTC();
                    foreach (nornera.proto.Building child in buildings)
                    {
                        ResourceProduce resourceProduce = Data.Inst.ResourceProduceByBuildingId(child.id);
                        if (resourceProduce != null && (now - resourceProduce.startTime > Config.Inst.Constants.MinResourceTime))
                        {
                            building = child;
                            break;
                        }
                    }
                }
                else if (bid == Config.Inst.BuildingIds.BarracksId)
                {
                    List<nornera.proto.Building> buildings = Data.Inst.GetBuildingsByBid(bid);
                    int now = GameUtils.NowUTC();
                    foreach (nornera.proto.Building child in buildings)
                    {
                        SoldierRecruit soldierRecruit = Data.Inst.SoldierRecruitByBuildingId(child.id);
                        if (soldierRecruit != null && soldierRecruit.stateEndTime > 0 && soldierRecruit.stateEndTime < now)
                        {
                            building = child;
                            break;
                        }
                    }
                }
            }
            else
            {
                building = _buildingData(bid);
            }
            
            
            if (building != null)
            {
                _pointToObject("building_" + building.id);
            }
            else
            {
                CloseGuide();
            }
        }

        /// <summary>
        /// Uses the last digit of the chapter as the stage object name, as _trigClick does. For
        /// example, 1023 points at "stage3".
        /// </summary>
        void _pointToStage(string chapterId)
        {
            int r = int.Parse(chapterId);
            int stage = r % 10;
            _pointToObject("stage" + stage);
        }

        void _pointToStaticBuilding(string bid)
        {
            _pointToObject("staticbuilding_" + bid);
        }

        void _pointToLand(string landId)
        {
            // Land targets use a smaller mask hole and no vertical offset in _pointToObject.
            _pointToObject("land_" + landId, true);
        }

        /// <summary>
        /// Points at a named scene object, or closes the guide if it is not found. Unity screen
        /// coordinates start at the bottom and GUI coordinates at the top, so y is flipped. For
        /// example, with a screen height of 1080 and a point at y 300, a building's point becomes
        /// 1080 - 300 - 30 = 750.
        /// </summary>
        GameObject _pointToObject(string objectName, bool isLand = false)
        {
            GameObject go = GameObject.Find(objectName);
            if (go != null)
            {                
                // The pointer stays hidden while the camera moves, and is shown again in the
                // callback once the camera arrives.
                _pointerVisible(false);
                
                CameraControl cc = ObjectUtils.CameraControl();
                if (cc != null)
                {
                    cc.GotoPosition(go.transform.position, delegate()
                    {
                        Vector2 screenPos = (Vector2)Camera.main.WorldToScreenPoint(go.transform.position);
                        Vector2 p = Vector2.zero;
                        if (isLand)
                        {
                            p = new Vector2(screenPos.x, Screen.height - screenPos.y);
                            this.ui.maskLayer.maskArea.size = new Vector2(100,100);
                        } 
                        else 
                        {
                            p = new Vector2(screenPos.x, Screen.height - screenPos.y - 30);
                            this.ui.maskLayer.maskArea.size = new Vector2(150,150);
                        }
                            
                        var pp = GRoot.inst.GlobalToLocal(p);
                        _pointToPos(pp, Direct.UP);
                    });
                }
                else
                {
                    // Without camera control, the point is computed from the current view at once,
                    // with a 120 mask hole and a 20-pixel upward shift.
                    Vector2 screenPos = (Vector2)Camera.main.WorldToScreenPoint(go.transform.position);
                    Vector2 p = Vector2.zero;
                    p = new Vector2(screenPos.x, Screen.height - screenPos.y - 20);
                    this.ui.maskLayer.maskArea.size = new Vector2(120,120);
                    var pp = GRoot.inst.GlobalToLocal(p);
                    _pointToPos(pp, Direct.UP);
                }

                
            }
            else
            {
                CloseGuide();
            }

            return go;
        }
        
        /// <summary>
        /// Centres the mask hole on the given position and scales the circle by hole size divided
        /// by 100, so a 150 hole gives a scale of 1.5. The arrow animation is moved to the same
        /// point.
        /// </summary>
        void _pointToPos(Vector2 pos, Direct direct, GObject gObject = null)
        {
            ui.maskLayer.maskArea.position = pos - new Vector2(ui.maskLayer.maskArea.width / 2, ui.maskLayer.maskArea.height / 2);
            float s = ui.maskLayer.maskArea.size.x / 100;
            this.ui.circle.scale = new Vector2(s, s);
            ui.circle.position = pos;
            ui.circleSpineHolder.position = pos;
            
            _pointerVisible(true, direct, gObject);
        }
        
        /// <summary>
        /// 指引的箭头、黑遮罩等显隐
        /// </summary>
        /// <param name="visibility"></param>
        /// <param name="direct"></param>
        void _pointerVisible(bool visibility, Direct direct = Direct.UP, GObject gObject = null)
        {
            // Shows or hides the pointer parts together. The disable layer always takes the
            // opposite state. Both finger texts are hidden and the arrow rotation is reset before
            // the step's text is shown again.
            this._isPointerVisible = visibility;
            ui.disableLayer.visible = !visibility;
            ui.maskLayer.maskArea.visible = visibility;
            ui.circle.visible = visibility;
            ui.circleSpineHolder.visible = visibility;
            ui.fingerTextGroup.visible = false;
            ui.fingerTextDownGroup.visible = false;
            _arrowSpine.rotationY = _arrowSpine.rotationX = 0;

            GuideData guideData = null;
            if (visibility && guideDict.TryGetValue(CurrentGuideId, out guideData))//当前引导有文本提示输出
            {
                string txt = guideData.DialogText();
                if (txt != null)
                {
                    // A downward pointer uses the lower text group and turns the arrow by 180
                    // degrees.
                    if (direct == Direct.DOWN)
                    { 
                        ui.fingerTextDownGroup.visible = true;
                        ui.fingerTextDown.text = txt;
                        _arrowSpine.rotationY = _arrowSpine.rotationX = 180;
                    }
                    else
                    {
                        // Resets the text to its designed width, then cuts it back so that it ends
                        // at the layer's right edge.
                        ui.fingerText.width = (float)ui.fingerText.initWidth;
                        if (ui.fingerText.x + ui.fingerText.width > ui.width)
                        //如果指引button在最右端，出现超出顶层printOff范围，fingerText文本控件会自动收缩，排版混乱
                        {
                            ui.fingerText.width = ui.width - ui.fingerText.x;
                        }
                        ui.fingerTextGroup.EnsureBoundsCorrect();
                        ui.fingerTextGroup.visible = true;
                        ui.fingerText.text = txt;
                        _arrowSpine.rotationY = _arrowSpine.rotationX = 0;
                    }
                }   
            }
            
            // Hides the recommended-task panel while the visible circle overlaps it, unless the
            // target is a child of that panel. In every other case the panel is shown.
            var mainView = manager.UIManager.Inst.MainView;
            if (mainView != null)
            {
                float xr1 = ui.circle.x - ui.circle.actualWidth / 2;
                float xr2 = ui.circle.x + ui.circle.actualWidth / 2;

                float yb1 = ui.circle.y - ui.circle.actualHeight/ 2;
                float yb2 = ui.circle.y + ui.circle.actualHeight/ 2;

                float xr11 = mainView.UI.recommendTask.x;
                float xr22 = mainView.UI.recommendTask.x + mainView.UI.recommendTask.actualWidth;

                float yb11 = mainView.UI.recommendTask.y;
                float yb22 = mainView.UI.recommendTask.y + mainView.UI.recommendTask.actualHeight;


                if (visibility && _rectangleIntersect(xr1, yb1, xr2, yb2, xr11, yb11, xr22, yb22))
                {
                    if (gObject != null && mainView.UI.recommendTask.GetChild(gObject.name) != null)
                    {
                        mainView.UI.recommendTask.visible = true;
                    }
                    else
                    {
                        mainView.UI.recommendTask.visible = false;
                    }
                }
                else
                {
                    mainView.UI.recommendTask.visible = true;
                }
            }
        }

        /// <summary>
        /// Flies the dragon in the city scene, moves the camera to a fixed static building, and
        /// opens the story view full screen when the camera arrives. It does nothing without camera
        /// control.
        /// </summary>
        public void PlayGameStory()
        {
            CameraControl cc = ObjectUtils.CameraControl();
            if (cc)
            {
                GameObject go = GameObject.Find("staticbuilding_11000001");
                ObjectUtils.CitySceneLogic().stroyLineFlyDragon();
                cc.GotoPosition(go.transform.position, delegate()
                {  
                    manager.UIManager.Inst.OpenFull<UI.guide.GameStroyLineView>();
                });
            }
        }

        public void Camera2StaticBuilding(string bid)
        {
            CameraControl cc = ObjectUtils.CameraControl();
            if (cc)
            {
                GameObject go = GameObject.Find("staticbuilding_" + bid);
                // The callback is empty, so this only moves the camera.
                cc.GotoPosition(go.transform.position, delegate()
                { 
                    
                });
            }
        }


        /// <summary>
        /// 判断两个矩形是否相交
        /// </summary>
        bool _rectangleIntersect(float xa1, float ya1, float xa2, float ya2, float xb1, float yb1, float xb2, float yb2)
        {
            // Edges that touch count as intersecting. For example, (0,0)-(10,10) and
            // (10,5)-(20,20) give min x 10 >= max x 10 and min y 10 >= max y 5, so the result is
            // true.
            return Mathf.Min(xa2, xb2) >= Mathf.Max(xa1, xb1) && Mathf.Min(ya2, yb2) >= Mathf.Max(ya1, yb1);
        }


        /// <summary>
        /// Hides the layer while keeping the step, the observers and the timer, so TempResumeGuide
        /// can show the same state again.
        /// </summary>
        public void TempExitGuide()
        {
            if (ui != null)
            {
                ui.visible = false;
            }
        }
        
        public void TempResumeGuide()
        {
            if (ui != null)
            {
                ui.visible = true;
            }
        }
        
    }
}
