/*
 * BindAll here registers no extension types, so calling it has no effect.
 */
using FairyGUI;

namespace UI.user{
    public class userBinder
    {
        public static void BindAll()
        {
        }
    }
}
