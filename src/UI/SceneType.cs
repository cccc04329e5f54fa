/*
 * NONE is declared first, so it is 0 and the default value.
 */
namespace UI
{
    public enum SceneType
    {
        NONE,
        LOADING,
        CITY,
        WORLD,
        WAR
    } 
}
