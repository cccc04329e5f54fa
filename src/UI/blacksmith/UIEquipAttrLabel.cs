/*
 * A label row showing one buff's title and its value, formatted according to the buff type.
 */
using FairyGUI;
using FairyGUI.Utils;
using config;
using manager;

namespace UI.blacksmith
{
	public class UIEquipAttrLabel : GLabel
	{
		public GTextField label;

		public const string URL = "ui://tvbo9qu4j2ypw";

		public UIEquipAttrLabel() { }

		public void InitWithAttr(string buffId, float buffValue)
		{
			UserBuff buff = Config.Inst.UserBuffHash[buffId];
			title = buff.Title;

			string buffRes = string.Empty;
			if(buff.Type == "valueBuff")
			{
				buffRes += "+" + GameUtils.FormatThousandNumber(buffValue);
			}
			else if(buff.Type == "percentBuff")
			{
				// Percent values keep up to two decimals and thousands separators, so 1234.5
				// becomes "+1,234.5%". Any other buff type leaves the value text empty.
				buffRes += "+" + buffValue.ToString("###,##0.##") + "%";
			}
			else if(buff.Type == "valueDeBuff")
			{
				buffRes += GameUtils.FormatThousandNumber(buffValue);
			}
			else if(buff.Type == "percentDeBuff")
			{
				buffRes += buffValue.ToString("###,##0.##") + "%";
			}
			UIUitls.Set(label, buffRes);
		}

		public static UIEquipAttrLabel CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIEquipAttrLabel).Namespace);
			return (UIEquipAttrLabel)UIPackage.CreateObject("blacksmith", "EquipAttrLabel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			label = (GTextField)GetChildAt(1);
		}
	}
}
