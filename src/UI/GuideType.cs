/*
 * Guide kinds are numbered from 1, so default(GuideType), which is 0, matches no named member.
 */
namespace UI
{
    public enum GuideType
    {
        Dialog = 1,
        Introduce = 2,
        City3D = 3,
        Challege3D = 4,
        UI = 5,
        MainUI = 6,
        Menu = 7
    }
}
