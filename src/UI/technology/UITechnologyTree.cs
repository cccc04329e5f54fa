/*
 * Binds the technology tree component, exposing its state controller, node list, close button,
 * centre group and upgrade-effect holder by their layout position.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.technology
{
    public class UITechnologyTree : GComponent
    {
        public Controller stateShow;
        public GList technologyList;
        public GButton closeButton;
        public GGroup center;
        public GGraph upGradeEffect;
        /// <summary>
        /// technologyBinder matches this URL to the class, and the cast in CreateInstance needs
        /// that registration.
        /// </summary>
        public const string URL = "ui://v1cs421mcww1i";

        public static UITechnologyTree CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITechnologyTree).Namespace);
            return (UITechnologyTree)UIPackage.CreateObject("technology", "TechnologyTree");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            stateShow = GetControllerAt(0);
            technologyList = (GList)GetChildAt(1);
            closeButton = (GButton)GetChildAt(3);
            center = (GGroup)GetChildAt(4);
            upGradeEffect = (GGraph)GetChildAt(5);
        }
    }
}
