/*
 * Sets a label's icon from the material config and falls back to the material id when the config
 * has no icon name.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI
{
    /// <summary>
    /// 素材图标，由于素材图标比较固定，所以这个几倍直接由控制器控制切换
    /// </summary>
    public class UIMaterialIcon : GLabel
    {
        public UIMaterialIcon() : base()
        {
        }

        public void InitWithMaterial(string mid)
        {
            config.Material material = config.Config.Inst.MaterialHash[mid];
            string _icon = string.IsNullOrEmpty(material.Icon) ? mid : material.Icon;

            icon = UIUitls.IconPath("Materials", _icon);
            // The color controller page is chosen by the material's Quality; InitWithMid leaves
            // that controller as it was.
            GetController("color").selectedPage = config.Config.Inst.MaterialHash[mid].Quality;
        }

        public void InitWithMid(string mid)
        {
            config.Material material = config.Config.Inst.MaterialHash[mid];
            string _icon = string.IsNullOrEmpty(material.Icon) ? mid : material.Icon;

            icon = UIUitls.IconPath("Materials", _icon);
        }
    }
}
