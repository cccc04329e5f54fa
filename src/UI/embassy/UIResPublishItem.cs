/*
 * Edits one resource amount for a request being published: a number input plus add and reduce
 * buttons stepping by 10000, which also repeat while held. Changes made through PublishNumber are
 * clamped to 0..30,000,000 and written back to the input, while typed input updates the stored
 * value directly.
 */
namespace UI.embassy
{
    public class UIResPublishItem : FairyGUI.GLabel
    {
        public const string URL = "ui://a3v2d00spdxac";

        public long _publishNumber;

        public FairyGUI.GButton reduceButton;
        public FairyGUI.GButton addButton;

        private const int PUBLISH_LIMIT = 30000000;
        private const int DELTA = 10000;

        public long PublishNumber
        {
            get
            {
                return _publishNumber;
            }

            set
            {
                _publishNumber = value;
                // Clamps before updating the label, e.g. 29,995,000 plus 10000 is stored and shown
                // as 30,000,000, and 5000 minus 10000 becomes 0.
                _publishNumber = (long) UnityEngine.Mathf.Clamp(_publishNumber, 0, PUBLISH_LIMIT);
                (GetChild("title") as UINumberInputLabel).number = (int) PublishNumber;
            }
        }

        public void InitWithPublish(string resId, int localNeedNumber, bool useLocalNeed)
        {
            (GetChild("icon") as UIResourceIcon).InitWithRid(resId);

            // The given local amount is used only when the locally stored uid is the current
            // user's and the caller asks for it; otherwise the start value is 10000.
            if (global::data.LocalData.Inst.LocalUid == global::data.Data.Inst.User.uid && useLocalNeed)
            {
                PublishNumber = localNeedNumber;
            }
            else
            {
                PublishNumber = DELTA;
            }

            UINumberInputLabel inputLabel = GetChild("title") as UINumberInputLabel;
            inputLabel.Init(PUBLISH_LIMIT, (int) PublishNumber, 0, delegate
            {
                // Writes the backing field, so typed values skip the setter's clamp and label
                // refresh.
                _publishNumber = inputLabel.number;
            });

            addButton.onClick.Set(delegate
            {
                PublishNumber = PublishNumber + DELTA;
            });

            FairyGUI.LongPressGesture addLongPress = new FairyGUI.LongPressGesture(addButton);
            addLongPress.interval = 0.1f;
            // Holding starts repeating after 0.3 s, then steps every 0.1 s.
            addLongPress.trigger = 0.3f;
            addLongPress.onAction.Set(LongPressAdd);

            reduceButton.onClick.Set(delegate
            {
                PublishNumber = PublishNumber - DELTA;
            });

            FairyGUI.LongPressGesture reduceLongPress = new FairyGUI.LongPressGesture(reduceButton);
            reduceLongPress.interval = 0.1f;
            reduceLongPress.trigger = 0.3f;
            reduceLongPress.onAction.Set(LongPressReduce);
        }

        private void LongPressAdd()
        {
           PublishNumber += DELTA;
        }

        private void LongPressReduce()
        {
            PublishNumber -= DELTA;
        }

        public static UIResPublishItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIResPublishItem).Namespace);
            return (UIResPublishItem) FairyGUI.UIPackage.CreateObject("embassy", "ResPublishItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by position, so indices 3 and 4 must match the layout.
            this.reduceButton = (FairyGUI.GButton) this.GetChildAt(3);
            this.addButton = (FairyGUI.GButton) this.GetChildAt(4);
        }
    }
}
