// Stand-in for Spine runtime types that only the runtime fragments in src/Spine name (Spine runtime): attachments,
// skins, atlas pages and the runtime's list type. Nothing in the game uses their members.
namespace Spine
{
    public class Skin { }

    public class RegionAttachment { }

    public class MeshAttachment { }

    public class BoundingBoxAttachment { }

    public class PathAttachment { }

    public class PointAttachment { }

    public class ClippingAttachment { }

    public class AtlasPage { }

    public class ExposedList<T> { }
}
