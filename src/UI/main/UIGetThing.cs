/*
 * Binds the GetThing component: a notch controller, a loader named diamond, and eight images for
 * power, bag, hero and five resource kinds. All are read by index after the base XML construction
 * has built the children.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    public class UIGetThing : GComponent
    {
        public Controller notch;
        public GImage power;
        public GLoader diamond;
        public GImage bag;
        public GImage hero;
        public GImage food;
        public GImage wood;
        public GImage rock;
        public GImage iron;
        public GImage crystal;
        public const string URL = "ui://cw6b9otjsay53a";

        public static UIGetThing CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIGetThing).Namespace);
            return (UIGetThing)UIPackage.CreateObject("main", "GetThing");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers are indexed apart from children. Child 0 gets no field, so the bound
            // children run from index 1 to 9, and diamond at index 2 must be a GLoader while every
            // other bound child is a GImage.
            notch = this.GetControllerAt(0);
            power = (GImage)this.GetChildAt(1);
            diamond = (GLoader)this.GetChildAt(2);
            bag = (GImage)this.GetChildAt(3);
            hero = (GImage)this.GetChildAt(4);
            food = (GImage)this.GetChildAt(5);
            wood = (GImage)this.GetChildAt(6);
            rock = (GImage)this.GetChildAt(7);
            iron = (GImage)this.GetChildAt(8);
            crystal = (GImage)this.GetChildAt(9);
        }
    }
}
