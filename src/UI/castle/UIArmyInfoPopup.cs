/*
 * Popup listing soldiers by id with their counts, with the troop total in the title. Init takes a
 * soldier count map, or builds one from the player's idle soldiers. It then sorts the ids with
 * CustomSidCompare and sizes the list to its rows. RenderListItem reads the sorted ids and the map
 * to fill each row.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UI;

namespace UI.castle
{
    public class UIArmyInfoPopup : GLabel
    {
        const float listMinHeight = 80;
        const float listMaxHeight = 340;
        List<string> sidKeyList;
        Dictionary<string, int> _soldierDict;

        public GList soldierList;
        public GTextField emptyLabel;
        public const string URL = "ui://dgb1cygikgvj1m";

        public UIArmyInfoPopup()
        {
        }

        public void Init(Dictionary<string, int> soldierDict = null)
        {
            _soldierDict = soldierDict;
            int totalCount = 0;
            // Without a map, only idle soldiers with a positive count are shown.
            if (_soldierDict == null) {
                _soldierDict = new Dictionary<string, int>();
                foreach (var s in global::data.Data.Inst.Soldiers) {
                    if (s.count > 0) {
                        _soldierDict[s.sid] = s.count;
                        totalCount += s.count;
                    }
                }
            } else {
                foreach (int v in _soldierDict.Values) {
                    totalCount += v;
                }
            }

            // The renderer is set before numItems so that rows render from sidKeyList.
            UIUitls.SetList(this.soldierList, RenderListItem);

            this.title = GameUtils.FormatStr(Locale.Text(LocaleKey.CastleOutline_troops), GameUtils.FormatThousandNumber(totalCount));
            // An empty map shows the empty label and the minimum list height.
            if (_soldierDict == null || _soldierDict.Count == 0) {
                UIUitls.Set(emptyLabel, Locale.Text(LocaleKey.CastleOutline_noSoldiers));
                soldierList.numItems = 0;
                soldierList.height = listMinHeight;
            } else {
                sidKeyList = _soldierDict.Keys.ToList();
                sidKeyList.Sort(new CustomSidCompare());
                int listNum = sidKeyList.Count;
                soldierList.numItems = listNum;
                // Height is the first row's height times the row count, kept between 80 and 340:
                // with rows of 60, three rows give 180 and eight rows give 340.
                float disHeight = soldierList.GetChildAt(0).height * listNum;
                soldierList.height = Mathf.Clamp(disHeight, listMinHeight, listMaxHeight);
            }
            this.soldierList.EnsureBoundsCorrect();
        }

        void RenderListItem(int index, GObject obj)
        {
            var item = (UIArmyInfoItem)obj;
            string sid = sidKeyList[index];
            int count = _soldierDict[sid];
            item.InitWithSid(sid, count);
        }
        
        public static UIArmyInfoPopup CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIArmyInfoPopup).Namespace);
            return (UIArmyInfoPopup)UIPackage.CreateObject("castle", "ArmyInfoPopup");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.soldierList = (GList)this.GetChildAt(3);
            this.emptyLabel = (GTextField)this.GetChildAt(4);
        }
    }
}
