/*
 * Builds a new rectangle-frame movie clip from the FairyGUI package "movieclip" on each call,
 * through one lazily created shared instance; the caller owns each returned object.
 */
using FairyGUI;

namespace UI
{
    public class MovieClipManager
    {
        static MovieClipManager _instance;
        private MovieClipManager() { }
        public static MovieClipManager Inst
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MovieClipManager();
                }
                return _instance;
            }
        }

        public GMovieClip NewRectFrame()
        {
            var framer = UIPackage.CreateObject("movieclip", "rect_frame").asMovieClip;
            return framer;
        }
    }
}
