/*
 * Shows one market cell, filled from either a normal offer or an advance offer. InitNormalData and
 * InitAdvanceData copy the offer into the labels, the icon and the controller pages. They also
 * store the id, the thing id and the lock and sold flags, and rebind the click handlers for the
 * lock toggle, the purchase and the icon info popup. The handlers send commands with the current
 * marketId, so the cell can be reused by calling an Init method again. The fade-in replays only
 * when the bound id changes.
 */
using config;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;
using UI.components;
using UnityEngine;

namespace UI.market
{
    public class UIThingItem : GButton
    {
        public Controller stateShow;
        public Controller typeShow;
        public GTextField thingTitle;
        public GLoader smallIcon;
        public GTextField thingCount;
        public GLoader lockLoader;
        public GButton exchangeButton;
        public GButton diamondExBtn;
        public const string URL = "ui://2ls1yyfilun63";

        /// <summary>
        /// Id of the offer shown now. The Init methods compare against it to decide whether the
        /// fade plays and, for advance offers, whether the display is rewritten.
        /// </summary>
        public int marketId;

        private bool _lock;
        private bool _sold;

        private string _tid;

        public static UIThingItem CreateInstance()
        {
            // Adds the package keyed by this class's namespace before creating ThingItem. The cast
            // relies on the binder mapping the item URL to this class.
            UIManager.Inst.AddPackage(typeof(UIThingItem).Namespace);
            return (UIThingItem)UIPackage.CreateObject("market", "ThingItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children are taken by position in the package layout, so reordering
            // children there breaks these casts. Children 0, 5 and 6 are not kept.
            stateShow = GetControllerAt(0);
            typeShow = GetControllerAt(1);
            thingTitle = (GTextField)GetChildAt(1);
            smallIcon = (GLoader)GetChildAt(2);
            thingCount = (GTextField)GetChildAt(3);
            lockLoader = (GLoader)GetChildAt(4);
            exchangeButton = (GButton)GetChildAt(7);
            diamondExBtn = (GButton)GetChildAt(8);
        }

        public bool Locked
        {
            get
            {
                return _lock;
            }
        }
        public bool SoldOut
        {
            get
            {
                return _sold;
            }
        }

        /// <summary>
        /// Sets the inner icon to transparent and kills any tween still on it without completing
        /// it. It then starts a fade toward 1 with a duration that grows with seq: seq 3 with
        /// MarketThingNumber 6 gives 1.5 + 1.5*3/6 = 2.25.
        /// </summary>
        private void Effect(int seq)
        {
            UIThingIcon icon = (GetChild("icon") as UIThingIcon);
            GObject glass = icon.GetChild("icon");
            glass.alpha = 0;
            DOTween.Kill(glass, false);
            glass.DoTweenFade(1, 1.5f + 1.5f * seq / Config.Inst.Constants.MarketThingNumber);
        }

        public void InitNormalData(nornera.proto.Market dataMarket)
        {
            // The fade runs only for a different offer, so refreshing the same offer after a lock
            // or a purchase does not flash the icon again.
            if (marketId != dataMarket.id)
            {
                Effect(dataMarket.seq);
            }

            marketId = dataMarket.id;
            _tid = dataMarket.thingId;

            string titleName = UICommon.Inst.GetThingName(dataMarket.thingId);
            (GetChild("icon") as UIThingIcon).InitWithTid(dataMarket.thingId);
            UIUitls.Set(thingCount, "x" + GameUtils.FormatNumber(dataMarket.thingNumber));
            smallIcon.url = string.Empty;
            UIUitls.Set(thingTitle, titleName);

            (exchangeButton as UIButton).InitWithResource(dataMarket.needResourceId);
            exchangeButton.title = GameUtils.FormatNumber(dataMarket.needResourceNumber);

            exchangeButton.visible = true;
            diamondExBtn.visible = false;

            // Sold takes priority over locked, and typeShow is only switched when the offer is
            // sold.
            _lock = dataMarket.@lock;
            _sold = dataMarket.sold;
            if (dataMarket.sold)
            {
                stateShow.selectedPage = "exchanged";
                typeShow.selectedPage = "normal";
            }
            else if (dataMarket.@lock)
            {
                stateShow.selectedPage = "locked";
            }
            else
            {
                stateShow.selectedPage = "unlock";
            }

            // Set replaces the previous handler, so repeated Init calls do not stack clicks. The
            // lock value sent negates the state captured at bind time, so the cell must be
            // re-initialised with the updated offer before the next click toggles back.
            lockLoader.onClick.Set(() =>
            {
                Params param = new Params();
                param["marketId"] = marketId;
                param["lock"] = !dataMarket.@lock;
                ControllerManager.Inst.SendCommand(CommandType.LOCK_MARKET_THING, param);
            });
            exchangeButton.onClick.Set(() =>
            {
                long userResourceNum = UICommon.Inst.GetUserResourceById(dataMarket.needResourceId);
                nornera.proto.RetCode resource = UICommon.Inst.GetResRetCodeById(dataMarket.needResourceId);
                // When the user has too little of the resource, this reports that resource's
                // shortage code and sends no command.
                if (userResourceNum < dataMarket.needResourceNumber)
                {
                    UIManager.Inst.ReportNetError(resource);
                    return;
                }
                Params param = new Params();
                param["marketId"] = marketId;
                ControllerManager.Inst.SendCommand(CommandType.BUY_MARKET_THING, param);
                // The reward fly-out starts right after sending, without waiting for a reply, from
                // the icon's centre in root space. A top-left of (100,200) with size 80x80 gives
                // (140,240).
                GObject targetIconObject = GetChild("icon");
                Vector2 iconPos = targetIconObject.LocalToRoot(Vector2.zero, GRoot.inst);
                iconPos.x += targetIconObject.width / 2f;
                iconPos.y += targetIconObject.height / 2f;
                GetThing.Inst.GetReward(dataMarket.thingId, iconPos, targetIconObject.width, targetIconObject.height);
            });
            _iconHandle();
        }

        public void InitAdvanceData(nornera.proto.AdvanceMarket dataAdvanceMarket)
        {
            // Both id checks see the old marketId, because it is only updated inside the second
            // block. Assigning it before this check would stop the fade.
            if (marketId != dataAdvanceMarket.id)
            {
                Effect(dataAdvanceMarket.seq);
            }

            _tid = dataAdvanceMarket.thingId;
            // Title, icon, count and price are rewritten only for a new offer, while lock and sold
            // state below are refreshed on every call.
            if (marketId != dataAdvanceMarket.id)
            {
                marketId = dataAdvanceMarket.id;
                string titleName = UICommon.Inst.GetThingName(dataAdvanceMarket.thingId);
                (GetChild("icon") as UIThingIcon).InitWithTid(dataAdvanceMarket.thingId);
                UIUitls.Set(thingCount, "x" + GameUtils.FormatNumber(dataAdvanceMarket.thingNumber));
                smallIcon.url = string.Empty;
                UIUitls.Set(thingTitle, titleName);

                diamondExBtn.title = GameUtils.FormatNumber(dataAdvanceMarket.needThingNumber);

                diamondExBtn.visible = true;
                exchangeButton.visible = false;
            }

            _lock = dataAdvanceMarket.@lock;
            _sold = dataAdvanceMarket.sold;
            if (dataAdvanceMarket.sold)
            {
                stateShow.selectedPage = "exchanged";
                typeShow.selectedPage = "advance";
            }
            else if (dataAdvanceMarket.@lock)
            {
                stateShow.selectedPage = "locked";
            }
            else
            {
                stateShow.selectedPage = "unlock";
            }

            lockLoader.onClick.Set(() =>
            {
                Params param = new Params();
                param["marketId"] = marketId;
                param["lock"] = !dataAdvanceMarket.@lock;
                ControllerManager.Inst.SendCommand(CommandType.LOCK_ADVANCE_MARKET_THING, param);
            });
            diamondExBtn.onClick.Set(() =>
            {
                // Advance offers are checked against the user's diamond count before any cost
                // confirmation appears.
                if (global::data.Data.Inst.User.diamond < dataAdvanceMarket.needThingNumber)
                {
                    UIManager.Inst.ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }

                // The buy command and the reward fly-out run only from the confirmation callback.
                UICommon.Inst.CheckCostConfirm(CostConfirmType.DEFAULT, dataAdvanceMarket.needThingNumber, () =>
                {
                    Params param = new Params();
                    param["marketId"] = marketId;
                    ControllerManager.Inst.SendCommand(CommandType.BUY_ADVANCE_MARKET_THING, param);
                    GObject targetIconObject = GetChild("icon");
                    Vector2 iconPos = targetIconObject.LocalToRoot(Vector2.zero, GRoot.inst);
                    iconPos.x += targetIconObject.width / 2f;
                    iconPos.y += targetIconObject.height / 2f;
                    GetThing.Inst.GetReward(dataAdvanceMarket.thingId, iconPos, targetIconObject.width, targetIconObject.height);
                });
            });
            _iconHandle();
        }

        /// <summary>
        /// The handler reads _tid when clicked, so the popup shows the thing bound at that moment.
        /// </summary>
        private void _iconHandle()
        {
            GetChild("icon").onClick.Set(() =>
            {
                UIManager.Inst.PopupV(UIThingInfoPop.CreateInstance().InitWithTid(_tid, true), GetChild("icon"));
            });
        }
    }//UIThingItem
}//market
