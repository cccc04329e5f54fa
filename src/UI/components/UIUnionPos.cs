/*
 * A badge that picks a controller page from a union rank and an optional office, falling back to
 * the "none" page when the input is out of range.
 */
namespace UI.components
{
    public class UIUnionPos : FairyGUI.GLabel
    {
        public FairyGUI.Controller posState;

        public const string URL = "ui://p6z618ofd7e52y";

        public UIUnionPos()
        {
        }

        /// <summary>
        /// pos must be 0 to 5 and office 0 to 4, otherwise the page is "none". With office 0 the
        /// page is "r" plus pos+1, except that pos 5 gives "r5" directly, so pos 4 and pos 5 share
        /// "r5" (pos 0 gives "r1"). A non-zero office gives "commonOfficial" when the flag is set,
        /// else "official" plus the office, such as "official3".
        /// </summary>
        public void InitWithUnionPos(int unionPos, int unionOffice = 0, bool commonOfficil = false)
        {
            // The controller is looked up by name each time rather than through posState; if there
            // is no controller, nothing happens.
            FairyGUI.Controller controller = this.GetController("posState");
            if (controller != null)
            {
                if (unionPos >= 0 && unionPos <= 5 && unionOffice >= 0 && unionOffice <= 4)
                {
                    if (unionOffice == 0)
                    {
                        if (unionPos == 5) //leader
                        {
                            controller.selectedPage = "r" + unionPos;
                        }
                        else
                        {
                            controller.selectedPage = "r" + (unionPos + 1);
                        }
                    }
                    else if (commonOfficil)
                    {
                        controller.selectedPage = "commonOfficial";
                    }
                    else
                    {
                        controller.selectedPage = "official" + unionOffice;
                    }
                }
                else
                {
                    controller.selectedPage = "none";
                }
            }
        }

        /// <summary>
        /// Resets the badge to the empty "none" page.
        /// </summary>
        public void InitState()
        {
            FairyGUI.Controller controller = this.GetController("posState");
            if (controller != null)
            {
                controller.selectedPage = "none";
            }
        }

        public static UIUnionPos CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUnionPos).Namespace);
            return (UIUnionPos)FairyGUI.UIPackage.CreateObject("components", "UnionPos");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            posState = this.GetControllerAt(0);
        }
    }
}
