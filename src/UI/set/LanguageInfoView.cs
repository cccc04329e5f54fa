/*
 * Language picker. BeforeData loads the configured languages sorted by ascending OrderNum. SetData
 * binds the list and scrolls to the current language. A click on another language saves it through
 * MODIFY_SETTINGS and switches the locale at once.
 */
using System.Collections.Generic;
using config;
using FairyGUI;
using manager;

namespace UI.set
{
    /// 语言设置
    public class LanguageInfoView : BaseView<UILanguageInfo>
    {
        List<SystemLanguage> LanguageDataList;

        public LanguageInfoView()
        { }
        protected override UILanguageInfo InitUI()
        {
            return UILanguageInfo.CreateInstance();
        }

        protected override void Handle()
        {
            UI.languageList.onClickItem.Set((context) =>
            {
                var item = context.data as UILanguageItem;
                var localeManager = GameSystem.Inst.GetManager<LocaleManager>();
                if (localeManager.Language.Equals(item.lid))
                {
                    // A click on the current language does nothing.
                    return;
                }
                var param = new Params();
                param.Add("language", item.lid);
				// Sends the settings command before the local switch; both use the same lid.
				SendCommand(CommandType.MODIFY_SETTINGS, param);
                localeManager.ChangeLanguage(item.lid);
            });
        }

        protected override void BeforeData()
        {
            LanguageDataList = new List<SystemLanguage>();
            LanguageDataList.AddRange(Config.Inst.SystemLanguageHash.Values());
            LanguageDataList.Sort((x, y) => { return x.OrderNum - y.OrderNum; });
        }

        protected override void SetData()
        {
            InitListData();
            UI.languageList.ScrollToView(FindMyLanguageIndex());
        }

        private int FindMyLanguageIndex()
        {
            var locale = GameSystem.Inst.GetManager<LocaleManager>();
            for (var i = 0; i < LanguageDataList.Count; i++)
            {
                if (locale.Language == LanguageDataList[i].Id)
                {
                    return i;
                }
            }
            // Falls back to the first item when the current language is not in the list.
            return 0;
        }

        private void InitListData()
        {
            // Only these three ids stay enabled; every other configured language is listed but
            // disabled.
            var supportTypes = "en,zhs,zht";
            string[] types = supportTypes.Split(new char[] { ',' });
            Dictionary<string, bool> supportDict = new Dictionary<string, bool>();
            foreach (string item in types)
            {
                supportDict.Add(item.Trim(), true);
            }

            UI.languageList.itemRenderer = (int index, GObject obj) =>
            {
                var item = obj as UILanguageItem;
                item.InitData(LanguageDataList[index]);
                // An entry is disabled when its Id is not in supportDict.
                if (!supportDict.ContainsKey(LanguageDataList[index].Id))
                {
                    item.enabled = false;
                }
            };
            UI.languageList.numItems = LanguageDataList.Count;
        }
    }

}
