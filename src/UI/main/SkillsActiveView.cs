/*
 * Lists every aura the config marks as active, keeps one selected, and shows that aura's
 * description. The activate button sends ACTIVE_DRAGON_AURA with the id of the dragon's own skill
 * record that matches the selected config aura, and sends nothing if the dragon lacks it. SetData
 * rebuilds the aura list from config each time it runs, and the view names DRAGON_SKILLS as its
 * data interest. TimeProgress hands each tick down to the rendered rows so each one can update its
 * time.
 */
using config;
using FairyGUI;
using System.Collections.Generic;
using System.Linq;

namespace UI.main
{
    /// <summary>
    /// Test window: the dragon's active auras with their lasting or cooldown time. A tap selects
    /// one and shows its description; the active button activates it if the dragon has it.
    /// </summary>
    public class SkillsActiveView : BaseView<UISkillsActive>
    {
        private List<DragonAura> auras;
        /// <summary>
        /// Index into auras. It starts at 0, and ShowSelected resets it to 0 whenever it falls
        /// outside a shorter list.
        /// </summary>
        private int selected;

        public SkillsActiveView()
        {
        }

        protected override UISkillsActive InitUI()
        {
            return UISkillsActive.CreateInstance();
        }

        protected override void BeforeData()
        {
            UIUitls.SetList(UI.skillsList, RenderSkillItem, OnClickSkill, false);
        }

        protected override void SetData()
        {
            // auras stays null until this first runs. ShowSelected and the button handler both
            // index it.
            auras = Config.Inst.DragonAuraHash.Values().Where(a => a.Type == DragonAura.TYPE_ACTIVE).ToList();
            UI.skillsList.numItems = auras.Count;
            ShowSelected();
        }

        protected override void Handle()
        {
            UI.activeButton.onClick.Set(() =>
            {
                // Also covers an empty list, where selected is 0 and Count is 0. A click then does
                // nothing.
                if (selected < auras.Count)
                {
                    // The lookup uses the config aura id, but the command carries skill.id, the
                    // dragon's own skill record id.
                    nornera.proto.DragonSkill skill = data.Data.Inst.DragonSkillBySid(auras[selected].Id);
                    if (skill != null)
                    {
                        Params @params = new Params();
                        @params.Add("auraId", skill.id);
                        SendCommand(CommandType.ACTIVE_DRAGON_AURA, @params);
                    }
                }
            });
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.DRAGON_SKILLS };
        }

        public override void TimeProgress()
        {
            // Only the rows currently in the list are ticked, each cast to UISkillsItem.
            for (int i = 0; i < UI.skillsList.numChildren; i++)
            {
                ((UISkillsItem)UI.skillsList.GetChildAt(i)).TimeProgress();
            }
        }

        private void ShowSelected()
        {
            // Example: selected is 3 and a rebuild leaves 2 auras, so selection falls back to the
            // first aura.
            if (selected >= auras.Count)
            {
                selected = 0;
            }
            if (auras.Count > 0)
            {
                UI.skillsList.selectedIndex = selected;
                UIUitls.Set(UI.descLabel, auras[selected].Description);
            }
            // Only an aura the dragon has learned can be activated.
            UI.activeButton.enabled = auras.Count > 0 && data.Data.Inst.DragonSkillBySid(auras[selected].Id) != null;
        }

        private void RenderSkillItem(int index, GObject obj)
        {
            ((UISkillsItem)obj).InitWithAura(auras[index]);
        }

        private void OnClickSkill(EventContext context)
        {
            // The clicked row's child index is taken as the aura index, the same index
            // RenderSkillItem used when drawing that row.
            selected = UI.skillsList.GetChildIndex((GObject)context.data);
            ShowSelected();
        }
    }
}
