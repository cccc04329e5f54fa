/*
 * Lays out a table panel made of a UITableTitleHead header and a GList of UITableContentItem rows.
 * getTitleWidth divides the width left after the first column among the other columns, and that
 * one width goes to the header and to every row so the columns line up. InitWithData fills rows
 * from per-level lists keyed "1", "2", ... and scrolls toward the current level. InitWithBouns
 * fills rows from a key/value map, then resizes the panel to fit all rows and turns off touch.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using nornera.proto;
namespace UI.building
{
    public class UITableTemplate : GLabel
    {
        private string[] titleNames;
        private float titleWidth;
        private int curLevel;
        private GTextField temp;
        /// <summary>
        /// Row data keyed by level number as a string, starting at "1".
        /// </summary>
        private Dictionary<string, List<string>> _benefitListDict;
        /// <summary>
        /// A pooled row taken only to read a row height for the scroll step; disposed in Dispose.
        /// </summary>
        private GObject tempContentItem;

        public GList contentList;
        public UITableTitleHead headCom;
        public const string URL = "ui://ckpnh6tddrj0r";

        public UITableTemplate() : base()
        {
        }

        ///添加一个数据表格的接口，先只有二个字段的，需要多行可以在继续加
        public void InitWithData(int level, string[] nameArr, Dictionary<string, List<string>> data)
        {
            curLevel = level;
            titleNames = nameArr;
            _benefitListDict = data;
            titleWidth = this.getTitleWidth();
            this.showHeaderText();
            this.showContentText();
            this.EnsureBoundsCorrect();
        }

        public void InitWithBouns(string[] nameArr, Dictionary<string, string> data)
        {
            titleNames = nameArr;
            titleWidth = this.getTitleWidth();
            this.showHeaderText();
            contentList.RemoveChildrenToPool();
            // Bonus rows are numbered from 1 in dictionary order; each row shows data[key] in the
            // first column and the key in the second.
            int index = 1;
            foreach (string key in data.Keys)
            {
                UITableContentItem item = (UITableContentItem)contentList.AddItemFromPool();
                item.InitBouns(index, nameArr, data[key], key, titleWidth);
                index++;
            }
            this.ResetContentBounds();
        }

        public void showHeaderText()
        {
            this.headCom.showTitles(titleNames, titleWidth);
        }

        ///文本加载
        public void showContentText()
        {
            contentList.RemoveChildrenToPool();
            // Row i reads key (i + 1); a row whose key is missing is still added but left
            // unfilled, so keys "1", "2", "4" leave the third row blank.
            for (int i = 0; i < _benefitListDict.Count; i++)
            {
                UITableContentItem item = (UITableContentItem)
                    contentList.AddItemFromPool();
                List<string> tempArr = null;
                this._benefitListDict.TryGetValue((i + 1).ToString(), out tempArr);
                if (tempArr != null)
                {
                    item.InitWithData(i + 1, curLevel, tempArr, titleNames, titleWidth);
                }
            }
            // Bounds must be up to date before row heights are read and the list is scrolled.
            contentList.EnsureBoundsCorrect();
            this.tempContentItem = this.contentList.GetFromPool(this.contentList.defaultItem);
            // One scroll step moves exactly one row height.
            this.contentList.scrollPane.scrollStep = tempContentItem.actualHeight;
            // Clamped to the last row index, so curLevel 12 with 10 rows scrolls to index 9.
            int l = Mathf.Clamp(curLevel, 0, this._benefitListDict.Count - 1);
            this.contentList.ScrollToView(l, true);
        }

        public void ResetContentBounds()
        {
            // Starts at 38 and adds every row's height; three 40-high rows give 158.
            float height = 38;
            foreach (UITableContentItem item in this.contentList.GetChildren())
            {
                height += item.actualHeight;
            }
            this.SetSize(this.contentList.width, height);
            this.contentList.EnsureBoundsCorrect();
            // The list is sized to show all rows, so touch is turned off.
            this.contentList.touchable = false;
            this.EnsureBoundsCorrect();
        }

        public float getLabelWidth(string str)
        {
            if (this.temp == null)
            {
                this.temp = new GTextField();
                this.temp.textFormat.size = 18;
            }
            this.temp.text = str;
            return this.temp.textWidth;
        }

        public float getTitleWidth()
        {
            // Returns 0 when there are no titles.
            float space = 0;
            int nameNum = this.titleNames.Length;
            float leftWidth = this.viewWidth;
            if (nameNum > 0)
            {
                // Example: viewWidth 600 and 4 titles with a first title 40 wide give 600 - 6 - 70
                // = 524, so each of the 3 other columns is about 174.7 wide.
                leftWidth -= (nameNum - 1) * 2;
                leftWidth -= (this.getLabelWidth(this.titleNames[0]) + 30);
                space = leftWidth / (nameNum - 1);
            }
            return space;
        }

        override public void Dispose()
        {
            base.Dispose();
            if (this.temp != null)
            {
                this.temp.Dispose();
                this.temp = null;
            }

            if (this.tempContentItem != null)
            {
                this.tempContentItem.Dispose();
            }
        }

        public static UITableTemplate CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITableTemplate).Namespace);
            return (UITableTemplate)UIPackage.CreateObject("building", "TableTemplate");
        }

        override public void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Relies on the package order: the list is child 0 and the header is child 1.
            contentList = (GList)this.GetChildAt(0);
            headCom = (UITableTitleHead)this.GetChildAt(1);
        }
    }
}
