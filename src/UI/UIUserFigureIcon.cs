/*
 * Shows a user figure icon from the UserFigures folder and keeps its id so callers can read it
 * back through Fid.
 */
using UnityEngine;

using FairyGUI;

namespace UI
{
    public class UIUserFigureIcon : GLabel
    {
        string _fid;

        public UIUserFigureIcon() { }

        public string Fid
        {
            get { return _fid; }
        }

        public void InitWithFid(string fid)
        {
            _fid = fid;
            this.icon = UIUitls.IconPath("UserFigures", fid);
        }
    }
}
