/*
 * Binds the rally time picker's close and choose buttons, description, time list and location
 * label to fields when FairyGUI builds it from the mass package.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
namespace UI.mass
{
    public class UIRallyTimeChoose : GComponent
    {
        public GButton closeButton;
        public GTextField rallyTimeDesc;
        public GList timeList;
        public GButton chooseButton;
        public GTextField locationLabel;
        public GGroup center;
        public const string URL = "ui://acuy146arh9u7";

        public static UIRallyTimeChoose CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIRallyTimeChoose).Namespace);
            return (UIRallyTimeChoose)UIPackage.CreateObject("mass", "RallyTimeChoose");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are taken by position, and indices 0 and 1 are not kept. Reordering the
            // layout breaks these casts.
            closeButton = (GButton)GetChildAt(2);
            rallyTimeDesc = (GTextField)GetChildAt(3);
            timeList = (GList)GetChildAt(4);
            chooseButton = (GButton)GetChildAt(5);
            locationLabel = (GTextField)GetChildAt(6);
            center = (GGroup)GetChildAt(7);
        }
    }
}
