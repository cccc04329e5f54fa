using System.Text.RegularExpressions;
using FairyGUI;

/// <summary>
/// Turns the emoji tags the picker writes into text ("[:07]", names 01 to 46 in package common)
/// into rich-text images. Tags with no such image stay as typed.
/// </summary>
public class EmojiUtils
{
    private static EmojiUtils _inst;
    private static readonly Regex EMOJI_TAG = new Regex(@"\[:(\d{2})\]");

    public static EmojiUtils inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new EmojiUtils();
            }
            return _inst;
        }
    }

    public string Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        return EMOJI_TAG.Replace(text, (Match m) =>
        {
            string url = UIPackage.GetItemURL("common", m.Groups[1].Value);
            return string.IsNullOrEmpty(url) ? m.Value : "<img src='" + url + "'/>";
        });
    }
}
