/*
 * Shows a reward slot for any configured thing id plus an amount. InitWithData works out which
 * config table the id belongs to, while InitWithHeroData forces the hero type. Both store the id,
 * amount and ThingStyle before SetType draws the icon and number. The "stype" controller page
 * comes from the style enum name, and resources with a NO_BORDER resource style switch to a
 * separate icon and text. The SetTitle methods restyle or move numberLabel afterwards.
 */
using System;

using FairyGUI;

using UnityEngine;

using nornera.proto;

using manager;
using data;
using config;



namespace UI.components
{
    /// <summary>
    /// Pairs the layout style for ordinary things with the one used for resources; both default to
    /// BORDER.
    /// </summary>
    public class ThingStyle
    {
        public STYLE style;
        public STYLE resStyle;
        public ThingStyle(STYLE _style = STYLE.BORDER, STYLE _resStyle = STYLE.BORDER)
        {
            this.style = _style;
            this.resStyle = _resStyle;
        }
    }

	public class UICommonReward : GButton
	{
        public const string URL = "ui://p6z618oftrdud";

        private THING_TYPE _commonType;
        private ThingStyle _thingStyle;
        private bool _showNumber;
        private bool _specialSpineEffect;

        public Controller stype;
        public GLabel numberLabel;
        public GLabel resIcon;
        public GTextField resNum;

        public UICommonReward()
        {
            
        }

        public string CommonId
        {
            get;
            private set;
        }

        public int Number
        {
            get;
            private set;
        }

        public THING_TYPE CommonType
        {
            get
            {
                return this._commonType;
            }
            set
            {
                // Redraws only when the type actually changes; assigning the same type does
                // nothing.
                if (this._commonType != value)
                {
                    this._commonType = value;
                    this.SetType();
                }
            }
        }

		public void InitWithData(string thingId, int number, bool showNumber = true, ThingStyle thingStyle = null)
        {
            CommonId = thingId;
            Number = number;
            _showNumber = showNumber;
            if (thingStyle == null)
            {
                this._thingStyle = new ThingStyle();
            }
            else
            {
                this._thingStyle = thingStyle;
            }
            // The page name is the lower-cased enum name, so BORDER_BOTTOM selects
            // "border_bottom"; page names in the package must match.
            this.stype.selectedPage = this._thingStyle.style.ToString().ToLower();
            // Tables are checked in this fixed order and the first match wins, so an id found in
            // several tables takes the earlier type. "taskPower" is special-cased as a resource,
            // and unknown ids become NONE, which SetType does not draw.
            if (Config.Inst.ResourceHash.Contains(thingId))
            {
                _commonType = THING_TYPE.RESOURCE;
            }
            else if (Config.Inst.HeroHash.Contains(thingId))
            {
               _commonType = THING_TYPE.HERO_FRAGMENT;
               
            }
            else if (Config.Inst.GoodsHash.Contains(thingId))
            {
                _commonType = THING_TYPE.GOODS;
            }
			else if (Config.Inst.MaterialHash.Contains (thingId)) 
			{
				_commonType = THING_TYPE.MATERIAL;
			}
            else if (Config.Inst.GemHash.Contains(thingId))
            {
                _commonType = THING_TYPE.GEM;
            }
            else if (Config.Inst.TreasureHash.Contains(thingId))
            {
                _commonType = THING_TYPE.TREASURE;
            }
            else if (thingId.Equals("taskPower"))
            {
                _commonType = THING_TYPE.RESOURCE;
            }
            else if (Config.Inst.UnionGiftHash.Contains(thingId))
            {
                _commonType = THING_TYPE.UNION_GIFT;
            }
            else
            {
                _commonType = THING_TYPE.NONE;
            }
            // Setting the field and calling SetType directly redraws even when the type is
            // unchanged, unlike the CommonType setter.
            SetType();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="UI.components.UICommonReward"/> specail spine effect.
        /// </summary>
        /// <value><c>true</c> if specail spine effect; otherwise, <c>false</c>.</value>
        public bool SpecailSpineEffect
        {
            get
            {
                return this._specialSpineEffect;
            }
            set
            {
                this._specialSpineEffect = value;
            }
        }

		public void InitWithHeroData(string thingId, int number, bool showNumber = true, ThingStyle thingStyle = null)
		{
			CommonId = thingId;
			Number = number;
			_showNumber = showNumber;
			if (thingStyle == null)
			{
				this._thingStyle = new ThingStyle();
			}
			else
			{
				this._thingStyle = thingStyle;
			}
			this.stype.selectedPage = this._thingStyle.style.ToString().ToLower();
			_commonType = THING_TYPE.HERO;
			SetType();
		}

        public void SetType() 
        {
            switch (this._commonType)
            {
            case THING_TYPE.RESOURCE:
                // NO_BORDER resources override the page to "no_border" and show resIcon and resNum
                // instead of the main icon.
                if(this._thingStyle.resStyle == STYLE.NO_BORDER) {
                    this.stype.selectedPage = "no_border";
                    (this.resIcon as UIResourceIcon).InitWithRid(CommonId);
                    UIUitls.Set(this.resNum, "+" + GameUtils.FormatNumber(Number));
                } else {
                    UIThingIcon _thingIcon = (GetChild("icon") as UIThingIcon);
                    _thingIcon.InitWithTid(CommonId);
                    if (this._thingStyle.style == STYLE.BORDER)
                    {
                        if(this._showNumber == true) {
                            _thingIcon.title = "+" + GameUtils.FormatNumber(Number);
                        }
                    }else if(this._thingStyle.style == STYLE.BORDER_BOTTOM) {
                        // The number is set first and then read back from the label title, so the
                        // "+" prefix goes in front of the formatted text.
                        UIUitls.Set(this.numberLabel, Number);
                        UIUitls.Set(this.numberLabel, "+" + this.numberLabel.title);
                    }
                    
                    // The border is removed based on resStyle, while number placement still
                    // follows style.
                    if (this._thingStyle.resStyle == STYLE.NO_BORDER_BOTTOM)
                    {
                        _thingIcon.SetNoBorder();
                    }
                }

                break;
            // All non-resource types share one drawing path with an "x" count prefix; NONE matches
            // no case, so nothing is drawn.
            case THING_TYPE.HERO:
            case THING_TYPE.HERO_FRAGMENT:
            case THING_TYPE.GOODS:
            case THING_TYPE.MATERIAL:
            case THING_TYPE.GEM:
            case THING_TYPE.TREASURE:
            case THING_TYPE.UNION_GIFT:

                UIThingIcon thingIcon = (GetChild("icon") as UIThingIcon);
                thingIcon.InitWithTid(CommonId);

                // 如果是英雄，转换一下显示类型
                if(_commonType == THING_TYPE.HERO) {
                    thingIcon.SetHeroOrFragment(false);
                }

                // 显示类型
                if (this._thingStyle.style == STYLE.BORDER)
                {
                    // 左下角的number
                    if(this._showNumber == true) {
                        thingIcon.title = "x" + GameUtils.FormatNumber(Number);
                    }
                }else if(this._thingStyle.style == STYLE.BORDER_BOTTOM) {
                    UIUitls.Set(this.numberLabel, Number);
                    UIUitls.Set(this.numberLabel, "x" + this.numberLabel.title);
                }

                break;
            }
        }

        public void SetTitleStyle(TITLE_STYLE titleStyle = TITLE_STYLE.STYLE_BROWN, int fontSize = 0)
        {
            GTextField _title = this.numberLabel.GetChild("title") as GTextField;
            switch (titleStyle)
            {
            case TITLE_STYLE.STYLE_BROWN:
                // A fontSize of zero or less falls back to 22 for brown and 24 for white.
                this.numberLabel.titleFontSize = fontSize > 0 ? fontSize : 22;
                this.numberLabel.titleColor = UICommon.Inst.GetColorByVaule("#64503A");
                _title.stroke = 0;
                _title.textFormat.bold = false;
                break;
            case TITLE_STYLE.STYLE_WHITE:
                this.numberLabel.titleFontSize = fontSize > 0 ? fontSize : 24;
                this.numberLabel.titleColor = new Color(1, 1, 1);
                _title.stroke = 2;
                _title.textFormat.bold = true;
                break;
            }
        }

        public void SetTitleScale(float ratio)
        {
            UIThingIcon _thingIcon = (GetChild("icon") as UIThingIcon);
            _thingIcon.SetTitleScale(ratio);
        }
        

        public void SetTitleOffsetY(float offset) {
            GObject _thingIcon = GetChild("icon");
            // Places numberLabel from the icon's bottom edge minus 3: an icon at y 10 with actual
            // height 100 gives base 107, plus the offset.
            float baseY = _thingIcon.y + _thingIcon.actualHeight - 3f;
            this.numberLabel.y = baseY + offset;
        }

		public static new UICommonReward CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UICommonReward).Namespace);
            return (UICommonReward)(UIPackage.CreateObject("components", "CommonReward"));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

            this.stype = this.GetControllerAt(0);
            this.numberLabel = (GLabel)(this.GetChildAt(2));
            this.resIcon = (GLabel)(this.GetChildAt(3));
            this.resNum = (GTextField)(this.GetChildAt(4));
		}
	}
}
