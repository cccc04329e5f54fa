/*
 * Maps a troop task, given as an enum or as its name, to an icon in the TroopsTask folder. Attacks
 * on cities, barbarians and vortexes share the attack-city icon, and occupying a union castle or
 * temple shares "task_occupy"; other tasks use their own name.
 */
using UnityEngine;
using FairyGUI;
using nornera.proto;

namespace UI
{
    public class UITroopsTaskIcon : GLabel
    {
        public UITroopsTaskIcon() { }

        public void InitWithTask(Troops.TroopTask task)
        {
            
            if(task == Troops.TroopTask.TASK_ATTACK_CITY || 
               task == Troops.TroopTask.TASK_ATTACK_BARBARIAN || 
               task == Troops.TroopTask.TASK_ATTACK_VORTEX)
            {
                // The lowercased member name, "task_attack_city", is the icon name.
                this.icon = UIUitls.IconPath("TroopsTask", Troops.TroopTask.TASK_ATTACK_CITY.ToString().ToLower());
            }
            else if (task == Troops.TroopTask.TASK_OCCUPY_UNION_CASTLE || task == Troops.TroopTask.TASK_OCCUPY_TEMPLE)
            {
                this.icon = UIUitls.IconPath("TroopsTask", "task_occupy");
            }
            else
            {
                // Other tasks use their lowercased name, so TASK_X loads "task_x".
                this.icon = UIUitls.IconPath("TroopsTask", task.ToString().ToLower());
            }
            
        }

        public void InitWithTask(string task)
        {
            // Matching is exact and case sensitive against the enum member names.
            if (task == Troops.TroopTask.TASK_ATTACK_CITY.ToString() ||
               task == Troops.TroopTask.TASK_ATTACK_BARBARIAN.ToString()||
               task == Troops.TroopTask.TASK_ATTACK_VORTEX.ToString())
            {
                this.icon = UIUitls.IconPath("TroopsTask", Troops.TroopTask.TASK_ATTACK_CITY.ToString().ToLower());
            }
            else if (task == Troops.TroopTask.TASK_OCCUPY_UNION_CASTLE.ToString() || 
                    task == Troops.TroopTask.TASK_OCCUPY_TEMPLE.ToString())
            {
                this.icon = UIUitls.IconPath("TroopsTask", "task_occupy");
            }
            else
            {
                // Unlike the enum overload, the string is used as given, without lowercasing.
                this.icon = UIUitls.IconPath("TroopsTask", task);
            }
        }
    }
}
