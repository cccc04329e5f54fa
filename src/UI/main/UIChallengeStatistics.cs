/*
 * Binds the challenge statistics popup's close button, round list and center group; filling
 * roundList is done outside this class.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIChallengeStatistics : GComponent
    {
        public GButton closeButton;
        public GList roundList;
        public GGroup center;

        public const string URL = "ui://cw6b9otjs2302b";

        public UIChallengeStatistics() : base()
        {}

        public static UIChallengeStatistics CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIChallengeStatistics).Namespace);
            return (UIChallengeStatistics)UIPackage.CreateObject("main", "ChallengeStatistics");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0, 2 and 3 are not bound; the indexes follow the package layout order.
            closeButton = (GButton)GetChildAt(1);
            roundList = (GList)GetChildAt(4);
            center = (GGroup)GetChildAt(5);
        }
    }
}
