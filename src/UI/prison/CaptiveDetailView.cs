/*
 * Shows one captive's detail screen and its ransom, beheading, release, figure-locking and mail
 * actions for the prisoner whose uid arrives in the view parameters. BeforeData reads the uid and
 * records the name label's layout position. SetData looks the prisoner up in the shared data
 * store, fills the state page and timer, and then asks the server for the captive's user info; the
 * reply fills the hero model, level and name. TimeProgress redraws the countdown for timed states.
 * A prisoner data change either refreshes everything or closes the view once the prisoner is gone.
 */
using FairyGUI;
using nornera.proto;
using manager;
using UI.components;
using UI.mail;

namespace UI.prison
{
    public class CaptiveDetailView : BaseView<UICaptiveDetail>
    {
        /// <summary>
        /// Key for the data store lookup; it is also sent with every command and handed to every
        /// sub-window opened here.
        /// </summary>
        private int _prisonerUid;
        /// <summary>
        /// Stays null until the LoadUserInfo reply arrives. The lock-figure and mail buttons do
        /// nothing until then.
        /// </summary>
        private UserInfo _userInfo;                                         //俘虏的用户信息 

        /// <summary>
        /// Replaced on every SetData. The kill button checks it for null before using it.
        /// </summary>
        private Prisoner dataPrisoner;
        /// <summary>
        /// Name label's design-time y, captured once so that SetUserInfo can reset it before
        /// re-centering. Without the reset, the centering offset would be added again on every
        /// refresh.
        /// </summary>
        private float _prisonerNameY;

        protected override UICaptiveDetail InitUI()
        {
            return UICaptiveDetail.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void Handle()
        {
            //赎金
            UI.ransomButton.onClick.Set(() =>
            {
                Params _params = new Params();
                _params.Add("prisonerUid", _prisonerUid);
                UIManager.OpenWindow<SetRansomView>(_params);
            });
            //斩首
            UI.killButton.onClick.Set(() =>
            {
                // The kill button acts only in the kill-wait, poisoning and could-kill states; any
                // other state makes the click do nothing.
                if (dataPrisoner != null)
                {
                    // Beheading needs an altar. A max level of 0 means none is built, so a tip is
                    // shown and nothing is sent.
                    int altarLevel = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.AltarId);
                    if (altarLevel == 0)
                    {
                        UIManager.Tips(MessageKey.CaptiveDetail_noAlter, GameTips.TIPSICON.ALERT);
                        return;
                    }

                    Params _params = new Params();
                    // An execution that is already pending can only be hurried with the
                    // complete-kill goods. UseGoodsView receives a callback that sends
                    // KILL_PRISONER with immediately=true after the goods are used.
                    if (dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_KILL_WAIT ||
                        dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_POISONING)
                    {
                        _params["type"] = "goods";
                        _params["targetId"] = config.Config.Inst.GoodsIds.CompleteKillGoodsId;
                        System.Action action = () =>
                        {
                            Params commandParams = new Params();
                            commandParams.Add("prisonerUid", _prisonerUid);
                            commandParams.Add("immediately", true);
                            SendCommand(CommandType.KILL_PRISONER, commandParams);
                        };
                        _params["action"] = action;
                        UIManager.OpenWindow<UseGoodsView>(_params);

                    }
                    else if (dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_COULD_KILL)
                    {
                        // The prisoner can be killed now, so the command goes straight out without
                        // goods, with immediately=false.
                        _params["prisonerUid"] = _prisonerUid;
                        _params["immediately"] = false;
                        SendCommand(CommandType.KILL_PRISONER, _params);
                    }
                }
            });

            //释放
            UI.releaseButton.onClick.Set(() =>
            {
                // Release only goes out after the player accepts the confirmation dialog.
                Confirm(MessageKey.CaptiveDetail_release, () =>
                {
                    Params _params = new Params();
                    _params.Add("prisonerUid", _prisonerUid);
                    SendCommand(CommandType.RELEASE_PRISONER, _params);
                });
            });

            //固定头像
            UI.lockHeadButton.onClick.Set(() =>
            {
                // The current locked figure is passed so that LockFigureView can preselect it.
                if (_userInfo != null)
                {
                    Params _params = new Params();
                    _params.Add("prisonerUid", _prisonerUid);
                    _params.Add("lockedFigure", _userInfo.lockedFigure);
                    UIManager.OpenWindow<LockFigureView>(_params);
                }
            });

            //发邮件
            UI.emailButton.onClick.Set(() =>
            {
                if (_userInfo != null)
                {
                    Params _params = new Params();
                    _params.Add("name", _userInfo.userName);
                    UIManager.OpenFull<WriteMailView>(_params);
                }
            });
        }

        protected override void BeforeData()
        {
            // Backgrounds are loaded here rather than in SetData, so data refreshes do not reload
            // the images.
            UI.backImg.icon = UIUitls.LoadJpg("prison", "img_prison_detail");
            UI.cageHero.backImg.icon = UIUitls.LoadJpg("prison", "back_inprison");
            UI.cageHero.cageImg.icon = UIUitls.LoadJpg("prison", "img_cage");

            // Read once per opening; every later lookup and command uses this uid.
            _prisonerUid = ViewParam.GetInt("prisonerUid");
            _prisonerNameY = UI.prisonerName.y;
            (UI.crystalIcon as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.CrystalId);
        }

        protected override void SetData()
        {
            // The lookup must come first because SetPrisoner reads dataPrisoner. LoadUserInfo runs
            // last because its reply is asynchronous.
            dataPrisoner = data.Data.Inst.PrisonerByUid(_prisonerUid);
            SetPrisoner();
            LoadUserInfo();
        }

        private void LoadUserInfo()
        {
            LoadUserInfoReq _req = new LoadUserInfoReq()
            {
                searchUid = _prisonerUid
            };
            // Code 0 means success and applies the user info. Any other code goes to
            // ReportNetError and leaves the previous user info on screen.
            HandleProcess(MsgId.ID_LOAD_USER_INFO, ProtoUtils.ToArray(_req), delegate (byte[] pbByteArray)
            {
                LoadUserInfoResp _resp = ProtoUtils.ParseFrom<LoadUserInfoResp>(pbByteArray);
                if (_resp.code == 0)
                {
                    SetUserInfo(_resp.userInfo);
                }
                else
                {
                    ReportNetError(_resp.code);
                }
            });
        }

        public void SetUserInfo(UserInfo userInfo)
        {
            // A null user info is ignored, so the labels and model keep whatever they last showed.
            if (userInfo != null)
            {
                _userInfo = userInfo;
                UIHeroModel cageHeroModel = UI.cageHero.heroModel as UIHeroModel;
                cageHeroModel.InitWithHid(userInfo.leader);
                cageHeroModel.AdjustTransformInPrison();

                UIUitls.Set(UI.prisonerLevel, "Lv." + _userInfo.level);
                UIUitls.Set(UI.prisonerName, GameUtils.FormatTagAndName(_userInfo.unionTag, _userInfo.userName));
                // Vertically centers a name that is shorter than the label. For example, with
                // initHeight 40 and textHeight 24 the label moves down by (40-24)/2 = 8.
                UI.prisonerName.y = _prisonerNameY;
                if (UI.prisonerName.textHeight < UI.prisonerName.initHeight)
                {
                    UI.prisonerName.y += (UI.prisonerName.initHeight - UI.prisonerName.textHeight) / 2;
                }
            }
        }

        /// <summary>
        /// Maps the prisoner state to a page of the stateShow controller. Any unlisted state uses
        /// the "else" page and prints the enum name as its text.
        /// </summary>
        private void SetPrisoner()
        {
            UIUitls.Set(UI.ransomCount, dataPrisoner.ransom);
            if (dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_KILL_WAIT)
            {
                UI.stateShow.selectedPage = "killwait";
            }
            else if (dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_ESCAPE_WAIT)
            {
                UI.stateShow.selectedPage = "escapewait";
            }
            else if (dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_COULD_KILL)
            {
                UI.stateShow.selectedPage = "couldkill";
            }
            else if (dataPrisoner.prisonerState == Prisoner.PrisonerState.PRISONER_STATE_POISONING)
            {
                UI.stateShow.selectedPage = "poisoning";
            }
            else
            {
                UI.stateShow.selectedPage = "else";               
                UI.stateLabel.text = dataPrisoner.prisonerState.ToString();
            }
            // Draws the timer right away instead of waiting for the next tick.
            TimeProgress();
           
        }

        public override void TimeProgress()
        {
            // Only the four timed pages have a countdown; the "else" page is skipped.
            if (UI.stateShow.selectedPage.Equals("killwait") ||
                UI.stateShow.selectedPage.Equals("escapewait") || 
                UI.stateShow.selectedPage.Equals("couldkill")||
                UI.stateShow.selectedPage.Equals("poisoning"))
            {
                if (dataPrisoner != null)
                {
                    // sum is the state's full duration and left is the time remaining, clamped at
                    // 0. For example, with start 1000, end 1600 and now 1450: sum 600, left 150,
                    // bar 100*450/600 = 75.
                    int sum = dataPrisoner.stateEndTime - dataPrisoner.stateStartTime;
                    int left = dataPrisoner.stateEndTime - GameUtils.NowUTC();
                    if (left <= 0)
                    {
                        left = 0;
                    }
                    // The float cast keeps the fraction, so the bar moves smoothly instead of in
                    // whole steps.
                    UI.waitingPb.value = 100 * (sum - left) / (float)sum;
                    UIUitls.Set(UI.leftTimeLabel, GameUtils.FormatLeftTime(left));
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]{ DataType.PRISONERS};
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.PRISONERS:
                    //主要用来监测俘虏是否会被释放
                    Prisoner prisoner = data.Data.Inst.PrisonerByUid(_prisonerUid);
                    if (prisoner == null)
                    {
                        UIManager.CloseCurrent();                      
                    }
                    else
                    {
                        SetData();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
