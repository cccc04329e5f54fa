/*
 * Label that shows one building requirement. The requirement can be a basic resource, a
 * prerequisite building, queue or technology glyph, a goods item, or a troop task.
 */
namespace UI {
	using System;
	using FairyGUI;

	public class UIBuildNeedIcon : GLabel
	{
		public UIBuildNeedIcon() {}

		public void InitWithResource(string rid)
		{
			this.icon = UIUitls.IconPath("BasicResources", rid);
		}

		public void InitWithPreBuilding()
		{
			this.icon = UIUitls.IconPath("BuildNeeds", "icon_building");
		}

		public void InitWithPreQueue()
		{
			this.icon = UIUitls.IconPath("BuildNeeds", "icon_queue");
		}

		public void InitWithPreGoods(string gid)
		{
			var goodsCfg = config.Config.Inst.GoodsHash[gid];
			// A non-empty configured goods icon replaces the goods id as the file name.
			var path = string.IsNullOrEmpty(goodsCfg.Icon) ? gid : goodsCfg.Icon;
			this.icon = UIUitls.IconPath("Goods", path);
		}

		public void InitWithPreTechnology()
		{
			this.icon = UIUitls.IconPath("BuildNeeds", "icon_technology");
		}


		public void InitWithTroopsTask(nornera.proto.Troops.TroopTask task)
		{
            // All three attack tasks share one image, and both occupy tasks share task_occupy. Any
            // other task uses its enum name lowercased.
            if (task == nornera.proto.Troops.TroopTask.TASK_ATTACK_CITY 
                || task == nornera.proto.Troops.TroopTask.TASK_ATTACK_BARBARIAN
                || task == nornera.proto.Troops.TroopTask.TASK_ATTACK_VORTEX)
            {
                // The shared image name is the attack-city enum name lowercased, task_attack_city.
                this.icon	= UIUitls.IconPath("TroopsTask", nornera.proto.Troops.TroopTask.TASK_ATTACK_CITY.ToString().ToLower());
			}else if (task == nornera.proto.Troops.TroopTask.TASK_OCCUPY_UNION_CASTLE
                || task == nornera.proto.Troops.TroopTask.TASK_OCCUPY_TEMPLE)
			{
				this.icon = UIUitls.IconPath("TroopsTask", "task_occupy");
			}
			else
			{
				this.icon	= UIUitls.IconPath("TroopsTask", task.ToString().ToLower());
			}
        }

        public void InitWithTask(string task)
        {
            // String form of the same mapping, matched exactly against the enum names. For
            // example, "TASK_ATTACK_VORTEX" gives task_attack_city. An unmatched string is used as
            // given, without lowercasing.
            if (task == nornera.proto.Troops.TroopTask.TASK_ATTACK_CITY.ToString()
                || task == nornera.proto.Troops.TroopTask.TASK_ATTACK_BARBARIAN.ToString()
                || task == nornera.proto.Troops.TroopTask.TASK_ATTACK_VORTEX.ToString())
            {
                this.icon = UIUitls.IconPath("TroopsTask", nornera.proto.Troops.TroopTask.TASK_ATTACK_CITY.ToString().ToLower());
            }
            else if (task == nornera.proto.Troops.TroopTask.TASK_OCCUPY_UNION_CASTLE.ToString()
                || task == nornera.proto.Troops.TroopTask.TASK_OCCUPY_TEMPLE.ToString())
            {
                this.icon = UIUitls.IconPath("TroopsTask", "task_occupy");
            }
            else
            {
                this.icon = UIUitls.IconPath("TroopsTask", task);
            }
        }
    }
}
