/*
 * Callback type for a network message handler, which receives the message payload as a byte array.
 */
using System;

namespace manager
{
    public delegate void NetMsgHandlerFunc(Byte[] pbByteArray);
}
