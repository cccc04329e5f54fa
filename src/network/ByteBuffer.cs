/*
 * Bytes are appended at writerIndex and consumed from readerIndex, so the readable region is
 * always buf[readerIndex..writerIndex). Writes grow the array on demand, while reads throw rather
 * than return bytes that were never written. MarkReaderIndex and ResetReaderIndex let a reader
 * rewind after a partial read. DiscardReadByte compacts the array so space freed by reads can be
 * reused. ToArray copies from index 0, so it also returns bytes that have already been read.
 */
using System;
namespace network {
    /// <summary>
    /// growable byte buffer with a reader and a writer index, big-endian (network order);
    /// reading past the written bytes throws IndexOutOfRangeException
    /// </summary>
    public class ByteBuffer {
        private byte[] buf;
        private int readerIndex;
        private int writerIndex;
        /// <summary>
        /// Saved readerIndex restored by ResetReaderIndex; it starts at 0 and is shifted down by
        /// DiscardReadByte so it keeps pointing at the same byte.
        /// </summary>
        private int markReader;
        private ByteBuffer( int capacity ) {
            buf = new byte[capacity];
        }
        public static ByteBuffer Allocate( int capacity ) {
            return new ByteBuffer( capacity );
        }
        /// <summary>
        /// Capacity equals the input length, so the buffer starts full with every byte readable,
        /// and the next write must grow the array.
        /// </summary>
        public static ByteBuffer Allocate( byte[] bytes ) {
            ByteBuffer byteBuffer = new ByteBuffer( bytes.Length );
            byteBuffer.WriteBytes( bytes );
            return byteBuffer;
        }
        private void EnsureWritable( int count ) {
            if ( writerIndex + count > buf.Length ) {
                // Grows to double the size, or to exactly the needed size if that is larger:
                // length 8, writerIndex 6, count 20 gives max(16, 26) = 26.
                Array.Resize( ref buf, Math.Max( buf.Length * 2, writerIndex + count ) );
            }
        }
        private void CheckReadable( int count ) {
            // Compares against writerIndex, not the array length, so spare capacity past the
            // written bytes is never read.
            if ( readerIndex + count > writerIndex ) {
                throw new IndexOutOfRangeException( "read " + count + " bytes, " + ReadableBytes() + " readable" );
            }
        }
        public void WriteByte( byte value ) {
            EnsureWritable( 1 );
            buf[writerIndex++] = value;
        }
        public void WriteShort( short value ) {
            // High byte first (big-endian); the byte cast keeps only the low 8 bits of each shift.
            WriteByte( (byte)( value >> 8 ) );
            WriteByte( (byte)value );
        }
        public void WriteInt( int value ) {
            // The upper 16 bits and then the lower 16 are written, giving four bytes with the most
            // significant first.
            WriteShort( (short)( value >> 16 ) );
            WriteShort( (short)value );
        }
        public void WriteBytes( byte[] bytes ) {
            WriteBytes( bytes, bytes.Length );
        }
        public void WriteBytes( byte[] bytes, int length ) {
            EnsureWritable( length );
            // Only the first length bytes of the source are copied.
            Array.Copy( bytes, 0, buf, writerIndex, length );
            writerIndex += length;
        }
        public byte ReadByte() {
            CheckReadable( 1 );
            return buf[readerIndex++];
        }
        public short ReadShort() {
            CheckReadable( 2 );
            // The bytes are promoted to int before shifting, and the short cast restores the sign:
            // 0xFF, 0xFE gives 0xFFFE, which is -2.
            short value = (short)( ( buf[readerIndex] << 8 ) | buf[readerIndex + 1] );
            readerIndex += 2;
            return value;
        }
        public int ReadInt() {
            CheckReadable( 4 );
            // The first byte shifted left by 24 lands in the sign bit, so negative values come out
            // right without a cast.
            int value = ( buf[readerIndex] << 24 ) | ( buf[readerIndex + 1] << 16 ) | ( buf[readerIndex + 2] << 8 ) | buf[readerIndex + 3];
            readerIndex += 4;
            return value;
        }
        public void ReadBytes( byte[] dst, int dstIndex, int length ) {
            CheckReadable( length );
            Array.Copy( buf, readerIndex, dst, dstIndex, length );
            readerIndex += length;
        }
        public int ReadableBytes() {
            return writerIndex - readerIndex;
        }
        public void MarkReaderIndex() {
            markReader = readerIndex;
        }
        public void ResetReaderIndex() {
            readerIndex = markReader;
        }
        /// <summary>
        /// drops the bytes already read, moving the unread ones to the front
        /// </summary>
        public void DiscardReadByte() {
            int readable = ReadableBytes();
            // Array.Copy handles an overlapping source and destination in the same array; for
            // example, readerIndex 5 and writerIndex 8 move 3 bytes to 0..2, and writerIndex
            // becomes 3.
            Array.Copy( buf, readerIndex, buf, 0, readable );
            writerIndex = readable;
            // A mark that pointed into the discarded bytes is clamped to 0.
            markReader = Math.Max( 0, markReader - readerIndex );
            readerIndex = 0;
        }
        public void Clear() {
            // The array is kept, so capacity never shrinks.
            readerIndex = writerIndex = markReader = 0;
        }
        public byte[] ToArray() {
            byte[] bytes = new byte[writerIndex];
            Array.Copy( buf, 0, bytes, 0, writerIndex );
            return bytes;
        }
    }
}
