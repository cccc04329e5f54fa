/*
 * Base class for speed-up panels built on UISpeedUp with a diamond background. BeforeData resets
 * shared defaults, calls the SpeedBeforeData hook so subclasses can override them, and then binds
 * the goods list to RenderGoodsListItem. Subclasses fill the queue properties and implement
 * SetQueueData.
 */
using nornera;

namespace UI.components
{
    public abstract class SpeedUpBaseView : BaseView<UISpeedUp>
    {
        protected abstract void SetQueueData();

        protected SpeedUpBaseView() { }

        protected override UISpeedUp InitUI()
        {
            return UISpeedUp.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        /// <summary>
        /// Queue properties that subclasses set from their data: the queue id, total duration, end
        /// time and speed-up kind passed to goods items.
        /// </summary>
        public int QueueId { get; set; }
        public int TotalTime { get; set; }
        public int StateEndTime { get; set; }
        public string SpeedType { get; set; }
        public SubSpeedUpType SubSpeedType { get; set; }

        protected void SetTargetName(string targetName)
        {
            UIUitls.Set(UI.targetNameLabel, targetName);
        }

        protected override void BeforeData()
        {
            InitDefault();
            // Runs after InitDefault so that a subclass value such as SpeedType is not overwritten
            // by the defaults.
            SpeedBeforeData();
            // The click handler is empty, so taps on the list itself do nothing here.
            UIUitls.SetList(UI.goodsList, RenderGoodsListItem, (FairyGUI.EventContext context) => { }, false);
        }

        private void InitDefault()
        {
            SpeedType = "speedup";
            SubSpeedType = SubSpeedUpType.NONE;
            SetTargetName(string.Empty);
            UI.freeTimeLabel.visible = false;
            // Adds the SpeedUp spine to the holder with a fixed scale and offset each time
            // BeforeData runs.
            SpineManager.Inst.AddSpine2UI(UI.spineHolder, "Spines/SpeedUp", UnityEngine.Vector3.one * 62f, new UnityEngine.Vector3(144f, -246f, 1000));
        }

        protected virtual void SpeedBeforeData() { }

        protected virtual void RenderGoodsListItem(int index, FairyGUI.GObject obj) { }

    }
}
