/*
 * Tooltip bubble that shows either text or a caller-supplied object next to a target, then plays
 * the pop transition. The side and vertical direction depend on where the target's centre falls on
 * the root. Both Init overloads dispose previous custom content before filling the bubble. Adjust
 * positions the bubble and BgFlipX mirrors its background.
 */
using FairyGUI;
using UnityEngine;

namespace UI.components
{
	public class UIMessagePopup : GLabel
	{
		public const string URL = "ui://p6z618ofj8hic";

		public Controller direction;
		public GImage bg1;
		public GImage bg2;
		public GTextField messageLabel;
		public Transition pop;

		private GObject child;

		public void Init(string message, GObject target = null)
		{
			if (child != null)
			{
				child.Dispose();
			}
			UIUitls.Set(messageLabel, message);
            // Shrinks the label to the text width, so the bubble is laid out around the message.
            messageLabel.width = messageLabel.textWidth;

			Adjust(target);
			pop.Play();
		}

		//target是相对于坐标系GRoot
		public void Init(GObject obj, GObject target = null)
		{
			UIUitls.Set(messageLabel, string.Empty);
			if (child != null)
			{
				child.Dispose();
			}
			child = obj;
			AddChild(obj);
			// The label is resized to the object so the bubble is laid out around it. The object
			// is placed at the label's position only after Adjust, because BgFlipX may move the
			// label.
			messageLabel.size = obj.size;
			Adjust(target);
			obj.xy = messageLabel.xy;
			pop.Play();
		}

		/// <summary>
		/// A null target leaves the position unchanged. The left/right test includes the midpoint,
		/// so a target centred exactly gets the bubble on its right.
		/// </summary>
		void Adjust(GObject target)
		{
			if (target != null)
			{
				// 获取相对于坐标系的目标位置信息
				Vector2 pos = target.LocalToRoot(Vector2.zero, GRoot.inst);
				float posX = pos.x;

				// 根据目标位置--左还是右-调整显示位置
				if ((posX + target.actualWidth / 2) <= (GRoot.inst.width / 2))
				{
					posX += target.actualWidth;
					BgFlipX(true);
					pivotX = 0;
				}
				else
				{
					posX -= width;
					BgFlipX(false);
					pivotX = 1;
				}

				// 根据目标位置--上还是下-调整显示位置
				float posY = pos.y;
				if ((posY + target.actualHeight / 2) > (GRoot.inst.height / 2))
				{
					direction.selectedPage = "up";
					// Puts the point 70 above the bubble's bottom on the target's centre, never
					// above the root's top. Example: height 200, target y 500 and height 40 give
					// posY 500-130+20 = 390 and pivotY 130/200 = 0.65.
					posY = Mathf.Max(0, posY - (height - 70) + target.actualHeight / 2);
					pivotY = (height - 70) / height;
				}
				else
				{
					direction.selectedPage = "down";
					// Here the point 54 below the top meets the target's centre. The bubble is
					// then lifted if its bottom would pass the root's bottom edge.
					posY = Mathf.Max(0, posY - 54 + target.actualHeight / 2);
					pivotY = 54 / height;
					if (posY + height > GRoot.inst.height)
					{
						posY -= posY + height - GRoot.inst.height;
					}
				}
				SetXY(posX, posY);
			}
		}

		void BgFlipX(bool flag)
		{
			if (flag)
			{
				bg1.flip = FlipType.Horizontal;
				bg2.flip = FlipType.Horizontal;
				// Text starts at x 58 when the background is mirrored and at 32 otherwise; its y
				// is kept.
				messageLabel.SetXY(58, messageLabel.position.y);
			}
			else
			{
				bg1.flip = FlipType.None;
				bg2.flip = FlipType.None;
				messageLabel.SetXY(32, messageLabel.position.y);
			}
		}

		public static UIMessagePopup CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIMessagePopup).Namespace);
			return (UIMessagePopup)UIPackage.CreateObject("components", "MessagePopup");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			direction = GetControllerAt(0);
			bg1 = (GImage)GetChildAt(0);
			bg2 = (GImage)GetChildAt(1);
			messageLabel = (GTextField)GetChildAt(2);
			pop = GetTransitionAt(0);
		}
	}
}
