/*
 * A numeric stepper built on a FairyGUI component. A slider, minus and plus buttons, a value label
 * and a tap area that opens a UINumberInputer popup all read and write one clamped integer through
 * the Number property. Init must run before use: it sets the range, the starting value and the
 * change callback, and only on its first call wires the input handlers. Holding a button starts a
 * long-press gesture whose step grows over time, driven by longPressValue and longPressTimes.
 */
using FairyGUI;
using UnityEngine;

namespace UI.components
{
    public class UINumberSlider : GComponent
    {
        private int _number;
        public int MaxNumber;
        private int _minNumber;
        private UINumberInputer _numberInputer;
        private System.Action _numberChangeAction;
        /// <summary>
        /// Exponent of the long-press step: each tick moves Number by floor(1.8^longPressValue).
        /// </summary>
        private float longPressValue;
        /// <summary>
        /// Countdown of long-press ticks; the exponent only grows while this is positive and a
        /// multiple of 10.
        /// </summary>
        private int longPressTimes;
        private bool _hideMax;
        /// <summary>
        /// Set after the first Init so handlers and gestures are not attached a second time.
        /// </summary>
        private bool _initHander;

        public int Number
        {
            get { return _number; }
            // Every write clamps to [_minNumber, MaxNumber], pushes the result to the slider and
            // label, then fires the change callback; SetNumberNoAction does the same without the
            // callback.
            set
            {
                _number = value;
                _number = Mathf.Clamp(_number, _minNumber, MaxNumber);
                UIUitls.SetSlider(countSlider, _number);
                UIUitls.Set(numberLabel, _number);
                if (_numberChangeAction != null)
                {
                    _numberChangeAction();
                }
            }
        }

        public Controller scaleControl;
        public GSlider countSlider;
        public GButton reduceButton;
        public GTextField numberLabel;
        public GTextField maxLabel;
        public GGraph touchArea;
        public GGroup numberGp;
        public GButton addButton;
        public const string URL = "ui://p6z618oftq5530";

        public void Init(int maxValue, int minValue = 0, int initValue = 0, System.Action numberAction = null, bool hideMax = false, int height = 60)
        {
            // The controller page is named by the height, so the default 60 selects the page "60".
            scaleControl.selectedPage = height.ToString();
            _minNumber = minValue;
            _hideMax = hideMax;
            // Max is set before Number so the initial value is clamped against the new range; the
            // earlier change action is cleared and the new one attached afterwards, so this first
            // assignment calls no action.
            _numberChangeAction = null;
            SetMaxNumber(maxValue);
            Number = initValue;
            _numberChangeAction = numberAction;
            longPressValue = 0;
            longPressTimes = 100;
            if (!_initHander)
            {
                OnButtonHandler();
                _initHander = true;
            }
        }

        public void SetMaxNumber(int maxValue)
        {
            // The slider range never drops below 1, so a max of 0 still gives the slider a nonzero
            // span; MaxNumber keeps the real value.
            countSlider.max = Mathf.Max(maxValue, 1);
            // The max label is rewritten only when the value changes, except before the first Init
            // has finished, when it is always written.
            if (MaxNumber != maxValue || !_initHander)
            {
                MaxNumber = maxValue;
                if (!_hideMax)
                {
                    UIUitls.Set(maxLabel, "/ " + GameUtils.FormatThousandNumber(maxValue));
                }
            }
            // Dragging is off when the range is empty, e.g. min 0 and max 0; the current _number
            // is not re-clamped here.
            countSlider.touchable = MaxNumber > _minNumber;
        }

        public void SetNumberNoAction(int number)
        {
            _number = number;
            _number = Mathf.Clamp(_number, _minNumber, MaxNumber);
            UIUitls.SetSlider(countSlider, _number);
            UIUitls.Set(numberLabel, _number);
        }

        void OnButtonHandler()
        {
            LongPressGesture lpg = new LongPressGesture(reduceButton);
            lpg.interval = 0.01f;
            lpg.trigger = 0.3f;
            lpg.onBegin.Set(LongPressBegin);
            lpg.onAction.Set(LongPressReduce);
            lpg.onEnd.Set(LongPressEnd);
            reduceButton.onClick.Set(() =>
            {
                Number--;
            });

            LongPressGesture lpg2 = new LongPressGesture(addButton);
            lpg2.interval = 0.01f;
            lpg2.trigger = 0.3f;
            lpg2.onBegin.Set(LongPressBegin);
            lpg2.onAction.Set(LongPressAdd);
            lpg2.onEnd.Set(LongPressEnd);
            addButton.onClick.Set(() =>
            {
                Number++;
            });

            countSlider.onChanged.Set(() =>
            {
                if (countSlider.max > 0)
                {
                    // The slider value is truncated, e.g. 7.9 becomes 7, and then clamped by the
                    // setter.
                    Number = (int)countSlider.value;
                }
            });

            touchArea.onClick.Set(() =>
            {
                if (_numberInputer == null)
                {
                    // The popup is created on the first tap and kept for reuse until Dispose.
                    _numberInputer = UINumberInputer.CreateInstance();
                }
                manager.UIManager.Inst.TogglePopup(_numberInputer, numberLabel);
                _numberInputer.Init(touchArea, MaxNumber, Number, 0);
            });
        }

        void LongPressReduce()
        {
            // Worked example from LongPressBegin (times 100, exponent 0): the first tick moves by
            // floor(1.8^0) = 1 and adds 100/80 = 1.25 to the exponent. Ticks 99 to 91 then move by
            // floor(1.8^1.25) = 2. At 90 the exponent becomes 2.375, giving steps of 4. After the
            // tick at 10 it stays at 6.875, a step of 56.
            Number -= Mathf.FloorToInt(Mathf.Pow(1.8f, longPressValue));
            if (longPressTimes > 0 && longPressTimes % 10 == 0)
            {
                longPressValue += longPressTimes / 80f;
            }
            longPressTimes--;
        }

        void LongPressAdd()
        {
            // Mirror of LongPressReduce with the same growth schedule.
            Number += Mathf.FloorToInt(Mathf.Pow(1.8f, longPressValue));
            if (longPressTimes > 0 && longPressTimes % 10 == 0)
            {
                longPressValue += longPressTimes / 80f;
            }
            longPressTimes--;
        }

        void LongPressBegin()
        {
            longPressTimes = 100;
        }

        void LongPressEnd()
        {
            // Resets the step to 1 for the next press; LongPressBegin restores the countdown to
            // 100.
            longPressValue = 0;
            longPressTimes = 0;
        }

        public override void Dispose()
        {
            // The popup created on demand belongs to this slider and is released with it.
            base.Dispose();
            if (_numberInputer != null)
            {
                _numberInputer.Dispose();
                _numberInputer = null;
            }
        }

        public static UINumberSlider CreateInstance()
        {
            // The package is registered by namespace before the object is created from it.
            manager.UIManager.Inst.AddPackage(typeof(UINumberSlider).Namespace);
            return (UINumberSlider)UIPackage.CreateObject("components", "NumberSlider");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Fields are bound by child index, so the package layout's order must match; index 2
            // is not bound.
            scaleControl = GetControllerAt(0);
            countSlider = (GSlider)GetChildAt(0);
            reduceButton = (GButton)GetChildAt(1);
            numberLabel = (GTextField)GetChildAt(3);
            maxLabel = (GTextField)GetChildAt(4);
            touchArea = (GGraph)GetChildAt(5);
            numberGp = (GGroup)GetChildAt(6);
            addButton = (GButton)GetChildAt(7);
        }
    }
}
