/*
 * Shows a read-only card for one hero described only by view parameters, not by an owned hero
 * record. BeforeData copies hid, level, star and subStar out of ViewParam, and SetData then draws
 * the icon, the name, three attribute values and the skills allowed at that star count. Nothing is
 * drawn when the hid is absent from HeroHash.
 */
using data;
using UnityEngine;
using UnityEngine.Internal;
using System.Collections.Generic;

namespace UI.hero {
    public class HeroInfoView : BaseView<UIHeroInfo> {
        private string _hid;
        private int _level;
        private int _star;
        private int _subStar;

        public HeroInfoView() : base() {

        }

        protected override UIHeroInfo InitUI() {
            return UIHeroInfo.CreateInstance();
        }

        protected override void BeforeData() {
            _hid = ViewParam.GetString("hid");
            _level = ViewParam.GetInt("level");
            _star = ViewParam.GetInt("star");
            _subStar = ViewParam.GetInt("subStar");
        }

        public override BackgroundOption Background() {
            return BackgroundOption.NONE;
        }

        protected override void SetData() {
            if (config.Config.Inst.HeroHash.Contains(_hid)) {
                var hero = config.Config.Inst.HeroHash[_hid];
                (UI.heroIcon as UIHeroIcon).InitWithDesignedHero(_hid, _level, _star, string.Empty);
                UIUitls.Set(UI.nameLabel, hero.Name);
                var heroAttrParams = HeroCommon.Inst.GetHeroAttrParams(_hid, _level, _star, _subStar);

                UI.developAttr.SetAttrValue("develop", heroAttrParams.GetFloat("develop"));
                UI.assistAttr.SetAttrValue("assist", heroAttrParams.GetFloat("assist"));
                UI.battleAttr.SetAttrValue("military", heroAttrParams.GetFloat("military"));

                // Returns earlier skill icons to the pool, so a repeat SetData does not stack rows
                // on top of the old ones.
                UI.skillList.RemoveChildrenToPool();

                List<string> skillIds;
                config.Config.Inst.heroSkillsDict.TryGetValue(_hid, out skillIds);
                // A hid with no skill entry leaves skillIds null, and the skill list stays empty.
                if (skillIds != null) {
                    for (int i = 0; i < skillIds.Count; i++) {
                        
                        bool visible = true;
                        // Skill 0 is always shown, while skill i needs SkillUnlockList[i - 1]. For
                        // example, with _star 3, a skill whose entry has UnlockStar 4 is hidden,
                        // yet later skills are still checked one by one.
                        if (i > 0) {
                            var unlock = config.Config.Inst.SkillUnlockList[i - 1];
                            if (_star < unlock.UnlockStar) {
                                visible = false;
                            }
                        }

                        if (visible) {
                            UISkillIcon item = (UISkillIcon)UI.skillList.AddItemFromPool();
                            item.InitWithSid(skillIds[i]);
                            item.AttrShow = false;    
                        }
                    }
                }
            }
        }
    }
}
