/*
 * Pairs a turn number and a pointWhere target with a tip key, which is translated through
 * GuideDataRepo each time TextTip is read rather than once at construction.
 */
namespace UI
{
    public class BattleMask
    {
        public int turnRound = 0;
        public string pointWhere = null;
        private string _textTip = null;

        public BattleMask(int turnRound, string pointWhere, string textTip)
        {
            this.turnRound = turnRound;
            this.pointWhere = pointWhere;
            this._textTip = textTip;
        }

        public string TextTip
        {
            get
            {
                return GuideDataRepo.Inst.I18NText(_textTip);
            }
        }
    }
}
