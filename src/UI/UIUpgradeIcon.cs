/*
 * Shows the icon for an upgrade: named upgrades use their own icon and soldiers use the icon of
 * their type, while armor and technology get the fixed "forge" and "research" icons whatever id is
 * passed.
 */
using UnityEngine;
using FairyGUI;
using config;

namespace UI
{
    public class UIUpgradeIcon : GLabel
    {
        public UIUpgradeIcon() { }

        public void InitWithUpgrades(string upgrade)
        {
            this.icon = UIUitls.IconPath("Upgrades", upgrade);
        }

        public void InitWithSoldier(string sid)
        {
            config.Soldier soldier = config.Config.Inst.SoldierHash[sid];

            this.icon = UIUitls.IconPath("Soldiers", soldier.Type);
        }

        public void InitWithArmor(string aid)
        {
            this.icon = UIUitls.IconPath("Upgrades", "forge");
        }

        public void InitWithTech(string tid)
        {
            this.icon = UIUitls.IconPath("Upgrades", "research");
        }
    }
}
