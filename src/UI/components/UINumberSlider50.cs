/*
 * A numeric stepper like UINumberSlider. A slider, minus and plus buttons, a value label and a
 * tap-to-type popup share one integer clamped to [_minNumber, MaxNumber] through Number. The
 * change callback fires only while CallAction is true; Init turns it off while it sets the range
 * and starting value, and turns it back on at the end. A grip drag can also be held at or below a
 * limit set by SetLimitNumber. Long presses step by powers of two that double every six ticks.
 * Init must come before use and wires handlers only on its first call.
 */
using FairyGUI;
using UnityEngine;

namespace UI.components
{
    public class UINumberSlider50 : GComponent
    {
        private int _number;
        public int MaxNumber;
        private int _minNumber;
        /// <summary>
        /// Upper cap for grip drags; -1, as set by Init, turns the cap off.
        /// </summary>
        private int _limitNumber;
        /// <summary>
        /// Gates the change callback separately from whether a callback is set.
        /// </summary>
        private bool _callAction;
        private UINumberInputer _numberInputer;
        private System.Action _numberChangeAction;
        /// <summary>
        /// Exponent of the long-press step 2^longPressValue; as an int it gives steps of 1, 2, 4, 8
        /// and so on.
        /// </summary>
        private int longPressValue;
        /// <summary>
        /// Ticks since the exponent last grew; counts up to 6 and then resets to 0.
        /// </summary>
        private int longPressTimes;
        private bool _hideMax;
        private bool _initHander;

        public int Number
        {
            get { return _number; }
            set
            {
                _number = value;
                _number = Mathf.Clamp(_number, _minNumber, MaxNumber);
                UIUitls.SetSlider(countSlider, _number);
                UIUitls.Set(numberLabel, _number);
                // Unlike SetNumberNoAction this notifies, but only when a callback exists and
                // CallAction is true.
                if (_numberChangeAction != null && _callAction)
                {
                    _numberChangeAction();
                }
            }
        }

        /// <summary>
        /// Callers can clear this to change Number without notifying, then set it again afterwards.
        /// </summary>
        public bool CallAction
        {
            get { return _callAction; }
            set { _callAction = value; }
        }

        public GSlider countSlider;
        public GButton reduceButton;
        public GTextField numberLabel;
        public GTextField maxLabel;
        public GGraph touchArea;
        public GGroup numberGp;
        public GButton addButton;
        public const string URL = "ui://p6z618ofpcq91n";

        public void Init(int maxValue, int minValue = 0, int initValue = 0, System.Action numberAction = null, bool hideMax = false)
        {
            _minNumber = minValue;
            // Each Init clears any earlier drag limit.
            _limitNumber = -1;
            _hideMax = hideMax;
            _callAction = false;
            SetMaxNumber(maxValue);
            Number = initValue;
            _numberChangeAction = numberAction;
            _callAction = true;
            longPressValue = 0;
            // Counters start from zero; no onBegin handler is attached, so longPressEnd is the
            // only reset between presses.
            longPressTimes = 0;
            if (!_initHander)
            {
                OnButtonHandler();
                _initHander = true;
            }
        }

        public void SetNumberNoAction(int number)
        {
            _number = number;
            _number = Mathf.Clamp(_number, _minNumber, MaxNumber);
            UIUitls.SetSlider(countSlider, _number);
            UIUitls.Set(numberLabel, _number);
        }

        public void SetMaxNumber(int maxValue)
        {
            countSlider.max = Mathf.Max(maxValue, 1);
            if (MaxNumber != maxValue || !_initHander)
            {
                MaxNumber = maxValue;
                if (!_hideMax)
                {
                    UIUitls.Set(maxLabel, "/ " + GameUtils.FormatThousandNumber(maxValue));
                }
            }
            countSlider.touchable = MaxNumber > _minNumber;
        }

        /// <summary>
        /// Writes _number + 0.001 to the slider, e.g. 5 becomes 5.001; _number itself is not
        /// written here.
        /// </summary>
        public void ResetSliderValue()
        {
            UIUitls.SetSlider(countSlider, _number + 0.001f);
        }

        /// <summary>
        /// A negative value turns the limit off; 0 or above caps later grip drags.
        /// </summary>
        public void SetLimitNumber(int limitNumber)
        {
            _limitNumber = limitNumber;
        }

        void OnButtonHandler()
        {
            LongPressGesture lpg = new LongPressGesture(reduceButton);
            lpg.interval = 0.01f;
            // Repeating starts only after the button is held for 1 second, against 0.3 in
            // UINumberSlider.
            lpg.trigger = 1f;
            lpg.onAction.Set(LongPressReduce);
            lpg.onEnd.Set(longPressEnd);
            reduceButton.onClick.Set(() =>
            {
                Number--;
            });

            LongPressGesture lpg2 = new LongPressGesture(addButton);
            lpg2.interval = 0.01f;
            lpg2.trigger = 1f;
            lpg2.onAction.Set(LongPressAdd);
            lpg2.onEnd.Set(longPressEnd);
            addButton.onClick.Set(() =>
            {
                Number++;
            });

            countSlider.onChanged.Set(() =>
            {
                if (countSlider.max > 0)
                {
                    Number = (int)countSlider.value;
                }
            });

            // Added to the grip's touch-move while a limit is set. A value above the limit is
            // pulled back to it, e.g. limit 30 and a drag to 42 gives 30. A value below it is
            // truncated to its integer, e.g. 17.6 becomes 17. A value whose integer part equals
            // the limit gets 0.001 added.
            countSlider.GetChild("grip").onTouchMove.Add(context =>
            {
                if (_limitNumber >= 0)
                {
                    if ((int)countSlider.value != _limitNumber)
                    {
                        UIUitls.SetSlider(countSlider, Mathf.Min((int)countSlider.value, _limitNumber));
                    }
                    else
                    {
                        UIUitls.SetSlider(countSlider, countSlider.value + 0.001);
                    }
                }
            });

            touchArea.onClick.Set(() =>
            {
                if (_numberInputer == null)
                {
                    _numberInputer = UINumberInputer.CreateInstance();
                }
                manager.UIManager.Inst.TogglePopup(_numberInputer, numberLabel);
                _numberInputer.Init(touchArea, MaxNumber, Number, 0);
            });
        }

        void LongPressReduce()
        {
            // Worked example: ticks 1 to 6 move by 1 each, and the sixth raises the exponent.
            // Ticks 7 to 12 then move by 2, the next six by 4, and so on.
            Number -= Mathf.FloorToInt(Mathf.Pow(2f, longPressValue));
            longPressTimes++;
            if (longPressTimes > 5)
            {
                longPressValue++;
                longPressTimes = 0;
            }
        }

        void LongPressAdd()
        {
            Number += Mathf.FloorToInt(Mathf.Pow(2f, longPressValue));
            longPressTimes++;
            if (longPressTimes > 5)
            {
                longPressValue++;
                longPressTimes = 0;
            }
        }

        /// <summary>
        /// Clears both counters so the next press starts again at a step of 1.
        /// </summary>
        void longPressEnd()
        {
            longPressValue = 0;
            longPressTimes = 0;
        }

        public override void Dispose()
        {
            base.Dispose();
            // The popup created on demand is released together with the slider.
            if (_numberInputer != null)
            {
                _numberInputer.Dispose();
                _numberInputer = null;
            }
        }

        public static UINumberSlider50 CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UINumberSlider50).Namespace);
            return (UINumberSlider50)UIPackage.CreateObject("components", "NumberSlider50");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Bound by child index; index 2 is skipped, and unlike UINumberSlider there is no
            // controller to bind.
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
