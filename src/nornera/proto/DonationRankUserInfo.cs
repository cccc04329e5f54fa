/*
 * Describes one user's row in a donation ranking as a protobuf-net message. All nine fields are
 * optional: a leader string, the user's union position and officer role, a name, day, week and
 * total points, a locked figure string and a numeric uid. The two nested enums give the wire
 * values for position and officer role. Each field starts at its DefaultValue, and a field left at
 * that value is not written. A reader that finds no such field keeps the initializer value.
 */
namespace nornera.proto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DonationRankUserInfo")]
  public class DonationRankUserInfo : global::ProtoBuf.IExtensible
  {
    public DonationRankUserInfo() {}
    
    private string _leader = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"leader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    /// <summary>
    /// Defaults to UNION_POS_R1, whose wire value is 0. A user at that position sends no field 2,
    /// and a decoded message without field 2 reads back as R1.
    /// </summary>
    private DonationRankUserInfo.UnionPos _unionPos = DonationRankUserInfo.UnionPos.UNION_POS_R1;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(DonationRankUserInfo.UnionPos.UNION_POS_R1)]
    public DonationRankUserInfo.UnionPos unionPos
    {
      get { return _unionPos; }
      set { _unionPos = value; }
    }
    /// <summary>
    /// UNION_OFFICER_NONE (0) is both the initializer and the DefaultValue, so a user with no
    /// officer role adds nothing for field 3.
    /// </summary>
    private DonationRankUserInfo.UnionOfficer _unionOfficer = DonationRankUserInfo.UnionOfficer.UNION_OFFICER_NONE;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unionOfficer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(DonationRankUserInfo.UnionOfficer.UNION_OFFICER_NONE)]
    public DonationRankUserInfo.UnionOfficer unionOfficer
    {
      get { return _unionOfficer; }
      set { _unionOfficer = value; }
    }
    private string _userName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    /// <summary>
    /// The three point counters are 64-bit and written as varints. A zero is skipped, and a
    /// negative value takes the full ten bytes under TwosComplement encoding.
    /// </summary>
    private long _dayPoint = default(long);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dayPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long dayPoint
    {
      get { return _dayPoint; }
      set { _dayPoint = value; }
    }
    private long _weekPoint = default(long);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"weekPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long weekPoint
    {
      get { return _weekPoint; }
      set { _weekPoint = value; }
    }
    private long _totalPoint = default(long);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"totalPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long totalPoint
    {
      get { return _totalPoint; }
      set { _totalPoint = value; }
    }
    private string _lockedFigure = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"lockedFigure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lockedFigure
    {
      get { return _lockedFigure; }
      set { _lockedFigure = value; }
    }
    /// <summary>
    /// Field 9 is the highest tag in this message. A uid of 0 looks the same on the wire as an
    /// absent uid.
    /// </summary>
    private int _uid = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
    /// <summary>
    /// Stores fields whose tags this class does not declare, so a reader built from this class
    /// keeps them and writes them back out.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// The ProtoEnum Value of each member is the number sent on the wire. Every one equals its C#
    /// value, so casting the raw int gives the same member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UnionPos")]
    public enum UnionPos
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R1", Value=0)]
      UNION_POS_R1 = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R2", Value=1)]
      UNION_POS_R2 = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R3", Value=2)]
      UNION_POS_R3 = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_R4", Value=3)]
      UNION_POS_R4 = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_OFFICER", Value=4)]
      UNION_POS_OFFICER = 4,
            
      /// <summary>
      /// UNION_POS_LEADER (5) is the highest value. A wire value outside 0 to 5 has no member here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_POS_LEADER", Value=5)]
      UNION_POS_LEADER = 5
    }
  
    /// <summary>
    /// Officer roles run from 0 to 4. Value 0 means no role and is the default of the unionOfficer
    /// field.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UnionOfficer")]
    public enum UnionOfficer
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_NONE", Value=0)]
      UNION_OFFICER_NONE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_COMMANDER", Value=1)]
      UNION_OFFICER_COMMANDER = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_INSTRUCTOR", Value=2)]
      UNION_OFFICER_INSTRUCTOR = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_DIPLOMAT", Value=3)]
      UNION_OFFICER_DIPLOMAT = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNION_OFFICER_RECRUITER", Value=4)]
      UNION_OFFICER_RECRUITER = 4
    }
  
  }
  
}
