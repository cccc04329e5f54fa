/*
 * Binds one wall info row: wallTxt and wallLevelTxt, canonTxt and canonLevelTxt, a wall HP
 * progress bar and the wallValue text.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.mail
{
    public class UIWallItem : GComponent
    {
        public GTextField wallTxt;
        public GTextField canonTxt;
        public GTextField canonLevelTxt;
        public GProgressBar wallHpProgress;
        public GTextField wallValue;
        public GTextField wallLevelTxt;
        public const string URL = "ui://8r791umbb31t3d";

        public UIWallItem()
        {
        }

        public static UIWallItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIWallItem).Namespace);
            return (UIWallItem) UIPackage.CreateObject("mail", "WallItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.wallTxt = (GTextField) this.GetChildAt(0);
            this.canonTxt = (GTextField) this.GetChildAt(1);
            this.canonLevelTxt = (GTextField) this.GetChildAt(2);
            // The only non-text child is the progress bar at index 3; nothing here ties its value
            // to wallValue, so each must be set on its own.
            this.wallHpProgress = (GProgressBar) this.GetChildAt(3);
            this.wallValue = (GTextField) this.GetChildAt(4);
            this.wallLevelTxt = (GTextField) this.GetChildAt(5);
        }
    }
}
