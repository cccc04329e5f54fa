/*
 * Picks the UI language at startup and serves translated strings from a key=value text resource. A
 * saved "locale" preference wins. Without one, the system language is mapped to a short code, any
 * code other than en or zhs falls back to en, and the result is saved. Awake then loads Resources
 * i18n/misc/misc_<code> into a table that I18NText reads. ChangeLanguage saves a new code, clears
 * UI and icon state and asynchronously loads LoadScene.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace manager
{
    public class LocaleManager : Manager
    {
        public string Language { get; private set; }
        /// <summary>
        /// Filled in Awake. For a repeated key the first line wins, because later duplicates are
        /// skipped.
        /// </summary>
        private Hashtable _i18nTable = new Hashtable();
        public bool ConfigComplete { get; private set; }

		void Awake () 
		{
            this.SetLanguage();
            this._loadMiscText();
		}

        private void _loadMiscText()
        {
            TextAsset misc = Resources.Load<TextAsset>("i18n/misc/misc_" + this.Language);
            if (misc != null)
            {
                string miscStr = misc.text;
                // Splitting on \n alone leaves a \r at the end of lines with Windows endings. That
                // \r is stripped from the value below.
                string[] lines = miscStr.Split('\n');
                char[] toTrim = new char[1] { ' ' };
                foreach (string rawLine in lines)
                {
                    // Only leading spaces are removed before the # comment test.
                    string l = rawLine.TrimStart(toTrim);
                    if (l.StartsWith("#"))
                    {
                        continue;
                    }
                    int equalPos = l.IndexOf("=", StringComparison.Ordinal);
                    // Needs a nonempty key and at least one character after the first '='.
                    // Example: "title=Hi" gives key "title" and value "Hi", while "=x" and
                    // "title=" are skipped.
                    if (equalPos > 0 & equalPos < l.Length - 1)
                    {
                        string key = l.Substring(0, equalPos);
                        // Strips trailing backslashes and carriage returns from the value. The key
                        // keeps any spaces written before '='.
                        string val = l.Substring(equalPos + 1).TrimEnd('\\', '\r');
                        if (!this._i18nTable.ContainsKey(key))
                        {
                            this._i18nTable.Add(key, val);
                        }
                    }
                }
            }
        }

        public string I18NText(string key)
        {
            // A missing key is returned unchanged, so untranslated text shows its key instead of
            // failing.
            if (this._i18nTable.ContainsKey(key))
            {
                return this._i18nTable[key].ToString();
            }
            else
            {
                return key;
            }
        }

        public void ChangeLanguage(string locale)
        {
            // Open UI is closed before the language and caches change, and the scene load comes
            // last.
            UIManager.Inst.CloseAll();
            this.Language = locale;
            PlayerPrefs.SetString("locale", this.Language);
            bundleload.IconManager.inst.Clear();
            UIManager.Inst.ReloadI18n();
            UI.UICommon.Inst.DisposeLoneUI();
            Loom.Current.ResumeLoom();
            CitySceneLogic.isFirstEnter = true;
            SceneManager.LoadSceneAsync("LoadScene");
        }

        private void SetLanguage()
        {
            this.Language = PlayerPrefs.GetString("locale");
            // GetString gives an empty string when "locale" was never saved, and that case
            // triggers the system-language mapping.
            if (this.Language == null || this.Language.Equals(string.Empty))
            {
                switch (Application.systemLanguage)
                {
                    case SystemLanguage.ChineseSimplified:
                    case SystemLanguage.Chinese:
                        this.Language = "zhs";
                        break;
                    case SystemLanguage.ChineseTraditional:
                        this.Language = "zht";
                        break;
                    case SystemLanguage.English:
                        this.Language = "en";
                        break;
                    case SystemLanguage.French:
                        this.Language = "fr";
                        break;
                    case SystemLanguage.German:
                        this.Language = "de";
                        break;
                    case SystemLanguage.Russian:
                        this.Language = "ru";
                        break;
                    case SystemLanguage.Portuguese:
                        this.Language = "pt";
                        break;
                    case SystemLanguage.Spanish:
                        this.Language = "es";
                        break;
                    case SystemLanguage.Japanese:
                        this.Language = "jp";
                        break;
                    case SystemLanguage.Korean:
                        this.Language = "ko";
                        break;
                    default:
                        this.Language = "en";
                        break;
                }
                // Only these two codes are kept for a first-time pick. Example: a German system
                // maps to de, which is then replaced by en.
                string[] versionLangs = "en,zhs".Split(',');
                bool containsLang = false;
                for (int i = 0; i < versionLangs.Length; i++)
                {
                    if (versionLangs[i].Equals(this.Language))
                    {
                        containsLang = true;
                        break;
                    }
                }
                if (containsLang)
                {
                    PlayerPrefs.SetString("locale", this.Language);
                }
                else
                {
                    this.Language = "en";
                    PlayerPrefs.SetString("locale", this.Language);
                }
            }
        }
    }
}
