/*
 * Binds one hero entry, a button whose icon, state page and red dot reflect a configured hero and
 * what the player holds of it. SetData resets the entry and picks a state page from the player's
 * leader state and the hero's expedition state. It then initialises the icon from the owned hero,
 * a fragment or the bare config id, and registers a red-dot check that recomputes RedDotFlag. The
 * _init flag makes the first call differ: only then is the icon alpha zeroed and the button
 * handler attached.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using System;
using UnityEngine.Events;

namespace UI.hero
{
    // Constructed by FairyGUI Editor.
    public class UIHeroItem : GButton
    {
        public FairyGUI.Controller heroState;
        public FairyGUI.GLabel heroIcon;
        public FairyGUI.GGraph redDotPos;
        public const string URL = "ui://dko6z4f2nr5g4o";
        /// <summary>
        /// Last result of the red-dot check registered in SetData; false until that check first
        /// runs.
        /// </summary>
        public bool RedDotFlag = false;

        public static UIHeroItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIHeroItem).Namespace);
            return (UIHeroItem)UIPackage.CreateObject("hero", "HeroItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller 1, not 0; the button's own controller is looked up by the name "button"
            // in SetData.
            heroState = GetControllerAt(1);
            heroIcon = (FairyGUI.GLabel)GetChildAt(0);
            redDotPos = (FairyGUI.GGraph)GetChildAt(2);
        }

        /// <summary>
        /// Set only by SetData. HeroId and FragmentId stay 0 unless an owned hero or a fragment was
        /// passed.
        /// </summary>
        public string Hid { get; private set; }
        public int FragmentId { get; private set; }
        public int HeroId { get; private set; }

        /// <summary>
        /// False until the first SetData finishes, so the one-time setup runs once even when
        /// SetData is called again with other data.
        /// </summary>
        bool _init = false;
        public void SetData(config.Hero configHero, nornera.proto.Hero dataHero, nornera.proto.HeroFragment fragment)
        {
            Hid = configHero.Id;
            title = configHero.Name;
            // Every call starts from "none" and zeroed ids, so values from an earlier hero do not
            // carry over.
            heroState.SetSelectedPage("none");
            HeroId = 0;
            FragmentId = 0;
            var userRole = global::data.Data.Inst.UserRole;

            // "captured" and "died" apply only when this hero is the player's leader; any other
            // leader state leaves "none".
            if (userRole.leader == configHero.Id)
            {
                if (userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_KILL_WAIT
                    || userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_ESCAPE_WAIT
                    || userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_COULD_KILL
                    || userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_POISONING)
                {
                    heroState.SetSelectedPage("captured");
                }
                else if (userRole.leaderState == nornera.proto.UserRole.LeaderState.LEADER_STATE_KILLED)
                {
                    heroState.SetSelectedPage("died");
                }
            }

            // Expedition is shown only when no leader page was chosen. A leader in
            // LEADER_STATE_POISONING whose hero is on expedition therefore shows "captured".
            if (dataHero != null && dataHero.state == nornera.proto.Hero.HeroState.STATE_EXPEDITION && heroState.selectedPage.Equals("none"))
            {
                heroState.SetSelectedPage("expedition");
            }

            var heroIconCom = heroIcon as UIHeroIcon96;
            heroIconCom.HaveState = "hero";
            if (dataHero != null)
            {
                HeroId = dataHero.id;
                heroIconCom.InitWithHero(dataHero);
                if (!_init)
                {
                    heroIconCom.SetIconAlpha(0f);
                }
            }
            else if (fragment != null)
            {
                heroIconCom.InitWithFragment(fragment);
                FragmentId = fragment.id;
                if (!_init)
                {
                    heroIconCom.SetIconAlpha(0f);
                }
            }
            else
            {
                heroIconCom.InitWithHidNoFragment(configHero.Id);
                if (!_init)
                {
                    heroIconCom.SetIconAlpha(0f);
                }
            }

            manager.UIManager.Inst.RedDot(redDotPos, () =>
            {
                if (dataHero != null)
                {
                    // For an owned hero, the needed fragment count comes from the sub-star entry
                    // for its current star. For example, subStar 2 with list[2].FragmentNum 30 and
                    // 35 fragments lights the dot unless the star is full. An out-of-range subStar
                    // leaves the need at 0, so any non-null fragment then qualifies.
                    var list = HeroCommon.Inst.HeroUpSubStarByStar(dataHero.hid, dataHero.star);
                    var fragmentNum = 0;
                    if (dataHero.subStar >= 0 && dataHero.subStar < list.Count)
                    {
                        var subStarConfig = list[dataHero.subStar];
                        fragmentNum = subStarConfig.FragmentNum;
                    }
                    RedDotFlag = !HeroCommon.Inst.HeroStarIsFull(configHero.Id) && (fragment != null && fragment.number >= fragmentNum);
                    return RedDotFlag;
                }
                else if (fragment != null && fragment.number >= config.Config.Inst.Constants.SummonNeedFragmentNum)
                {
                    RedDotFlag = true;
                    return true;
                }
                RedDotFlag = false;
                return false;

            }, UIRedDot.RedDotType.NORMAL);


            if (!_init)
            {
                // Attached only once, and onChanged.Set replaces any earlier handler. On each
                // change, the icon's highlight child becomes visible exactly when the button
                // controller is on its "down" page.
                GetController("button").onChanged.Set(() =>
                {
                    heroIconCom.GetChild("highLight").visible =
                    this.GetController("button").selectedPage.Equals("down");
                });
            }
            _init = true;
        }
    }
}
