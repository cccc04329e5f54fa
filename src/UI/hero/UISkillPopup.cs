/*
 * Binds the skill popup and fills it in InitWithSkill. The icon and name come from the skill
 * config, and the description is formatted with the hero's skill effect. It also builds a row of
 * star images for the unlock requirement and a hint from the skill type.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using System;
using config;
using manager;

namespace UI.hero
{
    // Constructed by FairyGUI Editor.
    public class UISkillPopup : GComponent
    {
        public FairyGUI.GLabel skillIcon;
        public FairyGUI.GTextField skillName;
        public FairyGUI.GRichTextField lockText;
        public FairyGUI.GTextField skillDesc;
        public FairyGUI.GTextField tipLabel;
        public const string URL = "ui://dko6z4f2igio1u";
        public static UISkillPopup CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UISkillPopup).Namespace);
            return (UISkillPopup)UIPackage.CreateObject("hero", "SkillPopup");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            skillIcon = (FairyGUI.GLabel)GetChildAt(0);
            skillName = (FairyGUI.GTextField)GetChildAt(1);
            lockText = (FairyGUI.GRichTextField)GetChildAt(2);
            skillDesc = (FairyGUI.GTextField)GetChildAt(3);
            tipLabel = (FairyGUI.GTextField)GetChildAt(5);
        }

        /// <summary>
        /// unlockStar defaults to 0, which hides the lock text.
        /// </summary>
        public void InitWithSkill(string hid, string sid, int unlockStar = 0)
        {
            var skill = Config.Inst.SkillHash[sid];
            (skillIcon as UISkillIcon).InitWithSid(sid);

            skillName.Set(skill.Name);

            var effect = HeroCommon.Inst.HeroSkillEffect(hid, sid);

            if (!string.IsNullOrEmpty(skill.Description))
            {
                // Description takes priority over Buffs. It is a format string whose {0} receives
                // the effect as "N2": two decimals with group separators in the current culture,
                // e.g. 1234.5 becomes "1,234.50" in en-US.
                skillDesc.Set(string.Format(skill.Description, effect.ToString("N2")));
            }
            else if (!string.IsNullOrEmpty(skill.Buffs))
            {
                var str = "";
                // Buffs is a comma-separated list of buff ids. Ids missing from UserBuffHash leave
                // buff null and are skipped, and each found buff adds its own description with the
                // same effect. TrimEnd drops the trailing comma, so "a,b" with b unknown yields
                // only a's text.
                var buffs = skill.Buffs.Split(',');
                foreach (var buffSid in buffs)
                {
                    UserBuff buff;
                    Config.Inst.UserBuffHash.Dict.TryGetValue(buffSid, out buff);
                    if (buff != null)
                    {
                        str += string.Format(buff.DescriptionWithPlaceholder, effect.ToString("N2")) + ",";
                    }
                }

                str = str.TrimEnd(',');
                skillDesc.Set(str);
            }

            lockText.visible = unlockStar > 0;
            var starPositionStr = "";
            // One star image tag is added per required star at 70% size, e.g. 3 stars give three
            // tags. With 0 stars, the locale text still receives an empty string while hidden.
            for (var i = 0; i < unlockStar; i++)
            {
                var starUrl = UIPackage.GetItemURL("common", "icon_star");
                starPositionStr += string.Format("<img src={0} width='70%' height='70%'/>", starUrl);
            }
            lockText.Set(Locale.Text(LocaleKey.HeroDetail_skillUnlock,starPositionStr));

            var typeStr = HeroCommon.Inst.TranslatedSpeciality(skill.Type);
            tipLabel.Set(Locale.Text(LocaleKey.HeroDetail_skillStrong, typeStr));
        }
    }
}
