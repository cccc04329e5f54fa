/*
 * Guide screen for players without a union. The create and join buttons open full views, and
 * SetData fills the description with the first-join diamond amount, sizes the info list, and
 * centres both vertically in a fixed area 230 high.
 */
using FairyGUI;
using UnityEngine;
using manager;
using config;
using data;
namespace UI.union
{
    public class UnionGuideView : BaseView<UIUnionGuild>
    {
        public UnionGuideView() { }

        protected override UIUnionGuild InitUI()
        {
            return UIUnionGuild.CreateInstance();
        }

        protected override void Handle()
        {
            RegisterOpenFull<UnionCreateView>(UI.createButton);
            RegisterOpenFull<UnionJoinView>(UI.joinButton);
        }
        protected override void SetData()
        {
            UI.guiderLoader.icon = UIUitls.LoadJpg("union", "back_person");
            UIUitls.Set(UI.descTxt, GameUtils.FormatStr(UI.descTxt.text, Config.Inst.Constants.FirstEnterUnionDiamond));
            float h = 230;//整个活动整体高度
            float descHeight = UI.descTxt.height;//说明文字高度
            float labelHeight = h - descHeight - 6;//列表高度
            int count = UI.infoList.numItems;
            // Example: a description 100 high leaves 124 for the list. Three rows with lineGap 4
            // need 3*28+2*4 = 92, so the text moves down 16 and the list sits 6 below it.
            UI.infoList.height = Mathf.Min(count * 28 + (count - 1) * UI.infoList.lineGap, labelHeight);
            if (UI.infoList.height < labelHeight)
            {
                float diff = labelHeight - UI.infoList.height;
                UI.descTxt.y += diff / 2;
                UI.infoList.y = UI.descTxt.y + descHeight + 6;
            }
        }
    }
}
