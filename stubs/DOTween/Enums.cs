// Stand-in for DG.Tweening.Ease and DG.Tweening.LoopType (DOTween): the values the code names. Every ease runs
// linearly headless; only the end values matter.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        OutQuart, OutQuint, InExpo, InCirc, OutBack, OutBounce, InOutBounce
    }

    public enum LoopType
    {
        Restart, Yoyo
    }
}
