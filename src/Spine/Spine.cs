/*
 * Declares the shared contracts and option enums of the Spine runtime namespace. AttachmentLoader
 * creates each kind of attachment for a skin, TextureLoader loads and unloads the texture of an
 * atlas page, and Timeline applies animation between two times to a Skeleton, collecting events
 * and mixing by alpha, pose and direction. IConstraint adds an Order to the per-update IUpdatable
 * contract.
 */
namespace Spine
{
	public interface AttachmentLoader
	{
		RegionAttachment NewRegionAttachment (Skin skin, string name, string path);
		MeshAttachment NewMeshAttachment (Skin skin, string name, string path);
		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, string name);
		PathAttachment NewPathAttachment (Skin skin, string name);
		PointAttachment NewPointAttachment (Skin skin, string name);
		ClippingAttachment NewClippingAttachment (Skin skin, string name);
	}

	public enum AttachmentType
	{
		Region, Boundingbox, Mesh, Linkedmesh, Path, Point, Clipping
	}

	public enum BlendMode
	{
		Normal, Additive, Multiply, Screen
	}

	public enum Format
	{
		Alpha, Intensity, LuminanceAlpha, RGB565, RGBA4444, RGB888, RGBA8888
	}

	public interface IConstraint : IUpdatable
	{
		int Order { get; }
	}

	public interface IHasRendererObject
	{
		object RendererObject { get; }
	}

	public interface IUpdatable
	{
		void Update ();
	}

	public enum MixDirection
	{
		In, Out
	}

	public enum MixPose
	{
		Setup,
		Current,
		CurrentLayered
	}

	public enum PositionMode
	{
		Fixed, Percent
	}

	public enum RotateMode
	{
		Tangent,
		Chain,
		ChainScale
	}

	public enum SpacingMode
	{
		Length, Fixed, Percent
	}

	public enum TextureFilter
	{
		Nearest, Linear, MipMap, MipMapNearestNearest, MipMapLinearNearest, MipMapNearestLinear, MipMapLinearLinear
	}

	public interface TextureLoader
	{
		void Load (AtlasPage page, string path);
		void Unload (object texture);
	}

	public enum TextureWrap
	{
		MirroredRepeat, ClampToEdge, Repeat
	}

	public interface Timeline
	{
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha, MixPose pose, MixDirection direction);
		int PropertyId { get; }
	}

	internal enum TimelineType
	{
		Rotate, Translate, Scale, Shear, Attachment, Color, Deform,
		Event, DrawOrder,
		IkConstraint, TransformConstraint, PathConstraintPosition, PathConstraintSpacing, PathConstraintMix,
		TwoColor
	}

	/// <summary>
	/// As flags, OnlyTranslation 7 is NoRotationOrReflection 1, NoScale 2 and bit 4 together, and
	/// NoScaleOrReflection 6 is NoScale 2 plus bit 4, so a check for a single flag must test bits
	/// rather than compare for equality.
	/// </summary>
	[System.FlagsAttribute]
	public enum TransformMode
	{
		Normal = 0,
		OnlyTranslation = 7,
		NoRotationOrReflection = 1,
		NoScale = 2,
		NoScaleOrReflection = 6,
	}
}
