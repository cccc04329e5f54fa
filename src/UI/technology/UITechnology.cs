/*
 * Binds the main technology screen component from the "technology" package. It stores the state
 * controller, buttons, type list, progress bars, text fields, the spine and NPC holders and the
 * centre group by their position in the designed layout. It holds no logic of its own.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.technology
{
    public class UITechnology : GComponent
    {
        public Controller stateShow;
        public GButton closeButton;
        public GList technicTypeList;
        public GGraph npcHolder;
        public GLabel technicIcon;
        public GGraph spineHolder;
        public GProgressBar technicLvPb;
        public GTextField technicInfo;
        public GTextField technicDesc;
        public GButton researchButton;
        public GProgressBar queuePb;
        public GButton redoButton;
        public GButton speedButton;
        public GGroup center;
        /// <summary>
        /// Registered in technologyBinder, so the cast in CreateInstance works only after BindAll
        /// has mapped this URL to the class.
        /// </summary>
        public const string URL = "ui://v1cs421mu06wt";

        public static UITechnology CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITechnology).Namespace);
            return (UITechnology)UIPackage.CreateObject("technology", "Technology");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            stateShow = GetControllerAt(0);
            closeButton = (GButton)GetChildAt(1);
            technicTypeList = (GList)GetChildAt(2);
            npcHolder = (GGraph)GetChildAt(3);
            // Children 4 to 6, 11, 14, 18 and 19 are not exposed; reordering the layout shifts
            // every index after the change.
            technicIcon = (GLabel)GetChildAt(7);
            spineHolder = (GGraph)GetChildAt(8);
            technicLvPb = (GProgressBar)GetChildAt(9);
            technicInfo = (GTextField)GetChildAt(10);
            technicDesc = (GTextField)GetChildAt(12);
            researchButton = (GButton)GetChildAt(13);
            queuePb = (GProgressBar)GetChildAt(15);
            redoButton = (GButton)GetChildAt(16);
            speedButton = (GButton)GetChildAt(17);
            center = (GGroup)GetChildAt(20);
        }
    }
}
