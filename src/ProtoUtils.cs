/*
 * Extension methods that turn protobuf-net messages into byte arrays and back through an in-memory
 * stream, so ParseFrom reverses ToArray for the same message type.
 */
using System.IO;
using UnityEngine;
using ProtoBuf;

public static class ProtoUtils
{
    public static byte[] ToArray<T>(this T req) where T : ProtoBuf.IExtensible
    {
        MemoryStream memoryStream = new MemoryStream();
        ProtoBuf.Serializer.Serialize<T>(memoryStream, req);
        byte[] bytes = memoryStream.ToArray();
        memoryStream.Close();

        return bytes;
    }

    public static T ParseFrom<T>(this byte[] bytes)
    {
        var m_stream = new MemoryStream(bytes);
        T result = ProtoBuf.Serializer.Deserialize<T>(m_stream);
        return result;
    }
}
