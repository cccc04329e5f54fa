/*
 * Holds an optional nested CommonSwitch message at tag 1, serialized by protobuf-net as a
 * length-delimited submessage.
 */
using System;
using ProtoBuf;

namespace nornera.proto {
  #region CustomData
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CustomData")]
  public class CustomData : ProtoBuf.IExtensible {
    /// <summary>
    /// Starts null and stays null after reading data that lacks tag 1, so it must be checked before
    /// openScore is read through it.
    /// </summary>
    private CommonSwitch _commonSwitch = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"commonSwitch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CommonSwitch))]
    public CommonSwitch commonSwitch
    {
      get { return _commonSwitch; }
      set { _commonSwitch = value; }
    }
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
