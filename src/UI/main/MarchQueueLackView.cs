/*
 * Explains that every march queue is in use and how to get more. It shows the queue count as
 * max/max, the current nobility rank's name and, when one exists, the first rank that allows more
 * marches. SetData gathers all nobility ranks from config, orders them by id, and picks the first
 * whose MarchNumber exceeds the current maximum. The button closes this view and opens the
 * nobility screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Object = UnityEngine.Object;
using nornera.proto;
using DG.Tweening;
using config;
using data;

namespace UI.main
{
    public class MarchQueueLackView : BaseView<UIMarchQueueLack>
    {
        public MarchQueueLackView()
        {

        }
        protected override UIMarchQueueLack InitUI()
        {
            return UIMarchQueueLack.CreateInstance();
        }

        protected override void Handle()
        {
            UI.nobilityGotoBtn.onClick.Set(() =>
            {
                UIManager.CloseCurrent();
                UICommon.Inst.GotoView<nobility.MainNobilityView>();
            });
        }
        protected override void SetData()
        {
            int maxNumber = TroopsCommon.Inst.MaxTroopQueue();

            UIUitls.Set(UI.queueCountTxt, maxNumber + "/" + maxNumber);

            UIUitls.Set(UI.currentNobility, Config.Inst.NobilityHash[data.Data.Inst.User.nobility].Name);

            Nobility nextNobility = null;
            List<Nobility> nobilityes = new List<Nobility>();
            foreach (KeyValuePair<string, Nobility> o in Config.Inst.NobilityHash.Dict)
            {
                nobilityes.Add(o.Value);
            }
            // Ids are compared by length first and then as strings, so numeric ids sort in numeric
            // order. "9" sorts before "10", which decides which rank counts as the next one.
            nobilityes.Sort((a, b) =>
            {
                int byLength = a.Id.Length.CompareTo(b.Id.Length);
                return byLength != 0 ? byLength : string.Compare(a.Id, b.Id);
            });
            for (int i = 0; i < nobilityes.Count; i++)
            {
                Nobility obj = nobilityes[i];
                // Strictly greater, so a rank with the same march count is skipped: with a maximum
                // of 3, the first rank allowing 4 or more is chosen.
                if (obj.MarchNumber > maxNumber)
                {
                    nextNobility = obj;
                    break;
                }
            }

            if (nextNobility != null)
            {
                UIUitls.Set(UI.nobilityWayTxt, LocaleText(LocaleKey.Common_nobilityUpgrade,GameUtils.FormatStr("[color=#3D43C1]{0}[/color]",nextNobility.Name)));
            }
            else
            {
                // No rank allows more marches, so the layout switches to the "noway" page instead
                // of showing upgrade text.
                UI.wayState.SetSelectedPage("noway");
            }
        }
    }
}
