/*
 * Row of the auto appointment preview for one castle position. It shows the position name, an
 * officer controller page chosen from the position key, and up to two hero views for slots 0 and
 * 1, filled from CityOfficerData.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using System.Linq;
using UI;
using UnityEngine;

namespace UI.castle
{
    public class UIAutoAppointItem : GLabel
    {
        public Controller posControl;
        public Controller officer;
        public GGraph heroArea;
        public UIPositionHeroEffect hero0;
        public UIPositionHeroEffect hero1;
        public const string URL = "ui://dgb1cygier4f1x";

        public UIAutoAppointItem()
        {
        }

        public void InitWithData(string pid, List<CityOfficerData> officerDatas)
        {
            var cfgPos = config.Config.Inst.CastlePositionHash[pid];
            this.title = cfgPos.Name;
            // The position key is parsed as the controller page index, so keys must be numeric.
            this.officer.SetSelectedIndex(int.Parse(pid));
            // posControl shows slot 0 on page 0 and slot 1 on page 1; with more than one entry,
            // page 2 shows both.
            foreach (var data in officerDatas) {
                if (data.grooveIndex == 0) {
                    this.hero0.InitWithHero(pid, data.heroId);
                    this.hero0.AutoAppointSetting();
                    this.posControl.selectedIndex = 0;
                }
                if (data.grooveIndex == 1) {
                    this.hero1.InitWithHero(pid, data.heroId);
                    this.hero1.AutoAppointSetting();
                    this.posControl.selectedIndex = 1;
                }
            }
            if (officerDatas.Count > 1) {
                this.posControl.selectedIndex = 2;
            }
            // The hero area takes the height of the taller hero view so that neither is cut off.
            float maxHeight = Mathf.Max(this.hero0.actualHeight, this.hero1.actualHeight);
            this.heroArea.SetSize(this.heroArea.width, maxHeight);
            this.EnsureBoundsCorrect();
        }

        public static UIAutoAppointItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIAutoAppointItem).Namespace);
            return (UIAutoAppointItem)UIPackage.CreateObject("castle", "AutoAppointItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.posControl = this.GetControllerAt(0);
            this.officer = this.GetControllerAt(1);
            this.heroArea = (GGraph)this.GetChildAt(3);
            this.hero0 = (UIPositionHeroEffect)this.GetChildAt(4);
            this.hero1 = (UIPositionHeroEffect)this.GetChildAt(5);
        }
    }
}
