/*
 * Binds a single sub-star mark. SetLight switches its only controller between a lit and a waiting
 * page; UIHeroDetail holds six of these marks.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace UI.hero
{
    // Constructed by FairyGUI Editor.
    public class UISubStarMark : GLabel
    {
        public FairyGUI.Controller stateShow;
        public const string URL = "ui://dko6z4f2igio1r";

        public static UISubStarMark CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UISubStarMark).Namespace);
            return (UISubStarMark)UIPackage.CreateObject("hero", "SubStarMark");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            stateShow = GetControllerAt(0);
        }

        /// <summary>
        /// true selects page "light" and false selects page "wait" of controller 0; no other state
        /// is kept.
        /// </summary>
        public void SetLight(bool flag)
        {
            var state = "";
            if (flag)
            {
                state = "light";
            }
            else
            {
                state = "wait";
            }
            stateShow.selectedPage = state;
        }
    }
}
