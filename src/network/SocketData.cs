/*
 * Represents one framed message and converts between payload bytes (pbByteDatas) and wire bytes.
 * Payloads of 1024 bytes or more are gzip-compressed and marked type 8; smaller ones are sent as
 * type 0. byteArray writes the 7-byte header plus body, and buildWithRawData parses the same
 * layout back.
 */
using System.IO;
using System.IO.Compression;
namespace network {
    public class SocketData {
        private byte msgType;
        private int length;
        /// <summary>
        /// The body as it goes on the wire (compressed for type 8); length is its byte count.
        /// </summary>
        private byte[] byteDatas;
        /// <summary>
        /// Serves both as the compression threshold and as the block size used when decompressing.
        /// </summary>
        private const int ZIP_LENGTH = 1024;
        private SocketData() {
        }
        public short msgId { get; private set; }
        public byte[] pbByteDatas { get; private set; }
        /// <summary>
        /// Used by the socket parser: type 0 bodies are taken as is, type 8 bodies are
        /// decompressed, and any other type leaves pbByteDatas null.
        /// </summary>
        public static SocketData BuildWithSocketData( byte msgType, short msgId, int length, byte[] byteDatas ) {
            SocketData socketData = new SocketData();
            socketData.msgType = msgType;
            socketData.msgId = msgId;
            socketData.length = length;
            socketData.byteDatas = byteDatas;
            if ( msgType == 0 ) {
                socketData.pbByteDatas = byteDatas;
            }
            else if ( msgType == 8 ) {
                socketData.pbByteDatas = Decompress( byteDatas );
            }
            return socketData;
        }
        /// <summary>
        /// build with pb data
        /// </summary>
        public static SocketData BuildWithPbData( short msgId, byte[] pbByteDatas ) {
            SocketData socketData = new SocketData();
            socketData.msgId = msgId;
            socketData.pbByteDatas = pbByteDatas;
            // For example, a 2000-byte payload is gzipped as type 8, while a 100-byte payload
            // stays type 0 and serializes to 107 bytes.
            if ( pbByteDatas.Length >= ZIP_LENGTH ) {
                socketData.byteDatas = Compress( pbByteDatas );
                socketData.msgType = 8;
            }
            else {
                socketData.byteDatas = pbByteDatas;
                socketData.msgType = 0;
            }
            // For type 8 this is the compressed size, not the payload size.
            socketData.length = socketData.byteDatas.Length;
            return socketData;
        }
        /// <summary>
        /// build with raw data
        /// </summary>
        /// <param name="rawByteDatas"></param>
        /// <returns></returns>
        public static SocketData buildWithRawData( byte[] rawByteDatas ) {
            SocketData socketData = new SocketData();
            ByteBuffer byteBuffer = ByteBuffer.Allocate( rawByteDatas );
            socketData.msgType = byteBuffer.ReadByte();
            socketData.msgId = byteBuffer.ReadShort();
            int length = byteBuffer.ReadInt();
            socketData.length = length;
            socketData.byteDatas = new byte[length];
            byteBuffer.ReadBytes( socketData.byteDatas, 0, length );

            if ( socketData.msgType == 8 ) {
                socketData.pbByteDatas = Decompress( socketData.byteDatas );
            }
            else if ( socketData.msgType == 0 ) {
                socketData.pbByteDatas = socketData.byteDatas;
            }
            return socketData;
        }
        /// <summary>
        /// for socket write
        /// </summary>
        public byte[] byteArray {
            get {
                // The 7 header bytes are 1 for the type, 2 for the id and 4 for the length.
                ByteBuffer byteBuffer = ByteBuffer.Allocate( length + 7 );
                byteBuffer.WriteByte( msgType );
                byteBuffer.WriteShort( msgId );
                byteBuffer.WriteInt( length );
                byteBuffer.WriteBytes( byteDatas );
                return byteBuffer.ToArray();
            }
        }
        public static byte[] Compress( byte[] rawData ) {
            MemoryStream compressedMS = new MemoryStream();
            // leaveOpen is true so compressedMS stays readable after closing the gzip stream,
            // which flushes the gzip trailer.
            GZipStream compressedzipStream = new GZipStream( compressedMS, CompressionMode.Compress, true );
            compressedzipStream.Write( rawData, 0, rawData.Length );
            compressedzipStream.Close();
            return compressedMS.ToArray();
        }
        public static byte[] Decompress( byte[] zippedData ) {
            MemoryStream ms = new MemoryStream( zippedData );
            GZipStream compressedzipStream = new GZipStream( ms, CompressionMode.Decompress );
            MemoryStream outBuffer = new MemoryStream();
            byte[] block = new byte[ZIP_LENGTH];
            // Reads decompressed data in 1024-byte blocks until Read returns 0.
            while ( true ) {
                int bytesRead = compressedzipStream.Read( block, 0, block.Length );
                if ( bytesRead <= 0 ) {
                    break;
                }
                else {
                    outBuffer.Write( block, 0, bytesRead );
                }
            }
            compressedzipStream.Close();
            return outBuffer.ToArray();
        }
    }
}
