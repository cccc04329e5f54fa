/*
 * Drives the lucky wheel screen. It turns the player's stored wheel state (a group, a
 * comma-separated list of slot keys and a list of already-won keys) into eight UILuckyItem slots,
 * sends play, refresh and log commands from its buttons, and animates the results. Entries of the
 * player's wheel group are indexed by list position as string keys. InitWheelData resolves those
 * keys, sorts the entries by Position in descending order and assigns them to slots, and
 * _checkUnReachable then flags every slot whose Position matches a won entry. Button touchability
 * is the shared busy state: play and refresh lock the buttons, and each spin's completion handler
 * unlocks them and restarts the idle sway.
 */
using config;
using data;
using DG.Tweening;
using FairyGUI;
using manager;
using nornera.proto;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UI.activity;
using UI.components;
using UnityEngine;

namespace UI.activity
{
    /// <summary>
    /// Screen for the wheel. Fills the slots from the player's data, wires the buttons in Handle
    /// and shows costs in SetData. PlayWheelCallBack, RefreshWheelCallBack and PopRecord take
    /// command results and turn them into animations or popups.
    /// </summary>
    public class LuckyWheelView : BaseView<UILuckyWheel>
    {
        /// <summary>
        /// The eight slots in the fixed order r1..r8. After the descending sort in InitWheelData,
        /// slot i receives the i-th config entry.
        /// </summary>
        private UILuckyItem[] uiItemList;
        /// <summary>
        /// Keys are the config list indices as strings ("0", "1", ...) of the current wheel group.
        /// Both wheelItems and wheelGotItems are split into these keys. The field is null until
        /// InitWheelData first runs.
        /// </summary>
        private Dictionary<string, Wheel> _configIndex2Data;
        
        /// <summary>
        /// Spine ring effect for the refresh spin. _refreshAnimation creates it on first use and
        /// reuses it after that.
        /// </summary>
        private GoWrapper refreshWrapper;

        public LuckyWheelView() : base()
        {
        }

        protected override UILuckyWheel InitUI()
        {
            return UILuckyWheel.CreateInstance();
        }

        protected override void BeforeData()
        {
            UI.fairyBatching = false;
            UI.backImg.url = UIUitls.LoadJpg("back_luckyWheel");
            SpineManager.Inst.AddSpine2UI(UI.npcHolder, "Spines/Npc/Wheeler", new Vector3(98, 98, 98), new Vector3(144, -624, 1000));
            // The order of this array decides which slot gets which entry after sorting.
            uiItemList = new UILuckyItem[] { UI.wheel.r1, UI.wheel.r2, UI.wheel.r3, UI.wheel.r4, UI.wheel.r5, UI.wheel.r6, UI.wheel.r7, UI.wheel.r8 };
            (UI.tenMoreButton.wheelIcon as UIThingIcon).InitWithTid(Config.Inst.GoodsIds.WheelCoinsGoodsId);
            (UI.oneTimesButton.wheelIcon as UIThingIcon).InitWithTid(Config.Inst.GoodsIds.WheelCoinsGoodsId);
            // The batch button shows the coin cost and the count from the batch constants. The
            // single button is labelled one time for one coin.
            UI.tenMoreButton.GetChild("value").asTextField.Set(Config.Inst.Constants.WheelBatchNeedCoins);
            UI.tenMoreButton.GetChild("title").asTextField.Set(Locale.Text(LocaleKey.Common_times, Config.Inst.Constants.WheelBatchTimes));
            UI.oneTimesButton.GetChild("title").asTextField.Set(Locale.Text(LocaleKey.Common_time, 1));
            UI.oneTimesButton.GetChild("value").asTextField.Set(1);
            (UI.wheelIcon as UIThingIcon).InitWithTid(Config.Inst.GoodsIds.WheelCoinsGoodsId);
            // The server refresh runs only on the first open of a new UTC day. The wheel is filled
            // after the reply, in the wheel view that is current at that time, if any.
            if (!GameUtils.TodayUTC().Equals(Data.Inst.UserPersonalData.wheelRefreshDay))
            {
                AutoRefreshWheelReq req = new AutoRefreshWheelReq();
                // The reply is handled through the view that is current when it arrives, not
                // through this instance.
                HandleProcess((short)MsgId.ID_AUTO_REFRESH_WHEEL, req.ToArray(), (pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    // When the reply code is nonzero, the slots stay unfilled and no idle sway
                    // starts.
                    if (resp.code == 0)
                    {
                        LuckyWheelView view = UIManager.GetCurrentView<LuckyWheelView>();
                        if (view != null)
                        {
                            view.InitWheelData();
                            view._startIdleAnimation();
                        }
                    }
                });
            }
            else
            {
                // Same day as the stored refresh day: the stored wheel data is used without a
                // request.
                InitWheelData();
                _startIdleAnimation();
            }
        }

        /// <summary>
        /// Clears every flag first, so flags from a previous wheel do not survive a refill. It then
        /// flags each slot whose Position equals the Position of a won entry. Won keys that are
        /// missing from the current index are skipped. It needs _configIndex2Data to be built
        /// already.
        /// </summary>
        private void _checkUnReachable()
        {
            foreach (UILuckyItem item in uiItemList)
            {
                item.ResetUnreachable();
            }
            string[] gotIndexArray = Data.Inst.UserPersonalData.wheelGotItems.Split(',');
            for (int i = 0; i < gotIndexArray.Length; i++)
            {
                for (int j = 0; j < uiItemList.Length; j++)
                {
                    if (_configIndex2Data.ContainsKey(gotIndexArray[i]) && uiItemList[j].wheelData.Position == _configIndex2Data[gotIndexArray[i]].Position)
                    {
                        uiItemList[j].SetUnreachable();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the index-to-entry map for one group. For example, the third config entry is
        /// stored under key "2".
        /// </summary>
        private Dictionary<string, Wheel> _ConfigList2Dict(string wheelGroup)
        {
            Dictionary<string, Wheel> dict = new Dictionary<string, Wheel>();
            List<Wheel> l = Config.Inst.WheelHashList[wheelGroup].Array;
            for (int i = 0; i < l.Count; i++)
            {
                dict.Add(i.ToString(), l[i]);
            }
            return dict;
        }

        /// <summary>
        /// Rebuilds the slot contents from the player's data. Keys that are not in the index are
        /// dropped, and a key listed twice adds its entry twice. If fewer entries than slots
        /// remain, the extra slots keep their previous data.
        /// </summary>
        private void InitWheelData()
        {
            _configIndex2Data = _ConfigList2Dict(Data.Inst.UserPersonalData.wheelGroup);
            string[] itemArray = Data.Inst.UserPersonalData.wheelItems.Split(',');
            List<Wheel> dataList = new List<Wheel>();
            for (int i = 0; i < itemArray.Length; i++)
            {
                if (_configIndex2Data.ContainsKey(itemArray[i]))
                {
                    dataList.Add(_configIndex2Data[itemArray[i]]);
                }
            }
            // Negating CompareTo sorts in descending order. With Positions 0..7, r1 gets Position
            // 7 and r8 gets Position 0.
            dataList.Sort((Wheel a, Wheel b) =>
            {
                return -a.Position.CompareTo(b.Position);
            });
            // Stops at whichever runs out first, slots or entries.
            for (int i = 0; i < uiItemList.Length && i < dataList.Count; i++)
            {
                UILuckyItem item = uiItemList[i];
                item.InitData(dataList[i]);
            }
            // The flags are recomputed after every refill, because slot positions may have
            // changed.
            _checkUnReachable();
        }

        /// <summary>
        /// Wires all click handlers. Each handler stops propagation. The free and single buttons
        /// send the same play command with batch false, and the ten-times button sends it with
        /// batch true. Each play press hides any open item tip first.
        /// </summary>
        protected override void Handle()
        {
            SetStrokeAlpha();
            UI.wheelIcon.onClick.Set((context) =>
            {
                context.StopPropagation();
                UIThingInfoPop tempPop = UIThingInfoPop.CreateInstance();
                tempPop.InitWithTid( Config.Inst.GoodsIds.WheelCoinsGoodsId, true);
                UIManager.PopupV(tempPop, UI.wheelIcon);
            });
            UI.detailButton.onClick.Set((context) =>
            {
                context.StopPropagation();
                UIManager.Popup(PopupKey.LuckyWheel_tips, UI.detailButton);
            });
            UI.freeButton.onClick.Set((context) =>
            {
                context.StopPropagation();
                UI.itemTipLayer.visible = false;
                Params param = new Params();
                param.Add("batch", false);
                int commandWheelPlay = (int)CommandType.PLAY_WHEEL;
                SendCommand((CommandType)commandWheelPlay, param);
            });
            UI.oneTimesButton.onClick.Set((context) =>
            {
                context.StopPropagation();
                UI.itemTipLayer.visible = false;
                Params param = new Params();
                param.Add("batch", false);
                int commandWheelPlay = (int)CommandType.PLAY_WHEEL;
                SendCommand((CommandType)commandWheelPlay, param);
            });
            UI.tenMoreButton.onClick.Set((context) =>
            {
                context.StopPropagation();
                UI.itemTipLayer.visible = false;
                Params param = new Params();
                param.Add("batch", true);
                int commandWheelPlay = (int)CommandType.PLAY_WHEEL;
                SendCommand((CommandType)commandWheelPlay, param);
            });
            // Locks the play buttons before sending the refresh. They become touchable again only
            // when _refreshAnimation completes. FireClick gives the real refresh button its
            // pressed look.
            UI.refreshButton_fake.onClick.Set((context) =>
            {
                context.StopPropagation();
                _enablePlayGame(false);
                UI.refreshButton.FireClick(true);
                SendCommand(CommandType.REFRESH_WHEEL);
            });
            UI.moreButton.onClick.Set((context) =>
            {
                context.StopPropagation();
                UICommon.Inst.OpenQuickBuyView(Config.Inst.GoodsIds.WheelCoinsGoodsId);
            });
            UI.recordButton.onClick.Set((context) =>
            {
                context.StopPropagation();
                SendCommand(CommandType.GET_WHEEL_LATEST_LOG);
            });
            // Closing the tip restarts the idle sway that _showItemTip stopped.
            UI.itemTipLayer.onClick.Set(() =>
            {
                UI.itemTipLayer.visible = false;
                _startIdleAnimation();
            });
            foreach (UILuckyItem item in uiItemList)
            {
                item.onClick.Set((context) =>
                {
                    context.StopPropagation();
                    // Taps on slots are ignored while a spin or refresh has the buttons locked.
                    if (_isPlaying())
                    {
                        return;
                    }
                    _showItemTip(item.LocalToRoot(Vector2.zero), item.wheelData.ThingId);
                });
            }
        }

        /// <summary>
        /// Sets the stroke alpha to 0.3 on five button labels. The stroke colour is copied, changed
        /// and assigned back, so its RGB is kept.
        /// </summary>
        private void SetStrokeAlpha()
        {
            GTextField titleTextField = UI.refreshButton.GetChild("title").asTextField;
            var titleStrokeColor = titleTextField.strokeColor;
            titleStrokeColor.a = 0.3f;
            titleTextField.strokeColor = titleStrokeColor;
            GTextField numberTextField = UI.refreshButton.GetChild("value").asTextField;
            var numberStrokeColor = numberTextField.strokeColor;
            numberStrokeColor.a = 0.3f;
            numberTextField.strokeColor = numberStrokeColor;
            GTextField freeButtonText = UI.freeButton.GetChild("title").asTextField;
            var freeButtonTextColor = freeButtonText.strokeColor;
            freeButtonTextColor.a = 0.3f;
            freeButtonText.strokeColor = freeButtonTextColor;
            GTextField onceButtonText = UI.oneTimesButton.GetChild("title").asTextField;
            var onceButtonTextColor = onceButtonText.strokeColor;
            onceButtonTextColor.a = 0.3f;
            onceButtonText.strokeColor = onceButtonTextColor;
            GTextField moreButtonText = UI.tenMoreButton.GetChild("title").asTextField;
            var moreButtonTextColor = moreButtonText.strokeColor;
            moreButtonTextColor.a = 0.3f;
            moreButtonText.strokeColor = moreButtonTextColor;
        }

        /// <summary>
        /// pos is the slot's origin in root coordinates. A slot in the upper half (with 20 px
        /// slack) gets the tip below it, with the arrow pointing up above the tip. Any other slot
        /// gets the tip above it, with the arrow turned 180° under the tip's background. Example:
        /// with a UI height of 1334 the threshold is 687, so a slot at y 400 puts the tip at y 460.
        /// </summary>
        private void _showItemTip(Vector2 pos, string thingId)
        {
            _stopIdelAnimation();
            UI.itemTipLayer.visible = true;
            (UI.itemTipLayer.thingInfo as UIThingInfoPop).InitWithTidWithouChangeWidth(thingId, true);
            if (pos.y <= UI.height / 2 + 20)
            {
                UI.itemTipLayer.tip.x = pos.x - UI.itemTipLayer.tip.width / 2;
                UI.itemTipLayer.tip.y = pos.y + 60;
                UI.itemTipLayer.arrow.rotation = 0;
                UI.itemTipLayer.arrow.x = UI.itemTipLayer.tip.x + UI.itemTipLayer.tip.width / 2 - UI.itemTipLayer.arrow.width / 2;
                UI.itemTipLayer.arrow.y = UI.itemTipLayer.tip.y - UI.itemTipLayer.arrow.height;
            }
            else
            {
                UI.itemTipLayer.tip.x = pos.x - UI.itemTipLayer.tip.width / 2;
                UI.itemTipLayer.tip.y = pos.y - UI.itemTipLayer.tip.height - 120;
                UI.itemTipLayer.arrow.rotation = 180;
                UI.itemTipLayer.arrow.x = UI.itemTipLayer.tip.x + UI.itemTipLayer.tip.width / 2 - UI.itemTipLayer.arrow.width / 2;
                UI.itemTipLayer.arrow.y = UI.itemTipLayer.tip.y + UI.itemTipLayer.bg.height;
            }
        }

        /// <summary>
        /// Kills every tween on the wheel, which stops the idle sway.
        /// </summary>
        private void _stopIdelAnimation()
        {
            DOTween.Kill(UI.wheel);
        }

        /// <summary>
        /// refreshButton's touchability doubles as the busy flag read by _isPlaying, so all five
        /// buttons are toggled together.
        /// </summary>
        private void _enablePlayGame(bool touchable)
        {
            UI.refreshButton.touchable = touchable;
            UI.refreshButton_fake.touchable = touchable;
            UI.freeButton.touchable = touchable;
            UI.oneTimesButton.touchable = touchable;
            UI.tenMoreButton.touchable = touchable;
        }

        private bool _isPlaying()
        {
            return !UI.refreshButton.touchable;
        }

        /// <summary>
        /// Starts the refresh spin and reloads the slots at once, so the new items appear as the
        /// spin begins.
        /// </summary>
        public void RefreshWheelCallBack()
        {
            _refreshAnimation();
            InitWheelData();
        }

        /// <summary>
        /// Shows the win log. A single UIThingInfoPop resolves each row's thing title, and it is
        /// disposed when the popup leaves the stage. When a log has a non-empty tag, its name is
        /// shown as "[tag]name".
        /// </summary>
        public void PopRecord(List<WheelLog> list)
        {
            UIRecordPop recordPop = UIRecordPop.CreateInstance();
            string name = string.Empty;
            recordPop.emptyTips.visible = list.Count == 0;
            UIThingInfoPop tempPop = UIThingInfoPop.CreateInstance();
            recordPop.recordList.itemRenderer = (index, obj) =>
            {
                UIRecordItem item = obj as UIRecordItem;
                WheelLog log = list[index];
                tempPop.InitWithTid(log.thingId, true);
                name = log.tag == string.Empty ? log.name : GameUtils.FormatStr("[{0}]{1}", log.tag, log.name);
                item.descTxt.Set(Locale.Text(LocaleKey.LuckyWheel_record, name, tempPop.title.text) + " ×" + log.thingNumber);
            };
            recordPop.recordList.numItems = list.Count;
            // Sizes the list to show every row.
            recordPop.recordList.ResizeToFit(list.Count);
            Popup(recordPop, UI.recordButton);
            recordPop.onRemovedFromStage.Set(() =>
            {
                tempPop.Dispose();
            });
        }

        /// <summary>
        /// Locks the buttons, then picks an animation by result count. One result lands the wheel
        /// on that item, and more than one plays the batch spin.
        /// </summary>
        public void PlayWheelCallBack(List<ThingInfo> list)
        {
            _enablePlayGame(false);
            if (list.Count == 1)
            {
                _singleTurnAnimation(list[0]);
            }
            else if (list.Count > 1)
            {
                TenTurnAnimation(list);
            }
        }

        /// <summary>
        /// Hides the item tip and restarts the idle sway.
        /// </summary>
        public void ResumeInitWheel()
        {
            UI.itemTipLayer.visible = false;
            _startIdleAnimation();
        }

        /// <summary>
        /// Draws from [-90, 89] until the absolute value is at least 20, trying at most 10 times.
        /// If all ten draws are small, the last one is returned anyway.
        /// </summary>
        private int GetRandomDegree()
        {
            var ran = new System.Random();
            int value = 0;
            for (int i = 0; Mathf.Abs(value) < 20 && i < 10; i++)
            {
                value = ran.Next(-90, 90);
            }
            return value;
        }

        /// <summary>
        /// Eight slots at 45° each cover 360°. For example, Position 3 gives 135°.
        /// </summary>
        private int Index2Degree(int position)
        {
            return position * 45;
        }

        /// <summary>
        /// Returns the Position of the first slot whose thing id and number both match the won
        /// thing. Slots without data are skipped, and -1 is returned when nothing matches.
        /// </summary>
        private int _findImtePosition(ThingInfo thing)
        {
            foreach (UILuckyItem item in uiItemList)
            {
                if (item.wheelData == null)
                {
                    continue;
                }
                if (thing.tid == item.wheelData.ThingId && thing.number == item.wheelData.Number)
                {
                    return item.wheelData.Position;
                }
            }
            return -1;
        }

        /// <summary>
        /// Shows the free button when wheelFreePlayed is true, and the single-play button
        /// otherwise. A refresh count of 0 shows the free page. Otherwise the cost is initial +
        /// (times − 1) × step: with 10, 5 and 3 times, that is 20.
        /// </summary>
        protected override void SetData()
        {
            UI.freeButton.visible = Data.Inst.UserPersonalData.wheelFreePlayed;
            UI.freeFlag.visible = UI.freeButton.visible;
            UI.oneTimesButton.visible = !UI.freeButton.visible;
            UI.resValue.Set(GameUtils.FormatThousandNumber(UICommon.Inst.GetGoodsOwnCount(Config.Inst.GoodsIds.WheelCoinsGoodsId)));
            if (Data.Inst.UserPersonalData.wheelRefreshTimes == 0)
            {
                UI.refreshButton.state.SetSelectedPage("free");
            }
            else
            {
                UI.refreshButton.state.SetSelectedPage("notFree");
                UI.refreshButton.GetChild("value").asTextField.text = (Config.Inst.Constants.WheelRefreshInitialDiamond + (Data.Inst.UserPersonalData.wheelRefreshTimes - 1) * Config.Inst.Constants.WheelRefreshAddDiamond).ToString();
            }
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.NONE;
        }

        /// <summary>
        /// The data types this view declares interest in: personal data and goods.
        /// </summary>
        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.USER_PERSONAL_DATA, DataType.GOODSS };
        }

        /// <summary>
        /// Kills the wheel, rocker and pointer tweens after base disposal, so no callback runs
        /// against a disposed view.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            DOTween.Kill(UI.rocker);
            DOTween.Kill(UI.arrowItem);
            DOTween.Kill(UI.wheel);
        }

        /// <summary>
        /// Plays the handle and pointer motion for a spin lasting time seconds. The rocker tilts to
        /// 10° and returns after 0.5 s. The pointer wobbles every 0.1 s between ±temp, while the
        /// arrow eases from -30° back to 0 over time − 0.2 s.
        /// </summary>
        private void _arrowAnimation(float time)
        {
            DOTween.Kill(UI.rocker);
            UI.rocker.rotation = 0;
            UI.rocker.DoTweenRotate(10, 0.2f);
            UI.rocker.DoTweenRotate(0, 0.1f).SetDelay(0.5f);
            DOTween.Kill(UI.arrowItem);
            UI.arrowItem.rotation = 0;
            DOTween.Kill(UI.arrowItem.arrow);
            UI.arrowItem.arrow.rotation = 0;
            float temp = 5;
            // temp falls linearly from 5 to 0 over the spin, so each wobble restart has a smaller
            // swing.
            DOTween.To(() => { return temp; }, x => { temp = x; }, 0, time).SetEase(Ease.Linear);
            Tweener t = UI.arrowItem.DoTweenRotate(-5, 0.1f);
            t.OnComplete(() =>
            {
                t.ChangeValues(temp, -temp);
                t.Restart();
            });
            UI.arrowItem.arrow.rotation = -30;
            UI.arrowItem.arrow.DoTweenRotate(0, time - 0.2f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                UI.arrowItem.arrow.rotation = 0;
            });
        }

        /// <summary>
        /// Replaces any wheel tween with a 5 s sway by a random offset, starting after a 1 s delay.
        /// On each completion the same tweener restarts from the current angle toward a new random
        /// offset, so the sway loops until it is killed.
        /// </summary>
        private void _startIdleAnimation()
        {
            DOTween.Kill(UI.wheel);
            int tempDegree = GetRandomDegree() + (int)UI.wheel.rotation;
            Tweener idleTween = UI.wheel.DoTweenRotate(tempDegree, 5).SetEase(Ease.InOutSine);
            idleTween.OnComplete(() =>
            {
                idleTween.ChangeValues(UI.wheel.rotation, UI.wheel.rotation + GetRandomDegree());
                idleTween.Restart();
            }).SetDelay(1);
        }

        /// <summary>
        /// Turns the wheel so it stops on the won slot. It takes whichever of -(r mod 360) and 360
        /// − (r mod 360) is smaller, which brings the angle to a multiple of 360, then adds three
        /// turns and the slot angle. Example: at rotation 100 with Position 3, it picks -100,
        /// giving 1080 − 100 + 135 = 1115. The wheel ends at 1215, which is 135° mod 360.
        /// </summary>
        private void _singleTurnAnimation(ThingInfo winThing)
        {
            int position = _findImtePosition(winThing);
            int winDegree = Index2Degree(position);
            _arrowAnimation(3);
            DOTween.Kill(UI.wheel);
            int rotateDegree = 0;
            int counterClockwiseDegree = -((int)UI.wheel.rotation % 360);
            int clockwiseDegree = 360 - ((int)UI.wheel.rotation % 360);
            if (Mathf.Abs(counterClockwiseDegree) < Mathf.Abs(clockwiseDegree))
            {
                rotateDegree = 1080 + counterClockwiseDegree + winDegree;
            }
            else
            {
                rotateDegree = 1080 + clockwiseDegree + winDegree;
            }
            MusicUtils.PlaySound("wheel_long");
            UI.wheel.DoTweenRotate(UI.wheel.rotation + rotateDegree, 3).SetEase(Ease.OutSine).OnComplete(() =>
            {
                _startIdleAnimation();
                _checkUnReachable();
                _enablePlayGame(true);
                UIManager.OpenWindow<LuckyRewardThingsView>(new Params() { { "list", new List<ThingInfo>() { winThing } } });
                MusicUtils.PlaySound("get_reward");
            }).easeOvershootOrAmplitude = 5;
        }

        /// <summary>
        /// Spins three full turns in 3 s without aiming at any slot.
        /// </summary>
        private void TenTurnAnimation(List<ThingInfo> winList)
        {
            _arrowAnimation(2.5f);
            DOTween.Kill(UI.wheel);
            MusicUtils.PlaySound("wheel_long");
            Sequence mySequence = DOTween.Sequence();
            mySequence.Append(UI.wheel.DoTweenRotate(UI.wheel.rotation + 1080, 3).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _startIdleAnimation();
                _checkUnReachable();
                _enablePlayGame(true);
            }));
            // The reward window opens at 2.8 s, just before the spin ends. The buttons unlock only
            // when the spin's completion handler runs.
            mySequence.InsertCallback(2.8f, () =>
            {
                UIManager.OpenWindow<LuckyRewardThingsView>(new Params() { { "list", winList } });
                MusicUtils.PlaySound("get_reward");
            });
        }

        /// <summary>
        /// Plays the looping "guangquan" ring while the wheel turns 540° (one and a half turns)
        /// over 1.5 s. When the turn completes, it hides the ring, unlocks the buttons and restarts
        /// the idle sway.
        /// </summary>
        private void _refreshAnimation()
        {
            DOTween.Kill(UI.wheel);
            if (refreshWrapper == null)
            {
                refreshWrapper=SpineManager.Inst.AddSpine2UI(UI.refreshHolder, "Spines/WheelRefresh", 34 * Vector3.one, new Vector3(90, -90, 1000));
            }
            if (refreshWrapper != null)
            {
                refreshWrapper.wrapTarget.SetActive(true);
                var animation = refreshWrapper.wrapTarget.GetComponent<SkeletonAnimation>().AnimationState;
                animation.ClearTracks();
                animation.SetAnimation(0, "guangquan", true);
            }
            MusicUtils.PlaySound("wheel_short");
            UI.wheel.DoTweenRotate(UI.wheel.rotation + 540, 1.5f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                if (refreshWrapper!=null)
                {
                    refreshWrapper.wrapTarget.SetActive(false);
                }
                _enablePlayGame(true);
                _startIdleAnimation();
            });
        }
    }

    /// <summary>
    /// One slot on the wheel. It holds the config entry it displays and a rare-item Spine effect.
    /// </summary>
    public class UILuckyItem : GButton
    {
        public const string URL = "ui://t5vm5jngh1pjg";
        /// <summary>
        /// Stays null until InitData runs. _findImtePosition skips slots where it is null.
        /// </summary>
        public Wheel wheelData;
        /// <summary>
        /// Set only by OnlyShowNumber.
        /// </summary>
        public string tid;
        private GoWrapper spineGoWrapper;

        public GLabel thingIcon;
        public GTextField num;
        public GImage unReachFlag;
        public GGraph spineHolder;
        public Transition shake;

        public UILuckyItem() : base() { }

        public void ResetUnreachable()
        {
            unReachFlag.visible = false;
        }

        public void SetUnreachable()
        {
            unReachFlag.visible = true;
        }

        /// <summary>
        /// Shows the count and icon, makes sure the rare effect exists, and makes it visible only
        /// when OnlyOnce is 1.
        /// </summary>
        public void InitData(Wheel luck)
        {
            wheelData = luck;
            num.Set("×" + luck.Number);
            (thingIcon as UIThingIcon).InitWithTid(luck.ThingId);
            _loadRareSpineEffect();
            if (luck.OnlyOnce == 1)
            {
                SetActiveSpine(true);
            }
            else
            {
                SetActiveSpine(false);
            }
        }

        private void SetActiveSpine(bool active)
        {
            if (spineGoWrapper != null)
            {
                spineGoWrapper.wrapTarget.SetActive(active);
            }
        }

        private void _loadRareSpineEffect()
        {
            // Called on every InitData. The Spine wrapper is created once and then reused.
            if (spineGoWrapper == null)
            {
                spineGoWrapper = SpineManager.Inst.AddSpine2UI(spineHolder, "Spines/WheelRareItem", Vector3.one * 100, new Vector3(40, -41.5f, 0));
            }
        }

        /// <summary>
        /// Shows a thing and count without setting wheelData. It leaves the rare effect as it is.
        /// </summary>
        public void OnlyShowNumber(string thingId, int number)
        {
            tid = thingId;
            unReachFlag.visible = false;
            num.Set("×" + number);
            (thingIcon as UIThingIcon).InitWithTid(thingId);
        }

        /// <summary>
        /// Registers the package for this namespace before creating the "LuckyItem" component from
        /// "activity".
        /// </summary>
        public static UILuckyItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UILuckyItem).Namespace);
            return (UILuckyItem)UIPackage.CreateObject("activity", "LuckyItem");
        }

        /// <summary>
        /// Children are bound by index, so the layout order must be icon, number, flag and then
        /// Spine holder. Any other order makes the casts throw.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            thingIcon = (GLabel)GetChildAt(0);
            num = (GTextField)GetChildAt(1);
            unReachFlag = (GImage)GetChildAt(2);
            spineHolder = (GGraph)GetChildAt(3);
            shake = GetTransitionAt(0);
        }
    }
}
