/*
 * Lists the three bookmark kinds with the numeric values protobuf-net writes for them; 0 is the
 * default.
 */
namespace nornera.proto
{
  [global::ProtoBuf.ProtoContract(Name=@"BookmarkType")]
  public enum BookmarkType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"TYPE_MARK", Value=0)]
    TYPE_MARK = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"TYPE_FRIENDS", Value=1)]
    TYPE_FRIENDS = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"TYPE_ENEMIES", Value=2)]
    TYPE_ENEMIES = 2,
  }
}
