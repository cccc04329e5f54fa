/*
 * Keeps the three parts of a union badge (shape, totem and color) and passes each change on to the
 * inner badge icon. SetBadge parses a comma-joined id in shape, totem, color order. BadgeId joins
 * the stored parts back together in that same order, so a parsed id round-trips. The separate
 * setters let one part change at a time while the others are kept.
 */
using FairyGUI;
using config;
using manager;
using System.Collections.Generic;

namespace UI.union
{
    public class UIUnionBadge : FairyGUI.GComponent
    {
        public FairyGUI.GLabel badge;

        public const string URL = "ui://ndxf9vu1tqbn59";

        /// <summary>
        /// These stay null until set, in which case BadgeId produces empty parts between the
        /// commas.
        /// </summary>
        string shapeId;
        string colorId;
        string totemId;

        public static UIUnionBadge CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUnionBadge).Namespace);
            return (UIUnionBadge)FairyGUI.UIPackage.CreateObject("union", "UnionBadge");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            badge = (FairyGUI.GLabel)GetChildAt(0);
        }

        /// <summary>
        /// Null when the bound child is not a UIUnionBadgeIcon; the setters then still store the
        /// ids but draw nothing.
        /// </summary>
        private UIUnionBadgeIcon Badge { get { return badge as UIUnionBadgeIcon; } }
        public string BadgeId
        {
            get
            {
                return GameUtils.FormatStr("{0},{1},{2}", shapeId, totemId, colorId);
            }
        }
        public void SetBadge(string badgeId)
        {
            string[] badgeIds = badgeId.Split(',');
            // Only an id with exactly three comma-separated parts is accepted; anything else
            // leaves the stored parts and the icon unchanged.
            if (badgeIds.Length == 3)
            {
                shapeId = badgeIds[0];
                totemId = badgeIds[1];
                colorId = badgeIds[2];
                if (Badge != null)
                {
                    Badge.InitWithFlag(badgeId);
                }
            }
        }
        public void SetShape(string shapeId)
        {
            this.shapeId = shapeId;
            if (Badge != null)
            {
                Badge.InitBadgeShape(shapeId);
            }
        }
        public void SetColor(string colorId)
        {
            this.colorId = colorId;
            if (Badge != null)
            {
                Badge.InitBadgeColor(colorId);
            }
        }
        public void SetTotem(string totemId)
        {
            this.totemId = totemId;
            if (Badge != null)
            {
                Badge.InitBadgeTotem(totemId);
            }
        }

        //获取联盟标识
        private string GetPartId(string key, int index)
        {
            // Returns the PartId at the given index from the flag list stored under key, or an
            // empty string when the key is absent or the index is not below the list's count.
            if (Config.Inst.UnionFlagHashList.Contains(key))
            {
                List<UnionFlag> flags = Config.Inst.UnionFlagHashList[key].Array;
                if (index < flags.Count)
                {
                    return flags[index].PartId;
                }
            }
            return string.Empty;
        }
    }
}
