// Stand-in for the game server: the embassy and the watchtower (J36).
using System;
using System.Collections.Generic;
using nornera.proto;

namespace GameServer
{
    public static class Embassy
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
        }

        public static RetCode CanReinforce(Account a, Account target, List<SoldierData> soldiers)
        {
            return RetCode.FAIL;
        }

        public static bool Arrive(Account a, Troops t, Account target, int now, Changes c)
        {
            return false;
        }

        public static void Deliver(Account a, Troops t, Account target, int now)
        {
        }

        public static void Leave(Account a, Troops t)
        {
        }
    }
}
