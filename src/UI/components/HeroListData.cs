/*
 * Border and title style options; the first member of each enum is 0.
 */
namespace UI.components
{
    public enum STYLE
    {
        BORDER,
        BORDER_BOTTOM,
        NO_BORDER,
        NO_BORDER_BOTTOM
    }

    public enum TITLE_STYLE
    {
        STYLE_WHITE,
        STYLE_BROWN
    }
}
