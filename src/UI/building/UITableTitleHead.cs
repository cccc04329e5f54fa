/*
 * Draws a table header row. The first title is shown at its natural width, followed by a
 * separator, and each remaining title is centred in a fixed titleWidth column with separators
 * between columns but none after the last. Separators copy the texture of the template image
 * "line", which is hidden. After layout the header height becomes the tallest wrapped title plus
 * 10, text fields are centred vertically, and separator images are stretched to that height minus
 * 10. The start at x 12 and the gaps match the cell offsets in UITableContentItem.
 */
using System;
using FairyGUI;
using UnityEngine;

namespace UI.building
{
    public class UITableTitleHead : GLabel
    {
        public GImage line;
        private string[] titleNames;
        public const string URL = "ui://ckpnh6tddrj0o";

        public UITableTitleHead() : base()
        {
        }
        public void showTitles(string[] nameArr, float titleWidth)
        {
            this.titleNames = nameArr;
            float addx = 12f;
            int iconNum = 0, nameNum = this.titleNames.Length;
            float height = 0;
            // The template separator is only a texture source for the copies added below.
            this.line.visible = false;
            nameNum = this.titleNames.Length;
            height = 0;
            if (nameNum > 0)
            {
                GTextField text = new GTextField();
                text.textFormat.size = 18;
                text.textFormat.color = UICommon.Inst.GetColorByVaule("#64503A");
                text.SetXY(addx, 4);
                text.text = this.titleNames[0];
                this.AddChild(text);
                // The first column ends 10 past its text; the first separator goes there.
                addx += text.textWidth + 10;

                GImage img = new GImage();
                img.texture = this.line.texture;
                img.SetXY(addx, 2);
                this.AddChild(img);
                // iconNum counts separators placed so far, including the one after the first
                // title.
                iconNum++;
                for (int i = 1; i < nameNum; i++)
                {
                    text = new GTextField();
                    text.textFormat.size = 18;
                    text.textFormat.color = UICommon.Inst.GetColorByVaule("#64503A");
                    text.SetSize(titleWidth, 22);
                    // Width stays fixed at titleWidth while height grows with wrapping; the
                    // tallest title sets the header height.
                    text.autoSize = AutoSizeType.Height;
                    text.align = AlignType.Center;
                    text.SetXY(addx + 2, 4);
                    text.text = this.titleNames[i];
                    this.AddChild(text);
                    height = Mathf.Max(height, text.textHeight);
                    // With autosize set to height only, the width stays titleWidth, so each
                    // separator lands on the column's right edge.
                    addx += text.width;
                    // Four titles give separators after columns 1, 2 and 3: the check passes for
                    // iconNum 1 and 2 and fails at 3, so the last column gets none.
                    if (iconNum < nameNum - 1)
                    {
                        img = new GImage();
                        img.texture = this.line.texture;
                        img.SetXY(addx, 4);
                        this.AddChild(img);
                    }
                    iconNum++;
                }
                // The height is the tallest title plus 10; a 22-high title gives 32.
                this.SetSize(base.viewWidth, height + 10);
                GObject[] objs = this.GetChildren();
                for (int i = 0; i < objs.Length; i++)
                {
                    if (objs[i].GetType().ToString().Equals("FairyGUI.GTextField"))
                    {
                        objs[i].SetXY(objs[i].x, (this.actualHeight - objs[i].actualHeight) / 2);
                    }
                    else if (!objs[i].name.Equals("icon") && objs[i].GetType().ToString().Equals("FairyGUI.GImage"))
                    {
                        // Children named "icon" are skipped; other images become as tall as the
                        // header minus 10.
                        objs[i].SetSize(objs[i].sourceWidth, this.actualHeight - 10);
                    }
                }
            }
        }
        public static UITableTitleHead CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITableTitleHead).Namespace);
            return (UITableTitleHead)UIPackage.CreateObject("building", "TableTitleHead");
        }
        override public void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // The template separator image is child 1.
            line = (GImage)GetChildAt(1);
        }

    }
}
