// Stand-in for the game server: rallies and battalion presets (J35).
using System;
using System.Collections.Generic;
using nornera.proto;

namespace GameServer
{
    public static class Rally
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
        }

        public static bool Launched(Troops t) { return false; }
        public static bool Waiting(Troops t) { return false; }
        public static RetCode CanStart(Account a, object target, string rallyTimeId) { return RetCode.FAIL; }
        public static void Start(Account a, Troops t, object target, string rallyTimeId, Changes c) { }
        public static void Arrive(Account a, Troops t, object target, int now, Changes c) { }
    }
}
