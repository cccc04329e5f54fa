/*
 * Runs the officer appointment screen, which has two tabs of three posts each. AppointOfficerView
 * orders the six positions by their configured OrderNum. The "affairs" tab shows the first three
 * and the "military" tab the last three. Each UIOfficerPostBoard draws one position with a main
 * and a vice groove, a lock state taken from building levels, and the summed effects of its
 * officers. Each UIAppointHeroGroove is one slot: it opens AppointHerosView to fill or change the
 * slot, or sends CANCEL_APPOINT. Data changes redraw either the current tab or the whole view, and
 * the auto-appoint button shows only when every position's main groove is unlocked.
 */
using System;
using System.Collections.Generic;
using nornera.proto;
using FairyGUI;
using manager;
using UnityEngine;
using config;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using data;
using UI.components;

namespace UI.castle
{
    public class AppointOfficerView : BaseView<UIAppointOfficer>
    {
        /// <summary>
        /// The six positions in display order. Indices 0–2 belong to "affairs" and 3–5 to
        /// "military", and ControlTabChange indexes them directly, so the list must keep exactly
        /// six entries.
        /// </summary>
        List<CityOfficer.OfficerPosition> officerPositionConfig;
        /// <summary>
        /// A false flag means the tab has not been drawn since it was last entered, so the boards
        /// play the full list entrance animation. After drawing, the flag becomes true, and
        /// refreshes of the same tab then only reset items whose effects changed. Switching tabs
        /// clears the other tab's flag, so returning to it animates again.
        /// </summary>
        bool _tab0Animation;
        bool _tab1Animation;

        public AppointOfficerView() { }

        protected override UIAppointOfficer InitUI()
        {
            return UIAppointOfficer.CreateInstance();
        }

        protected override void Handle()
        {
            // Switching tabs redraws the three boards, and the auto button opens AutoAppointView.
            UI.radioGroup.onChanged.Add(ControlTabChange);
            this.RegisterOpenWindow<AutoAppointView>(this.UI.autoButton);
        }

        protected override void BeforeData()
        {
            this.officerPositionConfig = new List<CityOfficer.OfficerPosition> {
                CityOfficer.OfficerPosition.POSITION_RESEARCH,
                CityOfficer.OfficerPosition.POSITION_RESOURCE,
                CityOfficer.OfficerPosition.POSITION_BUILDING,
                CityOfficer.OfficerPosition.POSITION_RECRUIT,
                CityOfficer.OfficerPosition.POSITION_PROTECT,
                CityOfficer.OfficerPosition.POSITION_CURE,
            };

            // Sorts ascending by the configured OrderNum, looked up by the position's integer
            // value as a string key; for example, value 2 uses key "2".
            officerPositionConfig.Sort((a, b) =>
            {
                string aKey = ((int)a).ToString();
                string bKey = ((int)b).ToString();
                return config.Config.Inst.CastlePositionHash[aKey].OrderNum.CompareTo(config.Config.Inst.CastlePositionHash[bKey].OrderNum);
            });
        }

        protected override void SetData()
        {
            ControlTabChange();
            CheckAutoAppointShow();
        }

        public void ControlTabChange()
        {
            SetTypeTabStyle();
            // Only the pages "affairs" and "military" are handled. Any other page leaves the
            // boards as they were.
            string changeTab = UI.radioGroup.selectedPage;
            if (changeTab.Equals("affairs"))
            {
                UI.postFirst.InitWithPosition(officerPositionConfig[0], _tab0Animation);
                UI.postSecond.InitWithPosition(officerPositionConfig[1], _tab0Animation);
                UI.postThird.InitWithPosition(officerPositionConfig[2], _tab0Animation);
                _tab0Animation = true;
                _tab1Animation = false;
            }
            else if (changeTab.Equals("military"))
            {
                UI.postFirst.InitWithPosition(officerPositionConfig[3], _tab1Animation);
                UI.postSecond.InitWithPosition(officerPositionConfig[4], _tab1Animation);
                UI.postThird.InitWithPosition(officerPositionConfig[5], _tab1Animation);
                _tab1Animation = true;
                _tab0Animation = false;
            }
        }

        void SetTypeTabStyle()
        {
            // The selected tab's title is drawn at size 24 and the other at 22.
            UI.affairsTab.titleFontSize = UI.affairsTab.selected ? 24 : 22;
            UI.militaryTab.titleFontSize = UI.militaryTab.selected ? 24 : 22;
        }

        /// <summary>
        /// Each position's main-groove unlock entry has the key position + "0", the same key
        /// InitWithPosition uses, so position "3" reads entry "30". Vice-groove unlocks are not
        /// checked. A single building below its required level hides the button.
        /// </summary>
        void CheckAutoAppointShow()
        {
            bool showFlag = true;
            foreach (string key in config.Config.Inst.CastlePositionHash.Keys())
            {
                string keyStr = key + "0";
                CastlePositionUnlock positionUnlock = config.Config.Inst.CastlePositionUnlockHash[keyStr];
                int buildingLevel = BuildingCommon.Inst.GetBuildingMaxLevel(positionUnlock.BuildingId);
                // not unlocked
                if (buildingLevel < positionUnlock.Level)
                {
                    showFlag = false;
                    break;
                }
            }
            UI.autoButton.visible = showFlag;
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]{
                DataType.CITY_OFFICERS,
                DataType.BUILDINGS,
                DataType.TECHNOLOGYS,
                DataType.SOLDIER_HEALS,
                DataType.SOLDIER_RECRUITS
            };
        }

        /// <summary>
        /// Officer, tech, heal and recruit changes redraw only the current tab. Building changes
        /// rerun SetData, because building levels drive both the groove locks and the auto button.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.SOLDIER_RECRUITS:
                case DataType.CITY_OFFICERS:
                case DataType.TECHNOLOGYS:
                case DataType.SOLDIER_HEALS:
                    RegisterDataHandler(ControlTabChange);
                    break;
                case DataType.BUILDINGS:
                    RegisterDataHandler(SetData);
                    break;
            }
        }
    }

    public class UIOfficerPostBoard : FairyGUI.GLabel
    {
        public const string URL = "ui://dgb1cygia2gqh";

        CityOfficer.OfficerPosition _position;

        /// <summary>
        /// Effects drawn last time, keyed by effect Key. InitWithPosition compares against them to
        /// decide whether the list needs refreshing when animation is off.
        /// </summary>
        Dictionary<string, float> _effectDict = new Dictionary<string, float>();

        public FairyGUI.Controller postLock;
        public FairyGUI.Controller officer;
        public FairyGUI.GLoader postIcon;
        public UIAppointHeroGroove mainGroove;
        public UIAppointHeroGroove viceGroove;
        public FairyGUI.GTextField lockedTip;
        public FairyGUI.GList effectList;

        /// <summary>
        /// Reports a change when any new entry has a key not seen before or a different value, or
        /// when the new list is empty but the old one was not. For example, with {a:5} stored,
        /// [a:5] gives false and [a:6] gives true. It then replaces the stored entries. Keys in
        /// newList must be unique, since Dictionary.Add throws on a repeated key.
        /// </summary>
        bool _checkChangeAndResetDict(List<CastlePosEffectData> newList)
        {
            bool changed = false;
            if (newList.Count > 0)
            {
                for (int i = 0; i < newList.Count; i++)
                {
                    CastlePosEffectData item = newList[i];
                    if (_effectDict.ContainsKey(item.Key))
                    {
                        if (_effectDict[item.Key].Equals(item.EffectValue))
                        {
                            continue;
                        }
                    }
                    changed = true;
                    break;
                }

            }
            else
            {
                if (_effectDict.Count > 0)
                {
                    changed = true;
                }
            }
            _effectDict.Clear();
            for (int i = 0; i < newList.Count; i++)
            {
                CastlePosEffectData item = newList[i];
                _effectDict.Add(item.Key, item.EffectValue);
            }

            return changed;
        }

        /// <summary>
        /// Draws one position. Each groove is either filled from its officer, "empty", or "locked"
        /// when its unlock entry names a building below the required level. If both grooves are
        /// locked, the whole board shows the locked page; otherwise both grooves and the effect
        /// list are drawn. The animation flag picks between a full entrance animation and a refresh
        /// only on change.
        /// </summary>
        public void InitWithPosition(CityOfficer.OfficerPosition position, bool animation)
        {
            _position = position;
            int intPosition = (int)position;
            CastlePosition cp = config.Config.Inst.CastlePositionHash[intPosition.ToString()];
            this.title = cp.Name;
            // The officer controller page is selected by the position's integer value.
            officer.selectedIndex = (int)position;
            // An empty state means the groove holds a hero. In that case InitWithState is skipped
            // below, so InitWithHero's page stays.
            string mainGrooveState = string.Empty;
            string mainGrooveText = string.Empty;
            int mainLockedLevel = 0;
            CityOfficer cityOfficerMainData = CastleCommon.Inst.GetSpecificOfficer(0, _position);
            if (cityOfficerMainData != null)
            {
                mainGroove.InitWithHero(cityOfficerMainData);
            }
            else
            {
                mainGrooveState = "empty";
                mainGrooveText = Locale.Text(LocaleKey.AppointOfficer_touch);
                // The unlock key is the position value followed by the groove digit; for example,
                // position 2 gives "20" for main and "21" for vice.
                string lockedKeyStr = (intPosition + "0").ToString().Trim();
                // A groove with no unlock entry is never locked and stays "empty".
                bool containClk0 = config.Config.Inst.CastlePositionUnlockHash.Contains(lockedKeyStr);
                if (containClk0)
                {
                    CastlePositionUnlock cpu = config.Config.Inst.CastlePositionUnlockHash[lockedKeyStr];
                    int buildingLevel = BuildingCommon.Inst.GetBuildingMaxLevel(cpu.BuildingId);
                    if (buildingLevel < cpu.Level)
                    {
                        // locked
                        mainGrooveState = "locked";
                        config.Building building = config.Config.Inst.BuildingHash[cpu.BuildingId];
                        mainGrooveText = GameUtils.FormatStr("{0} Lv.{1}", building.Name, cpu.Level);
                        mainLockedLevel = cpu.Level;
                    }
                }
            }

            string viceGrooveState = string.Empty;
            string viceGrooveText = string.Empty;
            int viceLockedLevel = 0;
            CityOfficer cityOfficerViceData = CastleCommon.Inst.GetSpecificOfficer(1, _position);
            if (cityOfficerViceData != null)
            {
                viceGroove.InitWithHero(cityOfficerViceData);
            }
            else
            {
                viceGrooveState = "empty";
                viceGrooveText = Locale.Text(LocaleKey.AppointOfficer_touch);
                string lockedKeyStr = (intPosition + "1").ToString().Trim();
                bool containClk1 = config.Config.Inst.CastlePositionUnlockHash.Contains(lockedKeyStr);
                if (containClk1)
                {
                    CastlePositionUnlock cpu = config.Config.Inst.CastlePositionUnlockHash[lockedKeyStr];
                    int buildingLevel = BuildingCommon.Inst.GetBuildingMaxLevel(cpu.BuildingId);
                    if (buildingLevel < cpu.Level)
                    {
                        // locked
                        viceGrooveState = "locked";
                        config.Building building = config.Config.Inst.BuildingHash[cpu.BuildingId];
                        viceGrooveText = GameUtils.FormatStr("{0} Lv.{1}", building.Name, cpu.Level);
                        viceLockedLevel = cpu.Level;
                    }
                }
            }

            if (mainGrooveState.Equals("locked") && viceGrooveState.Equals("locked"))
            {
                postLock.selectedPage = "locked";
                // lock tip shows the lower level requirement
                if (mainLockedLevel <= viceLockedLevel)
                {
                    UIUitls.Set(lockedTip, mainGrooveText);
                }
                else
                {
                    UIUitls.Set(lockedTip, viceGrooveText);
                }
            }
            else
            {
                postLock.selectedPage = "unlock";
                if (!string.IsNullOrEmpty(mainGrooveState))
                {
                    mainGroove.InitWithState(mainGrooveState, 0, _position, mainGrooveText);
                }
                if (!string.IsNullOrEmpty(viceGrooveState))
                {
                    viceGroove.InitWithState(viceGrooveState, 1, _position, viceGrooveText);
                }
                // The renderer closure reads dataList by index, so the item count set by the calls
                // below must be dataList.Count.
                List<CastlePosEffectData> dataList = CastleCommon.Inst.PositionTotalEffects(_position);
                bool effectDataChanged = _checkChangeAndResetDict(dataList);
                UIUitls.SetList(effectList, (int index, GObject item) =>
                {
                    UICommonAttrLabel labelItem = item as UICommonAttrLabel;
                    CastlePosEffectData itemData = dataList[index];
                    float effectValue = itemData.EffectValue;
                    string attrKey = itemData.Description;
                    if (!string.IsNullOrEmpty(attrKey))
                    {
                        if (itemData.IsSkillEffect())
                        {
                            labelItem.InitWithTitle(attrKey, "+" + effectValue.ToString("##0.##") + "%", "skill", itemData.SkillId);
                        }
                        else
                        {
                            labelItem.InitWithTitle(attrKey, "+" + effectValue.ToString("##0.##") + "%", string.Empty, string.Empty);
                        }
                    }
                    else
                    {
                        if (itemData.IsSkillEffect())
                        {
                            labelItem.InitWithAttr(itemData.Buff, effectValue, "skill", itemData.SkillId);
                        }
                        else
                        {
                            labelItem.InitWithAttr(itemData.Buff, effectValue, string.Empty, string.Empty);
                        }
                    }
                    labelItem.SetTitleLabelFormat(new Color(0.8745098f, 0.8901961f, 0.9490196f), 18);
                    labelItem.SetValueLabelFormat(new Color(0.36862746f, 0.9882353f, 0.1882353f), 20);
                    labelItem.AdjustMarkIconSize(26f);
                }, null);
                // On first display, the whole list animates in. Afterwards the count is reset only
                // when the effects changed, and unchanged effects leave the list as it is.
                if (!animation)
                {
                    ListTweenAnimation.Inst.DoListAnimation(effectList, dataList.Count);
                }
                else
                {
                    if (effectDataChanged)
                    {
                        ListTweenAnimation.Inst.SetListNumItems(effectList, dataList.Count);
                    }
                }
            }
        }

        void TestAni(GList list, float offset = 50)
        {
            GObject[] children = list.GetChildren();
            float waitTime = 0;
            list.EnsureBoundsCorrect();
            for (int i = 0; i < children.Length; i++)
            {
                GObject item = children[i];
                float itemY = i * item.height + i * list.lineGap;
                float newY = itemY + offset;
                item.y = newY;
                item.alpha = 0.001f;
                waitTime += 0.1f;
                item.DoTweenMoveY(itemY, 0.5f).SetDelay(waitTime).SetEase(Ease.OutBack);
                item.DoTweenFade(1f, 0.2f).SetDelay(waitTime).SetEase(Ease.OutSine);
                item.onRemovedFromStage.Add(() =>
                {
                    GTween.Kill(item);
                });
            }
        }

        public static UIOfficerPostBoard CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIOfficerPostBoard).Namespace);
            return (UIOfficerPostBoard)(FairyGUI.UIPackage.CreateObject("castle", "OfficerPostBoard"));
        }

        /// <summary>
        /// Controllers and children are fetched by index, so the package layout must keep this
        /// order.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            postLock = this.GetControllerAt(0);
            officer = this.GetControllerAt(1);
            postIcon = (FairyGUI.GLoader)this.GetChildAt(2);
            mainGroove = (UIAppointHeroGroove)this.GetChildAt(7);
            viceGroove = (UIAppointHeroGroove)this.GetChildAt(8);
            lockedTip = (FairyGUI.GTextField)this.GetChildAt(10);
            effectList = (FairyGUI.GList)this.GetChildAt(11);
        }
    }

    public class UIAppointHeroGroove : FairyGUI.GLabel
    {
        public const string URL = "ui://dgb1cygim3aki";

        /// <summary>
        /// Current page of grooveState. The pages used in this file are "empty", "locked" and
        /// "hero".
        /// </summary>
        public string state
        {
            get
            {
                return grooveState.selectedPage;
            }
        }

        public int heroId;
        public float heroEffectValue;

        public FairyGUI.Controller grooveState;
        public FairyGUI.Controller haveCd;
        public FairyGUI.GButton plusLoader;
        public FairyGUI.GButton hero;
        public FairyGUI.GButton redoButton;

        /// <summary>
        /// Shows a slot with no hero. The plus button opens AppointHerosView with heroId -1, which
        /// is its "select" layout, along with this groove's index and position. It does so only
        /// when the player owns at least one hero; otherwise it shows a tip.
        /// </summary>
        public void InitWithState(string state, int grooveIdx, CityOfficer.OfficerPosition position, string tipStr)
        {
            grooveState.selectedPage = state;
            this.title = tipStr;
            haveCd.selectedPage = "false";
            this.plusLoader.onClick.Set(() =>
            {
                if (global::data.Data.Inst.Heros.Count > 0)
                {
                    Params heroIndexParam = new Params();
                    heroIndexParam.Add("heroId", -1);
                    heroIndexParam.Add("index", grooveIdx);
                    heroIndexParam.Add("position", position);
                    UIManager.Inst.OpenWindow<AppointHerosView>(heroIndexParam);
                }
                else
                {
                    UIManager.Inst.Tips(MessageKey.AppointOfficer_noHero, GameTips.TIPSICON.ALERT);
                }
            });
        }

        public void InitWithHero(CityOfficer cityOfficer)
        {
            grooveState.selectedPage = "hero";
            UIHeroSmallItem item = (UIHeroSmallItem)this.hero;
            item.InitWithId(cityOfficer.heroId);
            item.HidePositionFlag();
            int _position = (int)cityOfficer.position;
            bool positionOpen = CastleCommon.Inst.CheckAppointPositionIdle(_position.ToString());
            // Converting the bool to lower-case text gives "true" or "false", which are the haveCd
            // page names. Cooldown is "true" when the position is not idle.
            haveCd.selectedPage = (!positionOpen).ToString().ToLower();
            // StopPropagation keeps the click from reaching the enclosing board. During cooldown,
            // the click only shows a tip specific to the position. Otherwise it opens the change
            // layout, which needs more than one hero because AppointHerosView leaves out the hero
            // already seated here.
            hero.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                UIHeroSmallItem clickedItem = (UIHeroSmallItem)context.sender;
                clickedItem.HideHighLight();
                if (haveCd.selectedPage.Equals("true"))
                {
                    CastlePosition cp = config.Config.Inst.CastlePositionHash[_position.ToString()];
                    MessageKey msgKey = UICommon.Inst.GetAppointRetStr(_position);
                    UIManager.Inst.Tips(msgKey, GameTips.TIPSICON.ALERT, cp.Name);
                }
                else
                {
                    if (global::data.Data.Inst.Heros.Count > 1)
                    {
                        Params heroIndexParam = new Params();
                        heroIndexParam.Add("heroId", cityOfficer.heroId);
                        heroIndexParam.Add("index", cityOfficer.index);
                        heroIndexParam.Add("position", cityOfficer.position);
                        UIManager.Inst.OpenWindow<AppointHerosView>(heroIndexParam);
                    }
                    else
                    {
                        UIManager.Inst.Tips(MessageKey.AppointOfficer_noHero, GameTips.TIPSICON.ALERT);
                    }
                }
            });

            // Cancels this appointment by the officer's id. StopPropagation keeps the click from
            // also counting as a hero click.
            this.redoButton.onClick.Set((EventContext context) =>
            {
                context.StopPropagation();
                Params para = new Params();
                para.Add("officerId", cityOfficer.id);
                ControllerManager.Inst.SendCommand(CommandType.CANCEL_APPOINT, para);
            });
        }

        public static UIAppointHeroGroove CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIAppointHeroGroove).Namespace);
            return (UIAppointHeroGroove)(FairyGUI.UIPackage.CreateObject("castle", "AppointHeroGroove"));
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            grooveState = this.GetControllerAt(0);
            haveCd = this.GetControllerAt(1);
            plusLoader = (FairyGUI.GButton)this.GetChildAt(1);
            hero = (FairyGUI.GButton)this.GetChildAt(4);
            redoButton = (FairyGUI.GButton)this.GetChildAt(5);
        }
    }
}
