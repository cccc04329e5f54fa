/*
 * Declares a protobuf-net contract with no fields; any fields in incoming data land in the
 * extension object and are written back out unchanged.
 */
using System;
using ProtoBuf;

namespace nornera.proto {
  #region CustomDeleteData
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CustomDeleteData")]
  public class CustomDeleteData : ProtoBuf.IExtensible {
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
