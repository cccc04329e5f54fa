/*
 * Binds the research and upgrade detail component from the "technology" package. It exposes two
 * controllers, the close, research, fast-research, redo, speed and detail buttons, and the
 * condition list. It also exposes the progress bars and the current-level, next-level and
 * queued-next-level text groups. It only maps children by position and holds no logic.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.technology
{
    public class UITechnologyResearch : GComponent
    {
        public Controller stateShow;
        public Controller requestType;
        public GButton closeButton;
        public GLabel techInfoLabel;
        public GList conditionList;
        public GTextField originTimeLabel;
        public GButton researchButton;
        public GButton fastResearchButton;
        public GProgressBar queuePb;
        public GButton redoButton;
        public GButton speedButton;
        public GGroup queueGroup;
        public GLabel techIcon;
        public GGraph spineHolder;
        public GProgressBar techLvPb;
        public GTextField techDesc;
        public GTextField curLvValue;
        public GGroup curLvGp;
        public GTextField nextLvValue;
        public GTextField powerAddLabel;
        public GGroup nextLvGp;
        public GTextField nextQueueLvValue;
        public GTextField powerQueueAddLabel;
        public GGroup nextQueueLvGp;
        public GButton detailButton;
        public GGroup center;
        /// <summary>
        /// CreateInstance returns this type only after technologyBinder.BindAll has registered this
        /// URL.
        /// </summary>
        public const string URL = "ui://v1cs421mg47wq";

        public static UITechnologyResearch CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITechnologyResearch).Namespace);
            return (UITechnologyResearch)UIPackage.CreateObject("technology", "TechnologyResearch");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            stateShow = GetControllerAt(0);
            requestType = GetControllerAt(1);
            closeButton = (GButton)GetChildAt(1);
            techInfoLabel = (GLabel)GetChildAt(3);
            // Only the list is taken here; its rows are not created in this class.
            conditionList = (GList)GetChildAt(5);
            originTimeLabel = (GTextField)GetChildAt(6);
            researchButton = (GButton)GetChildAt(7);
            fastResearchButton = (GButton)GetChildAt(8);
            queuePb = (GProgressBar)GetChildAt(9);
            redoButton = (GButton)GetChildAt(10);
            speedButton = (GButton)GetChildAt(11);
            queueGroup = (GGroup)GetChildAt(12);
            techIcon = (GLabel)GetChildAt(13);
            spineHolder = (GGraph)GetChildAt(14);
            techLvPb = (GProgressBar)GetChildAt(15);
            techDesc = (GTextField)GetChildAt(16);
            // The indexes jump between groups (17 to 19, 22 and 23, and 27 to 30 are skipped), so
            // a layout change that adds or moves a child shifts every later index.
            curLvValue = (GTextField)GetChildAt(20);
            curLvGp = (GGroup)GetChildAt(21);
            nextLvValue = (GTextField)GetChildAt(24);
            powerAddLabel = (GTextField)GetChildAt(25);
            nextLvGp = (GGroup)GetChildAt(26);
            nextQueueLvValue = (GTextField)GetChildAt(31);
            powerQueueAddLabel = (GTextField)GetChildAt(32);
            nextQueueLvGp = (GGroup)GetChildAt(33);
            detailButton = (GButton)GetChildAt(34);
            center = (GGroup)GetChildAt(35);
        }
    }
}
