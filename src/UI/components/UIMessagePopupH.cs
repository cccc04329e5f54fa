/*
 * Horizontal tooltip that sits left or right of a target, with an arrow pointing at it, and shows
 * either text or a supplied object. Init fills the content and Adjust picks the side, the vertical
 * placement and the arrow position before pop plays. SetMessage only swaps the text and width,
 * without repositioning.
 */
using FairyGUI;
using UnityEngine;

namespace UI.components
{
	public class UIMessagePopupH : GLabel
	{
		public const string URL = "ui://p6z618ofjx4t5t";

		public Controller direction;
		public GTextField messageLabel;
		public GImage arrow;
        public Transition pop;

		private GObject child;
		/// <summary>
		/// Minimum distance kept between the bubble and the root's top or bottom edge.
		/// </summary>
		private const float gap = 10F;

		public void Init(string message, GObject target = null ,float designOffsetY = 0)
		{
			if (child != null)
			{
				child.Dispose();
			}
			UIUitls.Set(messageLabel, message);
            messageLabel.width = messageLabel.textWidth;

            Adjust (target, designOffsetY);
			pop.Play();
		}

		public void Init(GObject obj, GObject target = null ,float designOffsetY = 0)
		{
			UIUitls.Set(messageLabel, string.Empty);
			if (child != null)
			{
				child.Dispose();
			}
			child = obj;
			AddChild(obj);
			messageLabel.size = obj.size;
			Adjust(target,designOffsetY);
			// Set after Adjust so the object lands on the label's final position.
			obj.xy = messageLabel.xy;
			pop.Play();
		}

		public void SetMessage(string message)
		{
			UIUitls.Set(messageLabel, message);
            messageLabel.width = messageLabel.textWidth;
        }

		void Adjust(GObject target, float designOffsetY = 0)
		{

			if (target != null)
			{
				// 获取相对于坐标系的目标位置信息
				Vector2 pos = target.LocalToRoot(Vector2.zero, GRoot.inst);
				float posX = pos.x;

				// 根据目标位置--左还是右
				if ((posX + target.actualWidth / 2) <= (GRoot.inst.width / 2))
				{
					// In the left half, including the midpoint, the bubble starts at the target's
					// right edge with the arrow on its left. Otherwise it ends at the target's
					// left edge with the arrow on its right.
					direction.selectedPage = "left";
					posX += target.actualWidth;
					arrow.x = 0;
					pivotX = 0;
				}
				else
				{
					direction.selectedPage = "right";
					posX -= width;
					arrow.x = width - arrow.width;
					pivotX = 1;
				}

				// 根据目标位置--上还是下--调整显示位置--左右调整完强制排到居中
				float posY = pos.y;
				// offest has a higher level
				if (designOffsetY != 0)
				{
					// The offset is measured from the target's top. For example, target y 300 with
					// designOffsetY -20 gives posY 280.
					posY += designOffsetY;
				}
				else if ((posY + target.actualHeight / 2) > (GRoot.inst.height / 2))
				{
                    // If the bubble does not fit between the target's top and gap above the root's
                    // bottom, it is pinned there. Example: root height 720, height 100 and target
                    // y 650 give 100 > 60, so posY = 610.
                    if (height > GRoot.inst.height - gap - posY)
                    {
                        posY = GRoot.inst.height - gap - height;
                    }
                    else
                    {
                        posY = posY + target.actualHeight / 2 - height / 2;
                    }
				}
				else
				{
                    // For a target in the upper half, the bubble is pinned at gap from the top
                    // when its height exceeds the room above the target. Otherwise it is centred
                    // on the target.
                    if(height > posY - gap)
                    {
                        posY = gap;
                    }
                    else
                    {
                        posY = posY + target.actualHeight / 2 - height / 2;
                    }
				}
				// The arrow moves against the box's shift (down when the box moved up), so it still
				// points at the target's centre. Example: box moved up 30, target height 40 and arrow height 20
				// give arrow.y = 30+20-10 = 40.
				var arrowOffset = pos.y - posY;
				arrow.y =  arrowOffset + target.actualHeight / 2 - arrow.height / 2;
				SetXY(posX, posY);
			}
		}

		public static UIMessagePopupH CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIMessagePopupH).Namespace);
			return (UIMessagePopupH)UIPackage.CreateObject("components", "MessagePopupH");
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
