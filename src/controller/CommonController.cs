/*
 * Sends assorted requests: giving a thing by id, creating an event, initialising a temple,
 * starting a challenge and collecting an AFK award. Most follow the same pattern of building a
 * protobuf request from Params, sending it through HandleProcess and passing any failing RetCode
 * to ReportNetError. The challenge handler does the most work. It locks ChallengeMainView, works
 * out the next stage before sending, and on success stores the chosen hero and dragon in
 * LocalCache, builds WarSceneLogic.warParams from the battle results and moves to the war scene.
 * On failure it unlocks the view again.
 */
using config;
using data;
using UI.main;
using UnityEngine;
using war;
using nornera.proto;

namespace controller
{
    public class CommonController : BaseController
    {
        public CommonController()
        {
        }
        /// <summary>
        /// Both thingId and number arrive as strings. TryParse leaves _number at 0 on bad input, so
        /// "abc", "0" or a negative count logs "error" and sends nothing.
        /// </summary>
        public void GiveThing(Params _params)
        {
            string thing = _params.GetString("thingId");
            string num = _params.GetString("number");
            int _number = 0;
            int.TryParse(num, out _number);
            LogUtils.D("thingId:" + thing);
            LogUtils.D("number:" + _number);
            if (thing != null && _number > 0)
            {
                GiveThingReq req = new GiveThingReq
                {
                    thingId = thing,
                    number = _number
                };
                HandleProcess((short)MsgId.ID_TEST_GIVETHING, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = pbByteArray.ParseFrom<CommonResp>();
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            break;
                        default:
                            this.ReportNetError(resp.code);
                            break;
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }
        /// <summary>
        /// Sends the event id, kingdom and start time read from the params; success needs no
        /// client-side action.
        /// </summary>
        public void CreateEventsFunc(Params _params)
        {
            CreateEventReq req = new CreateEventReq
            {
                eid = _params.GetString("eid"),
                kingdom = _params.GetString("kingdom"),
                startTime = _params.GetInt("startTime"),
            }; MsgId msg = MsgId.ID_CREATE_EVENT;
            HandleProcess((short)msg, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = pbByteArray.ParseFrom<CommonResp>();
                switch (resp.code)
                {
                    case RetCode.SUCCESS:
                        break;
                    default:
                        this.ReportNetError(resp.code);
                        break;
                }
            });
        }
        /// <summary>
        /// Same pattern as CreateEventsFunc, carrying a kingdom and an integer openTime.
        /// </summary>
        public void InitTempleFunc(Params _params)
        {
            string kingdom = _params.GetString("kingdom");
            InitTempleReq req = new InitTempleReq
            {
                kingdom = kingdom,
                openTime = _params.GetInt("openTime"),
            };
            MsgId msg = MsgId.ID_INIT_TEMPLE;
            HandleProcess((short)msg, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = pbByteArray.ParseFrom<CommonResp>();
                switch (resp.code)
                {
                    case RetCode.SUCCESS:
                        break;
                    default:
                        this.ReportNetError(resp.code);
                        break;
                }
            });
        }
        /// <summary>
        /// Starts a challenge with a hero, a dragon and a troop list, then jumps to the war scene
        /// on success.
        /// </summary>
        public void StartChallengeFunc(Params _params)
        {
      
            //发送挑战请求
            int _heroId = _params.GetInt("heroId");
            int _dragonId = _params.GetInt("dragonId");
            StartChallengeReq req = new StartChallengeReq
            {
                heroId = _heroId,
                dragonId = _dragonId
            };
            string soldiersStr = _params.GetString("soldiers");
            // "soldiers" is a comma list of sid,number pairs; "a,10,b,5" splits into 4 fields,
            // giving 2 loop passes that add (a,10) and (b,5). An odd trailing field is dropped by
            // the integer division, and int.Parse throws on a non-numeric count.
            string[] soldiers = soldiersStr.Split(',');
            for(int i=0; i<soldiers.Length / 2; i++)
            {
                if (soldiers[i] != string.Empty)
                {
                    SoldierData sdata = new SoldierData { sid = soldiers[i * 2], number = int.Parse(soldiers[i * 2 + 1]) };
                    req.soldiers.Add(sdata);
                }
            }

            var challengeSceneUI = GameObject.Find("UIPanel").GetComponent<ChallengeSceneUI>();
            if (challengeSceneUI != null && challengeSceneUI.ui != null)
            {
                var view = challengeSceneUI.ui as ChallengeMainView;
                if (view != null)
                {
                    // Locks the challenge view while the request is pending; only the failure
                    // branch unlocks it, since success leaves for the war scene.
                    view.Updatable = false;
                }
            }

            // The target stage is computed before sending and captured by the callback. With a
            // recorded stage it is that stage's NextStage, or empty when the config has none; with
            // no recorded stage it is the configured initial stage.
            string _currentStageId = Data.Inst.UserChallengeLog.stage;
            string nextChallengeStage = string.Empty;
            if (!string.IsNullOrEmpty(_currentStageId))
            {
                ChallengeStage _curStageCfg = Config.Inst.ChallengeStageHash[_currentStageId];
                if (!string.IsNullOrEmpty(_curStageCfg.NextStage))
                {
                    nextChallengeStage = _curStageCfg.NextStage;
                }
            }
            else
            {
                nextChallengeStage = Config.Inst.Constants.ChallengeInitialStageId;
            }
            
            HandleProcess((short)MsgId.ID_START_CHALLENGE, req.ToArray(), (byte[] pbByteArray) =>
            {
                StartChallengeResp resp = pbByteArray.ParseFrom<StartChallengeResp>();
                switch (resp.code)
                {
                    case RetCode.SUCCESS:
                        {
                            CloseAll();
                            // Only positive ids that differ from the cached ones overwrite the
                            // cache.
                            if (_heroId > 0 && LocalCache.Inst.ChallengeHeroId != _heroId)
                            {
                                LocalCache.Inst.ChallengeHeroId = _heroId;
                            }

                            if (_dragonId > 0 && LocalCache.Inst.ChallengeDragonId != _dragonId)
                            {
                                LocalCache.Inst.ChallengeDragonId = _dragonId;
                            }
                            //跳转到战斗场景。
                            string _stageId = Data.Inst.UserChallengeLog.stage;
                            // A fresh WarParams is built on every successful start and filled with
                            // the round results and the target stage before the scene switch.
                            WarSceneLogic.warParams = new WarSceneLogic.WarParams();
                            WarSceneLogic.warParams.InitChallenge(resp.roundBattleResultDatas, nextChallengeStage);
                            UI.UICommon.Inst.GotoWar(true);
                        }
                        break;
                    default:
                        //服务器错误
                        challengeSceneUI = GameObject.Find("UIPanel").GetComponent<ChallengeSceneUI>();
                        if (challengeSceneUI != null && challengeSceneUI.ui != null)
                        {
                            var view = challengeSceneUI.ui as ChallengeMainView;
                            if (view != null)
                            {
                                view.Updatable = true;
                            }
                        }
                        this.ReportNetError(resp.code);
                        break;
                }
            });
        }
        /// <summary>
        /// Sends an empty request; the server works out the award, and only failures are reported.
        /// </summary>
        public void CollectAFKAwardFunc()
        {
            CollectAFKAwardReq req = new CollectAFKAwardReq
             {
                 
             };

            HandleProcess((short)MsgId.ID_COLLECT_AFK_AWARD, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = pbByteArray.ParseFrom<CommonResp>();
                switch (resp.code)
                {
                    case RetCode.SUCCESS:
                        {
                        }
                        break;
                    default:
                        this.ReportNetError(resp.code);
                        break;
                }
            });
        }
        public void StartGuide(Params _params)
        {
            string guideId = _params.GetString("guideId");
        }

        public void CompleteGuide()
        {

        }

    }
}
