/*
 * Wraps a single boolean flag at tag 1 for protobuf-net; CustomData embeds it as its commonSwitch
 * field.
 */
using System;
using ProtoBuf;

namespace nornera.proto {
  #region CommonSwitch
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CommonSwitch")]
  public class CommonSwitch : ProtoBuf.IExtensible {
    /// <summary>
    /// false equals the DefaultValue, so a switched-off flag is omitted on write, and a reader
    /// cannot tell it from a missing field.
    /// </summary>
    private bool _openScore = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"openScore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool openScore
    {
      get { return _openScore; }
      set { _openScore = value; }
    }
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
