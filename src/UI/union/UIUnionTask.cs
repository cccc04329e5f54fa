/*
 * Gives the UnionTask component a typed class with one controller and many children: buttons, a
 * progress bar, text fields, loaders, a group and a reward list. After the base class builds the
 * children, ConstructFromXML stores each one by its position, so callers can show task progress,
 * timers and rewards.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.union{
    public class UIUnionTask : GComponent
    {
		public Controller stateControl;
		public GButton closeButton;
		public GButton detailButton;
		public GProgressBar energyPb;
		public GButton summonButton;
		public GLabel imgBack;
		public GTextField posTxt;
		public GButton GoButton;
		public GTextField leftTime;
		public GTextField endTimeLabel;
		public GTextField taskNameLabel;
		public GTextField taskValue;
		public GTextField taskProcess;
		public GTextField vertexPoint;
		public GTextField keyPoint;
		public GLoader vortexPointIcon1;
		public GLoader giftPointIcon;
		public GTextField taskFinishValue;
		public GTextField refreshTimeLabel;
		public GTextField nextTime;
		public GGroup nextTimeGp;
		public GList rewardList;
		/// <summary>
		/// votextPointIcon (child 38) and vortexPointIcon1 (child 25) are different loaders; both
		/// are used as named.
		/// </summary>
		public GLoader votextPointIcon;
		public GGroup center;
		public const string URL = "ui://ndxf9vu1qeomw";

        public static UIUnionTask CreateInstance()
        {
			manager.UIManager.Inst.AddPackage(typeof(UIUnionTask).Namespace);
            return (UIUnionTask)UIPackage.CreateObject("union", "UnionTask");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // stateControl is controller 0. Children 0 and 1 come before closeButton and have no
            // field.
            stateControl = GetControllerAt(0);
            closeButton = (GButton)GetChildAt(2);
            detailButton = (GButton)GetChildAt(3);
            energyPb = (GProgressBar)GetChildAt(4);
            summonButton = (GButton)GetChildAt(5);
            imgBack = (GLabel)GetChildAt(7);
            posTxt = (GTextField)GetChildAt(10);
            GoButton = (GButton)GetChildAt(11);
            // Indices jump here: 12, 13 and 15 to 17 have no field.
            leftTime = (GTextField)GetChildAt(14);
            endTimeLabel = (GTextField)GetChildAt(18);
            taskNameLabel = (GTextField)GetChildAt(19);
            taskValue = (GTextField)GetChildAt(21);
            taskProcess = (GTextField)GetChildAt(22);
            vertexPoint = (GTextField)GetChildAt(23);
            keyPoint = (GTextField)GetChildAt(24);
            vortexPointIcon1 = (GLoader)GetChildAt(25);
            giftPointIcon = (GLoader)GetChildAt(26);
            taskFinishValue = (GTextField)GetChildAt(27);
            refreshTimeLabel = (GTextField)GetChildAt(29);
            nextTime = (GTextField)GetChildAt(31);
            nextTimeGp = (GGroup)GetChildAt(32);
            rewardList = (GList)GetChildAt(33);
            // Children 34 to 37 have no field, so this loader sits at 38, just before center.
            votextPointIcon = (GLoader)GetChildAt(38);
            center = (GGroup)GetChildAt(39);
        }
    }
}
