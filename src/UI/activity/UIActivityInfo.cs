/*
 * Fills a list with the title and description of each event in a given id list, creating the
 * component from the "activity" package.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using config;

namespace UI.activity {
    public class UIActivityInfo : GComponent {
        public GList contentList;
        public const string URL = "ui://t5vm5jngukmr5";

        public void Init(List<string> eventIdList) {
            // Special ids are looked up as they are; others are split on '_' and the second part
            // is the key, e.g. "x_42_y" looks up "42". An id with no '_' leaves the row's text
            // unchanged.
            ListItemRenderer lisRen = delegate(int index, GObject item) {
                UIActInfoItem infoItem = item as UIActInfoItem;
                string eid = eventIdList[index];
                config.Event evt = null;
                if(ActivityCommon.Inst.IsSpecialEvent(eid)) {
                    evt = Config.Inst.EventHash[eid];
                } else {
                    string[] array2 = eid.Split(new char[] { '_' });
                    if(array2.Length > 1) {
                        string id = array2[1];
                        evt = Config.Inst.EventHash[id];
                    }
                }
                if(evt != null) {
                    infoItem.title = evt.Title;
                    UIUitls.Set(infoItem.desc, evt.Description);
                }
            };
            UIUitls.SetList(this.contentList, lisRen);
            // A null id list yields zero rows, so the renderer is never called with it.
            this.contentList.numItems = eventIdList == null ? 0 : eventIdList.Count;
        }

        public static UIActivityInfo CreateInstance() {
            manager.UIManager.Inst.AddPackage(typeof(UIActivityInfo).Namespace);
            return (UIActivityInfo)FairyGUI.UIPackage.CreateObject("activity", "ActivityInfo");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            // The list is bound by child position, so this index must match the package layout.
            this.contentList = (GList)this.GetChildAt(2);
        }
    }
}
