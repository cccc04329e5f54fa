/*
 * One resource row of the transport screen: a slider picks a gross amount up to a per-row maximum,
 * and a label shows the tax taken from it. Each change to the amount recomputes the tax and pushes
 * the net amount to the current TransportView. A slider move also asks that view to trim the other
 * rows. Init must run first, since it sets the tag, the icon and the UIManager reference;
 * InitWithData then supplies the maximum, starting value and tax.
 */
using data;
using UnityEngine;
using UI.components;
using nornera.proto;
using FairyGUI;
using FairyGUI.Utils;

namespace UI.embassy {
    public class UIResChooseItem : GLabel {
        /// <summary>
        /// Resource name: food, wood, rock, iron or crystal. TransportView matches rows, parameters
        /// and need-list entries by this string.
        /// </summary>
        public string Tag;

        //选择资源的初始值 
        private long _initValue;        
        //选择资源可选择的最大值
        private long _maxValue;
        //运输税率
        private float _tax;

        /// <summary>
        /// Set in Init and used by AdjustOtherResChoose, so a slider callback before Init would
        /// find it null.
        /// </summary>
        private manager.UIManager _uiManager;

        public GComponent numberSlider;
        public GTextField taxNumLabel;
        public const string URL = "ui://a3v2d00scsay9";

        /// <summary>
        /// Setting clamps the value to 0..max, writes it to the slider through SetNumberNoAction,
        /// then refreshes the tax label and the need list. For example, 1500 with a maximum of 1250
        /// becomes 1250.
        /// </summary>
        public int Number {
            get { return (numberSlider as UINumberSlider50).Number; }
            set {
                int resul = value;
                resul = config.ConvertUtils.Clamp(resul, 0, (int)_maxValue);
                UINumberSlider50 slider = (numberSlider as UINumberSlider50);
                slider.SetNumberNoAction(resul);
                TaxNumber = Mathf.CeilToInt(Number * _tax / 100f);
            }
        }

        public int TaxNumber {
            // Tax rounds up: 333 at 20% is 66.6, giving 67, so the net is 266.
            get { return Mathf.CeilToInt(Number * _tax / 100f); }
            set {
                // The setter uses its value only for the label. The net pushed to the view is
                // computed from the getter.
                float textValue = value;
                if (textValue > 0) {
                    UIUitls.Set(taxNumLabel, "-" + GameUtils.FormatThousandNumber(textValue));
                }
                else {
                    UIUitls.Set(taxNumLabel, 0);
                }

                // Nothing is pushed when no TransportView is current.
                TransportView currentView = manager.UIManager.Inst.GetCurrentView<TransportView>();
                if (currentView != null) {
                    currentView.SetNeedListData(this.Tag, Number - TaxNumber);
                }
            }
        }

        public long MaxNumber {
            get { return _maxValue; }
        }

        /// <summary>
        /// The slider is initialised with the current _maxValue, which is zero for a fresh row.
        /// InitWithData later sets the real maximum.
        /// </summary>
        public void Init(string tag) {
            _uiManager = GameSystem.Inst.GetManager<manager.UIManager>();
            this.Tag = tag;
            if (Tag.Equals("food")) {
                (this.GetChild("icon") as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.FoodId);
            }
            else if (Tag.Equals("wood")) {
                (this.GetChild("icon") as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.WoodId);
            }
            else if (Tag.Equals("rock")) {
                (this.GetChild("icon") as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.RockId);
            }
            else if (Tag.Equals("iron")) {
                (this.GetChild("icon") as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.IronId);
            }
            else if (Tag.Equals("crystal")) {
                (this.GetChild("icon") as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.CrystalId);
            }
            (numberSlider as UINumberSlider50).Init(
                (int)_maxValue,
                0,
                0,
                () => {
                    // On a slider change, the tax label and need list are refreshed, then the view
                    // trims the other rows to fit capacity.
                    TaxNumber = Mathf.CeilToInt(Number * _tax / 100f);
                    AdjustOtherResChoose();
                },
                true
            );
        }

        public void InitWithData(long maxValue, long initValue, float tax) {
            _tax = tax;
            _maxValue = maxValue;
            _initValue = initValue;
            UINumberSlider50 slider = (numberSlider as UINumberSlider50);
            slider.SetMaxNumber((int)_maxValue);
            // The maximum is set before the value, so the starting value is measured against the
            // new range.
            slider.Number = (int)_initValue;

        }

        public void SetFullSelect(int number) {
            this.Number = number;
        }

        private void AdjustOtherResChoose() {
            TransportView tv = _uiManager.GetCurrentView<TransportView>();
            if (tv != null) {
                tv.AdjustResChooseNum(Tag);
            }
        }

        public static UIResChooseItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIResChooseItem).Namespace);
            return (UIResChooseItem)UIPackage.CreateObject("embassy", "ResChooseItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            numberSlider = (GComponent)GetChildAt(1);
            taxNumLabel = (GTextField)GetChildAt(3);
        }
    }
}
