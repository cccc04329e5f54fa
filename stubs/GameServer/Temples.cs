// Stand-in for the game server: kingdom temples and the king's powers (J37).
using System;
using System.Collections.Generic;
using nornera.proto;

namespace GameServer
{
    public static class Temples
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
        }

        public static bool Arrive(Account a, Troops t, WorldTemple temple, int now, Changes c) { return false; }
        public static void Leave(Account a, Troops t) { }
    }
}
