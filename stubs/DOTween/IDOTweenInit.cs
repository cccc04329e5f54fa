// Stand-in for DG.Tweening.IDOTweenInit (DOTween): what DOTween.Init hands back for chained settings.
namespace DG.Tweening
{
    public interface IDOTweenInit
    {
    }
}
