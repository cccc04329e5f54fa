/*
 * Sends byte bodies through SocketData's frame builder and parser and checks what comes back. A
 * small body stays plain and matches an exact byte layout. A large body is gzipped, and a negative
 * message id survives the round trip. A frame cut short makes the parser throw.
 */
using network;
using System;
using Xunit;

namespace Game.Tests {
    // the wire frame: [type:1][msgId:int16][length:int32][body], big-endian; bodies from 1024 bytes are gzipped (type 8)
    public class SocketDataTests {
        [Fact]
        public void SmallBodyIsFramedPlainAndReadBack() {
            byte[] body = { 1, 2, 3 };
            byte[] frame = SocketData.BuildWithPbData( 256, body ).byteArray;
            // For message id 256 the frame holds type 0, then 256 as big-endian int16 (0x01 0x00),
            // then the length 3 as four bytes, then the body unchanged.
            Assert.Equal( new byte[] { 0, 0x01, 0x00, 0, 0, 0, 3, 1, 2, 3 }, frame );
            SocketData read = SocketData.buildWithRawData( frame );
            Assert.Equal( 256, read.msgId );
            Assert.Equal( body, read.pbByteDatas );
        }

        [Fact]
        public void LargeBodyIsGzippedAndNegativeIdsSurvive() {
            byte[] body = new byte[5000];
            // The repeating 0..6 pattern compresses well, so the gzipped frame ends up shorter
            // than the 5000-byte body.
            for ( int i = 0; i < body.Length; i++ ) body[i] = (byte)( i % 7 );
            // 36880 does not fit in a short, so unchecked wraps it to -28656; reading that value
            // back checks that the sign survives the int16 field.
            byte[] frame = SocketData.BuildWithPbData( unchecked((short)36880), body ).byteArray;
            Assert.Equal( 8, frame[0] );
            Assert.True( frame.Length < body.Length );
            SocketData read = SocketData.buildWithRawData( frame );
            Assert.Equal( unchecked((short)36880), read.msgId );
            Assert.Equal( body, read.pbByteDatas );
        }

        [Fact]
        public void PartialFrameThrowsIndexOutOfRange() {
            byte[] frame = SocketData.BuildWithPbData( 4, new byte[] { 9, 9, 9, 9 } ).byteArray;
            // The full frame is 7 header bytes plus 4 body bytes. Keeping 9 bytes leaves a length
            // field that says 4 while only 2 body bytes remain.
            Assert.Throws<IndexOutOfRangeException>( () => SocketData.buildWithRawData( frame.AsSpan( 0, 9 ).ToArray() ) );
        }
    }
}
