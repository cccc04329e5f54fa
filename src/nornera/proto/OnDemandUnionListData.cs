/*
 * Declares a protobuf-net contract with no fields; unknown incoming fields are kept in the
 * extension object and re-emitted on write.
 */
using System;
using ProtoBuf;

namespace nornera.proto {
  #region OnDemandUnionListData
  [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"OnDemandUnionListData")]
  public class OnDemandUnionListData : ProtoBuf.IExtensible {
    private ProtoBuf.IExtension extensionObject;
  
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}
