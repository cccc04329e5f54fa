/*
 * Drives the hero summon screen, where normal and advanced summons each have single and ten-pull
 * buttons. BeforeData caches both summon goods ids, their shop prices and the button icons, and
 * loads the box animations. SetData then fills the diamond label, luck bar, goods counts and
 * free-summon state, and each data change refreshes only the parts it affects. Clicks build a
 * Params and send a command, adding buy-with-diamonds fields when goods are short and a price is
 * known. TimeProgress ticks the free-summon cooldown, and Dispose stops the looping luck tween.
 */
using config;
using data;
using DG.Tweening;
using FairyGUI;
using System.Collections.Generic;
using UI.components;
using UI.role;
using UnityEngine;

namespace UI.summon
{
    public class SummonView : BaseView<UISummon>
    {
        /// <summary>
        /// Goods ids for the normal and advanced summons, read from config in BeforeData and used
        /// by every count and click check.
        /// </summary>
        private string norGid;
        private string advGid;
        /// <summary>
        /// Diamond price of one summon item, taken from its first shop listing, or -1 when the item
        /// is not sold; -1 turns off every buy-and-use path.
        /// </summary>
        private int norGoodsPrice;
        private int advGoodsPrice;
        /// <summary>
        /// Created on the first max-luck display and reused afterwards, so showing and hiding it
        /// repeatedly never builds a second tween.
        /// </summary>
        private Sequence maxLuckAni;
        /// <summary>
        /// Icons inside the four summon buttons, switched between the goods icon and the diamond
        /// icon by SetGoodsOwnShow.
        /// </summary>
        private UIResourceIcon norSummonButtonIcon;
        private UIResourceIcon tenNorSummonButtonIcon;
        private UIResourceIcon advSummonButonIcon;
        private UIResourceIcon tenSummonButtonIcon;

        protected override UISummon InitUI()
        {
            return UISummon.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.NONE;
        }

        protected override void Handle()
        {
            // Title strokes are adjusted once, before the click handlers are wired.
            SetStrokeAlpha();
            this.UI.norFreeSummonButton.onClick.Set(delegate
            {
                // The free summon sends useGoods false, so the command is not asked to spend a
                // summon item.
                Params data = new Params();
                data["useGoods"] = false;
                data["openThingsView"] = true;
                SendCommand(CommandType.NORMAL_CALL_HERO, data);
            });

            this.UI.norSummonButton.onClick.Set(delegate
            {
                Params data = new Params();
                data["useGoods"] = true;
                data["openThingsView"] = true;
                // With no item in the bag and a known price, the click asks to buy one and use it,
                // stating the diamond cost; with a price of -1 no buy fields are added.
                if (UICommon.Inst.GetGoodsOwnCount(norGid) < 1 && norGoodsPrice >= 0)
                {
                    data["buyAndUse"] = true;
                    data["needDiamond"] = norGoodsPrice;
                }
                SendCommand(CommandType.NORMAL_CALL_HERO, data);
            });

            this.UI.tenNorSummonButton.onClick.Set(delegate
            {
                Params data = new Params();
                // Buys only the shortfall to ten: owning 3 items at price 50 sends buyAndUseNumber
                // 7 and needDiamond 350. Owning 10 or more makes leftNumber 0 or less, so no buy
                // fields are sent.
                int leftNumber = 10 - UICommon.Inst.GetGoodsOwnCount(norGid);
                if (leftNumber > 0 && norGoodsPrice >= 0)
                {
                    data["buyAndUse"] = true;
                    data["buyAndUseNumber"] = leftNumber;
                    data["needDiamond"] = leftNumber * norGoodsPrice;
                }
                data["openThingsView"] = true;
                SendCommand(CommandType.TEN_NORMAL_CALL_HERO, data);
            });

            this.UI.advSummonButon.onClick.Set(delegate
            {
                // No useGoods flag is set here, unlike the normal single summon; the buy fields
                // follow the same rule, using the advanced item and price.
                Params data = new Params();
                if (UICommon.Inst.GetGoodsOwnCount(advGid) < 1 && advGoodsPrice >= 0)
                {
                    data["buyAndUse"] = true;
                    data["needDiamond"] = advGoodsPrice;
                }
                data["openThingsView"] = true;
                SendCommand(CommandType.ADVANCE_CALL_HERO, data);
            });

            this.UI.tenSummonButton.onClick.Set(delegate
            {
                Params data = new Params();
                // Same shortfall rule as the normal ten-pull, priced with advGoodsPrice.
                int leftNumber = 10 - UICommon.Inst.GetGoodsOwnCount(advGid);
                if (leftNumber > 0 && advGoodsPrice >= 0)
                {
                    data["buyAndUse"] = true;
                    data["buyAndUseNumber"] = leftNumber;
                    data["needDiamond"] = leftNumber * advGoodsPrice;
                }
                data["openThingsView"] = true;
                SendCommand(CommandType.TEN_ADVANCE_CALL_HERO, data);
            });

            this.UI.getHeroButton.onClick.Set(delegate
            {
                Params data = new Params();
                // Claiming the full-luck hero is left entirely to the command; the view only sends
                // it.
                data["openThingsView"] = true;
                SendCommand(CommandType.GET_LUCK_HERO, data);
            });

            this.UI.detailButton.onClick.Set(delegate
            {
                UISummonPopup popup = UISummonPopup.CreateInstance();
                popup.Init();
                // The popup is placed relative to the detail button.
                this.Popup(popup, this.UI.detailButton);
            });
        }

        private void SetStrokeAlpha()
        {
            GTextField title1 = this.UI.norSummonButton.GetChild("title").asTextField;
            // The stroke color is a struct, so it is copied, its alpha set to 0.3 and assigned
            // back; changing only the copy would leave the title untouched. The RGB part is kept.
            var strokeColor = title1.strokeColor;
            strokeColor.a = 0.3f;
            title1.strokeColor = strokeColor;
            GTextField title2 = this.UI.tenNorSummonButton.GetChild("title").asTextField;
            var strokeColor2 = title2.strokeColor;
            strokeColor2.a = 0.3f;
            title2.strokeColor = strokeColor2;
            GTextField title3 = this.UI.advSummonButon.GetChild("title").asTextField;
            var strokeColor3 = title3.strokeColor;
            strokeColor3.a = 0.3f;
            title3.strokeColor = strokeColor3;
            GTextField title4 = this.UI.tenSummonButton.GetChild("title").asTextField;
            var strokeColor4 = title4.strokeColor;
            strokeColor4.a = 0.3f;
            title4.strokeColor = strokeColor4;
        }

        protected override void BeforeData()
        {
            this.UI.backImg.icon = UIUitls.LoadJpg("back_summon");
            // The ids must be set first, because the icons and prices below are all looked up by
            // them.
            norGid = Config.Inst.GoodsIds.NormalCallGoodsId;
            advGid = Config.Inst.GoodsIds.AdvanceCallGoodsId;

            (this.UI.norGoodsIcon as UIResourceIcon).InitWithGid(norGid);
            (this.UI.advGoodsIcon as UIResourceIcon).InitWithGid(advGid);
            norSummonButtonIcon = this.UI.norSummonButton.GetChild("icon") as UIResourceIcon;
            tenNorSummonButtonIcon = this.UI.tenNorSummonButton.GetChild("icon") as UIResourceIcon;
            advSummonButonIcon = this.UI.advSummonButon.GetChild("icon") as UIResourceIcon;
            tenSummonButtonIcon = this.UI.tenSummonButton.GetChild("icon") as UIResourceIcon;

            // Only the first selling listing's price is used; with no listing the price becomes
            // -1.
            List<string> norSellingGoodsSids = BagCommon.Inst.GoodsSellingSids(norGid, false);
            if (norSellingGoodsSids.Count > 0)
            {
                norGoodsPrice = Config.Inst.ShopHash[norSellingGoodsSids[0]].Price;
            }
            else
            {
                norGoodsPrice = -1;
            }

            List<string> advSellingGoodsSads = BagCommon.Inst.GoodsSellingSids(advGid, false);
            if (advSellingGoodsSads.Count > 0)
            {
                advGoodsPrice = Config.Inst.ShopHash[advSellingGoodsSads[0]].Price;
            }
            else
            {
                advGoodsPrice = -1;
            }
            _initSpine();
        }

        private void _initSpine()
        {
            // If CheckSpineAsset rejects the loaded prefab, neither box is created and both
            // holders stay empty.
            GameObject boxSpine = Resources.Load<GameObject>("Spines/SummonBox");
            if (SpineManager.Inst.CheckSpineAsset(boxSpine))
            {
                GameObject lanseBox = GameObject.Instantiate(boxSpine);
                lanseBox.name = "boxSpine";
                lanseBox.transform.localEulerAngles = new Vector3(0, 0, 0);
                // These scale and position values fit the box inside its holder, and Instantiate
                // below copies them into the second box.
                lanseBox.transform.localScale = new Vector3(110, 110, 110);
                lanseBox.transform.localPosition = new Vector3(66.82f, -133.2f, 0);
                var lanseLoginAnimationState = lanseBox.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState;
                lanseLoginAnimationState.SetAnimation(0, "lanse_daiji", true);
                // GoWrapper lets the GameObject render inside FairyGUI, and supportStencil lets it
                // take part in stencil masking.
                var lanseLoginGoWrapper = new FairyGUI.GoWrapper(lanseBox);
                lanseLoginGoWrapper.supportStencil = true;
                this.UI.lanseHolder.SetNativeObject(lanseLoginGoWrapper);

                // The second box is cloned from the first so it inherits the same transform; only
                // its looping animation is switched, to "jinse_daiji".
                GameObject jinseBox = GameObject.Instantiate(lanseBox);
                var jinseLoginAnimationState = jinseBox.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState;
                jinseLoginAnimationState.SetAnimation(0, "jinse_daiji", true);
                var jinseLoginGoWrapper = new FairyGUI.GoWrapper(jinseBox);
                jinseLoginGoWrapper.supportStencil = true;
                this.UI.jinseHolder.SetNativeObject(jinseLoginGoWrapper);
            }
        }

        /// <summary>
        /// Only the diamond label depends on user data, so USER changes redraw just this.
        /// </summary>
        private void SetUser()
        {
            (this.UI.diamondLabel as UIDiamondLabel).Init();
        }

        private void SetGoodsOwnShow()
        {
            // Each button shows the item icon and its pull count when enough items are owned, or
            // when the item is not sold. Otherwise it shows the diamond icon and the diamond cost.
            int norGoodsOwn = UICommon.Inst.GetGoodsOwnCount(norGid);
            UIUitls.Set(this.UI.norGoodsOwn, GameUtils.FormatNumber(norGoodsOwn));
            if (norGoodsOwn >= 1 || norGoodsPrice < 0)
            {
                norSummonButtonIcon.InitWithGid(norGid);
                UIUitls.Set(this.UI.norSummonButton.label, 1);
            }
            else
            {
                norSummonButtonIcon.InitWithRid(Config.Inst.ResourceIds.DiamondId);
                UIUitls.Set(this.UI.norSummonButton.label, GameUtils.FormatNumber(norGoodsPrice));
            }

            if (norGoodsOwn >= 10 || norGoodsPrice < 0)
            {
                tenNorSummonButtonIcon.InitWithGid(norGid);
                UIUitls.Set(this.UI.tenNorSummonButton.label, 10);
            }
            else
            {
                tenNorSummonButtonIcon.InitWithRid(Config.Inst.ResourceIds.DiamondId);
                // Matches the ten-pull click: owning 4 items at price 30 shows 6 × 30 = 180
                // diamonds.
                UIUitls.Set(this.UI.tenNorSummonButton.label, GameUtils.FormatNumber((10 - norGoodsOwn) * norGoodsPrice));
            }


            // The advanced buttons follow the same rules, using advGid and advGoodsPrice.
            int advGoodsOwn = UICommon.Inst.GetGoodsOwnCount(advGid);
            UIUitls.Set(this.UI.advGoodsOwn, GameUtils.FormatNumber(advGoodsOwn));
            if (advGoodsOwn >= 1 || advGoodsPrice < 0)
            {
                advSummonButonIcon.InitWithGid(advGid);
                UIUitls.Set(this.UI.advSummonButon.label, 1);
            }
            else
            {
                advSummonButonIcon.InitWithRid(Config.Inst.ResourceIds.DiamondId);
                UIUitls.Set(this.UI.advSummonButon.label, GameUtils.FormatNumber(advGoodsPrice));
            }

            if (advGoodsOwn >= 10 || advGoodsPrice < 0)
            {
                tenSummonButtonIcon.InitWithGid(advGid);
                UIUitls.Set(this.UI.tenSummonButton.label, 10);
            }
            else
            {
                tenSummonButtonIcon.InitWithRid(Config.Inst.ResourceIds.DiamondId);
                UIUitls.Set(this.UI.tenSummonButton.label, GameUtils.FormatNumber((10 - advGoodsOwn) * advGoodsPrice));
            }
        }

        private void SetCallLuck()
        {
            // A positive getLuckHeroTime means the luck hero was already claimed, so the "got"
            // page shows and the pulse stops.
            if (Data.Inst.HeroCallLog.getLuckHeroTime > 0)
            {
                this.UI.luckyState.selectedPage = "got";
                LuckMaxRemindAni(false);
            }
            else
            {
                // The bar takes the raw luck against the maximum, while the text clamps it: luck
                // 1200 with a maximum of 1000 reads as 1000 over 1000 after number formatting.
                this.UI.luckyValuePb.value = Data.Inst.HeroCallLog.luck;
                this.UI.luckyValuePb.max = Config.Inst.Constants.CallHeroMaxLuck;
                int luck = Mathf.Min(Data.Inst.HeroCallLog.luck, Config.Inst.Constants.CallHeroMaxLuck);
                this.UI.luckyValuePb.GetChild("valueTitle").asTextField.text =
                    GameUtils.FormatThousandNumber(luck) + "/" + GameUtils.FormatThousandNumber(Config.Inst.Constants.CallHeroMaxLuck);
                // At or above the maximum the "max" page shows, but the button pulses only when
                // the player's VIP level reaches LuckCallHeroVip.
                if (Data.Inst.HeroCallLog.luck >= Config.Inst.Constants.CallHeroMaxLuck)
                {
                    this.UI.luckyState.selectedPage = "max";
                    LuckMaxRemindAni(Data.Inst.User.vipLevel >= Config.Inst.Constants.LuckCallHeroVip);
                }
                else
                {
                    this.UI.luckyState.selectedPage = "inital";
                    LuckMaxRemindAni(false);
                }
            }
        }

        private void SetNormalCall()
        {
            // Free-call counters apply only when the stored day equals today's UTC day; any other
            // day shows 0 used and the "free" page.
            if (GameUtils.TodayUTC().Equals(Data.Inst.HeroCallLog.normalCallDay))
            {
                // While free calls remain, the label shows calls used against the daily limit. A
                // running cooldown switches to the "cd" page and fills its label at once through
                // TimeProgress.
                if (Data.Inst.HeroCallLog.normalCallTimes < Config.Inst.Constants.NormalCallTimes)
                {
                    UIUitls.Set(this.UI.freeCountLabel, LocaleText(
                        LocaleKey.Summon_freeTimes,
                        Data.Inst.HeroCallLog.normalCallTimes, Config.Inst.Constants.NormalCallTimes));
                    // The cooldown ends NormalCallCoolDown after coolDownStartTime; for example, a
                    // start of 1000 with a cooldown of 300 leaves 100 at time 1200.
                    int cdEndTime = Data.Inst.HeroCallLog.coolDownStartTime + Config.Inst.Constants.NormalCallCoolDown;
                    int leftCd = cdEndTime - GameUtils.NowUTC();
                    if (leftCd > 0)
                    {

                        this.UI.norSummonState.selectedPage = "cd";
                        TimeProgress();
                    }
                    else
                    {
                        this.UI.norSummonState.selectedPage = "free";
                    }

                }
                else
                {
                    // Once the daily limit is reached, the "goods" page shows and the free-count
                    // label is left as it was.
                    this.UI.norSummonState.selectedPage = "goods";
                }
            }
            else
            {
                this.UI.norSummonState.selectedPage = "free";
                UIUitls.Set(this.UI.freeCountLabel, LocaleText(
                    LocaleKey.Summon_freeTimes, 0, Config.Inst.Constants.NormalCallTimes));
            }
        }

        protected override void SetData()
        {
            // Full refresh; HERO_CALL_LOG changes also arrive here through the default branch of
            // HandleDataChange.
            SetUser();
            SetCallLuck();
            SetGoodsOwnShow();
            SetNormalCall();
        }

        private void LuckMaxRemindAni(bool isMax)
        {
            GObject icon = this.UI.getHeroButton.GetChild("icon");
            if (isMax)
            {
                // Built once: an endless yoyo loop that shrinks the icon to 0.85 and back to 1,
                // 0.6 seconds per step.
                if (maxLuckAni == null)
                {
                    maxLuckAni = DOTween.Sequence();
                    maxLuckAni.Append(icon.DoTweenScale(new Vector2(0.85f, 0.85f), 0.6f))
                              .Append(icon.DoTweenScale(new Vector2(1f, 1f), 0.6f))
                              .SetLoops(-1, LoopType.Yoyo);
                }
                // Resumes only when not already running, so repeated max-luck refreshes do not
                // restart it.
                if (!maxLuckAni.IsPlaying())
                {
                    maxLuckAni.PlayForward();
                }
            }
            else
            {
                // Pausing mid-tween could leave the icon shrunk, so its scale is reset to 1.
                if (maxLuckAni != null && maxLuckAni.IsPlaying())
                {
                    maxLuckAni.Pause();
                    icon.scale = new Vector2(1f, 1f);
                }
            }
        }

        public override void TimeProgress()
        {
            // Only acts while the "cd" page is showing.
            if (this.UI.norSummonState.selectedPage.Equals("cd"))
            {
                int cdEndTime = Data.Inst.HeroCallLog.coolDownStartTime + Config.Inst.Constants.NormalCallCoolDown;
                int leftCd = cdEndTime - GameUtils.NowUTC();
                if (leftCd > 0)
                {
                    UIUitls.Set(this.UI.cdTimeLabel, GameUtils.FormatLeftTime(leftCd));
                }
                else
                {
                    // When the cooldown runs out, the label is cleared and SetNormalCall moves the
                    // page off "cd", so later ticks do nothing here.
                    UIUitls.Set(this.UI.cdTimeLabel, string.Empty);
                    SetNormalCall();
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            // The view refreshes only for these three data types.
            return new DataType[] { DataType.USER, DataType.HERO_CALL_LOG, DataType.GOODSS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                // USER and GOODSS redraw only their own parts; anything else, here HERO_CALL_LOG,
                // reruns SetData.
                case DataType.USER:
                    RegisterDataHandler(SetUser);
                    break;
                case DataType.GOODSS:
                    RegisterDataHandler(SetGoodsOwnShow);
                    break;
                default:
                    RegisterDataHandler(SetData);
                    break;
            }
        }

        public override void OnClose()
        {
            base.OnClose();
            // After the view closes, the guide system is asked to check the hero-button guide
            // immediately.
            GameNotification.Inst.SendNotifiaction(
                NotificationType.CHECK_TRIGGER_GUIDE,
                new Params
                {
                    { "guideId", GuideDataRepo.TRIG_GUIDE_HERO_BTN_MAIN },
                    { "trigImmediately", true }
                });
        }

        public override void Dispose()
        {
            if (maxLuckAni != null)
            {
                // Kill(false) stops the endless tween without completing it, so the tween does not
                // outlive the view.
                maxLuckAni.Kill(false);
            }
            base.Dispose();
        }
    }
}
