/*
 * Lets the player choose one held gem for a given armor slot. Init collects the player's gems that
 * exist in config with a positive count, sorts them and fills a five-column list. A click on an
 * item records its gem id and shows its attributes. The OK button then sends an inlay command with
 * that gem id, the armor id and the slot position.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;
using UnityEngine;
using nornera.proto;
using manager;
using UI.components;

namespace UI.blacksmith
{
    public class UIGemsChoosePopup : GComponent
    {

        /// <summary>
        /// Player gem id picked by the last item click; it is what OK sends.
        /// </summary>
        public int gemId;
        public int armorId;
        public int gemPosition;
        /// <summary>
        /// Gems shown in the list, in the same order as the list item indices.
        /// </summary>
        List<Gem> _tempGems;

        public GList gemsList;
        public GButton okButton;
        public GList attrsList;
        public GGroup center;

        public const string URL = "ui://tvbo9qu4zb2s2l";

        public void Init(int armorId, int gempositionIdx)
        {
            this.armorId = armorId;
            this.gemPosition = gempositionIdx;

            // The list is emptied before _tempGems is rebuilt, since the renderer indexes
            // _tempGems.
            gemsList.numItems = 0;
            _tempGems = new List<Gem>();

            foreach(Gem gemItem in global::data.Data.Inst.Gems)
            {
                if(config.Config.Inst.GemHash.Contains(gemItem.gid))
                {
                    if(gemItem.number > 0)
                    {
                        _tempGems.Add(gemItem);
                    }
                }
            }

            // Rows are the gem count divided by five, rounded up: 7 gems give 2 rows of 5 columns.
            gemsList.lineCount = Mathf.CeilToInt(_tempGems.Count / 5f);
            gemsList.columnCount = 5;
            UIUitls.SetList(gemsList,
                RenderGemsListItem,
                delegate (EventContext context)
                {
                    GList list = (GList)context.sender;
                    GButton button = (GButton)context.data;
                    // The child index is converted to an item index, so the lookup stays correct
                    // if the list reuses children for different items.
                    int idx = list.GetChildIndex(button);
                    int index = list.ChildIndexToItemIndex(idx);

                    gemId = _tempGems[index].id;
                    string tempgid = _tempGems[index].gid;
                    config.Gem stGem = config.Config.Inst.GemHash[tempgid];
                    attrsList.RemoveChildrenToPool();
                    if(!string.IsNullOrEmpty(stGem.Buffs))
                    {
                        string[] buffs = stGem.Buffs.Split(',');
                        string[] effectValues = stGem.EffectValues.Split(',');
                        for (int i = 0; i < buffs.Length; i++)
                        {
                            UICommonAttrLabel attr = attrsList.AddItemFromPool() as UICommonAttrLabel;
                            attr.InitWithAttr(buffs[i], float.Parse(effectValues[i], System.Globalization.CultureInfo.InvariantCulture));
                            // Labels in this popup are set to white.
                            attr.SetLabelColor(Color.white);
                        }
                    }
                }
            , false);

            okButton.onClick.Set(() => {
                Params param = new Params();
                param.Add("gemId", gemId);
                param.Add("armorId", this.armorId);
                param.Add("gemPosition", gemPosition);

                ControllerManager ctrler = GameSystem.Inst.GetManager<ControllerManager>();
                ctrler.SendCommand(CommandType.INLAY_GEM, param);
            });

            // Sorting comes before numItems so the rendered items, the click handler and gemId all
            // use the sorted order.
            _tempGems.Sort(new CustomDataGemCompare());
            gemsList.numItems = _tempGems.Count;

            // Simulating a click on the first item shows its stats and sets gemId before OK can be
            // pressed; it is skipped when the list is empty.
            if (gemsList.numChildren > 0)
                gemsList.GetChildAt(0).onClick.Call();
        }

        void RenderGemsListItem(int index, GObject obj)
        {
            GButton button = (GButton)obj;
            string gid = _tempGems[index].gid;
            (button.GetChild("icon") as UIGemIcon).InitWithGid(gid);
            // The title shows the formatted count the player holds of this gem id.
            button.title = GameUtils.FormatNumber(UICommon.Inst.GetGemOwnCount(gid));
        }

        public static UIGemsChoosePopup CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIGemsChoosePopup).Namespace);
            return (UIGemsChoosePopup)UIPackage.CreateObject("blacksmith", "GemsChoosePopup");
        }

        override public void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are taken by index, so the package layout must keep the list, OK button,
            // attribute list and group in this order.
            gemsList = (GList)GetChildAt(0);
            okButton = (GButton)GetChildAt(1);
            attrsList = (GList)GetChildAt(2);
            center = (GGroup)GetChildAt(3);
        }
    }
}
