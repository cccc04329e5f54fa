/*
 * Lets the player pick a rally duration from the configured options for a target. The clicked
 * option's id is kept in rallyTimeId. Confirming closes this view and opens MarchView with a rally
 * task and the chosen time, on the same params.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using config;
using data;
using FairyGUI;
using nornera.proto;
using UI.military;
using UnityEngine;

namespace UI.mass
{
    public class RallyTimeChooseView : BaseView<UIRallyTimeChoose>
    {
        private List<config.RallyTime> rallyTimeList;
        private String rallyTimeId;

        protected override UIRallyTimeChoose InitUI()
        {
            return UIRallyTimeChoose.CreateInstance();
        }

        protected override void BeforeData()
        {
            // The label shows the target's kingdom and coordinate from the params.
            String kingdom = ViewParam.GetString("kingdom");
            int targetXy = ViewParam.GetInt("targetXy");
            UIUitls.Set(UI.locationLabel, GameUtils.xy2StringKingdom(kingdom, targetXy));

            UIUitls.SetList(UI.timeList, RenderTimeListItem, (context) =>
            {
                GButton btn = context.data as GButton;
                // Each button's data holds the option's config Id, set when the row is rendered.
                rallyTimeId = btn.data.ToString();
            });
        }

        protected override void Handle()
        {
            UI.chooseButton.onClick.Set((context) =>
            {
                // With nothing chosen, an alert tip is shown and the view stays open.
                if (string.IsNullOrEmpty(rallyTimeId))
                {
                    Tips(MessageKey.RallyTimeChoose_choose, GameTips.TIPSICON.ALERT);
                    
                    return;
                }
                
                Params viewparam = ViewParam;
                viewparam["task"] = nornera.proto.MarchTroopReq.TroopTask.TASK_RALLY;
                viewparam["rallyTimeId"] = rallyTimeId;

                // The chooser closes before MarchView opens, so the march screen takes its place.
                UIManager.CloseCurrent();

                UIManager.OpenFull<MarchView>(viewparam);
            });
        }

        protected override void SetData()
        {
            rallyTimeList = Config.Inst.RallyTimeHash.Values().ToList();
            // Options are listed by ascending Minute.
            rallyTimeList.Sort((a, b) =>
            {
                return a.Minute.CompareTo(b.Minute);
            });

            int itemNum = rallyTimeList.Count;
            // Two columns: lineCount is ceil(n/2), so 5 options give 3 lines.
            UI.timeList.lineCount = Mathf.CeilToInt(itemNum / 2f);
            UI.timeList.numItems = itemNum;
        }

        private void RenderTimeListItem(int index, GObject obj)
        {
            config.RallyTime rallyTime = rallyTimeList[index];
            FairyGUI.GButton btn = obj as FairyGUI.GButton;
            btn.data = rallyTime.Id;

            GTextField textField = btn.GetChild("title") as GTextField;
            // Font size 22 is set on the title field before its text.
            textField.textFormat.size = 22;
            btn.title = rallyTime.Text;

        }
    }
}
