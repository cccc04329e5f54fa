/*
 * Lists the configured union languages in OrderNum order and lets the user pick one. Without a
 * union, the choice goes to the union creation view. Inside a union, a different language is sent
 * as an edit command, and picking the current one just closes the view. On open, the language
 * passed in is found by display name and scrolled to, and its item's click callbacks are fired.
 */
using System;
using DG.Tweening;
using FairyGUI;
using manager;
using UnityEngine;
using System.Collections.Generic;
using config;

namespace UI.union
{
    public class LanguageChooseView: BaseView<UILanguageChoose>
    {
        private string _curLanguageId;
        private string languageName;

        public LanguageChooseView()
        {
        }

        protected override UILanguageChoose InitUI()
        {
            return UILanguageChoose.CreateInstance();
        }

        protected override void Handle()
        {
            UI.languageList.onClickItem.Set(delegate 
            {
                int selectedIndex = UI.languageList.selectedIndex;
                // selectedIndex is -1 when nothing is selected, and the range check skips that
                // case.
                if (selectedIndex >= 0 && selectedIndex < UI.languageList.GetChildren().Length)
                {
                    UILanguageItem item = (UILanguageItem)UI.languageList.GetChildAt(selectedIndex);

                    if(data.Data.Inst.Union == null || data.Data.Inst.User.unionId == 0)
                    {
                        UIManager.CloseCurrent();
                        // Closing first makes the creation view current before it is looked up.
                        UnionCreateView view = UIManager.GetCurrentView<UnionCreateView>();
                        if (view != null) { view.ChangeLanguage(item.languageId, item.title); }
                    }
                    else
                    {
                        UnionLanguage language = Config.Inst.UnionLanguageHash[data.Data.Inst.Union.language];
                        if (language != null)
                        {
                            // Compared by display name, not by id.
                            if (!item.title.Equals(language.Name))
                            {
                                Params param = new Params();
                                param.Add("language", item.languageId);

                                SendCommand(CommandType.EDIT_UNION_INFO, param);
                            }
                            else
                            {
                                UIManager.CloseCurrent();
                            }
                        }
                    }
                }
            });
        }

        protected override void BeforeData()
        {
            _curLanguageId = ViewParam.GetString("language");
        }

        protected override void SetData()
        {
            // Items go back to the pool and are rebuilt every time data is set.
            UI.languageList.RemoveChildrenToPool();

            List<UnionLanguage> tempList = new List<UnionLanguage>();
            foreach (UnionLanguage ul in Config.Inst.UnionLanguageHash.Dict.Values) { tempList.Add(ul); }

            tempList.Sort(delegate (UnionLanguage a, UnionLanguage b) 
            { 
                return a.OrderNum.CompareTo(b.OrderNum); 
            });

            foreach (UnionLanguage ul in tempList)
            {
                UILanguageItem item = (UILanguageItem)UI.languageList.AddItemFromPool();
                item.InitData(ul);
            }

            // Looks up the display name of the id passed in, then searches the items for that
            // title.
            languageName = Config.Inst.UnionLanguageHash[_curLanguageId].Name;
            int index = GetMatchLanguageIndex(languageName);
            if (index >= 0)
            {
                UI.languageList.ScrollToView(index, false);
                UI.languageList.GetChildAt(index).onClick.Call();
            }
        }

        private int GetMatchLanguageIndex(string languageName)
        {
            GObject[] items = UI.languageList.GetChildren();
            int index = 0;
            foreach (GObject item in items)
            {
                GButton btn = (GButton)item;
                // The first item whose title equals the name wins. A result of -1 means no match,
                // and then nothing is scrolled or clicked.
                if (btn.title.Equals(languageName))
                {
                    return index;
                }
                else { index++; }
            }
            return -1;
        }
    }
}
