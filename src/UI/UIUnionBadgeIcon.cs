/*
 * Union badge made of a background shape with a colored totem drawn on top. The shape and totem
 * can be set together from a flag string or one at a time, and whenever either changes,
 * _adjustTotemPos shifts the totem vertically for the shape and totem pairs listed in
 * backTotemOffsetYDict. ConstructFromXML must run first, since it caches the totem loader, its
 * starting y and the offset table.
 */
using UnityEngine;
using FairyGUI;
using nornera.proto;
using System.Collections.Generic;

namespace UI
{
    public class UIUnionBadgeIcon : GLabel
    {
        string shapeId;
        string totemId;

        GLoader totem;
        /// <summary>
        /// Totem y as laid out; every adjustment starts from it, so offsets never add up across
        /// calls.
        /// </summary>
        float totemInitY;
        /// <summary>
        /// Vertical totem offsets keyed by shape id, then by totem id, measured for a badge 170
        /// wide.
        /// </summary>
        Dictionary<string, Dictionary<string,float>> backTotemOffsetYDict;

        public UIUnionBadgeIcon() { }

        public override void ConstructFromXML(FairyGUI.Utils.XML cxml)
        {
            base.ConstructFromXML(cxml);
            totem = this.GetChild("totem").asLoader;
            totemInitY = totem.y;
            backTotemOffsetYDict = new Dictionary<string, Dictionary<string, float>>()
            {
                {
                    "27000001",
                    new Dictionary<string, float>()
                    {
                        {"29000004",-6},
                        {"29000005",-6},
                        {"29000006",-6},
                        {"29000003",-3},
                        {"29000011",-3}
                    }
                },
                {
                    "27000003",
                    new Dictionary<string, float>()
                    {
                        {"29000004",-6},
                        {"29000005",-6},
                        {"29000006",-6}
                    }
                },
            };
        }

        public void InitWithUnionInfo(UnionInfo unionInfo)
        {
            InitWithFlag(unionInfo.flag);
        }
        public void InitMyUnion()
        {
            InitWithFlag(global::data.Data.Inst.Union.flag);
        }

        public void InitBadgeShape(string shapeId)
        {
            this.shapeId = shapeId;
            this.icon = UIUitls.IconPath("UnionBadgeBacks", shapeId);
            _adjustTotemPos();
        }
        public void InitBadgeTotem(string totemId)
        {
            this.totemId = totemId;
            totem.url = UIUitls.IconPath("UnionBadgeTotems", "w-" + totemId);
            _adjustTotemPos();
        }
        public void InitBadgeColor(string colorId)
        {
            // Color changes do not move the totem.
            totem.color = UICommon.Inst.GetColorByVaule(colorId);
        }
        public void InitWithFlag(string flag)
        {
            if (flag != null)
            {
                // The flag holds shape, totem and color ids separated by commas; any other count
                // of parts, or a null flag, leaves the badge unchanged.
                string[] flagArr = flag.Split(',');
                if (flagArr.Length == 3)
                {
                    shapeId = flagArr[0];
                    totemId = flagArr[1];
                    this.icon = UIUitls.IconPath("UnionBadgeBacks", flagArr[0]);
                    totem.url = UIUitls.IconPath("UnionBadgeTotems", "w-" + flagArr[1]);
                    totem.color = UICommon.Inst.GetColorByVaule(flagArr[2]);
                    _adjustTotemPos();
                }
            }
        }

        void _adjustTotemPos()
        {
            totem.y = totemInitY;
            Dictionary<string, float> d;
            if (shapeId != null && backTotemOffsetYDict.TryGetValue(shapeId, out d))
            {
                float offset = 0f;
                if (totemId != null && d.TryGetValue(totemId, out offset))
                {
                    // Scales the offset to the badge width: shape "27000001" with totem "29000004"
                    // at width 85 gives -6 * 85 / 170 = -3, so the totem sits 3 units higher.
                    totem.y = totemInitY + offset * this.width / 170f;
                }
            }
        }
    }
}
