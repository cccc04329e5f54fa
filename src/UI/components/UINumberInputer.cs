/*
 * Numeric keypad popup that edits a bounded integer and writes it back to the control it was
 * opened for. Init sets the bounds and starting value, attaches the button handlers and places the
 * keypad beside the target. Typed digits live in numberString and are parsed by InputValue. Every
 * key writes back through Number, which clamps the value and resyncs the string. On confirm, or
 * when the keypad leaves the stage, the minimum is checked and the value is pushed to the target
 * label or its parent slider.
 */
using System;
using FairyGUI;
using UnityEngine;

namespace UI.components
{
	public class UINumberInputer : GComponent
	{
		public const string URL = "ui://p6z618ofpcq91m";

		public GButton returnButton;
		public GTextField numberLabel;
		public GButton zeroButton;
		public GButton confirmButton;
		public GList numberBtnList;

		int _number;
		public int MaxNumber;
		public int minNumber;
		/// <summary>
		/// A value equal to this is accepted even when it is below minNumber; a negative value
		/// disables the exception.
		/// </summary>
		public int specialNumber;

		public int Number
		{
			get { return _number; }
			set
			{
				// The clamp range is 0 to MaxNumber; minNumber is enforced only when the value is
				// pushed out. Rebuilding numberString here means later digits append to the
				// clamped value.
				_number = value;
				//如果超过上限则替换为上限值
				_number = Mathf.Clamp(_number, 0, MaxNumber);//0的值为休整最低下限
				UIUitls.Set(numberLabel, _number);
				numberString = _number.ToString();
			}
		}

		//点出键盘的时候会有一个默认值
		//这时候当我点下数字的时候,会把默认值进位
		string numberString;

		//这个默认白值是一个状态，只有在打开键盘的时候优先级最高
		//当点击其它按钮的时候就会修改为false
		bool initFlag = false;

		GObject targetObj;

		int InputValue
		{
			get
			{
				int value;
				// Text that does not parse, such as a digit string beyond int range, yields -1;
				// the digit and zero handlers map that to MaxNumber. Example: MaxNumber 500 and
				// digits "734" give 500.
				if (!int.TryParse(numberString, out value))
				{
					return -1;
				}
				//超过了上限的时候则显示上限
				return Mathf.Min(value, MaxNumber);
			}

		}

		public void Init(GObject target, int maxValue, int initValue = 0, int minValue = 0, int specialValue = -1)
		{
			// MaxNumber is set first so the Number clamp uses the new bound. numberString is then
			// reset to the unclamped initValue, but InputValue still caps it.
			MaxNumber = maxValue;
			Number = initValue;
			UIUitls.Set(numberLabel, Number);
			numberString = initValue.ToString();
			minNumber = minValue;
			specialNumber = specialValue;
			initFlag = true;
			foreach (GObject button in numberBtnList.GetChildren())
			{
				GButton b = button as GButton;
				b.titleFontSize = 24;
			}
			// Handlers are attached with Set, so repeated Init calls replace them rather than
			// stacking.
			OnButtonHandler();

			targetObj = target;
			_adjustPos();
		}

		/// <summary>
		/// Uses the same side rule as the message popup, without clamping to the root. In the lower
		/// half the point 70 above the bottom meets the target's centre; in the upper half the
		/// point 50 below the top does.
		/// </summary>
		void _adjustPos()
		{
			// 目标位置调整
			if (targetObj != null)
			{
				Vector2 pos = targetObj.LocalToRoot(Vector2.zero, GRoot.inst);
				float posX = pos.x;

				// 根据目标位置-左还是右-调整显示位置
				if ((posX + targetObj.actualWidth / 2) <= (GRoot.inst.width / 2))
				{
					posX += targetObj.actualWidth;
				}
				else
				{
					posX -= width;
				}

				// 根据目标位置-上还是下-调整显示位置
				float posY = pos.y;
				if ((posY + targetObj.actualHeight / 2) > (GRoot.inst.height / 2))
				{
					posY = posY - (height - 70) + targetObj.actualHeight / 2;
				}
				else
				{
					posY = posY - 50 + targetObj.actualHeight / 2;
				}

				SetXY(posX, posY);
			}
		}
        //如果小于最小值则替换为最小值
        void OnButtonHandler()
		{
			//零的输入
			zeroButton.onClick.Set(() =>
			{
				//输入框没有数字可以输入，直接返回
				if (!initFlag && Number >= MaxNumber)
				{
					return;
				}
				//没有值或只有个0时，直接赋值
				if (!initFlag && !numberString.Equals("0"))
				{
					// Appends the zero key's title. Right after Init, or when the text is just
					// "0", the text is replaced instead, so a value never gains a leading 0.
					numberString += zeroButton.title;
				}
				else
				{
					numberString = zeroButton.title;
					initFlag = false;//赋值后修改标记
				}

				//更新数据及UI
				//如果超过了上限，则强制替换为最大值
				Number = InputValue < 0 ? MaxNumber : InputValue;
			});

			//确定按钮
			confirmButton.onClick.Set(() =>
			{
				// A value below the minimum that does not match the special value is reset to the
				// minimum with a tip, and the keypad is not hidden.
				if(InputValue < minNumber)
				{
					if(specialNumber<0 || InputValue!=specialNumber)
					{
						Number = minNumber;
						manager.UIManager.Inst.Tips(MessageKey.Common_numberNoLess, GameTips.TIPSICON.ALERT, minNumber);
						return;
					}
				}
				GRoot.inst.HidePopup();

				SetParentNumber();
			});

			//返回键
			returnButton.onClick.Set(() =>
			{
				int length = numberString.Length;
				// Removing the last remaining digit, or pressing this key right after Init, gives
				// "0" rather than an empty string.
				if (!initFlag && length > 1)
				{
					numberString = numberString.Substring(0, length - 1);
				}
				else
				{
					numberString = "0";
					initFlag = false;
				}

				//更新数据及UI
				Number = InputValue;
			});

            //上方按钮
            numberBtnList.onClickItem.Set((EventContext context) =>
            {
                //输入框没有数字可以输入，则修改值为最大值	
                if (!initFlag && InputValue >= MaxNumber)
                {
                    Number = MaxNumber;
                    return;
                }

                GButton button = (GButton)context.data;
				// Example with MaxNumber 500: "12" plus 7 gives "127", while "50" plus 7 gives
				// "507", which InputValue caps to 500.
				if (!initFlag && !numberString.Equals("0"))
				{
					numberString = numberString + button.title;
				}
				else
				{
					numberString = button.title;
					initFlag = false;//赋值后修改标记
				}

				//更新数据及UI
				Number = InputValue < 0 ? MaxNumber : InputValue;
			});
            //窗口隐藏
            onRemovedFromStage.Set(() =>
			{
				CheckParentToSetNumber();
			});
		}

		/// <summary>
		/// Runs the same minimum check as the confirm button when the keypad is removed from the
		/// stage.
		/// </summary>
		void CheckParentToSetNumber()
		{
			if (InputValue < minNumber)
			{
				if (specialNumber < 0 || InputValue != specialNumber)
				{
					Number = minNumber;
					manager.UIManager.Inst.Tips(MessageKey.Common_numberNoLess, GameTips.TIPSICON.ALERT, minNumber);
					return;
				}
			}

			SetParentNumber();
		}

		void SetParentNumber()
		{
			//隐藏窗口的时候将值更新到父物体
			if (targetObj != null)
			{
				// Checked in order: the target itself as a UINumberInputLabel, then its parent as
				// either slider type. Any other target receives nothing.
				if (targetObj is UINumberInputLabel)
				{
					UINumberInputLabel label = (UINumberInputLabel)targetObj;
					label.number = Number;
				}
				else if (targetObj.parent is UINumberSlider)
				{
					UINumberSlider slider = (UINumberSlider)targetObj.parent;
					slider.Number = Number;
				}
                else if (targetObj.parent is UINumberSlider50)
                {
                    UINumberSlider50 slider = (UINumberSlider50)targetObj.parent;
                    slider.Number = Number;
                }
			}
		}

		public static UINumberInputer CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UINumberInputer).Namespace);
			return (UINumberInputer)UIPackage.CreateObject("components", "NumberInputer");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Bound by index; the children at indices 0 and 1 are not referenced here.
			returnButton = (GButton)GetChildAt(2);
			numberLabel = (GTextField)GetChildAt(3);
			zeroButton = (GButton)GetChildAt(4);
			confirmButton = (GButton)GetChildAt(5);
			numberBtnList = (GList)GetChildAt(6);
		}
	}
}
