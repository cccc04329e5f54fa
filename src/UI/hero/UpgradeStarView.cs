/*
 * Shows the result of raising a hero's star. It plays a one-shot effect on open, lists four
 * attributes as a count plus a gain, and shows a skill with a looping effect when the current star
 * unlocks one. BeforeData resolves the hid from heroId, and SetData computes the numbers and may
 * set unlockSkillId. The skill icon click and OnClose both read that id, so they only act on a
 * skill after SetData has found one.
 */
using data;
using FairyGUI;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;

using UnityEngine.Internal;

namespace UI.hero {
    public class UpgradeStarView : BaseView<UIUpgradeStar> {
        private int _heroId;
        private string _hid;
        /// <summary>
        /// Stays empty unless SetData finds a skill unlocked at the current star; OnClose checks it
        /// before notifying the detail view.
        /// </summary>
        private string unlockSkillId = string.Empty;
        public UpgradeStarView() : base() {

        }

        protected override UIUpgradeStar InitUI() {
            return UIUpgradeStar.CreateInstance();
        }

        protected override void Handle() {

            UI.skillIcon.onClick.Set(delegate (EventContext context) {
                UISkillPopup popup = UISkillPopup.CreateInstance();
                UISkillIcon item = (UISkillIcon)context.sender;
                // The popup shows unlockSkillId rather than an id taken from the clicked icon,
                // with the last argument fixed at 0.
                popup.InitWithSkill(_hid, unlockSkillId, 0);
                PopupV(popup, item);
            });
        }

		protected override void BeforeData() {
			_heroId = ViewParam.GetInt("heroId");
			var hero = data.Data.Inst.HeroById(_heroId);
			if (hero != null) {
				_hid = hero.hid;
			}
		}

        protected override void SetData() {
            var hero = data.Data.Inst.HeroById(_heroId);

            UIHeroIcon heroIcon = UI.heroIcon as UIHeroIcon;
            heroIcon.InitWithHero(hero, string.Empty);
            heroIcon.AttrShow = false;

            // The total uses QUALITY_WHITE for every hero. startTenAddon is taken at hero.star - 1
            // and curStarAddon with -1, -1, and their difference is the gain shown after each plus
            // sign.
            Params finalHeroAttrParams = HeroCommon.Inst.HeroTotalAttrParams(hero.hid, nornera.proto.Hero.HeroQuality.QUALITY_WHITE);
            Params startTenAddon = HeroCommon.Inst.HeroFullStarAttrAddon(hero.hid, hero.star - 1);
            Params curStarAddon = HeroCommon.Inst.HeroCurStarAddon(hero.hid, -1, -1);

            (UI.developIcon as UIHeroAttrIcon).Attr = "develop";

            // Gain = curStarAddon - startTenAddon, and count = total - gain. For example, a total
            // of 500 with addons of 120 and 80 gives a gain of 40, a count label of 460 and "+40".
            // Both values are rounded to the nearest int.
            float starTenDevelop = curStarAddon.GetFloat("develop") - startTenAddon.GetFloat("develop");
            float lastDevelop = finalHeroAttrParams.GetFloat("develop") - starTenDevelop;

            UIUitls.Set(UI.developCountLabel, Mathf.RoundToInt(lastDevelop));
            UIUitls.Set(UI.developAddonLabel, "+" + GameUtils.FormatThousandNumber(Mathf.RoundToInt(starTenDevelop)));

            (UI.assistIcon as UIHeroAttrIcon).Attr = "assist";

            float starTenAssist = curStarAddon.GetFloat("assist") - startTenAddon.GetFloat("assist");
            float lastAssist = finalHeroAttrParams.GetFloat("assist") - starTenAssist;

            UIUitls.Set(UI.assistCountLabel, Mathf.RoundToInt(lastAssist));
            UIUitls.Set(UI.assistAddonLabel, "+" + GameUtils.FormatThousandNumber(Mathf.RoundToInt(starTenAssist)));

            (UI.militaryIcon as UIHeroAttrIcon).Attr = "military";

            float starTenMilitary = curStarAddon.GetFloat("military") - startTenAddon.GetFloat("military");
            float lastMilitary = finalHeroAttrParams.GetFloat("military") - starTenMilitary;

            UIUitls.Set(UI.militaryCountLabel, Mathf.RoundToInt(lastMilitary));
            UIUitls.Set(UI.militaryAddonLabel, "+" + GameUtils.FormatThousandNumber(Mathf.RoundToInt(starTenMilitary)));

            (UI.leadIcon as UIHeroAttrIcon).Attr = "leaderShip";

            float starTenLead = curStarAddon.GetFloat("leadership") - startTenAddon.GetFloat("leadership");
            float lastLead = finalHeroAttrParams.GetFloat("leadership") - starTenLead;

            UIUitls.Set(UI.leadCountLabel, Mathf.RoundToInt(lastLead));
            UIUitls.Set(UI.leadAddonLabel, "+" + GameUtils.FormatThousandNumber(Mathf.RoundToInt(starTenLead)));

            int unlockIndex = -1;
            var ulockList = config.Config.Inst.SkillUnlockList.Array;
            // There is no break, so if several entries have UnlockStar equal to hero.star, the
            // last index wins; no match leaves -1.
            for (int i = 0; i < ulockList.Count; ++i) {
                if (hero.star == ulockList[i].UnlockStar) {
                    // i : 0 1 2 3
                    // skill index : 1 2 3 4
                    unlockIndex = i;
                }
            }

            List<string> skillIds;
            config.Config.Inst.heroSkillsDict.TryGetValue(hero.hid, out skillIds);

            // The unlock page shows only when a matching entry exists, subStar is 0, the hero has
            // a skill list and that list has an entry at unlockIndex + 1. Otherwise the page is
            // set to none and unlockSkillId keeps whatever value it had.
            if (unlockIndex > -1 && hero.subStar == 0 && skillIds != null && (unlockIndex + 1) < skillIds.Count) {
                UI.stateShow.SetSelectedPage("unlockSkill");
                unlockSkillId = skillIds[unlockIndex + 1];
                UISkillIcon skillIcon = UI.skillIcon as UISkillIcon;
                skillIcon.InitWithSid(unlockSkillId);
                skillIcon.AttrShow = false;

                UI.skillHolder.visible = true;

                // The skill effect is added only on this branch; a null wrapper leaves the holder
                // visible with no animation.
                GoWrapper wrapper2 = SpineManager.Inst.AddSpine2UI(UI.skillHolder, "Spines/LevelUpgrade/Hero", 96f * Vector3.one, new Vector3(36, -36, 1000f));
                if (wrapper2 != null) {
                    SkeletonAnimation skeletonAnimation2 = wrapper2.wrapTarget.GetComponent<SkeletonAnimation>();
                    Spine.AnimationState state2 = skeletonAnimation2.AnimationState;
                    state2.ClearTracks();
                    state2.SetAnimation(0, "jinengjiesuoxunhuan", true);
                }
            } else {
                UI.stateShow.SetSelectedPage("none");
            }
        }

        public override void BeforeOpen() {
            base.BeforeOpen();
            // The effect is added on each open. Its animation does not loop, and its Complete
            // handler hides the holder and deactivates the wrapped object.
            GoWrapper wrapper = SpineManager.Inst.AddSpine2UI(UI.effectHolder, "Spines/LevelUpgrade/Hero",  98f * Vector3.one, new Vector3(150,-286, 1000f));
            if (wrapper != null) {
                UI.effectHolder.visible = true;
                SkeletonAnimation skeletonAnimation = wrapper.wrapTarget.GetComponent<SkeletonAnimation>();
                Spine.AnimationState state = skeletonAnimation.AnimationState;
                state.ClearTracks();
                state.SetAnimation(0, "yingxiongshengjie", false);
                state.Complete += delegate (TrackEntry trackEntry) {
                    UI.effectHolder.visible = false;
                    wrapper.wrapTarget.SetActive(false);
                };
            }
        }

        public override void OnClose() {

            // Only when a skill was unlocked, and only if the current view is a HeroDetailView, is
            // the unlock effect handed over, before the base close runs.
            if (!string.IsNullOrEmpty(unlockSkillId)) {
                var heroView = UIManager.GetCurrentView<HeroDetailView>();
                if (heroView != null) {
                    heroView.PlaySkillUnlockEffect(unlockSkillId);
                }
            }

            base.OnClose();
        }
    }
}
