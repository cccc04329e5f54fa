/*
 * Lists every configured hero, owned or not, in a pooled FairyGUI list and opens the detail view
 * on click. BeforeData wires the renderer and click handler and builds the hid order once from
 * HeroHash, sorted by CustomHidCompare. SetData indexes the player's heroes and fragments by hid
 * and sets numItems, which makes the list call RenderHeroListItem for each row. ResortHeroList
 * repeats both steps and selects one hero, and ObjectForGuide lets the guide find a row by hid.
 */
using data;
using FairyGUI;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine.Internal;

namespace UI.hero {
    public class HeroView : BaseView<UIHero> {
        private Dictionary<string, nornera.proto.HeroFragment> fragmentDict;
        private Dictionary<string, nornera.proto.Hero> heroDict;
        /// <summary>
        /// Display order of hids, which each row index maps straight into, so it must be filled
        /// before numItems is set.
        /// </summary>
        private List<string> heroHashKeys;

        public HeroView() : base() {

        }
        protected override UIHero InitUI() {
            return UIHero.CreateInstance();
        }

        public override BackgroundOption Background() {
            return BackgroundOption.DIAMOND;
        }

        protected override void BeforeData() {
            UIUitls.SetList(UI.heroList, RenderHeroListItem, delegate (EventContext context) {
                var item = (UIHeroItem)context.data;
                Params paras = new Params();
                paras.Add("hid", item.Hid);
                // A HeroId above zero marks an owned hero. Otherwise a positive FragmentId is
                // passed instead, and with neither only hid is sent.
                if (item.HeroId > 0) {
                    paras["heroId"] = item.HeroId;
                    // While a guide runs, the type follows the guide step and is left unset when
                    // that step's upgrade is not available. Otherwise a red dot picks "star" and
                    // no red dot picks "level".
                    if (Guide.Inst.IsOpen) {
                        if (Guide.Inst.CurrentGuideId.Equals(GuideDataRepo.TRIG_GUIDE_HERO_UPGRADE_ID) && HeroCommon.Inst.HeroUpgradeAvailable(item.Hid)) {
                            paras["type"] = "level";
                        } else if (Guide.Inst.CurrentGuideId.Equals(GuideDataRepo.TRIG_GUIDE_HERO_UPGRADE_STAR_ID) && HeroCommon.Inst.HeroUpgradeStarAvailable(item.Hid)) {
                            paras["type"] = "star";
                        }
                    } else {
                        paras["type"] = item.RedDotFlag ? "star" : "level";
                    }
                } else if (item.FragmentId > 0) {
                    paras["fragmentId"] = item.FragmentId;
                }
                UIManager.OpenFull<HeroDetailView>(paras);
            }, false);

            heroHashKeys = new List<string>();

            foreach (string key in config.Config.Inst.HeroHash.Dict.Keys) {
                heroHashKeys.Add(key);
            }

            heroHashKeys.Sort(new CustomHidCompare());

        }

        protected override void SetData() {

            fragmentDict = new Dictionary<string, nornera.proto.HeroFragment>();
            heroDict = new Dictionary<string, nornera.proto.Hero>();

            foreach (var heroFragment in data.Data.Inst.HeroFragments) {
                // Only the first record per hid is kept, and later duplicates are skipped.
                if (!fragmentDict.ContainsKey(heroFragment.hid)) {
                    fragmentDict.Add(heroFragment.hid, heroFragment);
                }
            }

            foreach (var hero in data.Data.Inst.Heros) {
                if (!heroDict.ContainsKey(hero.hid)) {
                    heroDict.Add(hero.hid, hero);
                }
            }

            UI.heroList.numItems = heroHashKeys.Count;

        }

        public override void OnOpen() {
            __fadeAni(UI.heroList);
            base.OnOpen();
        }


        private void __fadeAni(GList list) {
            int i = 0;
            foreach (GObject child in list.GetChildren()) {
                var item = (UIHeroItem)child;
                var icon = item.heroIcon.GetChild("icon");
                // The delay cycles every four rows: i = 5 gives (1 / 6) * 2 ≈ 0.33, so the second
                // argument becomes about 1.68 instead of 1.35.
                float delay = ((i % 4) / 6f) * 2f;
                icon.alpha = 0;
                icon.DoTweenFade(1f, 1.35f + delay);
                i++;
            }
        }

        private void RenderHeroListItem(int index, GObject obj) {
            string hid = heroHashKeys[index];
            nornera.proto.HeroFragment fragment;
            fragmentDict.TryGetValue(hid, out fragment);
            nornera.proto.Hero hero;
            // Heroes the player lacks leave hero and fragment null, and both are passed on as they
            // are.
            heroDict.TryGetValue(hid, out hero);
            var item = (UIHeroItem)obj;
            item.SetData(config.Config.Inst.HeroHash[hid], hero, fragment);
        }

        /// <summary>
        /// Sorts again, rebuilds the lookups and rows, then selects the created row whose hid
        /// matches getHid. selIndex stays -1 when no row matches.
        /// </summary>
        public void ResortHeroList(string getHid) {

            heroHashKeys.Sort(new CustomHidCompare());
            SetData();

            int selIndex = -1;

            for (var i = 0; i < UI.heroList.GetChildren().Length; i++) {
                var child = UI.heroList.GetChildAt(i) as UIHeroItem;
                if (child.Hid.Equals(getHid)) {
                    selIndex = i;
                    break;
                }
            }

            UI.heroList.AddSelection(selIndex, true);
        }


        protected override DataType[] DataInterests() {
            return new DataType[] { DataType.HEROS, DataType.HERO_FRAGMENTS };
        }

        public override GObject ObjectForGuide(string id) {

            LogUtils.D("=========> find heroitem=" + id);
            // The id format is hid or hid->bool. bool.Parse throws on any text other than true or
            // false, ignoring case.
            var split = Regex.Split(id, "->", RegexOptions.IgnoreCase);
            string hid = split[0];

            // The findHid key returns the first created row whose hero can gain a star, after
            // scrolling it into view.
            if (hid.Equals("findHid")){
                for (var i = 0; i < UI.heroList.numChildren; i++) {
                    var child = (UIHeroItem)UI.heroList.GetChildAt(i);
                    if (HeroCommon.Inst.HeroUpgradeStarAvailable(child.Hid)) {
                        UI.heroList.ScrollToView(i);
                        return child;
                    }
                }
            }  else {

                bool scroll = true;
                if (split.Length > 1) {
                    scroll = bool.Parse(split[1]);
                }

                for (var i = 0; i < UI.heroList.numChildren; i++) {
                    var child = (UIHeroItem)UI.heroList.GetChildAt(i);
                    if (child.Hid == hid) {
                        // With ->false, the matching row is returned at once. With no suffix or
                        // ->true, it is returned only when HeroUpgradeAvailable holds; otherwise
                        // the search goes on and may end in null.
                        if (!scroll) {
                            UI.heroList.ScrollToView(i);
                            return child;
                        } else if (scroll && HeroCommon.Inst.HeroUpgradeAvailable(child.Hid)) {
                            UI.heroList.ScrollToView(i);
                            return child;
                        }
                    }
                }
            }

            LogUtils.D("=========> not find item");
            return null;
		}
	}
}
