/*
 * Shows one badge part to pick from: a shape from UnionBadgeBacks or a totem from
 * UnionBadgeTotems, named by the plain id.
 */
using UnityEngine;
using FairyGUI;

namespace UI
{
    public class UIUnionBadgeSelectIcon : GLabel
    {
        public UIUnionBadgeSelectIcon() { }

        public void InitWithBack(string backId)
        {
            this.icon = UIUitls.IconPath("UnionBadgeBacks", backId);
        }

        public void InitWithTotem(string totemId)
        {
            this.icon = UIUitls.IconPath("UnionBadgeTotems", totemId);
        }
    }
}
