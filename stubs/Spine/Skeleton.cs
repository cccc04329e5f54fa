// Stand-in for Spine.Skeleton (Spine runtime): the posed skeleton; headless there are no bones to pose.
namespace Spine
{
    public class Skeleton
    {
        public void SetToSetupPose() { }
    }
}
