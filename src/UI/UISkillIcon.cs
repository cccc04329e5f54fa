/*
 * Skill icon label whose bool properties drive the attrShow and lock controllers through the page
 * names "true" and "false".
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI
{
    public class UISkillIcon : GLabel
    {
        public UISkillIcon() : base()
        {
        }

        public bool AttrShow
        {
            set
            {
                GetController("attrShow").selectedPage = value.ToString().ToLower();
            }
        }

        public bool Lock
        {
            get
            {
                // The getter reads the icon child's grayed flag, not the lock controller that the
                // setter changes.
                return GetChild("icon").grayed;
            }
            set
            {
                GetController("lock").selectedPage = value.ToString().ToLower();
            }
        }

        public void InitWithSid(string sid)
        {
            config.Skill skill = config.Config.Inst.SkillHash[sid];
            // Only this Init also sets the attribute badge, from the skill config's Type.
            icon = UIUitls.IconPath("Skills", sid);
            (GetChild("attrIcon") as UIHeroAttrIcon).Attr = skill.Type;
        }

        public void InitWithSimpleSid(string sid)
        {
            icon = UIUitls.IconPath("Skills", sid);
        }

        public void InitWithDragonTalent(string tid)
        {
            icon = UIUitls.IconPath("DragonTalents", tid);
        }
    }
}
