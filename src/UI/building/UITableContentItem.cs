/*
 * Fills one row of a level table: a level number column followed by one cell per value, placed
 * left to right. InitWithData lays out a data row from a list of strings, and InitBouns lays out a
 * two-column row. Both then centre every text field vertically and pick a background state through
 * controlStateShow. The last data value goes into the template's own "title" field. Other cells
 * are created text fields tracked in createdTexts, so a reused pooled row can remove them on the
 * next InitWithData. The x offsets (start 12, gaps of 2 and 10) match the ones UITableTitleHead
 * uses for the header.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using nornera.proto;
namespace UI.building
{
    public class UITableContentItem : GLabel
    {
        private int level;
        private int curLevel;
        /// <summary>
        /// Cell values in column order; the count decides how many cells are drawn.
        /// </summary>
        private List<string> levelData;
        private string[] titleNames;
        /// <summary>
        /// Hidden size-18 text used only to measure title widths; created on first use and disposed
        /// in Dispose.
        /// </summary>
        private GTextField temp;
        /// <summary>
        /// Fields created by createText and removed on its next call; the template's "title" child
        /// is never added here.
        /// </summary>
        private List<GTextField> createdTexts = new List<GTextField>();

        public Controller lineNumber;
        public const string URL = "ui://ckpnh6tddrj0p";

        public UITableContentItem() : base()
        {
        }
        public void InitWithData(int level, int curLevel, List<string> levelData, string[] titleNames,
            float titleSpace)
        {
            this.level = level;
            this.curLevel = curLevel;
            this.levelData = levelData;
            this.titleNames = titleNames;
            createText(titleSpace);
            controlStateShow();
        }
        void createText(float titleWidth)
        {
            // Pooled rows are reused with different data, so the previous row's dynamic cells are
            // removed and disposed first.
            for (int k = 0; k < createdTexts.Count; k++)
            {
                createdTexts[k].RemoveFromParent();
                createdTexts[k].Dispose();
            }
            createdTexts.Clear();
            float addx = 12;
            int nameNum = titleNames.Length;
            // With no titles nothing is drawn, not even the level number.
            if (nameNum > 0)
            {
                GTextField text = new GTextField();
                text.textFormat.size = 18;
                text.textFormat.color = UICommon.Inst.GetColorByVaule("#64503A");
                text.SetPivot(0.5f, 0, true);
                // With a 0.5 x pivot used as anchor, x is the column centre: a first title 40 wide
                // gives 12 + 40 / 2 = 32.
                text.SetXY(addx + this.getLabelWidth(titleNames[0]) / 2, 15);
                text.text = level.ToString();
                this.AddChild(text);
                createdTexts.Add(text);
                // Moves past the first column plus 2 + 10 of gap; with width 40, addx becomes 12 +
                // 40 + 12 = 64, where the header's second column also starts.
                addx += this.getLabelWidth(titleNames[0]) + 2 + 10;
                // j runs from 1 to Count inclusive and reads levelData[j - 1], so j == Count marks
                // the last value.
                for (int j = 1; j < this.levelData.Count + 1; j++)
                {
                    GTextField cell;
                    string textstr = this.levelData[j - 1];

                    try
                    {
                        // Positive integers get thousands formatting, and zero or negative ones
                        // are shown as given. A non-numeric string throws, the message is logged,
                        // and the raw string is kept.
                        int value = Int32.Parse(textstr);
                        if (value > 0)
                        {
                            textstr = GameUtils.FormatThousandNumber(value);
                        }
                    }
                    catch (Exception exp)
                    {
                        LogUtils.D(exp.Message);
                    }

                    if (j == this.levelData.Count)
                    {
                        // The last value reuses the built-in "title" field, sized to the column
                        // width and aligned to the level text's y.
                        cell = this.GetChild("title").asTextField;
                        cell.SetSize(titleWidth, text.sourceHeight);
                        cell.SetPivot(0.5f, 0, true);
                        cell.SetXY(addx + titleWidth / 2, text.xy.y);
                    }
                    else
                    {
                        cell = new GTextField();
                        cell.textFormat.size = 18;
                        cell.textFormat.color = UICommon.Inst.GetColorByVaule("#64503A");
                        cell.SetPivot(0.5f, 0, true);
                        // Each cell is centred in its column: with addx 64 and titleWidth 174, x =
                        // 64 + 87 = 151.
                        cell.SetXY(addx + titleWidth / 2, 15);
                        createdTexts.Add(cell);
                    }
                    cell.text = textstr;
                    this.AddChild(cell);

                    // The next column starts one column width plus a 2 gap further right.
                    addx += titleWidth + 2;
                }

                GObject[] objs = this.GetChildren();
                for (int i = 0; i < objs.Length; i++)
                {
                    // Matches only the exact GTextField type name. Each such child, the "title"
                    // included, gets y = (row height - field height) / 2, for example (40 - 24) /
                    // 2 = 8.
                    if (objs[i].GetType().ToString().Equals("FairyGUI.GTextField"))
                    {
                        objs[i].SetXY(objs[i].x, (this.actualHeight - objs[i].actualHeight) / 2);
                    }
                }
            }
        }
        public void InitBouns(int index, string[] titleNames, string bounsLevel, string bounsValue,
            float titleSpace)
        {
            // The row index doubles as the level, so controlStateShow stripes bonus rows by
            // position.
            this.level = index;
            this.titleNames = titleNames;
            float addx = 12;
            int nameNum = this.titleNames.Length;
            GTextField text = new GTextField();
            text.textFormat.size = 18;
            text.textFormat.color = UICommon.Inst.GetColorByVaule("#64503A");
            text.SetPivot(0.5f, 0, true);
            text.SetXY(addx + this.getLabelWidth(this.titleNames[0]) / 2, 15);
            // The first column shows bounsLevel and the second bounsValue, using the same x
            // offsets as createText.
            text.text = bounsLevel;
            this.AddChild(text);
            addx += this.getLabelWidth(this.titleNames[0]) + 2 + 10;

            GTextField text01 = new GTextField();
            text01.textFormat.size = 18;
            text01.textFormat.color = UICommon.Inst.GetColorByVaule("#64503A");
            text01.SetPivot(0.5f, 0f, true);
            text01.SetXY(addx + titleSpace / 2, 15);
            text01.text = bounsValue;
            this.AddChild(text01);
            GObject[] objs = this.GetChildren();
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i].GetType().ToString().Equals("FairyGUI.GTextField"))
                {
                    objs[i].SetXY(objs[i].x, (this.actualHeight - objs[i].actualHeight) / 2);
                }
            }
            this.controlStateShow();
        }
        float getLabelWidth(string str)
        {
            // One measuring field is reused; each call only changes its text and reads textWidth.
            if (temp == null)
            {
                temp = new GTextField();
                temp.textFormat.size = 18;
            }
            temp.text = str;
            return temp.textWidth;
        }

        public void controlStateShow()
        {
            // State 2 marks the current level; otherwise even levels get 1 and odd levels get 0.
            // With curLevel 3, levels 3, 4 and 5 get 2, 1 and 0.
            int state = 0;
            if (level == curLevel)
            {
                state = 2;
            }
            else if ((level % 2) == 0)
            {
                state = 1;
            }
            else
            {
                state = 0;
            }
            // The controller is written only when the state changes.
            if (state != lineNumber.selectedIndex)
            {
                lineNumber.selectedIndex = state;
            }
        }
        override public void Dispose()
        {
            base.Dispose();
            if (temp != null)
            {
                temp.Dispose();
                temp = null;
            }
        }
        public static UITableContentItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITableContentItem).Namespace);
            return (UITableContentItem)UIPackage.CreateObject("building", "TableContentItem");
        }
        override public void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // lineNumber must be bound here before any call to controlStateShow.
            lineNumber = this.GetControllerAt(0);
        }
    }

}
