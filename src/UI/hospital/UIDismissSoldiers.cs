/*
 * Binds the dismiss soldiers dialog from the "hospital" package by editor index. It holds a close
 * button, tips text, a soldier icon and name, a number slider, a dismiss button and a centre
 * group.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace UI.hospital
{
    // Constructed by FairyGUI Editor.
    public class UIDismissSoldiers : GComponent
    {
        public FairyGUI.GButton closeButton;
        public FairyGUI.GTextField tipsText;
        public FairyGUI.GLabel soldierIcon;
        public FairyGUI.GTextField soldierName;
        /// <summary>
        /// Typed as a plain GComponent; callers cast it to the slider class they need, as
        /// UIWoundedItem does with UINumberSlider.
        /// </summary>
        public FairyGUI.GComponent numberSlider;
        public FairyGUI.GButton dismissButton;
        public FairyGUI.GGroup center;
        public const string URL = "ui://oxujgk3hbixo1u";

        public static UIDismissSoldiers CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIDismissSoldiers).Namespace);
            return (UIDismissSoldiers)UIPackage.CreateObject("hospital", "DismissSoldiers");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Indices 0 and 1 carry no field.
            closeButton = (FairyGUI.GButton)GetChildAt(2);
            tipsText = (FairyGUI.GTextField)GetChildAt(3);
            soldierIcon = (FairyGUI.GLabel)GetChildAt(4);
            soldierName = (FairyGUI.GTextField)GetChildAt(5);
            numberSlider = (FairyGUI.GComponent)GetChildAt(6);
            dismissButton = (FairyGUI.GButton)GetChildAt(7);
            center = (FairyGUI.GGroup)GetChildAt(8);
        }
    }
}
