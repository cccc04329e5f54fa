/*
 * Binds the heal window of the "hospital" package, each part fetched by editor index in
 * ConstructFromXML; the class keeps no further state. It holds two controllers, the wounded and
 * basic resource lists, heal and selection buttons, and a healing text and queue progress bar with
 * redo and speed buttons.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace UI.hospital
{
    // Constructed by FairyGUI Editor.
    public class UIHeal : GComponent
    {
        public FairyGUI.Controller stateShow;
        public FairyGUI.Controller textControl;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GList woundedList;
        public FairyGUI.GList basicResList;
        public FairyGUI.GButton selectButton;
        public FairyGUI.GButton fastHealButton;
        public FairyGUI.GButton healButton;
        public FairyGUI.GGraph maskGraph;
        public FairyGUI.GTextField healingText;
        public FairyGUI.GProgressBar queuePb;
        public FairyGUI.GButton redoButton;
        public FairyGUI.GButton speedButton;
        public FairyGUI.GTextField woundedText;
        public FairyGUI.GGroup center;
        public const string URL = "ui://oxujgk3hbixo4";

        public static UIHeal CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIHeal).Namespace);
            return (UIHeal)UIPackage.CreateObject("hospital", "Heal");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The controllers are bound by position 0 and 1: renaming them in the editor keeps
            // these bindings, but reordering them swaps them.
            stateShow = GetControllerAt(0);
            textControl = GetControllerAt(1);
            // Children 0, 1, 3, 5, 15, 16 and 18 have no field; inserting a child in the editor
            // shifts every later index.
            closeButton = (FairyGUI.GButton)GetChildAt(2);
            woundedList = (FairyGUI.GList)GetChildAt(4);
            basicResList = (FairyGUI.GList)GetChildAt(6);
            selectButton = (FairyGUI.GButton)GetChildAt(7);
            fastHealButton = (FairyGUI.GButton)GetChildAt(8);
            healButton = (FairyGUI.GButton)GetChildAt(9);
            maskGraph = (FairyGUI.GGraph)GetChildAt(10);
            healingText = (FairyGUI.GTextField)GetChildAt(11);
            queuePb = (FairyGUI.GProgressBar)GetChildAt(12);
            redoButton = (FairyGUI.GButton)GetChildAt(13);
            speedButton = (FairyGUI.GButton)GetChildAt(14);
            woundedText = (FairyGUI.GTextField)GetChildAt(17);
            center = (FairyGUI.GGroup)GetChildAt(19);
        }
    }
}
