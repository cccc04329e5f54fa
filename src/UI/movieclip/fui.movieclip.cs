/*
 * Binder whose BindAll registers no component classes for its package.
 */
namespace UI.movieclip
{
    public class movieclipBinder
    {
        public static void BindAll()
        {
        }
    }
}
