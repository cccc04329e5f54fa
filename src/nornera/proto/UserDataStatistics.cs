/*
 * Holds one player's combat and resource counters as a protobuf-net message that is read and
 * written by field number. Every member is a plain get/set pair over a private field with no
 * validation, so values, including negative ones, are stored as given and nothing is recomputed
 * when another member changes. Zero values are left out when writing, so an all-zero instance
 * serializes to no bytes. Unknown fields met while reading are kept in the extension object and
 * written back out.
 */
namespace nornera.proto
{
  /// <summary>
  /// The contract name is only used when protobuf-net describes this type in a schema; the wire
  /// carries field numbers, so renaming the class or this name keeps stored data readable, while
  /// renumbering a member does not.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UserDataStatistics")]
  public class UserDataStatistics : global::ProtoBuf.IExtensible
  {
    public UserDataStatistics() {}

    private long _troopsKilled;
    /// <summary>
    /// TwosComplement writes this long as a plain varint: 300 becomes tag byte 0x08 then 0xAC 0x02,
    /// three bytes in all, while any negative value always takes ten bytes. troopsKilled is the
    /// only 64-bit integer in this message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"troopsKilled", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long troopsKilled
    {
      get { return _troopsKilled; }
      set { _troopsKilled = value; }
    }
    /// <summary>
    /// From here on the counters are float, which holds whole numbers exactly only up to
    /// 16,777,216; 16,777,217 is stored as 16,777,216, so adding 1 to a large float counter can
    /// leave it unchanged.
    /// </summary>
    private float _win;
    /// <summary>
    /// FixedSize writes the float as four raw bytes after a one-byte tag (field 2, wire type 5, tag
    /// 0x15), so every nonzero value costs five bytes whatever its size.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"win", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float win
    {
      get { return _win; }
      set { _win = value; }
    }
    private float _lose;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lose", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float lose
    {
      get { return _lose; }
      set { _lose = value; }
    }
    /// <summary>
    /// winRate is stored on its own: no member computes it from win and lose, so a caller that
    /// updates either of those must also set this to keep the three consistent.
    /// </summary>
    private float _winRate;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"winRate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float winRate
    {
      get { return _winRate; }
      set { _winRate = value; }
    }
    private float _troopsLost;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"troopsLost", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float troopsLost
    {
      get { return _troopsLost; }
      set { _troopsLost = value; }
    }
    private float _enemyWounded;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"enemyWounded", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float enemyWounded
    {
      get { return _enemyWounded; }
      set { _enemyWounded = value; }
    }
    private float _troopsHealed;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"troopsHealed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float troopsHealed
    {
      get { return _troopsHealed; }
      set { _troopsHealed = value; }
    }
    private float _enemyRoleCaptured;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"enemyRoleCaptured", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float enemyRoleCaptured
    {
      get { return _enemyRoleCaptured; }
      set { _enemyRoleCaptured = value; }
    }
    private float _enemyRoleKilled;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"enemyRoleKilled", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float enemyRoleKilled
    {
      get { return _enemyRoleKilled; }
      set { _enemyRoleKilled = value; }
    }
    private float _roleCaptured;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"roleCaptured", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float roleCaptured
    {
      get { return _roleCaptured; }
      set { _roleCaptured = value; }
    }
    private float _roleKilled;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"roleKilled", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float roleKilled
    {
      get { return _roleKilled; }
      set { _roleKilled = value; }
    }
    private float _rewardCollected;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"rewardCollected", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float rewardCollected
    {
      get { return _rewardCollected; }
      set { _rewardCollected = value; }
    }
    /// <summary>
    /// Fields 13 to 17 hold amounts sent per resource and fields 18 to 22 the matching amounts
    /// plundered, with the resources in the same order in both groups.
    /// </summary>
    private float _foodSent;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"foodSent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float foodSent
    {
      get { return _foodSent; }
      set { _foodSent = value; }
    }
    private float _woodSent;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"woodSent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float woodSent
    {
      get { return _woodSent; }
      set { _woodSent = value; }
    }
    private float _rockSent;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"rockSent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float rockSent
    {
      get { return _rockSent; }
      set { _rockSent = value; }
    }
    private float _ironSent;
    /// <summary>
    /// From field 16 up the tag needs two bytes, because (16 &lt;&lt; 3) | 5 = 133 exceeds the 127
    /// that fits in one varint byte, so a nonzero ironSent takes six bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"ironSent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float ironSent
    {
      get { return _ironSent; }
      set { _ironSent = value; }
    }
    private float _crystalSent;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"crystalSent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float crystalSent
    {
      get { return _crystalSent; }
      set { _crystalSent = value; }
    }
    private float _foodPlundered;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"foodPlundered", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float foodPlundered
    {
      get { return _foodPlundered; }
      set { _foodPlundered = value; }
    }
    private float _woodPlundered;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"woodPlundered", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float woodPlundered
    {
      get { return _woodPlundered; }
      set { _woodPlundered = value; }
    }
    private float _rockPlundered;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"rockPlundered", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float rockPlundered
    {
      get { return _rockPlundered; }
      set { _rockPlundered = value; }
    }
    private float _ironPlundered;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"ironPlundered", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float ironPlundered
    {
      get { return _ironPlundered; }
      set { _ironPlundered = value; }
    }
    private float _crystalPlundered;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"crystalPlundered", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float crystalPlundered
    {
      get { return _crystalPlundered; }
      set { _crystalPlundered = value; }
    }
    /// <summary>
    /// helpSent takes field 23, the highest number in use, so a new member needs 24 or above;
    /// reusing 1 to 23 would decode old data into the wrong member.
    /// </summary>
    private float _helpSent;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"helpSent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float helpSent
    {
      get { return _helpSent; }
      set { _helpSent = value; }
    }
    /// <summary>
    /// Stays null until an extension object is requested with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, reachable only through an IExtensible reference;
    /// Extensible.GetExtensionObject creates the object on demand and stores it back through the
    /// ref parameter, so later calls get the same instance.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
