/*
 * Runs a summon result screen: a Spine chest plays an opening animation, the server response fills
 * in either one reward item or a list of rewards, and the summon button is repriced for the next
 * draw. BeforeData builds both chest skeletons and plays the first opening; PlaySpineWhenRequest
 * clears the previous rewards and replays it; RespCallBack updates the button cost and starts the
 * reward tweens. Two completion signals, the response itself and the end of the reward tween, are
 * counted in _summonFinish, and the button becomes touchable again only when both have arrived.
 * The button's click handler picks one of four commands from the selected page and adds
 * buy-and-use fields when owned tokens fall short and a shop price is known.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Facebook.Unity;
using FairyGUI;
using nornera.proto;
using Spine;
using UI.components;
using UnityEngine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;

namespace UI.summon
{
    /// <summary>
    /// Holds per-round state shared by the click handler, the response callback and the tween
    /// callbacks.
    /// </summary>
    public class SummonThingsView : BaseView<UISummonThings>
    {
        /// <summary>
        /// Completion counter for the current round: RespCallBack adds one and the reward
        /// animation's final tween adds one; _checkFinish acts at 2 and resets it to 0, and
        /// PlaySpineWhenRequest also resets it before a new round.
        /// </summary>
        private int _summonFinish;
        /// <summary>
        /// Type of the last response, read by _checkFinish to decide whether lineInfo becomes
        /// visible.
        /// </summary>
        private string summonType = String.Empty;
        /// <summary>
        /// Keeps the chest sound to one play per round; set in _playOpenBoxEvent and cleared in
        /// _checkFinish.
        /// </summary>
        private bool soundPlayed;

        public SummonThingsView() { }

        protected override UISummonThings InitUI()
        {
            return UISummonThings.CreateInstance();
        }

        /// <summary>
        /// The click handler reads ownNumber and needDiamond as RespCallBack last set them, so the
        /// buy fields describe the state after the previous draw. A needDiamond of -1 means no shop
        /// entry was found, so the request goes out without buy fields.
        /// </summary>
        protected override void Handle()
        {
            SetStrokeAlpha();
            UI.summonButton.onClick.Set(
                    () =>
                    {
                        Params reqData = new Params();
                        if (UI.type.selectedPage.Equals("normal"))
                        {
                            // Only the "normal" page sends useGoods; the other three pages do not
                            // set it.
                            reqData["useGoods"] = true;
                            // Example: one token needed, none owned, unit price 150 → buyAndUse
                            // true and needDiamond 150 are sent with the command.
                            if (ownNumber < 1 && needDiamond >= 0)//Using diamond to buy
                            {
                                reqData["buyAndUse"] = true;
                                reqData["needDiamond"] = needDiamond;
                            }
                            SendCommand(CommandType.NORMAL_CALL_HERO, reqData);
                        }
                        else if (UI.type.selectedPage.Equals("tenNormal"))
                        {
                            if (ownNumber < 10 && needDiamond >= 0)//Using diamond to buy
                            {
                                reqData["buyAndUse"] = true;
                                // Example: 3 tokens owned → buyAndUseNumber 7; needDiamond already
                                // holds 7 times the unit price from RespCallBack, so both values
                                // agree while ownNumber is unchanged.
                                reqData["buyAndUseNumber"] = 10 - ownNumber;
                                reqData["needDiamond"] = needDiamond;
                            }
                            SendCommand(CommandType.TEN_NORMAL_CALL_HERO, reqData);
                        }
                        else if (UI.type.selectedPage.Equals("advance"))
                        {
                            if (ownNumber < 1 && needDiamond >= 0)//Using diamond to buy
                            {
                                reqData["buyAndUse"] = true;
                                reqData["needDiamond"] = needDiamond;
                            }
                            SendCommand(CommandType.ADVANCE_CALL_HERO, reqData);
                        }
                        else if (UI.type.selectedPage.Equals("tenAdvance"))
                        {
                            if (ownNumber < 10 && needDiamond >= 0)//Using diamond to buy
                            {
                                reqData["buyAndUse"] = true;
                                reqData["buyAndUseNumber"] = 10 - ownNumber;
                                reqData["needDiamond"] = needDiamond;
                            }
                            SendCommand(CommandType.TEN_ADVANCE_CALL_HERO, reqData);
                        }
                    });
        }

        /// <summary>
        /// Must Stroke With Shadow
        /// </summary>
        private void SetStrokeAlpha()
        {
            // The button is cast to GComponent to reach its "title" text field.
            GTextField titleField = ((GComponent) UI.summonButton).GetChild("title").asTextField;
            // Color is a struct, so the copy is changed and written back; only alpha becomes 0.3
            // and the stroke's RGB stays as it was.
            Color color = titleField.strokeColor;
            color.a = 0.3f;
            titleField.strokeColor = color;
        }

        /// <summary>
        /// Sets up the screen before any response arrives: full screen, lineInfo hidden, both
        /// chests built, then the opening played with the kind chosen by the "advancePlay" view
        /// parameter.
        /// </summary>
        protected override void BeforeData()
        {
            UI.MakeFullScreen();
            UI.lineInfo.visible = false;
            bool adv = ViewParam.GetBool("advancePlay");
            _initSpine();
            _playSpine(adv);
        }

        /// <summary>
        /// Chest skeletons created in _initSpine; _playSpine, _activeOpenSpine and the completion
        /// handlers all dereference them, so _initSpine must run first.
        /// </summary>
        GameObject normalOpenSpine;
        GameObject advOpenSpine;

        /// <summary>
        /// Builds the two chest objects, one per holder, each wrapped in a GoWrapper so the Unity
        /// GameObject renders inside the FairyGUI tree.
        /// </summary>
        private void _initSpine()
        {
            //setting spine
            GameObject spine = Resources.Load<GameObject>("Spines/SummonBox");
            // Instantiated from the "Spines/SummonBox" prefab, then given a fixed rotation, scale
            // and position.
            normalOpenSpine = GameObject.Instantiate(spine);
            normalOpenSpine.name = "boxSpine";
            Vector3 normalScale = normalOpenSpine.transform.localScale;
            normalOpenSpine.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            normalOpenSpine.transform.localScale = new Vector3(70f, 70f, 70f);
            // Example: the y offset works out to -156 + 33 = -123.
            normalOpenSpine.transform.localPosition = new Vector3(47.86f, -156f + 33, 0f);
            AnimationState state = normalOpenSpine.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState;
            // Looping idle "lanse" on track 0 until an opening is played.
            state.SetAnimation(0, "lanse", true);
            normalOpenSpine.SetActive(true);
            GoWrapper normalOpenSpineWrapper = new GoWrapper(normalOpenSpine);
            // With supportStencil the wrapped renderers follow FairyGUI stencil masking.
            normalOpenSpineWrapper.supportStencil = true;
            UI.openHolder.SetNativeObject(normalOpenSpineWrapper);

            //advanceSpine
            advOpenSpine = GameObject.Instantiate(normalOpenSpine);
            AnimationState advState = advOpenSpine.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState;
            advState.SetAnimation(0, "jinse", true);
            GoWrapper advOpenSpineWrapper = new GoWrapper(advOpenSpine);
            advOpenSpineWrapper.supportStencil = true;
            UI.advOpenHolder.SetNativeObject(advOpenSpineWrapper);

            // The advanced chest starts hidden while the normal one stays visible.
            advOpenSpine.SetActive(false);
        }

        /// <summary>
        /// Locks the button, hides both chests, then shows the chosen one, resets it to its setup
        /// pose and clears its tracks so the opening starts cleanly rather than blending from the
        /// idle loop.
        /// </summary>
        private void _playSpine(bool adv)
        {
            UI.summonButton.touchable = false;
            normalOpenSpine.SetActive(false);
            advOpenSpine.SetActive(false);
            if (adv)
            {
                advOpenSpine.SetActive(true);
                Spine.Unity.SkeletonAnimation advSkeleton = advOpenSpine.GetComponent<Spine.Unity.SkeletonAnimation>();
                advSkeleton.skeleton.SetToSetupPose();
                advSkeleton.AnimationState.ClearTracks();
                AnimationState state = advSkeleton.AnimationState;
                // Event fires for keyed Spine events such as "boxopen"; Complete fires when the
                // non-looping opening ends, and its handler removes both subscriptions again.
                state.Event += _playOpenBoxEvent;
                state.Complete += _playAdvSpineCompleteEvent;
                state.SetAnimation(0, "jinse_dakai", false);
            }
            else
            {
                normalOpenSpine.SetActive(true);
                Spine.Unity.SkeletonAnimation normalSkeleton = normalOpenSpine.GetComponent<Spine.Unity.SkeletonAnimation>();
                normalSkeleton.skeleton.SetToSetupPose();
                normalSkeleton.AnimationState.ClearTracks();
                AnimationState state = normalSkeleton.AnimationState;
                state.Event += _playOpenBoxEvent;
                state.Complete += _playNormalSpineCompleteEvent;
                state.SetAnimation(0, "lanse_dakai", false);
            }
        }

        /// <summary>
        /// Runs when the normal opening ends: clears the tracks, removes both handlers so the next
        /// _playSpine does not add them a second time, and restarts the looping idle.
        /// </summary>
        private void _playNormalSpineCompleteEvent(TrackEntry trackEntry)
        {
            Spine.Unity.SkeletonAnimation skeleton = normalOpenSpine.GetComponent<Spine.Unity.SkeletonAnimation>();
            skeleton.AnimationState.ClearTracks();
            AnimationState state = skeleton.AnimationState;
            state.Event -= _playOpenBoxEvent;
            // Unsubscribing before the looping animation starts keeps this handler from running at
            // the end of every loop.
            state.Complete -= _playNormalSpineCompleteEvent;
            state.SetAnimation(0, "lanse", true);
        }

        /// <summary>
        /// Same as the normal handler, for the advanced chest and its "jinse" idle.
        /// </summary>
        private void _playAdvSpineCompleteEvent(TrackEntry trackEntry)
        {
            Spine.Unity.SkeletonAnimation skeleton = advOpenSpine.GetComponent<Spine.Unity.SkeletonAnimation>();
            skeleton.AnimationState.ClearTracks();
            AnimationState state = skeleton.AnimationState;
            state.Event -= _playOpenBoxEvent;
            state.Complete -= _playAdvSpineCompleteEvent;
            state.SetAnimation(0, "jinse", true);
        }

        /// <summary>
        /// Plays "open_chest" only for the event named "boxopen", and only once per round because
        /// of soundPlayed.
        /// </summary>
        private void _playOpenBoxEvent(TrackEntry trackEntry, Event e)
        {
            if (e.Data.Name.Equals("boxopen"))
            {
                if (!soundPlayed)
                {
                    soundPlayed = true;
                    MusicUtils.PlaySound("open_chest", 1f);
                }
            }
        }

        /// <summary>
        /// Shows the chest matching a response type; "luckHero" uses the advanced chest, and an
        /// unknown type leaves both chests hidden.
        /// </summary>
        private void _activeOpenSpine(string _summonType)
        {
            normalOpenSpine.SetActive(false);
            advOpenSpine.SetActive(false);
            switch (_summonType)
            {
                case "normal":
                case "tenNormal":
                    normalOpenSpine.SetActive(true);
                    break;
                case "advance":
                case "tenAdvance":
                case "luckHero":
                    advOpenSpine.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Nothing is filled here; content comes from RespCallBack when the response arrives.
        /// </summary>
        protected override void SetData()
        {
            //wait response
        }

        /// <summary>
        /// Finishes a round only after both signals; lineInfo is shown for the single-draw types
        /// and "luckHero" but not for the ten-draw types.
        /// </summary>
        private void _checkFinish()
        {
            if (_summonFinish >= 2)
            {
                if (summonType == "normal" || summonType == "advance" || summonType == "luckHero")
                {
                    UI.lineInfo.visible = true;
                }
                _summonFinish = 0;
                soundPlayed = false;
                UI.summonButton.touchable = true;
            }
        }

        /// <summary>
        /// Begins a new round: hides special effects on the previous single item and list items,
        /// empties the list, resets the counter and replays the opening.
        /// </summary>
        public void PlaySpineWhenRequest(bool adv)
        {
            if (_oneRewardItem != null)
            {
                _setSepcialEffect(_oneRewardItem, false);
            }

            for (int i = 0; i < UI.thingsList.numChildren; i++)
            {
                _setSepcialEffect(UI.thingsList.GetChildAt(i) as UICommonReward, false);
            }
            // Emptying the list comes after the loop, because the effects are reached through the
            // children that still exist.
            UI.thingsList.numItems = 0;
            UI.lineInfo.visible = false;
            _summonFinish = 0;
            _playSpine(adv);
        }

        /// <summary>
        /// A single reward item created once and reused for every one-reward response.
        /// </summary>
        private UICommonReward _oneRewardItem = null;

        /// <summary>
        /// Fills the reused item. A reward whose number equals SummonNeedFragmentNum counts as
        /// special unless its tid matches a hid in beforeHeros; special rewards show as a hero with
        /// count 1 and the rare spine effect, others show their tid and number.
        /// </summary>
        private UICommonReward _newOneItem(ThingInfo thingInfo, object beforeHeros)
        {
            if (_oneRewardItem == null)
            {
                _oneRewardItem = UICommonReward.CreateInstance();
            }
            _oneRewardItem.SetPivot(0.5f, 0.5f);
            _oneRewardItem.SetTitleStyle(TITLE_STYLE.STYLE_WHITE, 22);
            _oneRewardItem.SetTitleOffsetY(-16);
            bool specail = false;
            // Example: SummonNeedFragmentNum 30, reward tid "h1" with number 30, beforeHeros
            // without "h1" → shown as hero "h1"; with "h1" present → shown as 30 of "h1".
            if (thingInfo.number == config.Config.Inst.Constants.SummonNeedFragmentNum)
            {
                specail = true;
                if (beforeHeros != null)
                {
                    List<Hero> beforeHerosList = beforeHeros as List<Hero>;
                    for (int j = 0; j < beforeHerosList.Count; j++)
                    {
                        if (beforeHerosList[j].hid.Equals(thingInfo.tid))
                        {
                            specail = false;
                            break;
                        }
                    }
                }
            }
            if (specail)
            {
                _oneRewardItem.InitWithHeroData(thingInfo.tid, 1, false,
                            new ThingStyle(STYLE.BORDER_BOTTOM, STYLE.BORDER_BOTTOM));
                _oneRewardItem.SpecailSpineEffect = true;
            }
            else
            {
                _oneRewardItem.InitWithData(thingInfo.tid, thingInfo.number, false,
                        new ThingStyle(STYLE.BORDER_BOTTOM, STYLE.BORDER_BOTTOM));
                _oneRewardItem.SpecailSpineEffect = false;
            }

            // The item goes onto the view root, not into thingsList.
            UI.AddChild(_oneRewardItem);
            return _oneRewardItem;
        }
        /// <summary>
        /// Handles a summon response: counts it as the first completion signal, syncs the page and
        /// chest to the response type, reprices the button for that type, then shows the rewards.
        /// </summary>
        public void RespCallBack(string _summonType, object things, object beforeHeros)
        {
            _summonFinish++;
            // Setting the page here makes the next click send the same kind of summon as this
            // response.
            UI.type.SetSelectedPage(_summonType);
            _activeOpenSpine(_summonType);
            summonType = _summonType;
            // This check runs before the reward tween has started, so it acts only if the tween
            // signal has already been counted.
            _checkFinish();
            switch (_summonType)
            {
                case "normal":
                    {
                        string gid = config.Config.Inst.GoodsIds.NormalCallGoodsId;//Summon token goods id
                        // Token count is read after the draw, so the button shows the cost of the
                        // next draw.
                        ownNumber = UICommon.Inst.GetGoodsOwnCount(gid);
                        if (ownNumber >= 1)
                        {
                            (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithGid(gid);
                            UIUitls.Set(UI.summonButton.label, 1);
                        }
                        else
                        {
                            // Only the first selling shop id is used for the price.
                            List<string> sellingGoodsSids = BagCommon.Inst.GoodsSellingSids(gid, false); //Get selling goods sids
                            if (sellingGoodsSids.Count > 0)
                            {
                                // When tokens run out the button shows the diamond icon and the
                                // formatted diamond cost.
                                needDiamond = config.Config.Inst.ShopHash[sellingGoodsSids[0]].Price; //Arriving goods need diamond cost
                                (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.DiamondId);
                                UIUitls.Set(UI.summonButton.label, GameUtils.FormatNumber(needDiamond));

                            }
                            else
                            {
                                // -1 marks that no purchase is possible; Handle's needDiamond >= 0
                                // checks then skip the buy fields, and the button shows the token
                                // icon with count 1.
                                needDiamond = -1;
                                (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithGid(gid);
                                UIUitls.Set(UI.summonButton.label, 1);
                            }
                        }
                    }
                    break;
                case "tenNormal":
                    {
                        string gid = config.Config.Inst.GoodsIds.NormalCallGoodsId;//Summon token goods id
                        ownNumber = UICommon.Inst.GetGoodsOwnCount(gid);
                        if (ownNumber >= 10)
                        {
                            (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithGid(gid);
                            UIUitls.Set(UI.summonButton.label, 10);
                        }
                        else
                        {
                            List<string> sellingGoodsSids = BagCommon.Inst.GoodsSellingSids(gid, false); //Get selling goods sids
                            if (sellingGoodsSids.Count > 0)
                            {
                                // Example: 4 tokens owned, unit price 100 → (10 - 4) * 100 = 600
                                // diamonds.
                                needDiamond = (10 - ownNumber) * config.Config.Inst.ShopHash[sellingGoodsSids[0]].Price; //Arriving goods need diamond cost
                                (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.DiamondId);
                                UIUitls.Set(UI.summonButton.label, GameUtils.FormatNumber(needDiamond));

                            }
                            else
                            {
                                needDiamond = -1;
                                (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithGid(gid);
                                UIUitls.Set(UI.summonButton.label, 10);
                            }
                        }

                    }
                    break;
                case "advance":
                    {
                        string gid = config.Config.Inst.GoodsIds.AdvanceCallGoodsId;//Summon token goods id
                        ownNumber = UICommon.Inst.GetGoodsOwnCount(gid);
                        if (ownNumber >= 1)
                        {
                            (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithGid(gid);
                            UIUitls.Set(UI.summonButton.label, 1);
                        }
                        else
                        {
                            List<string> sellingGoodsSids = BagCommon.Inst.GoodsSellingSids(gid, false); //Get selling goods sids
                            if (sellingGoodsSids.Count > 0)
                            {
                                needDiamond = config.Config.Inst.ShopHash[sellingGoodsSids[0]].Price; //Arriving goods need diamond cost
                                (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.DiamondId);
                                UIUitls.Set(UI.summonButton.label, GameUtils.FormatNumber(needDiamond));

                            }
                            else
                            {
                                needDiamond = -1;
                                (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithGid(gid);
                                UIUitls.Set(UI.summonButton.label, 1);
                            }
                        }

                    }
                    break;
                case "tenAdvance":
                    {
                        string gid = config.Config.Inst.GoodsIds.AdvanceCallGoodsId;//Summon token goods id
                        ownNumber = UICommon.Inst.GetGoodsOwnCount(gid);
                        if (ownNumber >= 10)
                        {
                            (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithGid(gid);
                            UIUitls.Set(UI.summonButton.label, 10);
                        }
                        else
                        {
                            List<string> sellingGoodsSids = BagCommon.Inst.GoodsSellingSids(gid, false); //Get selling goods sids
                            if (sellingGoodsSids.Count > 0)
                            {
                                needDiamond = (10 - ownNumber) * config.Config.Inst.ShopHash[sellingGoodsSids[0]].Price; //Arriving goods need diamond cost
                                (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.DiamondId);
                                UIUitls.Set(UI.summonButton.label, GameUtils.FormatNumber(needDiamond));
                            }
                            else
                            {
                                needDiamond = -1;
                                (UI.summonButton.GetChild("icon") as UIResourceIcon).InitWithGid(gid);
                                UIUitls.Set(UI.summonButton.label, 10);
                            }
                        }
                    }
                    break;
                case "luckHero":
                    {
                        // "luckHero" switches the page to "advance", hides the summon button and
                        // centres the close button: x = (screen width - button width) / 2.
                        UI.type.SetSelectedPage("advance");
                        UI.summonButton.visible = false;
                        UI.closeButton.x = GRoot.inst.width / 2 - UI.closeButton.actualWidth / 2;
                    }
                    break;
            }
            // Anything that is not a List<ThingInfo> skips the reward display, and with it the
            // tween that sends the second completion signal.
            if (things != null && things is List<ThingInfo>)
            {
                List<ThingInfo> thingsDataList = things as List<ThingInfo>;
                // The renderer applies the same special-reward rule as _newOneItem to each list
                // item; clicking an item opens its info popup.
                UIUitls.SetList(UI.thingsList,
                        (int index, GObject item) =>
                        {
                            UICommonReward rewardItem = item as UICommonReward;
                            rewardItem.SetTitleStyle(TITLE_STYLE.STYLE_WHITE, 22);
                            rewardItem.SetTitleOffsetY(-16);
                            ThingInfo thingInfo = thingsDataList[index];
                            bool specail = false;
                            if (thingInfo.number == config.Config.Inst.Constants.SummonNeedFragmentNum)
                            {
                                specail = true;
                                if (beforeHeros != null)
                                {
                                    List<Hero> beforeHerosList = beforeHeros as List<Hero>;
                                    for (int j = 0; j < beforeHerosList.Count; j++)
                                    {
                                        if (beforeHerosList[j].hid.Equals(thingInfo.tid))
                                        {
                                            specail = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (specail)
                            {
                                rewardItem.InitWithHeroData(thingInfo.tid, 1, false,
                                        new ThingStyle(STYLE.BORDER_BOTTOM, STYLE.BORDER_BOTTOM));
                                rewardItem.SpecailSpineEffect = true;
                            }
                            else
                            {
                                rewardItem.InitWithData(thingInfo.tid, thingInfo.number, false,
                                        new ThingStyle(STYLE.BORDER_BOTTOM, STYLE.BORDER_BOTTOM));

                                rewardItem.SpecailSpineEffect = false;
                            }
                        },
                        (EventContext context) =>
                        {
                            UICommonReward item = context.data as UICommonReward;
                            // The popup is told whether the item's CommonType is HERO_FRAGMENT.
                            PopupV(UIThingInfoPop.CreateInstance().InitWithTid(item.CommonId, item.CommonType == THING_TYPE.HERO_FRAGMENT), item);
                        }, false);
                // A single reward uses the standalone item and its own tween; the list stays empty
                // because numItems is not set.
                if (thingsDataList.Count == 1)
                {
                    _newOneItem(thingsDataList[0], beforeHeros);
                    _doSingleItemAnimation();
                }
                else
                {
                    // Setting numItems makes the list call the renderer for each index before the
                    // tweens start.
                    UI.thingsList.numItems = thingsDataList.Count;
                    _doListAnimation();
                }
            }
        }

        /// <summary>
        /// Pops the single item out of the chest with two parallel sequences: a scale bounce of
        /// 0.13 + 0.16 + 0.17 + 0.34 = 0.8 s whose end is the completion signal, and a 0.46 s move
        /// whose end shows the special effect.
        /// </summary>
        private void _delayActionCall(object param)
        {
            UICommonReward obj = (UICommonReward)param;
            if (obj == null)
            {
                return;
            }

            obj.alpha = 1;
            obj.scale = new Vector2(0.2f, 0.2f);
            Sequence seg1 = DOTween.Sequence();
            seg1.Append(obj.DoTweenScale(new Vector2(1f, 1f), 0.13f).SetEase(Ease.OutQuad));
            seg1.Append(obj.DoTweenScale(new Vector2(1.2f, 1.2f), 0.16f).SetEase(Ease.Linear));
            seg1.Append(obj.DoTweenScale(new Vector2(0.8f, 0.8f), 0.17f).SetEase(Ease.Linear));
            seg1.Append(obj.DoTweenScale(new Vector2(1f, 1f), 0.34f)).OnComplete(
                () =>
                {
                    // The view may be gone by the time the tween ends, so the counter is touched
                    // only while UI exists.
                    if (UI != null)
                    {
                        _summonFinish++;
                        _checkFinish();
                    }
                });
            Sequence seg2 = DOTween.Sequence();
            float posX = UI.openHolder.x;
            float posY = UI.openHolder.y;
            // Y offsets from the chest holder: the item first rises 99 above it, then drops to 130
            // and finally 258 below it.
            int[] pos = new int[] { -99, 130, 258 };
            obj.xy = new Vector2(posX, posY);
            seg2.Append(obj.DoTweenMove(new Vector2(posX, posY + pos[0]), 0.13f).SetEase(Ease.Linear));
            seg2.Append(obj.DoTweenMove(new Vector2(posX, posY + pos[1]), 0.12f).SetEase(Ease.Linear));
            seg2.Append(obj.DoTweenMove(new Vector2(posX, posY + pos[2]), 0.21f).SetEase(Ease.Linear))
                .OnComplete(
                () =>
                {
                    if (obj != null && obj.SpecailSpineEffect)
                    {
                        _setSepcialEffect(obj, true);
                    }
                });
        }

        /// <summary>
        /// DELTA_TIME is both the stagger between list items and the length of each tween step;
        /// OPEN_BOX_TIME delays the first list item.
        /// </summary>
        private const float DELTA_TIME = 0.1f;
        private const float OPEN_BOX_TIME = 0.5f;

        /// <summary>
        /// Token count and diamond cost for the next draw, both written by RespCallBack and read by
        /// the click handler.
        /// </summary>
        int ownNumber;
        int needDiamond;

        /// <summary>
        /// Does nothing when no single item exists.
        /// </summary>
        private void _doSingleItemAnimation()
        {
            if (_oneRewardItem == null)
            {
                return;
            }
            GObject posordTarget = _oneRewardItem;
            posordTarget.alpha = 0;
            _delayActionCall(posordTarget);
            // Set replaces any earlier handler, so reusing the item does not stack handlers; on
            // removal it kills tweens whose target is the item.
            posordTarget.onRemovedFromStage.Set(() =>
            {
                DOTween.Kill(posordTarget);
            });
        }
        /// <summary>
        /// EnsureBoundsCorrect lays out the list first so GetChildren returns the rendered items.
        /// Example: item 0 starts at 0.5 s and item 3 at 0.5 + 0.3 = 0.8 s.
        /// </summary>
        private void _doListAnimation()
        {
            UI.thingsList.EnsureBoundsCorrect();
            GObject[] objs = UI.thingsList.GetChildren();
            float delay = 0;
            for (int i = 0; i < objs.Length; i++)
            {
                delay = (OPEN_BOX_TIME + DELTA_TIME * i);
                ItemAni3(objs[i], delay, i);
            }
        }

        /// <summary>
        /// Fades each item in while it shrinks from 1.3 to 1, shows its special effect, waits, then
        /// plays a short bounce. The wait lines the bounces up: with 10 items, item i starts at 0.5
        /// + 0.1i s, and 0.1 s fade plus (9 - i) * 0.1 s wait puts every bounce at 1.5 s.
        /// </summary>
        private void ItemAni3(GObject obj, float delay, int index)
        {
            UICommonReward item = obj as UICommonReward;
            item.alpha = 0.001f;
            item.SetPivot(0.5f, 0.38f);
            item.SetScale(1.3f, 1.3f);
            Sequence seg1 = DOTween.Sequence();
            seg1.Append(item.DoTweenFade(1f, DELTA_TIME).SetEase(Ease.OutSine));
            seg1.Join(item.DoTweenScale(new Vector2(1, 1), DELTA_TIME).SetEase(Ease.InCubic));
            seg1.AppendCallback(() =>
            {
                if (item != null && item.SpecailSpineEffect)
                {
                    _setSepcialEffect(item, true);
                }
            });
            seg1.AppendInterval((UI.thingsList.numItems - 1 - index) * DELTA_TIME);
            seg1.Append(item.DoTweenScale(new Vector2(.95f, .95f), DELTA_TIME).SetEase(Ease.OutSine));
            seg1.Append(
                item.DoTweenScale(new Vector2(1.05f, 1.05f), DELTA_TIME).SetEase(Ease.InOutCubic));
            seg1.Append(item.DoTweenScale(Vector2.one, 0.001f).SetEase(Ease.InOutCubic))
                    .OnComplete(
                            () =>
                            {
                                // Only the last index counts, so a whole list adds exactly one
                                // completion signal.
                                if (UI != null && index == UI.thingsList.numItems - 1)
                                {
                                    _summonFinish++;
                                    _checkFinish();
                                }
                            });

            // Kills the sequence and the item's tweens when the item leaves the stage, so no
            // callback runs on a removed item.
            item.onRemovedFromStage.Add(() =>
            {
                DOTween.Kill(seg1);
                DOTween.Kill(item);
            });

            // The delay is applied after the sequence is built, so the whole sequence, including
            // its callbacks, starts after it.
            seg1.SetDelay(delay);
        }

        /// <summary>
        /// Show specail spine
        /// </summary>
        private void _setSepcialEffect(UICommonReward item, bool show)
        {
            if (item.displayObject == null || item.displayObject.gameObject == null)
            {
                return;
            }
            if (!show)
            {
                // When hiding, an item that never had a spineHolder is left as it is.
                GObject spineHolder = item.GetChild("spineHolder");
                if (spineHolder != null)
                {
                    GoWrapper wrapper = (spineHolder as GGraph).displayObject as GoWrapper;
                    if (wrapper != null)
                    {
                        wrapper.wrapTarget.SetActive(false);
                    }
                }
            }
            else
            {
                GObject spineHolder = item.GetChild("spineHolder");
                if (spineHolder == null)
                {
                    GObject iconComp = item.GetChild("icon");
                    GGraph spineGraph = new GGraph();
                    // The rectangle has line width 0 and a fully transparent fill, so it only
                    // gives the spine a sized holder.
                    spineGraph.DrawRect(iconComp.actualWidth, iconComp.actualHeight, 0, Color.black, new Color(0, 0, 0, 0));
                    spineGraph.SetXY(iconComp.x, iconComp.y);
                    spineGraph.name = "spineHolder";
                    item.AddChild(spineGraph);
                    // The spine is scaled by 100 and placed at half the icon width and minus half
                    // its height inside the holder.
                    GoWrapper wrapper = SpineManager.Inst.AddSpine2UI(spineGraph, "Spines/WheelRareItem",
                        Vector3.one * 100,
                        new Vector3(iconComp.actualWidth / 2, -iconComp.height / 2, 0));
                    if (wrapper != null)
                    {
                        wrapper.wrapTarget.SetActive(true);
                    }
                }
                else
                {
                    GoWrapper wrapper = (spineHolder as GGraph).displayObject as GoWrapper;
                    if (wrapper != null)
                    {
                        wrapper.wrapTarget.SetActive(true);
                    }
                }
            }


        }
    }
}
