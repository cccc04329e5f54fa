/*
 * Stores dialog keys for one battle turn and returns them one at a time as localized text,
 * advancing a cursor that Reset rewinds to the start.
 */
using System.Collections.Generic;

namespace UI
{
    public class BattleDialog
    {
        private List<string> dialogList;
        private int dialogIndex = 0;
        private int turnRound = 0;
        public string hid = null;

        public BattleDialog(int turnRound, string[] dialogs, string hid = null)
        {
            this.turnRound = turnRound;
            dialogList = new List<string>();
            for (int i = 0; i < dialogs.Length; i++)
            {
                dialogList.Add(dialogs[i]);
            }

            this.hid = hid;
        }

        public string DialogText()
        {
            if (dialogIndex <= dialogList.Count - 1)
            {
                var dialogStr = dialogList[dialogIndex];
                // The cursor moves before the return, so each key is handed out once per pass.
                dialogIndex++;
                return GuideDataRepo.Inst.I18NText(dialogStr);
            }

            // With two dialogs, the third call and every later one return null until Reset.
            return null;
        }

        public void Reset()
        {
            dialogIndex = 0;
        }
    }
}
