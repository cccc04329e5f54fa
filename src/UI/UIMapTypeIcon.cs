/*
 * Builds a MapTypes icon name from the lowercased enum name, adding "-" and the configId when one
 * is given, so a member named X with configId "5" gives "x-5".
 */
using UnityEngine;
using FairyGUI;
using data;

namespace UI
{
    public class UIMapTypeIcon : GLabel
    {
        public UIMapTypeIcon() { }

        public void InitWithMap(MAP_TYPE mapType, string configId = null)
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
