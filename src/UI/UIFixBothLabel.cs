/*
 * Sizes the label to its text. Text that fits is shown in a single-line title field. Longer text
 * wraps in a rich-text field at a capped width, and the label takes that field's height. Init
 * needs ConstructFromXML to have run first, because that is where both child fields are looked up.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI
{
	public class UIFixBothLabel : GLabel
	{
        private float tempMaxWidth;
        private GTextField titleObj, heightTitleObj;

		public UIFixBothLabel()
		{

		}

		public override void ConstructFromXML(XML cxml)
		{
			base.ConstructFromXML(cxml);
            titleObj = GetChild("title") as GTextField;
            heightTitleObj = GetChild("heightTitle") as GRichTextField;
        }

        public void Init(string text)
        {
            tempMaxWidth = this.width;
            // A positive maxWidth replaces the label's current width as the wrap limit.
            if (maxWidth > 0)
            {
                tempMaxWidth = maxWidth;
            }

            titleObj.color = this.titleColor;
            titleObj.textFormat.size = this.titleFontSize;
            titleObj.text = text;

            if (titleObj.textWidth > tempMaxWidth)
            {
                heightTitleObj.textFormat.color = titleObj.color;
                heightTitleObj.textFormat.size = titleObj.textFormat.size;
                // The single-line title is set to a space, so the text shows only in the wrapped
                // field.
                titleObj.text = " ";
                width = tempMaxWidth;
                heightTitleObj.width = width;
                heightTitleObj.text = text;
                // Auto height lets the field grow to fit the wrapped lines at the fixed width, and
                // the label then copies that height.
                heightTitleObj.autoSize = AutoSizeType.Height;
                height = heightTitleObj.textHeight;
            }
            else
            {
                width = titleObj.textWidth;
                height = titleObj.textHeight;
            }
        }
	}

}
