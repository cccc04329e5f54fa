/*
 * Lays out a technology tree for one type id as a row of columns and lights its connector lines
 * according to each technology's level. BeforeData builds the layout once. It creates item widgets
 * and horizontal, vertical, corner and cross line pieces, and records which pieces belong to which
 * technology. SetData then reads the current levels and switches the "light" controllers of those
 * pieces on. The item list, the two horizontal-line dictionaries and the vertical-line conditions
 * are built during layout and only read afterwards. For that reason SetData, TimeProgress, PointTo
 * and PlayUpgradeEffect rely on BeforeData having run first.
 */
using UI.components;
using System.Collections.Generic;
using System;
using FairyGUI;
using UnityEngine;
using config;
using Spine.Unity;
using Spine;

namespace UI.technology
{
    public class TechnologyTreeView : BaseView<UITechnologyTree>
    {
        /// <summary>
        /// Layout constants. Columns are itemSize.x wide. Connectors run in a gap of lineGap to the
        /// left of each column, with the vertical segment at x = -lineGap/2. iconCenter is added to
        /// an item's y to get the row its horizontal lines sit on. lineThick is how much lines are
        /// shortened so corner pieces fill the ends.
        /// </summary>
        private Vector2 itemSize = new Vector2(134, 134);
        private float lineGap = 80;
        private float itemOffset = 14;
        private float iconCenter = 48 + 7;
        private float lineThick = 10;

        /// <summary>
        /// Layout state filled by _createTree. The dictionaries map a technology id to its incoming
        /// (left) and outgoing (right) horizontal line. The condition list ties each vertical line
        /// to the previous-column ids that must all be active to light it.
        /// </summary>
        private string _typeId;
        private List<UITechnologyItem> itemList;
        private Dictionary<string, UILineH> leftLineHDict;
        private Dictionary<string, UILineH> rightLineHDict;
        private List<LineVCondition> lineVConditions;

        private GoWrapper upgradeWrapper;
        private int sortingOrder;

        protected override UITechnologyTree InitUI()
        {
            return UITechnologyTree.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void BeforeData()
        {
            // These collections must be created before _createTree, which fills them, and before
            // SetData, which reads them.
            _typeId = ViewParam.GetString("typeId");
            itemList = new List<UITechnologyItem>();
            leftLineHDict = new Dictionary<string, UILineH>();
            rightLineHDict = new Dictionary<string, UILineH>();
            lineVConditions = new List<LineVCondition>();

            _createTree();
        }

        private struct TechItemPos
        {
            public string techId;
            public float y;
        }

        private struct VerticleLine
        {
            public float start;
            public float end;
        }

        /// <summary>
        /// Intervals that only touch also merge, because the test is strict. For example,
        /// [49.5,233] and [233,416.5] give [49.5,416.5], while [49.5,100] and [233,416.5] give
        /// false and an empty line.
        /// </summary>
        private bool _lineMerge(VerticleLine line1, VerticleLine line2, out VerticleLine mergedLine)
        {
            if (line1.end < line2.start || line1.start > line2.end)
            {
                mergedLine = new VerticleLine();
                return false;
            }
            else
            {
                mergedLine = new VerticleLine()
                {
                    start = Mathf.Min(line1.start, line2.start),
                    end = Mathf.Max(line1.end, line2.end)
                };
                return true;
            }
        }

        /// <summary>
        /// Sorts the caller's list in place by start, then folds each segment into the last merged
        /// one when they overlap. The result is disjoint segments in ascending order; an empty
        /// input gives an empty list.
        /// </summary>
        private List<VerticleLine> _mergeAllVerticleLines(List<VerticleLine> lines)
        {            
            List<VerticleLine> mergedLines = new List<VerticleLine>();
            if (lines.Count > 0)
            {
                lines.Sort((line1, line2) => line1.start.CompareTo(line2.start));
                mergedLines.Add(lines[0]);
                for (int i = 1; i < lines.Count; i++)
                {
                    VerticleLine mergedLine;
                    if (_lineMerge(mergedLines[mergedLines.Count - 1], lines[i], out mergedLine))
                    {
                        mergedLines[mergedLines.Count - 1] = mergedLine;
                    }
                    else
                    {
                        mergedLines.Add(lines[i]);
                    }
                }
            }
            return mergedLines;
        }

        /// <summary>
        /// Returns the first entry with a matching id, or a default entry whose techId is null when
        /// none matches; callers test techId to tell the two apart.
        /// </summary>
        private TechItemPos _findTechItemPos(string techId, List<TechItemPos> techItemPoses)
        {
            foreach (var pos in techItemPoses)
            {
                if (techId == pos.techId)
                {
                    return pos;
                }
            }
            return new TechItemPos();
        }

        /// <summary>
        /// Matches by y with an epsilon test. This works because the y values compared are copied
        /// from the same stored offsets rather than recomputed. It returns a default entry when
        /// nothing matches.
        /// </summary>
        private TechItemPos _findTechItemPos(float y, List<TechItemPos> techItemPoses)
        {
            foreach (var pos in techItemPoses)
            {
                if (Math.Abs(y - pos.y) < float.Epsilon)
                {
                    return pos;
                }
            }
            return new TechItemPos();
        }

        /// <summary>
        /// Builds one container per configured column, left to right. lastLinePoses carries the
        /// previous column's item positions, so connectors are always drawn in the current column's
        /// left gap, between it and the column before.
        /// </summary>
        private void _createTree()
        {
            var lines = Config.Inst.TechnologyLineHashList[_typeId];
            var lastLinePoses = new List<TechItemPos>();

            foreach (var line in lines.Array)
            {
                var container = new GComponent
                {
                    size = new Vector2(itemSize.x, UI.technologyList.height)
                };

                // An id of "0" is an empty slot: it gets no item but still takes a vertical slot,
                // so the other items keep their rows.
                var techIds = line.TechIds.Split(new char[] { ',' });

                // Spreads the slots evenly down the column height with equal gaps above, between
                // and below. For a height of 600 and three ids, hSep = (600 - 402) / 4 = 49.5,
                // giving y offsets 49.5, 233 and 416.5. If the items are taller than the column,
                // hSep becomes negative and items overlap.
                var hSep = (container.height - techIds.Length * itemSize.y) / (techIds.Length + 1);
                var offset = hSep;

                var linePoses = new List<TechItemPos>();
                var lineVList = new List<VerticleLine>();
                // Per-column connector rows. rightConnectList holds parent rows in the previous
                // column, leftConnectList holds rows of items here that have prerequisites, and
                // crossConnectList ends up holding rows that appear in both.
                var leftConnectList = new HashSet<float>();
                var rightConnectList = new HashSet<float>();
                var crossConnectList = new HashSet<float>();

                foreach (var techId in techIds)
                {
                    if (techId != "0")
                    {
                        var itemObj = UITechnologyItem.CreateInstance();
                        itemObj.y = offset;
                        itemObj.InitWithData(techId, _typeId);
                        container.AddChild(itemObj);
                        itemList.Add(itemObj);
                        linePoses.Add(new TechItemPos()
                        {
                            techId = techId,
                            y = offset
                        });
                    }

                    if (techId != "0" && lastLinePoses.Count > 0)
                    {
                        // 从第二列开始才有下面的代码
                        var extraParent = Config.Inst.TechnologyUpgradeHashList[techId][0].TechConds;
                        if (!string.IsNullOrEmpty(extraParent))
                        {
                            var parentIds = extraParent.Split(new char[]{','});
                            foreach (var pid in parentIds)
                            {
                                var pos = _findTechItemPos(pid, lastLinePoses);
                                if (!string.IsNullOrEmpty(pos.techId))
                                {
                                    rightConnectList.Add(pos.y);

                                    // A parent on the same row as its child needs no vertical
                                    // segment, only a straight horizontal run.
                                    if (Math.Abs(pos.y - offset) > float.Epsilon)
                                    {
                                        lineVList.Add(new VerticleLine()
                                        {
                                            start = Mathf.Min(pos.y, offset),
                                            end = Mathf.Max(pos.y, offset)
                                        });
                                    }
                                }
                            }
                            leftConnectList.Add(offset);
                            crossConnectList.Add(offset);
                        }
                    }

                    offset += hSep + itemSize.y;
                }

                UI.technologyList.AddChild(container);

                var mergedLines = _mergeAllVerticleLines(lineVList);
                // After this intersection, crossConnectList holds rows where a parent line arrives
                // and a child line leaves. At those rows the two horizontal pieces are drawn at
                // full length and meet at a cross-type piece. For example, a child at 233 with
                // parents at 49.5 and 233 leaves {233}.
                crossConnectList.IntersectWith(rightConnectList);

                foreach (var rightConnect in rightConnectList)
                {
                    // Outgoing stubs start at x = -(lineGap + itemOffset), which is inside the
                    // previous column's area. They are keyed by the parent id, so SetData lights
                    // them when the parent is active.
                    var lineH = _drawHorizonLine(container, -(lineGap + itemOffset), rightConnect, crossConnectList.Contains(rightConnect));
                    var pos = _findTechItemPos(rightConnect, lastLinePoses);
                    rightLineHDict[pos.techId] = lineH;
                }

                foreach (var leftConnect in leftConnectList)
                {
                    var hasCross = crossConnectList.Contains(leftConnect);
                    // A row without a cross starts lineThick further right and is drawn lineThick
                    // shorter. Either way its end stays at x = itemOffset, and the gap left at the
                    // vertical is filled by a corner piece.
                    var offsetX = hasCross ? 0 : lineThick;
                    var lineH = _drawHorizonLine(container, -lineGap / 2 + offsetX, leftConnect, crossConnectList.Contains(leftConnect));
                    var pos = _findTechItemPos(leftConnect, linePoses);
                    leftLineHDict[pos.techId] = lineH;
                }

                foreach (var vLine in mergedLines)
                {
                    // 处理垂直线
                    var lineV = UILineV.CreateInstance();
                    // The segment is trimmed by lineThick at both ends. For example, a segment
                    // from 49.5 to 233 starts at 49.5 + 55 + 10 and is scaled to 163.5 units, so
                    // the end pieces cover the remaining length.
                    lineV.position = new Vector2(-lineGap / 2, vLine.start + iconCenter + lineThick);
                    lineV.scaleY = (vLine.end - vLine.start - lineThick * 2) / lineV.height;
                    container.AddChild(lineV);

                    var preIds = new HashSet<string>();
                    var connects = new HashSet<GComponent>();
                    // Collects every previous-column id whose row lies on the segment, ends
                    // included. These are the technologies that must all be active before the
                    // segment lights.
                    foreach (var pos in lastLinePoses)
                    {
                        if (Math.Abs(pos.y - vLine.start) < float.Epsilon 
                            || Math.Abs(pos.y - vLine.end) < float.Epsilon)
                        {
                            preIds.Add(pos.techId);
                        }
                        else if (pos.y > vLine.start && pos.y < vLine.end)
                        {
                            preIds.Add(pos.techId);
                        }
                    }

                    // The piece type depends on where the row meets the segment: the top end, the
                    // bottom end or the middle. Rows handled here are removed from both lists so
                    // the corner loops below do not place a second piece there, and the removal
                    // also holds for any later segment in this column.
                    foreach (var y in crossConnectList)
                    {
                        GComponent cross = null;

                        if (Math.Abs(y - vLine.start) < float.Epsilon)
                        {
                            cross = UIConnectVDown.CreateInstance();
                        }
                        else if (Math.Abs(y - vLine.end) < float.Epsilon)
                        {
                            cross = UIConnectVUp.CreateInstance();
                        }
                        else if (y > vLine.start && y < vLine.end)
                        {
                            cross = UIConnectCross.CreateInstance();
                        }

                        if (cross != null)
                        {
                            _drawCross(cross, container, y);
                            connects.Add(cross);
                        }

                        rightConnectList.Remove(y);
                        leftConnectList.Remove(y);
                    }

                    foreach (var y in rightConnectList)
                    {
                        GComponent corner = null;

                        if (Math.Abs(y - vLine.start) < float.Epsilon)
                        {
                            corner = UICornerDown.CreateInstance();
                        }
                        else if (Math.Abs(y - vLine.end) < float.Epsilon)
                        {
                            corner = UICornerUp.CreateInstance();
                        }
                        else if (y > vLine.start && y < vLine.end)
                        {
                            corner = UIConnectH.CreateInstance();
                        }

                        if (corner != null)
                        {
                            // The "direction" controller, when the piece has one, is set to "left"
                            // here because parent lines join the segment from the left. The loop
                            // below uses "right" for child lines leaving toward this column's
                            // items.
                            var direct = corner.GetController("direction");
                            if (direct != null)
                            {
                                direct.selectedPage = "left";
                            }
                            _drawCross(corner, container, y);
                            connects.Add(corner);
                        }
                    }

                    foreach (var y in leftConnectList)
                    {
                        GComponent corner = null;

                        if (Math.Abs(y - vLine.start) < float.Epsilon)
                        {
                            corner = UICornerDown.CreateInstance();
                        }
                        else if (Math.Abs(y - vLine.end) < float.Epsilon)
                        {
                            corner = UICornerUp.CreateInstance();
                        }
                        else if (y > vLine.start && y < vLine.end)
                        {
                            corner = UIConnectH.CreateInstance();
                        }

                        if (corner != null)
                        {
                            var direct = corner.GetController("direction");
                            if (direct != null)
                            {
                                direct.selectedPage = "right";
                            }
                            _drawCross(corner, container, y);
                            connects.Add(corner);
                        }
                    }

                    lineVConditions.Add(new LineVCondition()
                    {
                        lineV = lineV,
                        preIds = preIds,
                        connects = connects
                    });
                }

                lastLinePoses = linePoses;
            }
        }

        /// <summary>
        /// both decides whether the line spans the full itemOffset + lineGap/2 (54 units) or is
        /// lineThick shorter (44). The y position is floored, presumably to sit on a whole pixel.
        /// </summary>
        private UILineH _drawHorizonLine(GComponent container, float x, float y, bool both)
        {
            var oringinalX = both ? 0 : lineThick;

            var line = UILineH.CreateInstance();
            line.position = new Vector2(x, y + iconCenter);
            line.y = Mathf.Floor(line.y);
            line.scaleX = (itemOffset + lineGap / 2 - oringinalX) / line.width;
            container.AddChild(line);

            return line;
        }

        /// <summary>
        /// Places a joint piece on the vertical line's x at the given row, floored like the
        /// horizontal lines so the pieces line up.
        /// </summary>
        private void _drawCross(GComponent cross, GComponent container, float y)
        {
            cross.position = new Vector2(-lineGap / 2, y + iconCenter);
            cross.y = Mathf.Floor(cross.y);
            container.AddChild(cross);
        }

        struct LineVCondition
        {
            public UILineV lineV;
            public HashSet<string> preIds;
            public HashSet<GComponent> connects;
        }

        /// <summary>
        /// Lines are lit only toward "on" and never switched back off, so any reset depends on the
        /// item and line widgets' own state. An active technology lights both its outgoing and
        /// incoming lines. An inactive one that is not grayed lights only its incoming line.
        /// </summary>
        protected override void SetData()
        {
            var activedTechs = new HashSet<string>();

            foreach (var item in itemList)
            {
                var level = AcademyCommon.Inst.GetTechnologyLevel(item.tId);
                item.InitUI(level);

                if (level > 0)
                {
                    activedTechs.Add(item.tId);

                    UILineH rightLine;
                    if (rightLineHDict.TryGetValue(item.tId, out rightLine))
                    {
                        rightLine.light.selectedPage = "on";
                    }

                    UILineH leftLine;
                    if (leftLineHDict.TryGetValue(item.tId, out leftLine))
                    {
                        leftLine.light.selectedPage = "on";
                    }
                }
                else
                {
                    UILineH leftLine;
                    if (!item.grayed && leftLineHDict.TryGetValue(item.tId, out leftLine))
                    {
                        leftLine.light.selectedPage = "on";
                    }
                }
            }

            foreach (var cond in lineVConditions)
            {
                // A vertical line lights only when every prerequisite on it is active. Its preIds
                // always holds at least the parent row it was built from, so it is never lit just
                // because the set is empty.
                if (cond.preIds.IsSubsetOf(activedTechs))
                {
                    cond.lineV.light.selectedPage = "on";
                    foreach (var cross in cond.connects)
                    {
                        var lightCtrl = cross.GetController("light");
                        if (lightCtrl != null)
                        {
                            lightCtrl.selectedPage = "on";
                        }
                    }
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.BUILDINGS, DataType.TECHNOLOGYS };
        }

        /// <summary>
        /// Passes the timer tick on to every item so each can update its own countdown display.
        /// </summary>
        public override void TimeProgress()
        {
            foreach (var item in itemList)
            {
                item.TimeProgress();
            }
        }

        public override void OnOpen()
        {
            base.OnOpen();
            // An optional "pointTid" view parameter opens the view already pointing at one
            // technology.
            var pointTid = ViewParam.GetString("pointTid");
            if (!string.IsNullOrEmpty(pointTid))
            {
                PointTo(pointTid);
            }
        }

        public void PointTo(string tid)
        {
            foreach (var item in itemList)
            {
                if (item == null)
                {
                    continue;
                }

                if (item.tId.Equals(tid))
                {
                    // item.parent is the column container, so scrolling to its index brings the
                    // whole column into view.
                    int index = UI.technologyList.GetChildIndex(item.parent);
                    UI.technologyList.ScrollToView(index, true);

                    // Raising the sorting order keeps the pointed item above neighbouring items
                    // while the finger is shown on it.
                    item.sortingOrder = ++sortingOrder;
                    Finger(item, Direct.CENTER);
                }
                else
                {
                    // Clicking any other item removes the finger guide. A new handler is attached
                    // on every call.
                    item.onClick.Add(() =>
                    {
                        this.ClearFinger();
                    });
                }
            }
        }

        public void PlayUpgradeEffect(string tid)
        {
            foreach (var item in itemList)
            {
                if (item == null)
                {
                    continue;
                }

                if (item.tId.Equals(tid))
                {
                    int index = UI.technologyList.GetChildIndex(item.parent);
                    UI.technologyList.ScrollToView(index, true);

                    // Converts the item's origin to root coordinates, centers the effect
                    // horizontally on the item and moves it 2 units down.
                    var global = item.LocalToRoot(Vector2.zero, null);
                    global.x += item.width / 2 - UI.upGradeEffect.width / 2;
                    global.y += 2;
                    UI.upGradeEffect.xy = global;

                    // The Spine wrapper is created on first use and reused afterwards. If creation
                    // returns null, nothing plays and creation is tried again on the next call.
                    if (upgradeWrapper == null)
                    {
                        upgradeWrapper = SpineManager.Inst.AddSpine2UI(
                            UI.upGradeEffect,
                            "Spines/LevelUpgrade/Technology",
                            70 * Vector2.one,
                            new Vector3(53, -53, 1000));
                    }

                    if (upgradeWrapper != null)
                    {
                        UI.upGradeEffect.visible = true;
                        upgradeWrapper.wrapTarget.SetActive(true);
                        var ani = upgradeWrapper.wrapTarget.GetComponent<SkeletonAnimation>().AnimationState;
                        // Clearing tracks restarts the non-looping animation from the start even
                        // if a previous play has not finished. The Complete handler hides the
                        // effect once it ends.
                        ani.ClearTracks();
                        ani.SetAnimation(0, "yanjiujindu", false);
                        ani.Complete += trackEntry =>
                        {
                            UI.upGradeEffect.visible = false;
                            upgradeWrapper.wrapTarget.SetActive(false);
                        };
                    }
                    // Only the first item with a matching id gets the effect.
                    break;
                }
            }
        }
    }
}
