/*
 * Holds one union diplomacy message together with its translation state: the translated text,
 * which starts empty, and flags for showing that text and for a translation in progress.
 */
using FairyGUI;
using config;

namespace UI.union {
    public class Communication {
        public string translation;      //翻译成本地语言的文字
        public nornera.proto.UnionDiplomacy diplomacy;
        public bool showTranslation;    //是否显示翻译
        public bool translating;        //是否进入翻译状态
        public Communication(nornera.proto.UnionDiplomacy dip) {
            diplomacy = dip;
            translation = string.Empty;
            showTranslation = false;
            translating = false;
        }
    }
}
