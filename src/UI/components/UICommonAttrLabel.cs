/*
 * Fills a label row with a title on the left, a value text on the right and an optional marker
 * picked through the "mark" controller. The three Init methods set content from a buff config
 * entry, a soldier config entry or plain strings. The Set and Adjust methods then restyle the
 * "title" and "label" child text fields by name. The typed fields are bound by child index in
 * ConstructFromXML, so they only work on objects built through CreateInstance.
 */
using System;

using FairyGUI;

using UnityEngine;


using manager;
using data;
using config;


namespace UI.components
{
    public class UICommonAttrLabel : GLabel
	{
        public const string URL = "ui://p6z618ofj8hib";

        public Controller mark;
        public GTextField label;
        public GLabel markIcon;

        public UICommonAttrLabel()
        {
            
        }

        /// <summary>
        /// Uses the buff config Title as the row title and formats the value by buff type.
        /// "valueBuff" gets a "+" and a thousands-grouped number, and "percentBuff" gets a "+", up
        /// to two decimals and "%", so 1234.5 becomes "+1,234.5%". The two DeBuff types use the
        /// same formats without the "+". Any other type leaves the value text empty.
        /// </summary>
        public void InitWithAttr(string buffId, float buffValue, string markString = "", string markId = "")
        {
			UserBuff userBuff = Config.Inst.UserBuffHash [buffId];
			this.title = userBuff.Title;
            string valueStr = string.Empty;
            if (userBuff.Type == "valueBuff")
            {
                valueStr = valueStr + "+" + GameUtils.FormatThousandNumber(buffValue);
            }
            else if (userBuff.Type == "percentBuff")
            {
                valueStr = valueStr + "+" + buffValue.ToString("###,##0.##") + "%";
            }
            else if (userBuff.Type == "valueDeBuff")
            {
                valueStr = string.Concat(valueStr, GameUtils.FormatThousandNumber(buffValue));
            }
            else if (userBuff.Type == "percentDeBuff")
            {
                valueStr = valueStr + buffValue.ToString("###,##0.##") + "%";
            }
            UIUitls.Set(this.label, valueStr);
            // A null or empty markString selects "none"; any other string is used directly as the
            // page name, so it must match a controller page.
            this.mark.selectedPage = string.IsNullOrEmpty(markString) ? "none" : markString;
            // Only the "skill" page fills markIcon, casting it to UISkillIcon and passing markId.
            if (this.mark.selectedPage.Equals("skill"))
            {
                (this.markIcon as UISkillIcon).InitWithSimpleSid(markId);
            }
        }

        public void InitWithSoldier(string sid, string numberStr)
        {
            this.mark.selectedPage = "none";
            if (Config.Inst.SoldierHash.Contains(sid))
            {
                this.title = Config.Inst.SoldierHash[sid].Name;
                UIUitls.Set(this.label, numberStr);
            }
            else
            {
                // Unknown soldier ids still show the count, with "????" as the title.
                this.title = "????";
                UIUitls.Set(this.label, numberStr);
            }
        }

        public void InitWithTitle(string titleString, string rightString, string markString = "", string markId = "")
        {
            this.title = titleString;
            if (string.IsNullOrEmpty(rightString))
            {
                // An empty right string is shown as a single space instead of empty text.
                UIUitls.Set(this.label, " ");
            }
            else
            {
                UIUitls.Set(this.label, rightString);
            }
            this.mark.selectedPage = string.IsNullOrEmpty(markString) ? "none" : markString;
            if (this.mark.selectedPage.Equals("skill"))
            {
                (this.markIcon as UISkillIcon).InitWithSimpleSid(markId);
            }
        }

        /// <summary>
        /// Acts on the left "title" field; the value text is the child named "label".
        /// </summary>
        public void SetLabelFontSize(int size)
        {
            GTextField title = this.GetChild("title").asTextField;
            title.textFormat.size = size;
        }

        public void SetLabelColor(Color _color)
        {
            GTextField title = this.GetChild("title").asTextField;
            title.color = _color;
        }

        public void SetTitleLabelFormat(Color _color, int size = 0)
        {
            GTextField title = this.GetChild("title").asTextField;
            title.color = _color;
            // A size of zero or less keeps the current font size and changes only the color.
            if (size > 0)
            {
                title.textFormat.size = size;		
            }
        }

        public void SetValueLabelFormat(Color _color, int size = 0)
        {
            GTextField title = this.GetChild("label").asTextField;

            title.color = _color;
            if (size > 0)
            {
                title.textFormat.size = size;
                this.EnsureBoundsCorrect();
            }
        }

        public void SetValueLabelFontSize(int size)
        {
            GTextField label = this.GetChild("label").asTextField;
            label.textFormat.size = size;
            this.EnsureBoundsCorrect();
        }

        public void SetValueSameWithTitle()
        {
            GTextField label = this.GetChild("label").asTextField;
            GTextField title = this.GetChild("title").asTextField;
            label.color = title.color;
            label.textFormat.size = title.textFormat.size;
            this.EnsureBoundsCorrect();
        }

        /// <summary>
        /// Shrinks the icon to the given height (never enlarges it), then right-aligns the value
        /// text. With a mark shown, room is also left for the icon and a 2 px gap, corrected by
        /// half the shrink. With width 300, textWidth 50, initWidth 40 and size 30, x is 250 - 40 -
        /// 2 + 5 = 213; with no mark it is 250 - 20 = 230.
        /// </summary>
        public void AdjustMarkIconSize(float size)
        {
            if (size < this.markIcon.initHeight)
            {
                this.markIcon.SetScale(size / this.markIcon.initHeight, size / this.markIcon.initHeight);
            }
            GTextField label = this.GetChild("label").asTextField;
            float x = this.width - label.textWidth;
            if (!this.mark.selectedPage.Equals("none"))
            {
                x = x - this.markIcon.initWidth - 2f + (this.markIcon.initWidth - size) / 2f;
            }
            else
            {
                x = x - 20f;
            }
            label.SetXY(x, label.y);
        }

        public static new UICommonAttrLabel CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UICommonAttrLabel).Namespace);
            return (UICommonAttrLabel)UIPackage.CreateObject("components", "CommonAttrLabel");
        }

        /// <summary>
        /// Binding is by position (controller 0, children 1 and 2), so reordering children in the
        /// package layout breaks these casts.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.mark = this.GetControllerAt(0);
            this.label = (GTextField)(this.GetChildAt(1));
            this.markIcon = (GLabel)(this.GetChildAt(2));
        }
    }
}
