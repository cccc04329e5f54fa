/*
 * Asks the player to confirm an automatic appointment plan. SetData takes the proposed officers
 * from CastleCommon, grouped by position key. The list gets one row per key, and each row is drawn
 * by UIAutoAppointItem. The confirm button sends AUTO_APPOINT, and row clicks do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UI.components;
using UnityEngine;

namespace UI.castle
{
    public class AutoAppointView : BaseView<UIAutoAppoint>
    {
        List<string> _positionKeys;
        Dictionary<string, List<CityOfficerData>> _officerDataListDict;
        
        public AutoAppointView() { }

        protected override UIAutoAppoint InitUI()
        {
            return UIAutoAppoint.CreateInstance();
        }

        protected override void Handle()
        {
            Params para = new Params();
            para.Add("positions", this._officerDataListDict);
            this.RegisterButton(this.UI.confirmButton, CommandType.AUTO_APPOINT, para);
        }

        protected override void BeforeData()
        {
            UIUitls.SetList(UI.heroList, RenderHeroListItem, (FairyGUI.EventContext context) =>
            {
                return;
            }, false);
        }

        protected override void SetData()
        {
            _officerDataListDict = CastleCommon.Inst.AutoAppointDataListDict();
            // The key list fixes row order, so row index i shows the officers under
            // _positionKeys[i].
            _positionKeys = _officerDataListDict.Keys.ToList<string>();
            UI.heroList.numItems = _positionKeys.Count;
        }

        void RenderHeroListItem(int index, FairyGUI.GObject obj)
        {
            UIAutoAppointItem item = (UIAutoAppointItem)obj;
            string pidStr = _positionKeys[index];
            List<CityOfficerData> values;
            if (this._officerDataListDict.TryGetValue(pidStr, out values))
            {
                item.InitWithData(pidStr, values);
            }
        }
    }
}
