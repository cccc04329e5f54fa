/*
 * Lets the player pick a hero for one officer slot, identified by a position and a groove index.
 * The view reads the slot and its current hero from the view params, then builds a sorted list of
 * candidate heroes. It shows either the picked hero alone or the current hero beside the picked
 * one, each with its position effects. Clicking a list item stores targetHeroId and redraws the
 * panels through ControlStateShow. The save button checks whether the picked hero already holds a
 * post, then refuses, asks for confirmation, or sends APPOINT. BeforeData must run before SetData
 * because it creates tempHeros and resets targetHeroId.
 */
using System;
using System.Collections.Generic;
using nornera.proto;
using UI.components;
using UnityEngine;
using config;
using manager;

namespace UI.castle
{
    public class AppointHerosView : BaseView<UIAppointHeros>
    {
        /// <summary>
        /// Hero already seated in the slot, or -1 when the slot is empty. The post board's plus
        /// button passes -1, and this value selects the "select" or "change" layout in
        /// ControlStateShow.
        /// </summary>
        int heroId;
        /// <summary>
        /// Groove index within the position. The post board passes 0 for the main groove and 1 for
        /// the vice groove.
        /// </summary>
        int grooveIndex;
        int position;

        /// <summary>
        /// Hero picked in the list, or -1 when nothing is picked yet. SendAppointCommand sends this
        /// value as "heroId".
        /// </summary>
        int targetHeroId;
        /// <summary>
        /// Candidates shown in heroList, indexed directly by RenderHeroListItem. SortRuleHeros only
        /// appends to it, so each refresh must clear it first.
        /// </summary>
        List<nornera.proto.Hero> tempHeros;
        public AppointHerosView() { }

        protected override UIAppointHeros InitUI()
        {
            return UIAppointHeros.CreateInstance();
        }

        protected override void Handle()
        {
            UI.leftArrow.onClick.Set(() =>
            {
                UI.heroList.scrollPane.ScrollLeft(1f, true);
            });

            UI.rightArrow.onClick.Set(() =>
            {
                UI.heroList.scrollPane.ScrollRight(1f, true);
            });

            // If the picked hero currently holds a post, that post's idle state decides the
            // outcome. A post still in cooldown blocks the move with an alert naming the post.
            // Otherwise the player must confirm before SendAppointCommand runs. A hero with no
            // post is appointed at once.
            UI.saveButton.onClick.Set(() =>
            {
                CityOfficer c = CastleCommon.Inst.GetHeroAppointPosition(targetHeroId);
                if (c != null)
                {
                    // Positions are keyed in CastlePositionHash by their integer value as a
                    // string; for example, enum value 3 becomes "3".
                    string pid = ((int)c.position).ToString();
                    bool canAppoint = CastleCommon.Inst.CheckAppointPositionIdle(pid);
                    if (!canAppoint)
                    {
                        this.Alert(MessageKey.AppointHeros_appointedInCd, null, config.Config.Inst.CastlePositionHash[pid].Name);
                        return;
                    }
                    this.Confirm(MessageKey.AppointHeros_appointed, SendAppointCommand, null, config.Config.Inst.CastlePositionHash[pid].Name);
                }
                else
                {
                    SendAppointCommand();
                }
            });
        }

        void SendAppointCommand()
        {
            // Pairs the picked hero with the slot received when the window opened, so the server
            // learns which groove of which position to fill.
            Params para = new Params();
            para.Add("heroId", this.targetHeroId);
            para.Add("index", this.grooveIndex);
            para.Add("position", this.position);
            SendCommand(CommandType.APPOINT, para);
        }

        protected override void BeforeData()
        {
            // The opener supplies all three keys. UIAppointHeroGroove passes heroId -1 for an
            // empty slot and the seated hero's id for a change.
            heroId = ViewParam.GetInt("heroId");
            grooveIndex = ViewParam.GetInt("index");
            position = ViewParam.GetInt("position");
            tempHeros = new List<nornera.proto.Hero>();
            targetHeroId = -1;
            // The arrow handlers scroll by a ratio of 1, so each click moves the list by one step
            // of this size.
            UI.heroList.scrollPane.scrollStep = 134f;
            // The click handler stores the clicked item's hero and redraws the comparison panels.
            // ControlStateShow also triggers this handler itself through onClick.Call to preselect
            // the first hero.
            UIUitls.SetList(UI.heroList, RenderHeroListItem, (FairyGUI.EventContext context) =>
            {
                UIHeroSmallItem item = (UIHeroSmallItem)context.data;
                this.targetHeroId = item.heroId;
                ControlStateShow();
            }, false);
        }

        protected override void SetData()
        {
            // Clearing first stops a data refresh from appending every hero a second time.
            tempHeros.Clear();
            SetHeros();
            ControlStateShow();
        }

        /// <summary>
        /// List renderer: row index maps straight to tempHeros. It relies on numItems having been
        /// set from tempHeros.Count in SetHeros.
        /// </summary>
        void RenderHeroListItem(int index, FairyGUI.GObject obj)
        {
            UIHeroSmallItem item = (UIHeroSmallItem)obj;
            int heroId = tempHeros[index].id;
            item.InitWithId(heroId);
        }

        void SetHeros()
        {
            SortRuleHeros();
            int getHerosNum = tempHeros.Count;
            // The arrows appear only when more than six candidates exist. For example, 7 heroes
            // show both arrows, while 6 hide them.
            UI.leftArrow.visible = getHerosNum > 6;
            UI.rightArrow.visible = getHerosNum > 6;
            UI.heroList.numItems = getHerosNum;
            if (getHerosNum > 0)
            {
                // After sorting, the first row is the best candidate, so only that row gets the
                // recommend mark.
                UIHeroSmallItem firstItem = (UIHeroSmallItem)UI.heroList.GetChildAt(0);
                firstItem.SetRecommend(true);
            }
        }

        private void SortRuleHeros()
        {
            // Drops only a hero seated in this exact slot, meaning the same position and the same
            // groove index. Heroes holding other grooves or other posts stay in the list.
            foreach (nornera.proto.Hero hero in data.Data.Inst.Heros)
            {
                CityOfficer cfficerData = data.Data.Inst.CityOfficerByHero(hero.id);
                if (cfficerData == null || (int)cfficerData.position != position || cfficerData.index != grooveIndex)
                {
                    tempHeros.Add(hero);
                }
            }

            // Orders the list by several keys in turn. Unappointed heroes come first, because
            // false sorts before true. Ties then go to the higher effect for this position, then
            // five-star heroes, then higher quality grade, then higher level. Negating each later
            // comparison makes those keys descending. Example: two unappointed five-star heroes of
            // equal effect and quality at levels 30 and 25 end up with level 30 first.
            tempHeros.Sort((nornera.proto.Hero x, nornera.proto.Hero y) =>
            {
                int compareValue = CastleCommon.Inst.HeroIsAppointed(x.id).CompareTo(CastleCommon.Inst.HeroIsAppointed(y.id));
                if (compareValue == 0)
                {
                    compareValue = -CastleCommon.Inst.GetEffect(position.ToString(), x.id).CompareTo(CastleCommon.Inst.GetEffect(position.ToString(), y.id));
                    if (compareValue == 0)
                    {
                        compareValue = -CastleCommon.Inst.HeroIsFiveStar(x.id).CompareTo(CastleCommon.Inst.HeroIsFiveStar(y.id));
                        if (compareValue == 0)
                        {
                            compareValue = -UICommon.Inst.GetQualityGrade(UICommon.Inst.QualityString((int)x.quality)).CompareTo(UICommon.Inst.GetQualityGrade(UICommon.Inst.QualityString((int)y.quality)));
                            if (compareValue == 0)
                            {
                                compareValue = -x.level.CompareTo(y.level);
                            }
                        }
                    }
                }
                return compareValue;
            });
        }

        /// <summary>
        /// Picks one of four controller pages. With an empty slot (heroId -1) and nothing picked,
        /// it clicks the first row if that hero is unappointed. That click runs the list handler,
        /// which sets targetHeroId and re-enters here to take the "select" branch. If the first
        /// hero is appointed, "selectNone" shows instead. With a seated hero, the current hero is
        /// always drawn, and no automatic pick happens.
        /// </summary>
        void ControlStateShow()
        {
            if (heroId == -1)
            {
                if (targetHeroId == -1)
                {
                    UIHeroSmallItem item = (UIHeroSmallItem)UI.heroList.GetChildAt(0);
                    if (item != null && !item.isAppointed)
                    {
                        UI.heroList.GetChildAt(0).onClick.Call();
                    }
                    else
                    {
                        UI.operateFlag.selectedPage = "selectNone";
                        UI.selectHero.InitEmpty();
                    }
                }
                else
                {
                    UI.operateFlag.selectedPage = "select";
                    UI.selectHero.InitWithHero(this.position.ToString(), targetHeroId);
                }
            }
            else
            {
                UI.curChangeHero.InitWithHero(this.position.ToString(), heroId);
                if (targetHeroId == -1)
                {
                    UI.operateFlag.selectedPage = "changeNone";
                    UI.targetChangeHero.InitEmpty();
                }
                else
                {
                    UI.operateFlag.selectedPage = "change";
                    UI.targetChangeHero.InitWithHero(this.position.ToString(), targetHeroId);
                }
            }
        }

        /// <summary>
        /// Subscribes this view to hero data only.
        /// </summary>
        protected override DataType[] DataInterests()
        {
            return new DataType[]{
                DataType.HEROS,
            };
        }
    }

    /// <summary>
    /// Panel showing one hero's effects for a castle position, with a detail button that opens
    /// UIHeroAttrPopup. InitWithHero must run before AutoAppointSetting, which relies on the height
    /// it accumulates.
    /// </summary>
    public class UIPositionHeroEffect : FairyGUI.GComponent
    {
        public const string URL = "ui://dgb1cygier4f1w";

        /// <summary>
        /// Sum of the label heights added by the last InitWithHero. AutoAppointSetting uses it to
        /// fit the list to its content.
        /// </summary>
        float attrSumH;
        UIManager uiManager;

        public FairyGUI.Controller haveHero;
        public FairyGUI.GButton curTargetHero;
        public FairyGUI.GButton tarDetailButton;
        public FairyGUI.GList targetAttrList;

        /// <summary>
        /// Fills one pooled label per effect. Effects with a description show a title and "+value%"
        /// using the "##0.##" format, so 12.5 shows as "+12.5%" and 3 as "+3%". The others are
        /// built from their Buff. Skill effects pass "skill" and their SkillId to the label.
        /// </summary>
        public void InitWithHero(string pid, int heroId)
        {
            haveHero.SetSelectedPage("true");
            attrSumH = 0;
            uiManager = GameSystem.Inst.GetManager<UIManager>();
            ((UIHeroLargeItem)curTargetHero).InitWithId(heroId);
            targetAttrList.RemoveChildrenToPool();
            List<CastlePosEffectData> effectList = CastleCommon.Inst.PositionEffect(pid, heroId);
            foreach (CastlePosEffectData effectData in effectList)
            {
                float effectValue = effectData.EffectValue;
                UICommonAttrLabel attrLabel = (UICommonAttrLabel)targetAttrList.AddItemFromPool();
                if (!string.IsNullOrEmpty(effectData.Description))
                {
                    if (effectData.IsSkillEffect())
                    {
                        attrLabel.InitWithTitle(effectData.Description, "+" + effectValue.ToString("##0.##") + "%", "skill", effectData.SkillId);
                    }
                    else
                    {
                        attrLabel.InitWithTitle(effectData.Description, "+" + effectValue.ToString("##0.##") + "%", string.Empty, string.Empty);
                    }
                }
                else
                {
                    if (effectData.IsSkillEffect())
                    {
                        attrLabel.InitWithAttr(effectData.Buff, effectValue, "skill", effectData.SkillId);
                    }
                    else
                    {
                        attrLabel.InitWithAttr(effectData.Buff, effectValue, string.Empty, string.Empty);
                    }
                    
                }
                attrLabel.SetLabelColor(UICommon.Inst.GetColorByVaule("#64503A"));
                attrSumH += attrLabel.actualHeight;
                // When a vertical scrollbar exists, labels are narrowed by its width so they do
                // not sit under it.
                if(targetAttrList.scrollPane.vtScrollBar != null)
                {
                    attrLabel.width = targetAttrList.actualWidth - targetAttrList.scrollPane.vtScrollBar.actualWidth;
                }
            }
            // The popup uses the pid and heroId captured here and is anchored at the clicked
            // button.
            tarDetailButton.onClick.Set((FairyGUI.EventContext context) =>
            {
                FairyGUI.GObject clickObj = (FairyGUI.GObject)context.sender;
                UIHeroAttrPopup attrPopup = UIHeroAttrPopup.CreateInstance();
                attrPopup.InitWithHero(pid, heroId);
                uiManager.Popup(attrPopup, clickObj);
            });
        }

        public void InitEmpty()
        {
            haveHero.SetSelectedPage("false");
        }

        public void HidePositionFlag()
        {
            ((UIHeroLargeItem)curTargetHero).HidePositionFlag();
        }

        public void SetDetailVisible(bool flag)
        {
            tarDetailButton.visible = flag;
        }

        /// <summary>
        /// Turns the panel into a static summary. It hides the position flag and detail button,
        /// sizes the list to attrSumH so every label shows without scrolling, and blocks touches.
        /// </summary>
        public void AutoAppointSetting()
        {
            this.HidePositionFlag();
            this.SetDetailVisible(false);
            targetAttrList.SetSize(targetAttrList.width, this.attrSumH);
            this.EnsureBoundsCorrect();
            targetAttrList.touchable = false;
        }

        public static UIPositionHeroEffect CreateInstance()
        {            
            UIManager.Inst.AddPackage(typeof(UIPositionHeroEffect).Namespace);
            return (UIPositionHeroEffect)(FairyGUI.UIPackage.CreateObject("castle", "PositionHeroEffect"));
        }

        /// <summary>
        /// Children are fetched by index, so the package layout must keep this order (4, 5 and 7).
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            haveHero = this.GetControllerAt(0);
            curTargetHero = (FairyGUI.GButton)this.GetChildAt(4);
            tarDetailButton = (FairyGUI.GButton)this.GetChildAt(5);
            targetAttrList = (FairyGUI.GList)this.GetChildAt(7);
        }
    }

    public class UIHeroAttrPopup : FairyGUI.GComponent
    {
        public const string URL = "ui://dgb1cygirh8s1z";

        public FairyGUI.GTextField attrLabel;
        public FairyGUI.GComponent attrIcon;
        public FairyGUI.GTextField attrDesc;

        /// <summary>
        /// Shows the hero's total value for the attribute named by the position's Type, computed at
        /// white quality and rounded; for example, 1234.6 becomes 1235 before thousand formatting.
        /// Only the "develop" and "assist" types set the texts. Any other type leaves them as they
        /// were.
        /// </summary>
        public void InitWithHero(string pid, int heroId)
        {
            CastlePosition cp = config.Config.Inst.CastlePositionHash[pid];
            (this.attrIcon as UIHeroAttrIcon).Attr = cp.Type;
            nornera.proto.Hero hero = global::data.Data.Inst.HeroById(heroId);
            Params para = HeroCommon.Inst.HeroTotalAttrParams(hero.hid, nornera.proto.Hero.HeroQuality.QUALITY_WHITE);
            int cpv = Mathf.RoundToInt(para.GetFloat(cp.Type));
            switch (cp.Type)
            {
                case "develop":
                    UIUitls.Set(attrLabel, GameUtils.FormatStr("{0}: {1}", Locale.Text(LocaleKey.HeroDetail_develop), GameUtils.FormatThousandNumber(cpv)));
                    UIUitls.Set(attrDesc, Locale.Text(LocaleKey.AppointHeros_appointDesc, Locale.Text(LocaleKey.HeroDetail_develop)));
                    break;
                case "assist":
                    UIUitls.Set(attrLabel, GameUtils.FormatStr("{0}: {1}", Locale.Text(LocaleKey.HeroDetail_assist), GameUtils.FormatThousandNumber(cpv)));
                    UIUitls.Set(attrDesc, Locale.Text(LocaleKey.AppointHeros_appointDesc, Locale.Text(LocaleKey.HeroDetail_assist)));
                    break;
            }
            this.EnsureBoundsCorrect();
        }

        public static UIHeroAttrPopup CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIHeroAttrPopup).Namespace);
            return (UIHeroAttrPopup)(FairyGUI.UIPackage.CreateObject("castle", "HeroAttrPopup"));
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            attrLabel = (FairyGUI.GTextField)this.GetChildAt(0);
            attrIcon = (FairyGUI.GComponent)this.GetChildAt(1);
            attrDesc = (FairyGUI.GTextField)this.GetChildAt(2);
        }
    }
}
