/*
 * Label that holds an integer kept between a minimum and a maximum, shows it with thousands
 * separators, and opens a UINumberInputer popup on click. Init stores the limits, the optional
 * special value and the optional callback. It then assigns the starting number through the setter,
 * so that value is clamped and shown at once. ChangeValue goes through the same setter. The popup
 * is created in ConstructFromXML and disposed together with the label.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using System;
using UI.components;
using UnityEngine;

namespace UI
{
    public class UINumberInputLabel : GLabel
    {
        private int _number;
        private int _minNumber;
        private int _maxNumber;
        /// <summary>
        /// A value allowed even when it is outside the min-max range; a negative value means there
        /// is none.
        /// </summary>
        private int _specialNumber;
        private Action _numberAction;

        private UINumberInputer numberInputer;

        public UINumberInputLabel()
        {
        }

        public int number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
                // With a range of 1 to 100 and a special value of 0, setting 0 keeps 0, while -5
                // becomes 1 and 250 becomes 100.
                if (_specialNumber >= 0 && _number == _specialNumber)
                {
                    _number = _specialNumber;
                }
                else
                {
                    _number = Mathf.Clamp(_number, _minNumber, _maxNumber);
                }

                title = GameUtils.FormatThousandNumber(_number);
                // The callback runs on every assignment, including the one Init makes, even when
                // the value is unchanged.
                if (_numberAction != null)
                {
                    _numberAction();
                }
            }
        }

        public override void ConstructFromXML(XML cxml)
        {
            base.ConstructFromXML(cxml);
            numberInputer = UINumberInputer.CreateInstance();
        }


        public void Init(int maxValue, int initValue = 0, int minValue = 0, Action numberAction = null, int specicalValue = -1)
        {
            _maxNumber = maxValue;
            _minNumber = minValue;
            _specialNumber = specicalValue;
            _numberAction = numberAction;
            number = initValue;

            onClick.Set(()=> {
                UIManager uiManager = GameSystem.Inst.GetManager<UIManager>();
                uiManager.TogglePopup(numberInputer, this);
                // The popup gets the limits captured when Init ran and the number as it is at
                // click time.
                numberInputer.Init(this, maxValue, number, minValue, specicalValue);
            });

        }

        public void ChangeValue(int value)
        {
            // Goes through the setter, so the sum is clamped: with a maximum of 100 and a number
            // of 95, ChangeValue(10) gives 100.
            number += value;
        }

        public override void Dispose(){
            base.Dispose();
            if(numberInputer != null){
                numberInputer.Dispose();
            }
        }

    }

}
