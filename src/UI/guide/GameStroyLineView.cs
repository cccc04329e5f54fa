/*
 * Plays the dragon story dialogue of the guide. StoryData is a lazily created singleton that
 * parses a language-specific text asset. Bracketed headers open sections. Lines under an ordinary
 * section become that section's dialog list, and key=value lines under [introduce] become
 * introduce texts. GameStroyLineView loads this in BeforeData and shows the first line on the "me"
 * side. Each click then alternates between the dragon and "me" bubbles and advances dialogIndex.
 * When the lines run out, the view closes itself and hands over to IntroduceLayer, which points at
 * the dragon cave with the "dragonEgg" introduce text.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using manager;
using UnityEngine;

namespace UI.guide
{
    /// <summary>
    /// 游戏剧情初了解引导
    /// </summary>
    internal class StoryData
    {
        private static StoryData _inst;

        /// <summary>
        /// Section name to the List&lt;string&gt; of its dialog lines, filled by loadI18N.
        /// </summary>
        private Hashtable _i18nTable = new Hashtable();
        /// <summary>
        /// Introduce key to text, read from the [introduce] section; only the first value for a key
        /// is kept.
        /// </summary>
        private Hashtable _i18nIntroduce = new Hashtable();

        public static StoryData Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new StoryData();
                }

                return _inst;
            }
        }

        /// <summary>
        /// 剧情对话
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public List<string> StoryDialogs(string key)
        {
            if (_i18nTable.ContainsKey(key))
            {
                // Returns the stored list itself; null means the section was never found in the
                // asset.
                return _i18nTable[key] as List<string>;
            }

            return null;
        }

        /// <summary>
        /// 返回引导文本
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string IntroduceText(string key)
        {
            if (_i18nIntroduce.ContainsKey(key))
            {
                return (string) _i18nIntroduce[key];
            }

            // A missing key yields an empty string, not null.
            return string.Empty;
        }


        /// <summary>
        /// 加载i18n数据
        /// </summary>
        public void loadI18N()
        {
            // Only the dialog table is emptied here; the introduce table keeps its entries across
            // calls.
            _i18nTable.Clear();
            var mLanguage = GameSystem.Inst.GetManager<LocaleManager>();
            // The path ends in the current language, e.g. language "en" loads
            // i18n/story/storyline_en; if no such asset exists, the dialog table is left empty.
            var storyLine = Resources.Load<TextAsset>("i18n/story/storyline_" + mLanguage.Language);
            if (storyLine != null)
            {
                var v = storyLine.text;
                // Splitting on '\n' and then trimming '\r' lets both LF and CRLF files parse the
                // same way.
                var lines = v.Split('\n');
                var key = string.Empty;
                var isIntroduce = false;
                for (int i = 0; i < lines.Length; i++)
                {
                    //截取换行符
                    var temp = lines[i].TrimEnd('\r');
                    // "[dragonStroy]" gives key "dragonStroy", and following lines go to that
                    // list; "[introduce]" switches to key=value mode until the next header.
                    if (temp.StartsWith("[") && temp.EndsWith("]"))
                    {
                        key = temp.Substring(1, temp.Length - 2);
                        if (key.Equals("introduce"))
                        {
                            isIntroduce = true;
                        }
                        else
                        {
                            isIntroduce = false;
                            if (!_i18nTable.ContainsKey(key))
                            {
                                // A repeated header appends to the list it already has instead of
                                // starting a new one.
                                _i18nTable.Add(key, new List<string>());
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(key) && !isIntroduce)
                    {
                        // Lines before the first header are skipped because key is still empty;
                        // blank lines inside a section are kept as dialog entries.
                        var values = (List<string>) _i18nTable[key];
                        values.Add(temp);
                    }
                    else if (!string.IsNullOrEmpty(key) && isIntroduce)
                    {
                        // "dragonEgg=some text" yields a pair; a line with no '=' or with a second
                        // '=' has a part count other than 2 and is dropped.
                        var values = temp.Split('=');
                        if (values.Length == 2 && !_i18nIntroduce.ContainsKey(values[0]))
                        {
                            _i18nIntroduce.Add(values[0], values[1]);
                        }
                    }
                }
            }
        }
    }

    public class GameStroyLineView : BaseView<UIGameStoryLine>
    {
        private List<string> dialogs;
        /// <summary>
        /// Index of the next line to show; BeforeData shows index 0 and then sets it to 1.
        /// </summary>
        private int dialogIndex = 0;

        private string DialogText
        {
            get
            {
                if (dialogs == null)
                {
                    // With no loaded section, the bubble shows the literal text "null".
                    return "null";
                }

                // Clamps the index into the list, e.g. 3 lines and index 5 returns dialogs[2].
                return dialogs[Mathf.Max(0, Mathf.Min(dialogIndex, dialogs.Count - 1))];
            }
        }

        protected override UIGameStoryLine InitUI()
        {
            return UIGameStoryLine.CreateInstance();
        }

        protected override void BeforeData()
        {
            base.BeforeData();
            var dragon = UI.dragon as UIDragonModel;
            dragon.InitWithGid("70000002", true);
            dragon.ChangeModelTramsform(new Vector3(184, -335, 1000), 146f * Vector3.one);
            var hero = UI.hero as UIHeroModel;
            hero.InitWithHid(data.Data.Inst.UserRole.leader, true, false);
            hero.AdjustTransformInGuide();
            //读取剧情文本
            StoryData.Inst.loadI18N();
            // The key must match a bracketed section header in the story asset, or dialogs stays
            // null.
            dialogs = StoryData.Inst.StoryDialogs("dragonStroy");

            UI.who.SetSelectedPage("me");
            UI.meDialog.text = DialogText;
            // Advancing after the first line makes the first click show index 1 in the dragon
            // bubble.
            dialogIndex++;
            UI.meDialogArea.height = Mathf.Max(UI.meDialogArea.initHeight, UI.meDialog.height);
            UI.meContinueTip.x = UI.meDialogArea.x + UI.meDialogArea.width - UI.meContinueTip.label.width - 48;
            UI.continueTip.direction.selectedPage = "left";
        }

        protected override void SetData()
        {
        }

        protected override void Handle()
        {
            base.Handle();
            UI.onClick.Set(() =>
            {
                MusicUtils.PlayDefaultSound();
                // With 3 lines, BeforeData shows 0, click one shows 1, click two shows 2, and
                // click three finds index 3 >= Count and ends the story.
                if (dialogs == null || dialogIndex >= dialogs.Count)
                {
                    // The story view closes before the introduce overlay opens; IntroduceBuild
                    // then closes any remaining views itself.
                    manager.UIManager.Inst.CloseCurrent();
                    var text = StoryData.Inst.IntroduceText("dragonEgg");
                    //打开建筑引导
                    IntroduceLayer.Inst.IntroduceBuild(config.Config.Inst.BuildingIds.DragonCaveId, new[] {text});
                }
                else
                {
                    //按照顺序播放对话
                    if (UI.who.selectedPage.Equals("me"))
                    {
                        // The page flips on every click, so odd indices land in the dragon bubble
                        // and even ones in the "me" bubble.
                        UI.dragonDialog.text = DialogText;
                        UI.dragonDialogArea.height = Mathf.Max(UI.dragonDialogArea.initHeight,
                            UI.dragonDialog.height);
                        UI.who.SetSelectedPage("other");
                        UI.continueTip.x = UI.dragonDialogArea.x + 16;
                        UI.continueTip.alpha = 1f;
                        // Resets alpha once the one-shot "t0" transition ends, so the tip stays
                        // fully visible.
                        UI.continueTip.GetTransition("t0").Play(1, 1, () => { UI.continueTip.alpha = 1f; });
                        dialogIndex++;
                    }
                    else
                    {
                        UI.meDialog.text = DialogText;
                        UI.meDialogArea.height = Mathf.Max(UI.meDialogArea.initHeight, UI.meDialog.height);
                        UI.who.SetSelectedPage("me");
                        UI.meContinueTip.x = UI.meDialogArea.x + UI.meDialogArea.width - UI.meContinueTip.label.width -
                                             48;
                        UI.meContinueTip.alpha = 1f;
                        UI.meContinueTip.GetTransition("t0").Play(1, 1, () => { UI.meContinueTip.alpha = 1f; });
                        dialogIndex++;
                    }
                }
            });
        }
    }
}
