/*
 * Pairs a person mail with its translation state, which starts with empty text, hidden and not
 * translating.
 */
using UnityEngine;

namespace UI.mail
{
    public class TranslateMail
    {
        public string translation;
        public bool showTranslation;
        public nornera.proto.PersonMail mail;
        public bool translating;

        public TranslateMail(nornera.proto.PersonMail mail)
        {
            this.mail = mail;
            this.translation = string.Empty;
            this.showTranslation = false;
            this.translating = false;
        }
    }    
}
