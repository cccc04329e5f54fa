/*
 * Fills a skill popup for one hero. The title is the skill name from config, and the description
 * is filled with the skill's effect value computed from the hero's stats.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.mail
{
	public class UIHeroSkillPop : GLabel
	{
		public GTextField desc;
		public const string URL = "ui://8r791umbbm5iv3w";

		public static UIHeroSkillPop CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIHeroSkillPop).Namespace);
			return (UIHeroSkillPop)UIPackage.CreateObject("mail", "HeroSkillPop");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			desc = (GTextField)GetChildAt(1);
		}
        /// <summary>
        /// Description takes priority. Only when it is empty does the text come from the
        /// comma-separated Buffs list. When both are empty, desc keeps its earlier text.
        /// </summary>
        public void InitData(nornera.proto.BHero bh, string sid)
        {
            var skill = config.Config.Inst.SkillHash[sid];
            title = skill.Name + ":";
            var effect = HeroCommon.Inst.HeroSkillEffect(bh.hid, sid, (int)bh.quality, bh.level, bh.star, bh.subStar);

            if (!string.IsNullOrEmpty(skill.Description))
            {
                // The effect is formatted with two decimals and a leading space: 12.5 becomes "
                // 12.50".
                UIUitls.Set(desc, GameUtils.FormatStr(skill.Description, GameUtils.FormatStr(" {0:N2}", effect)));
            }
            else if (!string.IsNullOrEmpty(skill.Buffs))
            {
                var value = string.Empty;
                var buffList = skill.Buffs.Split(',');
                foreach(var t in buffList)
                {
                    config.UserBuff b;
                    // Buff ids not found in the hash give a null and are skipped. Each found buff
                    // adds its text and a comma, and the last comma is trimmed afterwards.
                    config.Config.Inst.UserBuffHash.Dict.TryGetValue(t, out b);
                    if(b != null)
                    {
                        value += GameUtils.FormatStr(b.DescriptionWithPlaceholder, GameUtils.FormatStr(" {0:N2}", effect)) + ",";
                    }
                }
                value = value.TrimEnd(',');
                UIUitls.Set(desc, value);
            }
        }
	}
}
