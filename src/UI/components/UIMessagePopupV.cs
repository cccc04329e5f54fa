/*
 * Vertical tooltip that sits above or below a target, with an arrow under or over the target's
 * centre, and shows text or a supplied object. Adjust centres the bubble horizontally on the
 * target, keeping gap from the root's edges. It picks up or down from the half that holds the
 * target's centre, then places the arrow and pivot on that centre.
 */
using FairyGUI;
using UnityEngine;


namespace UI.components
{
    public class UIMessagePopupV : GLabel
    {
        public const string URL = "ui://p6z618ofm9tg3q";
        public Controller direction;
        public GTextField messageLabel;
        public GImage arrow;
        public Transition pop;

        private GObject child;
        private const float gap = 10F;

        public void Init(string message, GObject target = null)
        {
            if (child != null)
            {
                child.Dispose();
            }
            UIUitls.Set(messageLabel, message);
            messageLabel.width = messageLabel.textWidth;
            Adjust(target);
            pop.Play();
        }

        public void Init(GObject obj, GObject target = null)
        {
            UIUitls.Set(messageLabel, string.Empty);
            if (child != null)
            {
                child.Dispose();
            }
            child = obj;
            AddChild(obj);
            messageLabel.size = obj.size;
            Adjust(target);
            obj.xy = messageLabel.xy;
            pop.Play();
        }

        public void SetMessage(string message)
        {
            UIUitls.Set(messageLabel, message);
            messageLabel.width = messageLabel.textWidth;
        }

        void Adjust(GObject target)
        {
            if (target != null)
            {
                Vector2 pos = target.LocalToRoot(Vector2.zero, GRoot.inst);

                float posX = pos.x + target.actualWidth / 2 - width / 2;
                float gapSize = gap;

                float rightGapPos = GRoot.inst.width - gap - width;
                // Clamping is skipped when the root is too narrow for the bubble plus both gaps;
                // the bubble then stays centred on the target. Example: root width 1280, width
                // 300, target x 1200 and width 60 give posX 1080, clamped to 970.
                if (rightGapPos >= gapSize)
                {
                    posX = Mathf.Clamp(posX, gap, rightGapPos);
                }

                float posY = pos.y;
                float arrowY = 0;
                if ((posY + target.actualHeight / 2) > (GRoot.inst.height / 2))
                {
                    direction.selectedPage = "up";
                    // Above the target, the bubble overlaps the target's top by half the arrow
                    // height, with the arrow on the bubble's bottom edge.
                    posY = posY - height + arrow.height / 2;
                    pivotY = 1;
                    arrowY = height - arrow.height;
                }
                else
                {
                    direction.selectedPage = "down";
                    // Below the target, the bubble overlaps the target's bottom by half the arrow
                    // height, with the arrow at y 0.
                    posY = posY + target.actualHeight - arrow.height / 2;
                    pivotY = 0;
                }

                SetXY(posX, posY);
                // After clamping, the arrow is moved within the bubble back to the target's
                // centre. Continuing the example with a 20-wide arrow: arrow.x = 1230-970-10 = 250
                // and pivotX = 260/300, about 0.87.
                arrow.x = pos.x + target.actualWidth / 2 - posX - arrow.width / 2;
                arrow.y = arrowY;
                pivotX = (arrow.x + arrow.width / 2) / width;
            }
        }

        public static UIMessagePopupV CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIMessagePopupV).Namespace);
            return (UIMessagePopupV)UIPackage.CreateObject("components", "MessagePopupV");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            direction = GetControllerAt(0);
            messageLabel = (GTextField)GetChildAt(1);
            arrow = (GImage)GetChildAt(2);
            pop = GetTransitionAt(0);
        }
    }
}
