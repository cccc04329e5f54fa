/*
 * Defines the tutorial script as static data. It holds a table of guide steps keyed by string ids,
 * where most steps name the key of the step after them, plus tables of in-battle dialog lines and
 * battle masks keyed by a chapter id and a number, and a locale table for their text keys. One
 * shared instance is created lazily through Inst, and its constructor builds every table at once,
 * reading building ids from Config.Inst as it does so. Init must then be called, and called again
 * for any restart, to reset each guide step and battle dialog and to reload the text file for the
 * current language. Until Init has run, I18NText hands keys back unchanged. IsStartTrigId and the
 * id constants let callers recognise certain step ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using config;

namespace UI
{
    /// <summary>
    /// Holds the guide, battle-dialog and battle-mask tables together with the localized text they
    /// refer to. The constructor is public, but the copy that other code shares and that Init fills
    /// is the one returned by Inst.
    /// </summary>
    public class GuideDataRepo
    {
        /// <summary>
        /// Every constant here except SPECIAL_BATTLE_SPEEDUP and SECOND_HERO is also a key of
        /// guideDict. Renaming a key in the constructor therefore means changing its constant here
        /// as well.
        /// </summary>
        public static readonly string TRIG_GUIDE_HERO_UPGRADE_ID = "100000";
        public static readonly string TRIG_GUIDE_HERO_UPGRADE_STAR_ID = "100201";
        public static readonly string TRIG_GUIDE_TALENT_ID = "300000";
        public static readonly string TRIG_GUIDE_APPOINT_RESOURCE_ID = "500000";
        public static readonly string TRIG_GUIDE_APPOINT_RECRUIT_ID = "500103";
        /// <summary>
        /// Unlike most of its neighbours this name lacks the _ID suffix, but it is used the same
        /// way: it is a guideDict key, and IsStartTrigId accepts it.
        /// </summary>
        public static readonly string TRIG_GUIDE_COLLECT_AFK = "100101";
        public static readonly string TRIG_GUIDE_SUMMON_ID = "400000";
        /// <summary>
        /// Points at 400004, which sits inside the summon sequence rather than at its head; step
        /// 400002 also refers to it through a KeyStep.
        /// </summary>
        public static readonly string TRIG_GUIDE_HERO_BTN_MAIN = "400004";
        public static readonly string TRIG_GUIDE_MARKET_ID = "600000";
        public static readonly string TRIG_GUIDE_DRAGON_ID = "700000";
        public static readonly string TRIG_GUIDE_CASTLE_LV4_SPEEDUP = "800201";
        public static readonly string TRIG_GUIDE_CASTLE_LV4_SPEEDUP_ALLIANCE = "800301";
        public static readonly string TRIG_GUIDE_MAP_ID = "800000";
        /// <summary>
        /// Key of the second world-map sequence, 800101 then 800102. IsStartTrigId does not list
        /// it, so that check returns false for this id.
        /// </summary>
        public static readonly string TRIG_GUIDE_MAP_ID2 = "800101";
        public static readonly string TRIG_GUIDE_SECOND_BUILD_QUEUE = "900001";
        public static readonly string TRIG_GUIDE_EXCHANGE_BATTLE_HERO = "900011";
        public static readonly string TRIG_GUIDE_EXCHANGE_LORD_HERO = "900021";
        public static readonly string TRIG_GUIDE_COLLECT_RES = "900031";
        public static readonly string TRIG_GUIDE_COLLECT_SOLDIER = "900041";
        /// <summary>
        /// Key of the 900013 entry, whose target is an empty string. Like TRIG_GUIDE_MAP_ID2, it is
        /// left out of IsStartTrigId.
        /// </summary>
        public static readonly string JUST_SHOW_GUIDE_EXCHANGE_BATTLE_HERO = "900013";
        /// <summary>
        /// Not a key of guideDict, and not used anywhere in this class.
        /// </summary>
        public static readonly string SPECIAL_BATTLE_SPEEDUP = "10000001";
        /// <summary>
        /// Hero id used twice in the 100000 sequence: it is appended to the HeroView target of step
        /// 100000 and passed as the last argument of step 100003. The battle dialogs in the
        /// constructor write the same digits as a literal, so changing this value does not change
        /// them.
        /// </summary>
        public static readonly string SECOND_HERO = "40000021";
        /// <summary>
        /// Returns true only for the 18 constants compared below. String == compares by value, so
        /// any equal string matches, and null or an unknown id gives false. The four constants it
        /// rejects are TRIG_GUIDE_MAP_ID2, JUST_SHOW_GUIDE_EXCHANGE_BATTLE_HERO,
        /// SPECIAL_BATTLE_SPEEDUP and SECOND_HERO. A new sequence has to be added here as well as
        /// to guideDict before this check accepts its id.
        /// </summary>
        public static bool IsStartTrigId(string guideId)
        {
            return guideId == TRIG_GUIDE_HERO_UPGRADE_ID || 
                   guideId == TRIG_GUIDE_HERO_UPGRADE_STAR_ID || 
                   guideId == TRIG_GUIDE_TALENT_ID || 
                   guideId == TRIG_GUIDE_APPOINT_RESOURCE_ID || 
                   guideId == TRIG_GUIDE_APPOINT_RECRUIT_ID || 
                   guideId == TRIG_GUIDE_COLLECT_AFK ||
                   guideId == TRIG_GUIDE_SUMMON_ID ||
                   guideId == TRIG_GUIDE_MARKET_ID||
                   guideId == TRIG_GUIDE_DRAGON_ID ||
                   guideId == TRIG_GUIDE_CASTLE_LV4_SPEEDUP ||
                   guideId == TRIG_GUIDE_CASTLE_LV4_SPEEDUP_ALLIANCE ||
                   guideId == TRIG_GUIDE_MAP_ID ||
                   guideId == TRIG_GUIDE_SECOND_BUILD_QUEUE ||
                   guideId == TRIG_GUIDE_EXCHANGE_BATTLE_HERO ||
                   guideId == TRIG_GUIDE_EXCHANGE_LORD_HERO ||
                   guideId == TRIG_GUIDE_COLLECT_RES ||
                   guideId == TRIG_GUIDE_COLLECT_SOLDIER ||
                   guideId == TRIG_GUIDE_HERO_BTN_MAIN;
        }
        /// <summary>
        /// Backing field for Inst; it stays null until the getter first runs.
        /// </summary>
        private static GuideDataRepo _instance;
        /// <summary>
        /// Filled once by the constructor. Init resets the GuideData objects in place instead of
        /// rebuilding the dictionary.
        /// </summary>
        public Dictionary<string, GuideData> guideDict;
        /// <summary>
        /// Dialog lines keyed as chapter id, dash, number. Init resets them together with the guide
        /// steps.
        /// </summary>
        public Dictionary<string, BattleDialog> battleDialogDict;
        /// <summary>
        /// Masks use the same key form as battleDialogDict, but Init does not touch this table.
        /// </summary>
        public Dictionary<string, BattleMask> battleMaskDict;

        /// <summary>
        /// Maps a text key to its translated string and is rebuilt by each Init call. Keys and
        /// values are both strings, which the cast in I18NText relies on.
        /// </summary>
        private Hashtable _i18nTable;
        /// <summary>
        /// Creates the one shared instance on first read. The getter does not call Init, so code
        /// that first reaches the repo this way still has to call Init before texts resolve.
        /// </summary>
        public static GuideDataRepo Inst
        {
            get
            {
                if (_instance == null)
                {
                    // Construction reads Config.Inst.BuildingIds for the castle, resource and
                    // barracks entries, so configuration must already be loaded at the first
                    // access to Inst.
                    _instance = new GuideDataRepo();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Builds every table from literal data only. Nothing is loaded from disk here, and the
        /// locale table starts empty until Init fills it.
        /// </summary>
        public GuideDataRepo()
        {
            // The second argument names the next step's key. The first-run script runs from 0001
            // onward to 9999, with side branches such as 00141, 00151, 00251 and 00401 that
            // KeyStep.PointGuideId and TimeTick arguments point back to; 00141 names two keys
            // joined by a bar. The tips start at 100000 in a separate numeric block per feature. A
            // null second argument sits on the last entries, such as 9999, 100004 and 300005.
            // Strings like fg0001_1 and tg100000_1 are locale keys, not display text, and targets
            // take the form View:member, with -> stepping into children.
            guideDict = new Dictionary<string, GuideData>()
            {
                { "0001", new GuideData("0001", "0002", 0, GuideType.Dialog, TrigType.None, "0", TrigCond.None, null, 
                    new string[]{"fg0001_1", "fg0001_2"}, null, null, Direct.UP, 0) },
                { "0002", new GuideData("0002", "0003", 0, GuideType.City3D, TrigType.Land, "10000018", TrigCond.Directly, null, null,
                    null, new KeyStep(KeyStep.StepAction.MinStepInGroup), Direct.UP, 0) },
                { "0003", new GuideData("0003", "0004", 0, GuideType.UI, TrigType.None, "BuildView:buildButton",
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.MinStepInGroup), Direct.UP, 0) },
                { "0004", new GuideData("0004", "0005", 0, GuideType.UI, TrigType.None, "BuildUpgradeView:buildButton",
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.MinStepInGroup), Direct.UP, 0) },
                { "0005", new GuideData("0005", "0006", 0, GuideType.City3D, TrigType.Building, "11000017", TrigCond.Responce, 512.ToString(),
                    new string[]{"fg0005_1"}, new TimeTick(TimeTick.TickType.BuildingComplete, "11000017", 1, "0006"), new KeyStep(KeyStep.StepAction.CheckCompleteStep), Direct.UP, 0) },
                // 战报
                { "0006", new GuideData("0006", "0010", -1, GuideType.MainUI, TrigType.None, "MainView:recommendTask->claimBtn",
                    TrigCond.Responce, 514.ToString(), new string[]{ "fg0006_1" } , null, null, Direct.UP, 0)},

                { "0010", new GuideData("0010", "0011", -1, GuideType.Dialog, TrigType.None, "0",
                    TrigCond.None, null,  new string[]{ "fg0010_1" }, null, null, Direct.UP, 0)},
                //建造小屋
                { "0011", new GuideData("0011", "0012", 2, GuideType.City3D, TrigType.Building, "11000017",
                    TrigCond.Directly, null, null, null, null, Direct.UP, 0) },
                //训练
                { "0012", new GuideData("0012", "0013", 2, GuideType.Menu, TrigType.None, "MenuView:train", 
                    TrigCond.OpenMenu, null, null, null, new KeyStep(KeyStep.StepAction.MinStepInGroup), Direct.UP, 0) },
                { "0013", new GuideData("0013", "0014", 2, GuideType.UI, TrigType.None, "BarracksView:recruitButton",
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.MinStepInGroup), Direct.UP, 0) },
                { "0014", new GuideData("0014", "0015", 2, GuideType.UI, TrigType.None, "BarracksView:speedButton",
                    TrigCond.Responce, 800.ToString(), null, new TimeTick(TimeTick.TickType.Training, "13000001", 20, "00151"), new KeyStep(KeyStep.StepAction.PointGuideId, "00141"), Direct.UP, 0) },
                { "00141", new GuideData("00141", "00142|00161", 2, GuideType.City3D, TrigType.Building, "11000017",
                    TrigCond.Directly, null, null, null, null, Direct.UP, 0) },
                //加速
                { "00142", new GuideData("00142", "0015", 2, GuideType.Menu, TrigType.None, "MenuView:accelerate", 
                    TrigCond.OpenMenu, null, null, new TimeTick(TimeTick.TickType.Training, "13000001", 20, "00151"), new KeyStep(KeyStep.StepAction.PointGuideId, "00141"), Direct.UP, 0) },
                { "0015", new GuideData("0015", "0016", 2, GuideType.UI, TrigType.None, "TrainSpeedView:goodsList->childAt(1)->useButton",
                    TrigCond.OpenUI, null, null, new TimeTick(TimeTick.TickType.Training, "13000001", 20, "00151"), new KeyStep(KeyStep.StepAction.PointGuideId, "00141"), Direct.UP, 0) },
                { "00151", new GuideData("00151", "00161", 2, GuideType.City3D, TrigType.Building, "11000017",
                    TrigCond.Directly, null, null, null, null, Direct.UP, 0) },
                // 领取任务
                { "0016", new GuideData("0016", "0020", -1, GuideType.MainUI, TrigType.None, "MainView:recommendTask->claimBtn",
                    TrigCond.Responce, 806.ToString(), null, null, null, Direct.UP, 0) },
                { "00161", new GuideData("00161", "0020", -1, GuideType.MainUI, TrigType.None, "MainView:recommendTask->claimBtn",
                    TrigCond.Responce, 801.ToString(), null, null, null, Direct.UP, 0) },   
                // 对话
                { "0020", new GuideData("0020", "0021", -1, GuideType.Dialog, TrigType.None, "0",
                   TrigCond.None, null, new string[]{ "fg0020_1" }, null, null, Direct.UP, 0) },
                // 进入第一个战斗
                { "0021", new GuideData("0021", "0022", 3, GuideType.MainUI, TrigType.None, 
                    "MainView:challengeBtn", TrigCond.Directly, null,new string[]{"fg0021_1"}, 
                    null, null, Direct.DOWN, 0) },
                // 从1-1战斗开始第一场战斗
                { "0022", new GuideData("0022", "0023", 3, GuideType.Challege3D, TrigType.Chapter, 
                    "33010001", TrigCond.ChangeScene, "ChallengeScene", null,
                    null, new KeyStep(KeyStep.StepAction.MinStepInGroup), Direct.UP, 0) },
                //进入战斗选战阵
                { "0023", new GuideData("0023", "0024", 3, GuideType.UI, TrigType.None, "ChallengeStageView:attackButton", 
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.MinStepInGroup), Direct.UP, 0) },
                //进入战斗选战阵
                { "0024", new GuideData("0024", "0025", 3, GuideType.UI, TrigType.None, "ChallengeAtkView:btnMarch", 
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.MinStepInGroup), Direct.UP, 0) },
                //结束第一场战斗，构造会主界面的指向
                { "0025", new GuideData("0025", "0030", 3, GuideType.UI, TrigType.None, "ChallengeResultView:closeButton", 
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.PointGuideId, "00251"), Direct.UP, 0) },
                { "00251", new GuideData("00251", "0030", 3, GuideType.MainUI, TrigType.None, 
                    "MainView:challengeBtn", TrigCond.Directly, null, new string[]{"fg00251_1"}, 
                    null, null, Direct.DOWN, 0) },
                //进入第二场战斗
                 { "0030", new GuideData("0030", "0031", -1, GuideType.Challege3D, TrigType.Chapter, 
                    "33010002", TrigCond.ChangeScene, "ChallengeScene", null,
                    null, new KeyStep(KeyStep.StepAction.PointGuideId, "00251"), Direct.UP, 0) },
                 //进入战斗选战阵
                { "0031", new GuideData("0031", "0032", -1, GuideType.UI, TrigType.None, "ChallengeStageView:attackButton", 
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.PointGuideId, "00251"), Direct.UP, 0) },
                //进入战斗选战阵
                { "0032", new GuideData("0032", "0033", -1, GuideType.UI, TrigType.None, "ChallengeAtkView:btnMarch", 
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.PointGuideId, "00251"), Direct.UP, 0) },
                //结束第二场战斗，构造会主界面的指向
                { "0033", new GuideData("0033", "0034", -1, GuideType.UI, TrigType.None, "ChallengeResultView:closeButton", 
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.PointGuideId, "00401"), Direct.UP, 0) },                
                //关闭闯关，构造进入战略地图的指向
                { "0034", new GuideData("0034", "0040", -1, GuideType.UI, TrigType.None, 
                    "ChallengeMainView:closeButton", TrigCond.OpenUI, null,null, 
                    null, null, Direct.UP, 0) },
                //进入战略地图的对白,这个由上一个值直接跳转的
                { "00401", new GuideData("00401", "0041", -1, GuideType.Dialog, TrigType.None, 
                    "0", TrigCond.Directly, "CityScene", new string[]{ "fg00401_1", "fg00401_2" },
                   null, null, Direct.UP, 0) },
                //进入战略地图的对白
                { "0040", new GuideData("0040", "0041", -1, GuideType.Dialog, TrigType.None, 
                    "0", TrigCond.ChangeScene, "CityScene", new string[]{"fg0040_1", "fg0040_2"},
                   null, null, Direct.UP, 0) },
                //地图引导第一步，指向资源区增加按钮
                { "0041", new GuideData("0041", "0042" , -1, GuideType.City3D, TrigType.Land, "10000043", 
                    TrigCond.Directly, null, new string[]{ "fg0041_1" }, 
                   null, null, Direct.UP, 0) },
                { "0042", new GuideData("0042", "0043", -1, GuideType.UI, TrigType.None, "BuildUpgradeView:buildButton",
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.PointGuideId, "0041"), Direct.UP, 0) },
                { "0043", new GuideData("0043", "0051", -1, GuideType.City3D, TrigType.Building, "11000014", 
                    TrigCond.Responce, 512.ToString(), null, 
                    new TimeTick(TimeTick.TickType.BuildingComplete, "11000014", 1, "0051"), new KeyStep(KeyStep.StepAction.CheckCompleteStep), Direct.UP, 0) },
                { "0051", new GuideData("0051", "0052", -1, GuideType.City3D, TrigType.Land, "10000031", 
                    TrigCond.Directly, null, new string[]{ "fg0051_1" }, 
                   null, null, Direct.UP, 0) },
                { "0052", new GuideData("0052", "0053", -1, GuideType.UI, TrigType.None, "BuildUpgradeView:buildButton",
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.PointGuideId, "0051"), Direct.UP, 0) },
                { "0053", new GuideData("0053", "0061", -1, GuideType.City3D, TrigType.Building, "11000012", 
                    TrigCond.Responce, 512.ToString(), null, 
                    new TimeTick(TimeTick.TickType.BuildingComplete, "11000012", 1, "0061"), new KeyStep(KeyStep.StepAction.CheckCompleteStep), Direct.UP, 0) },
                { "0061", new GuideData("0061", "0062", -1, GuideType.City3D, TrigType.Land, "10000026", 
                    TrigCond.Directly, null, new string[]{ "fg0061_1" }, 
                   null, null, Direct.UP, 0) },
                { "0062", new GuideData("0062", "0063", -1, GuideType.UI, TrigType.None, "BuildUpgradeView:buildButton",
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.PointGuideId, "0061"), Direct.UP, 0) },
                { "0063", new GuideData("0063", "0071", -1, GuideType.City3D, TrigType.Building, "11000011", 
                    TrigCond.Responce, 512.ToString(), null, 
                    new TimeTick(TimeTick.TickType.BuildingComplete, "11000011", 1, "0071"), new KeyStep(KeyStep.StepAction.CheckCompleteStep), Direct.UP, 0) },
                { "0071", new GuideData("0071", "0072", -1, GuideType.City3D, TrigType.Land, "10000039", 
                    TrigCond.Directly, null, new string[]{ "fg0071_1" }, 
                   null, null, Direct.UP, 0) },
                { "0072", new GuideData("0072", "0073", -1, GuideType.UI, TrigType.None, "BuildUpgradeView:buildButton",
                    TrigCond.OpenUI, null, null, null, new KeyStep(KeyStep.StepAction.PointGuideId, "0071"), Direct.UP, 0) },
                { "0073", new GuideData("0073", "9999", -1, GuideType.City3D, TrigType.Building, "11000013", 
                    TrigCond.Responce, 512.ToString(), null, 
                    new TimeTick(TimeTick.TickType.BuildingComplete, "11000013", 1, "9999"), new KeyStep(KeyStep.StepAction.CheckCompleteStep), Direct.UP, 0) },
                // 对历史的交代   
                { "9999", new GuideData("9999", null, -1, GuideType.Dialog, TrigType.None, "0",
                   TrigCond.Directly, null,  new string[]{ "fg9999_1" }, null, null, Direct.UP, 0)},

                #region toturial_tips
                //挂机金币教学
                { "100101",new GuideData("100101","100102",-1, GuideType.UI, TrigType.None, "ChallengeMainView:collectButton", TrigCond.Directly, null, new []{"tg100101_1"},
                    null,null,Direct.DOWN,0)},
                { "100102",new GuideData("100102","100103",-1, GuideType.UI, TrigType.None, "ChallengeMainView:closeButton", TrigCond.Directly, null, new []{"tg100102_1"},
                    null,null,Direct.UP,0)},
				//武将升级教学
				{ "100000", new GuideData("100000", "100002", -1, GuideType.UI, TrigType.None, "HeroView:"+SECOND_HERO, TrigCond.OpenUI, null, 
                    new string[]{"tg100000_1"}, null, null, Direct.UP, 0)},
                //武将详细,重定向，通过信息
                { "100002", new GuideData("100002", "100003", -1, GuideType.Introduce, TrigType.None, "HeroDetailView:attrIcon", 
                    TrigCond.OpenUI, null,new string[]{ "tg100002_1" }, null,null,Direct.UP,0) },
                { "100003", new GuideData("100003", "100004", -1, new string[]{ "tg100003_1" }, "HeroDetailView:upgradeButton", 
                    TrigCond.Directly, 3, new IsLoopSelf((string hid) =>
                    {
                            // Predicate passed to IsLoopSelf for step 100003. It takes a hero id,
                            // looks up that hero's upgrade cost rows and the player's copy of the
                            // hero, and answers whether one more upgrade is both allowed and
                            // affordable.
                            List<HeroUpgrade> heroUpgradeArr = Config.Inst.HeroUpgradeHashList[hid].Array;
                            // A hero the player does not own yields null, and the predicate
                            // answers false before the cost rows are indexed.
                            nornera.proto.Hero hero = data.Data.Inst.HeroByHid(hid);
                            if (hero == null)
                            {
                                return false;
                            }

                            // Levels start at 1, so level 1 reads index 0 and level n reads index
                            // n-1. The list must therefore hold at least as many rows as the
                            // hero's current level.
                            HeroUpgrade upgradeKind = heroUpgradeArr[hero.level - 1];

                            // Stops only when both limits are reached. A hero at level 25 with the
                            // user at level 25 returns false, while a hero at 20 with the user at
                            // 30, or a hero at 12 with the user at 5, goes on to the cost check.
                            if ((hero.level >= 20) && (hero.level >= data.Data.Inst.User.level))
                            {
                                return false;
                            }

                            // Compares the cost in the current level's row with the player's
                            // heroSoul. For example, a cost of 300 with 500 in stock returns true,
                            // and a cost of 300 with 299 returns false; equal amounts count as
                            // affordable.
                            if (upgradeKind.HeroSoul <= data.Data.Inst.UserResource.heroSoul)
                            {
                                return true;
                            }
                            return false;

                    }), SECOND_HERO)},
               
                { "100004", new GuideData("100004", null, -1, new string[]{ "tg100004_1" }, "HeroDetailView:closeButton", 
                    TrigCond.Directly, 0, null,null)},
                //武将升星教学
                { "100201",new GuideData("100201","100202",-1, GuideType.UI, TrigType.None, "HeroView:findHid", TrigCond.OpenUI, null, new string[]{ "tg100201_1" },
                    null,null,Direct.UP,0)},
                //武将升星教学
                { "100202",new GuideData("100202",null,-1, GuideType.UI, TrigType.None, "HeroDetailView:activeButton", TrigCond.OpenUI, null, new string[]{ "tg100202_1" },
                    null,null,Direct.UP,0)},
                //天赋培养教学
                { "300000",new GuideData("300000","300002",-1, GuideType.Dialog, TrigType.None, "MainRoleView:talentButton", TrigCond.OpenUI, null, new string[]{ "tg300000_1" },
                    null,null,Direct.UP,0)},
                { "300002",new GuideData("300002","300003",1001, GuideType.UI, TrigType.None, "MainRoleView:talentButton", TrigCond.Directly, null, new string[]{ "tg300002_1" },
                    null,null,Direct.UP,0)},
                { "300003",new GuideData("300003","300004",1001, GuideType.UI, TrigType.None, "TalentConfigView:50002001", TrigCond.OpenUI, null, new string[]{ "tg300003_1" },
                    null,null,Direct.UP,0)},
                { "300004",new GuideData("300004","300005",1001, GuideType.UI, TrigType.None, "TalentDetailView:upgradeButton", TrigCond.OpenUI, null, new string[]{ "tg300004_1" },
                    null,null,Direct.UP,0)},
                { "300005",new GuideData("300005",null,-1, GuideType.Dialog, TrigType.None, "0", TrigCond.Directly, null, new string[]{ "tg300005_1" },
                    null,null,Direct.UP,0)},
                //增加召唤
                { "400000",new GuideData("400000","400001",1002, GuideType.Dialog, TrigType.None, "0", TrigCond.ChangeScene, "CityScene", new string[]{ "tg400000_1" },
                    null,null,Direct.UP,0)},
                { "400001",new GuideData("400001","400002",1002, TrigType.StaticBuilding, "11000001", TrigCond.Directly, null)},
                { "400002",new GuideData("400002","400003",1002, GuideType.UI, TrigType.None, "SummonView:advSummonButon", TrigCond.OpenUI, null, null,
                    null, new KeyStep(KeyStep.StepAction.PointGuideId, "400004"), Direct.UP, 0)},
                { "400004",new GuideData("400004",null,1003, GuideType.MainUI, TrigType.None, "MainView:menu->heroBtn", TrigCond.Directly, null, new string[]{ "tg400004_1" },
                    null,null,Direct.DOWN,0)},

                { "500000",new GuideData("500000","500003",1003, GuideType.Dialog, TrigType.None, "0", TrigCond.OpenUI, null, new string[]{ "tg500000_1" },
                    null,null,Direct.UP,0)},
                { "500003", new GuideData("500003", "500004", 1003, null, "AppointOfficerView:postFirst->mainGroove", 
                    TrigCond.Directly, 0, null,null)},
                { "500004",new GuideData("500004",null,-1, GuideType.Dialog, TrigType.None, "AppointHerosView:AnyWhere", TrigCond.OpenUI, null, new string[]{ "tg500004_1" },
                    null,null,Direct.UP,0)},
                { "500103",new GuideData("500103","500104",-1, GuideType.UI, TrigType.None, "AppointOfficerView:militaryTab", TrigCond.OpenUI, null, null,
                    null,null,Direct.UP,0)},
                { "500104", new GuideData("500104", "500105", -1, null, "AppointOfficerView:postFirst->mainGroove", 
                    TrigCond.Directly, 0, null,null)},
                { "500105",new GuideData("500105",null,-1, GuideType.Dialog, TrigType.None, "AppointHerosView:AnyWhere", TrigCond.OpenUI, null, new string[]{ "tg500105_1" },
                    null,null,Direct.UP,0)},
                
                //市场引导
                { "600000",new GuideData("600000","600001",2000, GuideType.Dialog, TrigType.None, "0", TrigCond.ChangeScene, "CityScene", new string[]{ "tg600000_1" },
                    null,null,Direct.UP,0)},
                { "600001",new GuideData("600001","600002",2000, TrigType.StaticBuilding, "11000002", TrigCond.Directly, null)},
                { "600002",new GuideData("600002",null,2000, GuideType.Dialog, TrigType.None, "MarketView:Anywhere", TrigCond.OpenUI, null, new string[]{ "tg600002_1" },
                    null,null,Direct.UP,0)},

                //增加龙域
                { "700000",new GuideData("700000","700001",2001, GuideType.Dialog, TrigType.None, "0", TrigCond.ChangeScene, "CityScene", new string[]{ "tg700000_1" },
                    null,null,Direct.UP,0)},
                { "700001",new GuideData("700001","700002",2002, TrigType.StaticBuilding, "11000003", TrigCond.Directly, null)},
                { "700002",new GuideData("700002","700003",2003, GuideType.Menu, TrigType.None, "MenuView:train_dragon", TrigCond.OpenMenu, null, null,
                    null,null,Direct.UP,0)},
                { "700003",new GuideData("700003",null,2004, GuideType.Dialog, TrigType.None, "DragonView:Anywhere", TrigCond.OpenUI, null, new string[]{ "tg700003_1" },
                    null,null,Direct.UP,0)},

                // 进入世界地图
                { "800000", new GuideData("800000", "800001", 2005, GuideType.Dialog, TrigType.None, "0", 
                    TrigCond.Directly, null, new string[]{ "tg800000_1" },
                    null, null, Direct.UP, 0) },
                { "800001", new GuideData("800001", null, -1, GuideType.MainUI, TrigType.None, "MainView:sceneSwitchButton", 
                    TrigCond.Directly, "WorldScene",new string[]{ "tg800001_1" },
                    null, null, Direct.DOWN, 0) },
                //重复
                { "800101", new GuideData("800101", "800102", -1, GuideType.Dialog, TrigType.None, "0", 
                    TrigCond.Directly, null, new string[]{ "tg800101_1", "tg800101_2" } , 
                    null, null, Direct.UP, 0) },
                { "800102", new GuideData("800102", null, -1, GuideType.MainUI, TrigType.None, "WorldMainView:sceneSwitchButton", 
                    TrigCond.Directly, null,new string[]{ "tg800102_1" },
                    null, null, Direct.DOWN, 0) },
                { "800201", new GuideData("800201", "800202", -1, GuideType.City3D, TrigType.Building, 
                    Config.Inst.BuildingIds.CastleId, TrigCond.Directly, null, null, new TimeTick(TimeTick.TickType.BuildingToFree, 
                    Config.Inst.BuildingIds.CastleId, 3, "800901"), null, Direct.UP, 0) },
                { "800202", new GuideData("800202", "800203", -1, GuideType.Menu, TrigType.None, "MenuView:accelerate", TrigCond.OpenMenu, null, 
                    null, new TimeTick(TimeTick.TickType.BuildingToFree, Config.Inst.BuildingIds.CastleId, 3, "800901"), null, Direct.UP, 0) },
                { "800203", new GuideData("800203", "800901", -1, GuideType.UI, TrigType.None, "BuildSpeedView:item(1800)", TrigCond.OpenUI, null, null,
                    new TimeTick(TimeTick.TickType.BuildingToFree, Config.Inst.BuildingIds.CastleId, 3, "800901"), null, Direct.UP, 0) },
                //城堡升级4级时需要加速的时候在adjust之前放一个时间钩子
                { "800901", new GuideData("800901", "800902", -1, GuideType.City3D, TrigType.Building, Config.Inst.BuildingIds.CastleId, 
                    TrigCond.Directly, null, new string[] { "tg800901_1" },new TimeTick(TimeTick.TickType.BuildingComplete, 
                    Config.Inst.BuildingIds.CastleId, 4, null), null, Direct.UP, 0.5f) },
                { "800301", new GuideData("800301", "800302", -1, GuideType.City3D, TrigType.Building, Config.Inst.BuildingIds.CastleId, 
                    TrigCond.Directly, null, new string[] { "tg800301_1" }, new TimeTick(TimeTick.TickType.BuildingToFree, 
                    Config.Inst.BuildingIds.CastleId, 3, "800901"), null, Direct.UP, 0) },
                { "800302", new GuideData("800302", "800202", -1, GuideType.City3D, TrigType.Building, Config.Inst.BuildingIds.CastleId, 
                    TrigCond.Directly, null, new string[] { "tg800302_1" }, new TimeTick(TimeTick.TickType.BuildingToFree, 
                    Config.Inst.BuildingIds.CastleId, 3, "800901"), null, Direct.UP, 0) },
				//二级建造队列
                {"900001",new GuideData("900001","900002",-1, GuideType.Dialog, TrigType.None, "0", TrigCond.Directly, null, new string[]{"tg900001_1"},
                    null,null,Direct.UP,0)},
                { "900002", new GuideData("900002", null, -1, GuideType.MainUI, TrigType.None, "MainView:extraBuildingQueue", TrigCond.Directly, null, 
                    new string[]{"tg900002_1"},null,null,Direct.UP,0) },
                //援军的武将教学
                {"900011",new GuideData("900011","900012",-1, GuideType.Dialog, TrigType.None, "ChallengeAtkView:any", TrigCond.OpenUI, null, 
                    new string[]{"tg900011_1"},null,null,Direct.UP,0)},
                //显示援军入口
                {"900012",new GuideData("900012",null,-1, GuideType.UI, TrigType.None, "ChallengeAtkView:heroItem->aloneItem", TrigCond.Directly, null, 
                    new string[]{"tg900012_1"},null,null,Direct.UP,0)},
                //仅显示
                {"900013",new GuideData("900013","900014",-1, GuideType.UI, TrigType.None, string.Empty, TrigCond.Directly, null, 
                    new string[]{"tg900013_1"},null,null,Direct.UP,0)},
                //指向援军按钮
                {"900014",new GuideData("900014",null,-1, GuideType.UI, TrigType.None, "ChallengeAtkView:heroOrDragonChoose->confirmButton", 
                    TrigCond.Directly, null, new string[]{"tg900014_1"},null,null,Direct.UP,0)},
                
                //主武将教学
                {"900021",new GuideData("900021","900022",-1, GuideType.Dialog, TrigType.None, "MainRoleView:any", TrigCond.OpenUI, null, 
                    new string[]{"tg900021_1"}, null,null,Direct.UP,0)},
                {"900022",new GuideData("900022","900023",-1, GuideType.UI, TrigType.None, "MainRoleView:LeaderButton", TrigCond.Directly, null, 
                    new string[]{"tg900022_1"}, null,null,Direct.UP,0)},
                {"900023",new GuideData("900023",null,-1, GuideType.Dialog, TrigType.None, "ChangeLeaderView:any", TrigCond.OpenUI, null, 
                    new string[]{"tg900023_1"}, null,null,Direct.UP,0)},

                //领取资源
                {"900031",new GuideData("900031","900032",-1, GuideType.Dialog, TrigType.None, string.Empty, TrigCond.Directly, null, 
                    new string[]{"tg900031_1"},null,null,Direct.UP,0)},
                { "900032", new GuideData("900032", "900033", -1, GuideType.City3D, TrigType.Building, 
                    ">Collect|"+Config.Inst.BuildingIds.ResourceRockId, TrigCond.Directly, null, new string[]{"tg900032_1"},null,null,
                    Direct.UP,0) },
                { "900033", new GuideData("900033", "900034", -1, GuideType.City3D, TrigType.Building, 
                    ">Collect|"+Config.Inst.BuildingIds.ResourceIronId, TrigCond.Directly, null, new string[]{"tg900033_1"},null,null,
                    Direct.UP,0) },
                {"900034",new GuideData("900034",null,-1, GuideType.Dialog, TrigType.None, null, TrigCond.Directly, null, 
                    new string[]{"tg900034_1"},null,null,Direct.UP,0)},

                //领取士兵
                {"900041",new GuideData("900041","900042",-1, GuideType.Dialog, TrigType.None, string.Empty, TrigCond.Directly, null, 
                    new string[]{"tg900041_1"},null,null,Direct.UP,0)},
                { "900042", new GuideData("900042", "900043", -1, GuideType.City3D, TrigType.Building,
                    ">Collect|"+Config.Inst.BuildingIds.BarracksId, TrigCond.Directly, null, new string[]{"tg900042_1"},null,null,
                    Direct.UP,0) },

                #endregion
            };
            // Each key joins a chapter id and a number with a dash, and the entry's first argument
            // repeats that number. The text keys are bg plus the dictionary key, and the third
            // argument is either null or a hero id written as a literal.
            battleDialogDict = new Dictionary<string, BattleDialog>()
            {
                { "33010001-1", new BattleDialog(1, new string[]{ "bg33010001-1_1" }, null) },
                { "33010001-2", new BattleDialog(2, new string[]{ "bg33010001-2_1" }, null) },
                { "33010003-1", new BattleDialog(1, new string[]{ "bg33010003-1_1" }, "40000021") },
                { "33010004-1", new BattleDialog(1, new string[]{ "bg33010004-1_1" }, "40000021") },
                { "33010005-1", new BattleDialog(1, new string[]{ "bg33010005-1_1" }, "40000021") },
                { "33010007-1", new BattleDialog(1, new string[]{ "bg33010007-1_1" }, "40000012") },
            };
            // Uses the same key form as battleDialogDict. The single entry's number 4 matches its
            // key suffix, and its second argument is a ->-style path like the guide targets.
            battleMaskDict = new Dictionary<string, BattleMask>()
            {
                { "33010001-4", new BattleMask(4, "righttop->enemyMorale", "bg33010001-4_1") },
            };
            // Stays empty until Init runs, so before that call I18NText returns every key as
            // given.
            _i18nTable = new Hashtable();
        }
        /// <summary>
        /// Prepares the repo for a run: it resets each guide step and battle dialog in place, then
        /// rebuilds the text table from scratch. Calling it again after a language change replaces
        /// all old translations. battleMaskDict is left untouched.
        /// </summary>
        public void Init(){
            // Reset is called on each existing step object rather than recreating entries, so
            // references to those objects held elsewhere keep pointing at the live entries.
            foreach (KeyValuePair<string, GuideData> p in guideDict){
                p.Value.Reset();
            }
            foreach (KeyValuePair<string, BattleDialog> p in battleDialogDict)
            {
                p.Value.Reset();
            }
            // Clearing first means a key from the previous language does not survive when the new
            // file lacks it.
            _i18nTable.Clear();
            // GameSystem must have a LocaleManager registered, because its Language string becomes
            // part of the resource path.
            manager.LocaleManager localeProvider = GameSystem.Inst.GetManager<manager.LocaleManager>();
            // Resources.Load takes a path relative to a Resources folder with no extension, so a
            // Language of en looks for i18n/guide/guide_en. A missing asset returns null, and the
            // table then stays empty.
            TextAsset ta =  Resources.Load<TextAsset>("i18n/guide/guide_" + localeProvider.Language);
            if (ta != null)
            {
                string tex = ta.text;
                // Splits on \n only, so files saved with \r\n keep a trailing \r on each line. The
                // TrimEnd below removes it from values.
                string[] lines = tex.Split('\n');
                char[] charsToTrim = {' '};
                foreach (string l in lines)
                {
                    l.TrimStart(charsToTrim);
                    // Skips lines whose first character is #, treating them as comments.
                    if (l.StartsWith("#"))
                    {
                        //不考虑有前置空格的情况
                        continue;
                    }
                    // Only the first = is used, so a value may itself contain = characters.
                    int indexEqual = l.IndexOf("=", StringComparison.Ordinal);
                    // Requires a non-empty key and at least one character after the =. In
                    // fg0001_1=Hello the = sits at index 8 of a 14-character line, giving key
                    // fg0001_1 and value Hello. The line a=, a blank line, or a line with no = is
                    // skipped. The line a=\r passes because \r counts as a character, and it
                    // stores an empty value once trimmed.
                    if (indexEqual > 0 & indexEqual < l.Length - 1)
                    {
                        string k = l.Substring(0, indexEqual);
                        // Strips any trailing run of backslashes and carriage returns, so Hello
                        // followed by a backslash and \r becomes Hello. Spaces are kept, and the
                        // key is not trimmed, so the line key = value stores a key ending in a
                        // space.
                        string v = l.Substring(indexEqual + 1).TrimEnd(new char[] { '\\', '\r' });
                        // For duplicate keys the first line wins, and later lines with the same
                        // key are ignored.
                        if (!_i18nTable.ContainsKey(k))
                        {
                            _i18nTable.Add(k, v);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Translates a text key from the guide or battle tables and falls back to the key itself,
        /// so a missing translation shows the raw key instead of failing. A null key makes
        /// Hashtable.ContainsKey throw ArgumentNullException.
        /// </summary>
        public string I18NText(string key)
        {
            if (_i18nTable.ContainsKey(key))
            {
                // The cast holds because Init only ever stores strings.
                return (string)_i18nTable[key];
            }
            else
            {
                return key;
            }
        }
    }
}
