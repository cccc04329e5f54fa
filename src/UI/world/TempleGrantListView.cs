/*
 * Shows the names of the users who received a temple grant, taken from the "largessInfo" view
 * parameter. With no info, or an empty user list, it switches to the "none" page and builds no
 * list.
 */
using nornera.proto;
using FairyGUI;
using UnityEngine;

namespace UI.world
{
    /// <summary>
    /// 圣殿赏赐领取列表
    /// </summary>
    public class TempleGrantListView : BaseView<UITempleGrantList>
    {
        protected override UITempleGrantList InitUI()
        {
            return UITempleGrantList.CreateInstance();
        }

        protected override void SetData()
        {
            var largessInfo = (LargessInfo)ViewParam.GetObject("largessInfo");
            if (largessInfo != null
                && largessInfo.simpleUserInfos.Count > 0)
            {
                UI.typeControl.SetSelectedPage("users");
                UIUitls.SetList(UI.userNameList, (index, item) =>
                {
                    var nameItem = item as UINameItem;
                    // Row index 0 is the first row, so even indexes get the "odd" page.
                    nameItem.lineState.selectedPage = index % 2 == 0 ? "odd" : "even";

                    var userInfo = largessInfo.simpleUserInfos[index];
                    var nameTitle = nameItem.GetChild("title").asTextField;
                    // The title width is reset before the new text is set, so textWidth measures
                    // this name. The row is then sized to that width, capped at the list's width.
                    nameTitle.width = nameTitle.initWidth;
                    nameItem.title = GameUtils.FormatTagAndName(userInfo.unionTag, userInfo.userName);
                    nameItem.width = Mathf.Min(nameTitle.textWidth, UI.userNameList.width);
                    nameTitle.align = AlignType.Left;

                    nameItem.EnsureBoundsCorrect();
                });
                UI.userNameList.numItems = largessInfo.simpleUserInfos.Count;
            }
            else
            {
                UI.typeControl.SetSelectedPage("none");
            }
        }
    }
}
