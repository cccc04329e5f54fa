/*
 * Builds a MapTypes icon name for a troop target from the lowercased enum name, adding "-" and the
 * configId when one is given, so a member named X with configId "7" gives "x-7".
 */
using UnityEngine;
using FairyGUI;
using data;

namespace UI
{
    public class UITroopsTargetIcon : GLabel
    {
        public UITroopsTargetIcon() { }

        public void InitWithTarget(MAP_TYPE mapType, string configId = null)
        {
            if(string.IsNullOrEmpty(configId))
            {
                this.icon = UIUitls.IconPath("MapTypes", mapType.ToString().ToLower());
            }
            else
            {
                this.icon = UIUitls.IconPath("MapTypes", mapType.ToString().ToLower() + "-" + configId);
            }
        }
    }
}
