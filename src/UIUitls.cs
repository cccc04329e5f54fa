using UnityEngine;
using FairyGUI;
using UI;

public static class UIUitls
{
    /// <summary>
    /// The custom label subclasses are tested before the text fallback, so a scrolling or fixed
    /// label gets the text through its own member instead of the raw text property.
    /// </summary>
    public static void Set(this GLabel textField, string text)
    {
        if (textField is UITextScroll)
        {
            (textField as UITextScroll).SText = text;
        }
        else if(textField is UIFixBothLabel)
        {
            (textField as UIFixBothLabel).Init(text);
        }
        else if( textField is UINumberLabel || textField is UINumberScroll) 
        {
            (textField as UINumberScroll).ResetText(text);
        }
        else
        {
            textField.text = text;
        }
    }

    public static void Set(this GLabel textField, int intValue)
    {
        if (textField is UINumberLabel)
        {
            (textField as UINumberLabel).number = intValue;
        }
        else if (textField is UINumberScroll)
        {
            (textField as UINumberScroll).number = intValue;
        }
        else
        {
            textField.text = GameUtils.FormatThousandNumber(intValue);
        }
    }

    public static void Set(this GLabel textField, long longValue)
    {
        if (textField is UINumberLabel)
        {
            (textField as UINumberLabel).longNumber = longValue;
        }
        else if (textField is UINumberScroll)
        {
            (textField as UINumberScroll).longNumber = longValue;
        }
        else
        {
            textField.text = GameUtils.FormatThousandNumber(longValue);
        }
    }

    /// <summary>
    /// Number widgets take integers, so the float is cut toward zero: 12.9 becomes 12 and -3.7
    /// becomes -3. Only the text fallback formats the float itself.
    /// </summary>
    public static void Set(this GLabel textField, float floatValue)
    {
        if (textField is UINumberLabel)
        {
            (textField as UINumberLabel).number = (int)floatValue;
        }
        else if (textField is UINumberScroll)
        {
            (textField as UINumberScroll).number = (int)floatValue;
        }
        else
        {
            textField.text = GameUtils.FormatThousandNumber(floatValue);
        }
    }

    public static void Set(this GTextField textField, string text)
    {
        textField.text = text;
    }

    public static void Set(this GTextField textField, int intValue)
    {
        textField.text = GameUtils.FormatThousandNumber(intValue);
    }

    public static void Set(this GTextField textField,float floatValue)
    {
        textField.text = GameUtils.FormatThousandNumber(floatValue);
    }

    public static void Set(this GTextField textField, long longValue)
    {
        textField.text = GameUtils.FormatThousandNumber(longValue);
    }

    public static void Set(this GTextInput textInput, string text)
    {
        textInput.text = text;
    }

    public static string LoadJpg(string dictionary, string name)
    {
        return string.Format("AB://jpgs/{0}/{1}", dictionary, name);
    }

    public static string LoadJpg(string name)
    {
        return string.Format("AB://jpgs/others/{0}", name);
    }

    public static string IconPath(string dir, string name)
    {
        return string.Format("AB://icons/{0}/{1}", dir, name);
    }

    /// <summary>
    /// The renderer is set before SetVirtual runs, which happens only when isVirtual is true.
    /// </summary>
    public static void SetList(this GList list, ListItemRenderer itemRender, EventCallback1 itemClick = null, bool isVirtual = false)
    {
        list.itemRenderer = itemRender;
        list.onClickItem.Add(itemClick);
        if (isVirtual)
        {
            list.SetVirtual();
        }
    }

    public static void SetSlider(GSlider slider, double value)
    {
        slider.value = value;
    }
}
