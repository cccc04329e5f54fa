/*
 * Shows the forge-or-upgrade screen for one armour target. The player either forges the armour
 * named by the "aid" parameter or, given only an owned armour instance id, upgrades it to the next
 * armour in the config chain. BeforeData reads the parameters and picks the button page. SetData
 * then works out the mode, the prerequisite armour and its owned instance, and redraws the target,
 * requirement slots, attributes and queue state. While an armour is in the blacksmith queue,
 * TimeProgress keeps the progress bar current; otherwise the forge buttons show time and diamond
 * cost. Requirement slots call ChangeTargetArmor and ChangePreArmorId, and armour or material
 * changes rerun SetData.
 */
using FairyGUI;
using UnityEngine;
using System.Collections.Generic;
using nornera;
using System;
using data;
using config;
using manager;
using UI.shop;
using UI.components;
using proto = nornera.proto;
using Spine.Unity;
using Spine;

namespace UI.blacksmith
{
    public class ForgeUpgradeView : BaseView<UIForgeUpgrade>
    {
        /// <summary>
        /// Forge mode makes a named armour from its materials and prerequisite. Upgrade mode starts
        /// from an owned armour instance and targets the next armour in Config.Inst.nextArmorDict.
        /// </summary>
        private enum Type { FORGE, UPGRADE };

        /// <summary>
        /// _aid is the config id of the target armour. _preAid is the config id of its prerequisite
        /// armour and stays null or empty when the target has none.
        /// </summary>
        private string _aid;
        private string _preAid;
        private Type _type;
        /// <summary>
        /// _preArmorId is the owned instance used as the prerequisite. In forge mode it is the
        /// first STATE_NORMAL armour of _preAid, or 0 when none is owned; in upgrade mode it is the
        /// armour being upgraded.
        /// </summary>
        private int _preArmorId;
        /// <summary>
        /// Set only by SetForgeTimeDiamond, so it keeps its last value while the queue is busy and
        /// the normal state is not shown.
        /// </summary>
        private int _needDiamondNum;
        /// <summary>
        /// Four requirement slots and their copies inside forgeTrans. ShowArmorInfos fills both
        /// arrays by the same index, so both show the same materials.
        /// </summary>
        private UIForgeCondItem[] materialObjs;
        private UIForgeCondItem[] materialTempObjs;
        /// <summary>
        /// Spine wrapper for the forge effect, created on first use in PlayForgeEffect and reused
        /// afterwards.
        /// </summary>
        private GoWrapper forgeWrapper;

        public ForgeUpgradeView()
        {
        }

        public int needDiamondNum
        {
            get { return _needDiamondNum; }
        }


        protected override UIForgeUpgrade InitUI()
        {
            return UIForgeUpgrade.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.NONE;
        }

        protected override void Handle()
        {
            // The normal forge sends the current target and prerequisite instance with immediately
            // false. The fast button below sends the same request with immediately true, and its
            // label shows the diamond cost from SetForgeTimeDiamond.
            UI.forgeButton.onClick.Set(() =>
            {
                Params p = new Params();
                p["aid"] = _aid;
                p["armorId"] = _preArmorId;
                p["immediately"] = false;
                LogUtils.D(_preArmorId);
                SendCommand(CommandType.FORGE_ARMOR, p);
            });

            UI.fastForgeButton.onClick.Set(() =>
            {
                Params p = new Params();
                p["aid"] = _aid;
                p["armorId"] = _preArmorId;
                p["immediately"] = true;
                SendCommand(CommandType.FORGE_ARMOR, p);
            });

            // Cancels the armour currently in the blacksmith queue. When StopForgeReturnRatio is
            // below 100, the player must first confirm a message that receives the ratio; at 100
            // or above, the cancel is sent straight away.
            UI.redoButton.onClick.Set(() =>
            {
                proto.Armor armor = BlacksmithCommon.Inst.GetArmorInQueue();
                if (armor != null)
                {
                    Params _cancelParmas = new Params();
                    _cancelParmas["armorId"] = armor.id;
                    if (Config.Inst.Constants.StopForgeReturnRatio < 100)
                    {
                        Confirm(MessageKey.ForgeUpgrade_cancel, () =>
                        {
                            SendCommand(CommandType.CANCEL_FORGE, _cancelParmas);
                        }, null, Config.Inst.Constants.StopForgeReturnRatio);
                    }
                    else
                    {
                        SendCommand(CommandType.CANCEL_FORGE, _cancelParmas);
                    }
                }
            });

            // Opens the speed-up screen for the queued armour, passing its instance id as queueId.
            // Nothing happens when the queue is empty.
            UI.speedButton.onClick.Set(() =>
            {
                proto.Armor armor = BlacksmithCommon.Inst.GetArmorInQueue();
                if (armor != null)
                {
                    Params _speedUpQueue = new Params()
                    {
                        { "queueId", armor.id }
                    };
                    UIManager.OpenFull<ForgeSpeedView>(_speedUpQueue);
                }
            });

            // Shows where to get materials. For a suit armour, a purchasable shop item from the
            // suit's MaterialMoneyShopIds takes priority and opens the shop. With no shop ids or
            // no key on sale, the suit-material sources window opens instead; non-suit armours
            // open the generic material sources.
            UI.originButton.onClick.Set(() =>
            {
                Armor cfgArmor = Config.Inst.ArmorHash[_aid];
                if (!string.IsNullOrEmpty(cfgArmor.SuitId))
                {
                    bool shouldGoWhenSole = true;
                    ArmorSuit armorSuit = global::config.Config.Inst.ArmorSuitHash[cfgArmor.SuitId];
                    if (!string.IsNullOrEmpty(armorSuit.MaterialMoneyShopIds))
                    {
                        string purchaseKey = ShopUtil.Inst.AnyPurchaseKeyInSale(armorSuit.MaterialMoneyShopIds);
                        if (purchaseKey != string.Empty)
                        {
                            shouldGoWhenSole = false;
                            UIManager.OpenFull<ShopView>(new Params() { { "purchaseKey", purchaseKey } });
                        }
                    }
                    if (shouldGoWhenSole)
                    {
                        Params p = new Params();
                        p["type"] = "suitMaterial";
                        p["suitId"] = cfgArmor.SuitId;
                        UIManager.OpenWindow<GainOriginView>(p);
                    }
                }
                else
                {
                    Params p = new Params();
                    p["type"] = "material";
                    UIManager.OpenWindow<GainOriginView>(p);
                }
            });

            UI.detailButton.onClick.Set(() =>
            {
                Popup(PopupKey.ForgeUpgrade_tips, UI.detailButton);
            });

            // Passes the number of gold-quality armours in the target's suit to the suit bonus
            // popup, or 0 when the suit id has no entry in armorSuitListDict. For example, a suit
            // list with two gold and three other armours gives 2.
            UI.suitDetailButton.onClick.Set(() =>
            {
                global::config.Armor cfgArmor = Config.Inst.ArmorHash[_aid];
                List<global::config.Armor> suitArmorList;
                Config.Inst.armorSuitListDict.TryGetValue(cfgArmor.SuitId, out suitArmorList);
                int goldNum = 0;
                if (suitArmorList != null)
                {
                    goldNum = suitArmorList.FindAll(suitArmor => { return suitArmor.Quality == "gold"; }).Count;
                }
                Popup(PopupKey.ForgeUpgrade_suitBonus, UI.suitDetailButton, goldNum);
            });

            UI.armorIcon.onClick.Set(() =>
            {
                PopupV(UIThingInfoPop.CreateInstance().InitWithTid(_aid, true), UI.armorIcon);
            });
        }

        public override void BeforeOpen()
        {
            UI.backImg.icon = UIUitls.LoadJpg("blacksmith", "forge");
        }

        /// <summary>
        /// Runs before SetData. An empty aid parameter means the view was opened from an owned
        /// armour, so the upgrade button page is chosen and the preArmorId parameter names the
        /// armour to upgrade.
        /// </summary>
        protected override void BeforeData()
        {
            MusicUtils.SetButtonSound(UI.forgeButton, "forge", false);
            MusicUtils.SetButtonSound(UI.fastForgeButton, "forge", false);
            _aid = ViewParam.GetString("aid");
            _preArmorId = ViewParam.GetInt("preArmorId");
            materialObjs = new UIForgeCondItem[] { UI.material1, UI.material2, UI.material3, UI.material4 };
            materialTempObjs = new UIForgeCondItem[] { UI.forgeTrans.materialTemp1, UI.forgeTrans.materialTemp2, UI.forgeTrans.materialTemp3, UI.forgeTrans.materialTemp4 };
            if (!string.IsNullOrEmpty(_aid))
            {
                UI.buttonState.SetSelectedPage("forge");
            }
            else
            {
                UI.buttonState.SetSelectedPage("upgrade");
            }
        }

        protected override void SetData()
        {
            if (!string.IsNullOrEmpty(_aid))
            {
                _type = Type.FORGE;
                Armor cfgArmor = Config.Inst.ArmorHash[_aid];
                // Only targets with a ForgeArmor prerequisite set _preAid here. The first owned
                // STATE_NORMAL instance of that prerequisite becomes _preArmorId, replacing any
                // instance id passed in the parameters.
                if (!string.IsNullOrEmpty(cfgArmor.ForgeArmor))
                {
                    _preAid = cfgArmor.ForgeArmor;
                    proto.Armor preArmor = data.Data.Inst.Armors.Find(armor => { return armor.aid == _preAid && armor.state == proto.Armor.ArmorState.STATE_NORMAL; });
                    if (preArmor != null)
                    {
                        _preArmorId = preArmor.id;
                    }
                    else
                    {
                        _preArmorId = 0;
                    }
                }
            }
            else
            {
                // In upgrade mode the owned armour supplies the prerequisite, and the next armour
                // in the chain becomes the target _aid.
                _type = Type.UPGRADE;
                proto.Armor curArmor = data.Data.Inst.ArmorById(_preArmorId);
                _preAid = curArmor.aid;
                Armor nextArmor;
                if (Config.Inst.nextArmorDict.TryGetValue(_preAid, out nextArmor))
                {
                    _aid = nextArmor.Id;
                }
            }

            // The mode and ids must be settled above before these steps run, since each step reads
            // _aid, _preAid or _preArmorId.
            SetUserDiamond();
            ShowArmorInfos();
            ControlStateShow();
        }

        private void SetUserDiamond()
        {
            (UI.diamondLabel as components.UIDiamondLabel).Init();
        }

        public override void TimeProgress()
        {
            ArmorProgress();
        }

        /// <summary>
        /// Switches the prerequisite to another owned instance and refreshes both prerequisite
        /// slots. The exchange flag is true only in forge mode, so only there can a slot offer a
        /// choice between several copies.
        /// </summary>
        public void ChangePreArmorId(int preArmorId)
        {
            _preArmorId = preArmorId;
            UI.preArmor.InitWithArmor(_preAid, _preArmorId, _type == Type.FORGE);
            UI.forgeTrans.preArmorTemp.InitWithArmor(_preAid, _preArmorId, _type == Type.FORGE);
        }

        private void ShowArmorInfos()
        {
            Armor cfgArmor = Config.Inst.ArmorHash[_aid];
            (UI.armorIcon as UIArmorIcon).InitWithAid(_aid, false);
            UI.targetQuality.selectedPage = cfgArmor.Quality;
            UIUitls.Set(UI.armorName, GameUtils.FormatStr("(Lv.{0}){1}", cfgArmor.UserLevelLimit, cfgArmor.Name));
            if (!string.IsNullOrEmpty(_preAid))
            {
                UI.preArmorGp.visible = true;
                UI.preArmor.InitWithArmor(_preAid, _preArmorId, _type == Type.FORGE);
                UI.forgeTrans.preArmorTemp.visible = true;
                UI.forgeTrans.preArmorTemp.InitWithArmor(_preAid, _preArmorId, _type == Type.FORGE);
            }
            else
            {
                UI.preArmorGp.visible = false;
                UI.forgeTrans.preArmorTemp.visible = false;
            }

            // The condition page is set from the number of config rows, but only rows with a
            // Material fill slots. Those rows are packed from slot 0 in order, and with four slots
            // at most four material rows fit.
            List<ArmorForge> conditions = Config.Inst.ArmorForgeHashList[_aid].Array;
            UI.condsType.selectedPage = conditions.Count.ToString();
            UI.forgeTrans.condsType.selectedPage = UI.condsType.selectedPage;
            int i = 0;
            foreach (ArmorForge supply in conditions)
            {
                if (!string.IsNullOrEmpty(supply.Material))
                {
                    UIForgeCondItem materialCond = materialObjs[i];
                    materialCond.InitWithMaterial(supply.Material, supply.Number);
                    UIForgeCondItem materialTempCond = materialTempObjs[i];
                    materialTempCond.InitWithMaterial(supply.Material, supply.Number);
                    i++;
                }
            }

            List<ArmorAddon> armorAddonList = Config.Inst.ArmorAddonHashList[_aid].Array;
            UIUitls.SetList(UI.attrsList, (int idx, GObject item) =>
            {
                ArmorAddon addon = armorAddonList[idx];
                (item as UICommonAttrLabel).InitWithAttr(addon.Buff, addon.EffectValue, string.Empty, string.Empty);
            });
            UI.attrsList.numItems = armorAddonList.Count;

            // The suit bonus list appears only for gold-quality armours in a suit that has suit
            // addon rows. The attribute list then shrinks to a height of 148 to make room;
            // otherwise it takes the full 390.
            if (!string.IsNullOrEmpty(cfgArmor.SuitId)
                && cfgArmor.Quality == "gold"
                && Config.Inst.ArmorSuitAddonHashList.Contains(cfgArmor.SuitId))
            {
                UI.suitBonus.visible = true;
                UI.attrsList.SetSize(UI.attrsList.width, 148);
                List<ArmorSuitAddon> armorSuitAddonList = Config.Inst.ArmorSuitAddonHashList[cfgArmor.SuitId].Array;
                UIUitls.SetList(UI.suitAttrsList, (int idx, GObject item) =>
                {
                    ArmorSuitAddon suitAddon = armorSuitAddonList[idx];
                    (item as UICommonAttrLabel).InitWithAttr(suitAddon.Buff, suitAddon.EffectValue, string.Empty, string.Empty);
                });
                UI.suitAttrsList.numItems = armorSuitAddonList.Count;
            }
            else
            {
                UI.suitBonus.visible = false;
                UI.attrsList.SetSize(UI.attrsList.width, 390);
            }
            UI.attrsList.EnsureBoundsCorrect();
        }

        /// <summary>
        /// With an armour in the queue, the forging state shows that armour's name and progress,
        /// and the forge cost is not computed. With an empty queue, the normal state shows the
        /// forge time and diamond cost for the target.
        /// </summary>
        private void ControlStateShow()
        {
            proto.Armor armor = BlacksmithCommon.Inst.GetArmorInQueue();
            if (armor != null)
            {
                UI.stateShow.selectedPage = "forging";
                UIUitls.Set(UI.queueName, LocaleText(LocaleKey.ForgeUpgrade_forging, Config.Inst.ArmorHash[armor.aid].Name));
                ArmorProgress();
            }
            else
            {
                UI.stateShow.selectedPage = "normal";
                SetForgeTimeDiamond();
            }
        }

        /// <summary>
        /// The label time is the config Time passed through ForgeRealTime, and the diamond cost is
        /// derived from that adjusted time. A cost of 0 or less shows the localised free text
        /// instead of a number.
        /// </summary>
        private void SetForgeTimeDiamond()
        {
            Armor cfgArmor = Config.Inst.ArmorHash[_aid];
            GTextField forgeLabel = UI.forgeButton.GetChild("label") as GTextField;
            int forgeTime = BlacksmithCommon.Inst.ForgeRealTime(cfgArmor.Time);
            UIUitls.Set(forgeLabel, GameUtils.FormatLeftTime(forgeTime));

            GTextField fastForgeLabel = UI.fastForgeButton.GetChild("label") as GTextField;
            _needDiamondNum = BlacksmithCommon.Inst.ForgeRealDiamond(forgeTime);
            if (_needDiamondNum > 0)
            {
                UIUitls.Set(fastForgeLabel, _needDiamondNum);
            }
            else
            {
                UIUitls.Set(fastForgeLabel, LocaleText(LocaleKey.Common_free));
            }
        }

        /// <summary>
        /// Runs from SetData and on every TimeProgress tick, but only acts while the forging page
        /// is shown.
        /// </summary>
        private void ArmorProgress()
        {
            if (UI.stateShow.selectedPage.Equals("forging"))
            {
                proto.Armor queueArmor = BlacksmithCommon.Inst.GetArmorInQueue();
                if (queueArmor != null)
                {
                    // Remaining time counts down to stateEndTime, while the full span uses
                    // originalEndTime. For example, stateStartTime 1000, originalEndTime 1600 and
                    // stateEndTime 1300 at time 1200 give remain 100, cost 600 and a bar value of
                    // 100 * 500 / 600 = 83.3.
                    int remainTime = queueArmor.stateEndTime - GameUtils.NowUTC();
                    if (remainTime > 0)
                    {
                        int costTime = queueArmor.originalEndTime - queueArmor.stateStartTime;
                        UI.queuePb.value = 100 * (costTime - remainTime) / (float)costTime;
                        UI.queuePb.GetChild("value").text = GameUtils.FormatLeftTime(remainTime);
                    }
                    else
                    {
                        // Once the queued armour's end time has passed, every view is closed
                        // instead of the bar being shown.
                        UIManager.CloseAll();
                    }
                }
            }
            
        }

        /// <summary>
        /// Called by requirement slots to switch the target. Picking the current prerequisite as
        /// the new target plays flyUp. When preArmorId is an owned armour whose config id equals
        /// the current target, flyFuse plays instead and takes priority. Both checks read the old
        /// _aid and _preAid, so they must run before the fields are overwritten.
        /// </summary>
        public void ChangeTargetArmor(string aid, int preArmorId)
        {
            Transition trans = null;
            bool isFuse = false;
            if (aid != null && aid == _preAid)
            {
                trans = UI.flyUp;
            }
            if (preArmorId > 0 && _aid == data.Data.Inst.ArmorById(preArmorId).aid)
            {
                trans = UI.forgeTrans.flyFuse;
                isFuse = true;
            }
            // _preAid is cleared so that a new target without a prerequisite does not keep the old
            // one. SetData sets it again when the new target has one.
            _preAid = null;
            _aid = aid;
            _preArmorId = preArmorId;
            if (trans != null)
            {
                // The fuse path ends in PlayForgeEffect and does not call SetData here. The plain
                // change shows the new icon at once, then refreshes everything after flyUp
                // finishes.
                if (isFuse)
                {
                    UI.changeState.selectedPage = "beforeForge";
                    UI.forgeTrans.flyFuse.Play(() =>
                    {
                        PlayForgeEffect();
                    });
                }
                else
                {
                    UI.changeState.selectedPage = "beforeChange";
                    (UI.armorIcon as UIArmorIcon).InitWithAid(_aid, false);
                    UI.flyUp.Play(() =>
                    {
                        UI.changeState.selectedPage = "normal";
                        SetData();
                    });
                }
            }
            else
            {
                SetData();
            }
        }

        /// <summary>
        /// Plays the forge Spine animation once on track 0 inside forgeHolder. When it completes,
        /// the effect is hidden and flyUp plays in reverse. After that, the icon's saved position
        /// and unit scale are restored and Updatable is set to true.
        /// </summary>
        private void PlayForgeEffect()
        {
            if (forgeWrapper == null)
            {
                // The null check below covers creation that yields no wrapper. In that case no
                // effect plays and Updatable is not set here.
                forgeWrapper = SpineManager.Inst.AddSpine2UI(UI.forgeHolder, "Spines/LevelUpgrade/Armor", 94 * Vector3.one, new Vector3(71, -71, 1000));
            }
            if (forgeWrapper != null)
            {
                forgeWrapper.wrapTarget.SetActive(true);
                UI.forgeHolder.visible = true;
                Spine.AnimationState animation = forgeWrapper.wrapTarget.GetComponent<SkeletonAnimation>().AnimationState;
                animation.ClearTracks();
                animation.SetAnimation(0, "duanzaokuang", false);
                animation.Complete += (trackEntry) =>
                {
                    forgeWrapper.wrapTarget.SetActive(false);
                    UI.forgeHolder.visible = false;
                    // The icon position is captured before the reverse transition so that it can
                    // be put back once the transition ends.
                    Vector2 xy = UI.armorIcon.xy;
                    UI.flyUp.PlayReverse(() =>
                    {
                        UI.changeState.selectedPage = "normal";
                        UI.armorIcon.xy = xy;
                        UI.armorIcon.scale = Vector2.one;
                        Updatable = true;
                    });
                };
            }
        }

        /// <summary>
        /// A FORGE_ARMOR_PRE_COND reply points a guide finger at the prerequisite slot; all other
        /// codes are ignored.
        /// </summary>
        public void ShowFingerWhenLack(proto.RetCode code)
        {
            if (code == proto.RetCode.FORGE_ARMOR_PRE_COND)
            {
                Finger(UI, UI.preArmor, Direct.UP);
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.USER, DataType.ARMORS, DataType.MATERIALS };
        }

        /// <summary>
        /// User changes only refresh the diamond label. Armour and material changes rerun SetData,
        /// since they can alter the prerequisite instance, owned counts and queue state.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.USER:
                    {
                        RegisterDataHandler(SetUserDiamond);
                    }
                    break;
                default:
                    {
                        RegisterDataHandler(SetData);
                    }
                    break;

            }
        }
    }
}
