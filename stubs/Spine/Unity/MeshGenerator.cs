// Stand-in for Spine.Unity.MeshGenerator (spine-unity): builds skeleton meshes; only named by src/Spine, never used.
namespace Spine.Unity
{
    public class MeshGenerator
    {
    }
}
