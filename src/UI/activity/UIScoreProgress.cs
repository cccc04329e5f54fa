/*
 * Draws a segmented progress bar over a list of point thresholds, which are read in ascending
 * order. InitWithPoints adds a divider at each segment boundary and gives each segment 100 bar
 * units. _setPbPercent then places the bar inside the segment that holds the current points.
 * UpdatePoint reuses the stored list, so InitWithPoints must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;

namespace UI.activity {
    public class UIScoreProgress : GComponent {

        public bool initComplete;

        private List<int> pointList;

        public Controller showValue;
        public GProgressBar pb;
        public const string URL = "ui://t5vm5jngukmr3";

        public void InitWithPoints(int currentPoint, List<int> pointList, bool showPointValue = true) {
            this.showValue.selectedPage = showPointValue.ToString().ToLower();
            this.pb.GetChild("title").visible = false;
            this.pointList = pointList;
            int count = pointList.Count;
            float startPadding = 2f;
            // E.g. width 404 and 4 thresholds: the gap is 100, and dividers sit at x 2, 102, 202
            // and 302, with the last at 386.
            float gap = (this.width - 2 * startPadding) / count;
            for(int i = 0; i < count + 1; i++) {
                GLabel divider = (UIPackage.CreateObjectFromURL("ui://activity/ScoreDivider")) as GLabel;
                float dX = startPadding + i * gap;
                if(i == count) {
                    dX -= 16;//最后一个圆圈与右边缘的距离16
                }
                divider.SetXY(dX, showPointValue ? 0 : -24);//没有显示文字的进度条要相应的偏移
                this.AddChild(divider);
                // The end dividers hide their icon; when values are shown, the first divider is
                // labelled 0 and divider i shows threshold i-1.
                if(i == 0 || i == count) {
                    divider.GetChild("icon").visible = false;
                }
                if(showPointValue) {
                    int v = 0;
                    if(i > 0) {
                        v = pointList[i - 1];
                    }
                    divider.title = GameUtils.FormatThousandNumber(v);
                }
            }
            // Each segment spans 100 bar units whatever its point range.
            this.pb.max = count * 100;
            this._setPbPercent(currentPoint);
            this.initComplete = true;
        }

        public void UpdatePoint(int currentPoint) {
            this._setPbPercent(currentPoint);
        }

        private void _setPbPercent(int currentPoint) {
            if(currentPoint == 0) {
                this.pb.value = 0;
                return;
            }
            if(this.pointList.Count > 0) {
                // At or past the last threshold the bar is full.
                if(currentPoint >= this.pointList[this.pointList.Count - 1]) {
                    this.pb.value = this.pb.max;
                    return;
                }

                // idx ends at the first threshold at or above the points, which is the segment
                // being filled.
                int idx = 0;
                foreach(int p in this.pointList) {
                    if(p >= currentPoint) {
                        break;
                    }
                    idx++;
                }
                int lastPoint = 0;
                if(idx > 0) {
                    lastPoint = this.pointList[idx - 1];
                }
                int nextPoint = this.pointList[idx];
                // E.g. thresholds [100, 300, 600] with 250 points: idx 1, lastPoint 100, nextPoint
                // 300, value 5 + 100 + 75 = 180.
                float p_t = 5 + idx * 100 + 100f * (currentPoint - lastPoint) / (nextPoint - lastPoint);//在进度条上+5避免看不到
                this.pb.value = p_t;
            }
        }


        public static UIScoreProgress CreateInstance() {
            manager.UIManager.Inst.AddPackage(typeof(UIScoreProgress).Namespace);
            return (UIScoreProgress)FairyGUI.UIPackage.CreateObject("activity", "ScoreProgress");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            this.showValue = this.GetControllerAt(0);
            this.pb = (GProgressBar)this.GetChildAt(1);
        }
    }
}
