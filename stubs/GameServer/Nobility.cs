// Stand-in for the game server: nobility. 1120 raises the account to the next rank of the Nobility
// chain when its power reaches the rank's power and it holds the NobilityUpgrade things of that rank, which
// the rise takes.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Nobility
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_UPGRADE_NOBILITY] = Upgrade;
        }

        /// <summary>1120: FAIL at the last rank or below its power; the code of the first thing short (CRYSTAL_SHORTAGE, GOODS_SHORTAGE); no change then.</summary>
        static void Upgrade(Session s, byte[] body)
        {
            Account a = s.Account;
            JsonData tables = Program.Tables;
            User user = a.UserData.user;
            string next = tables["Nobility"].ContainsKey(user.nobility ?? "") ? Quests.Str(tables["Nobility"][user.nobility], "nextNobility") : "";
            if (next == "" || !tables["Nobility"].ContainsKey(next) || a.UserData.userPower.power < Quests.Int(tables["Nobility"][next], "power"))
            {
                s.Reply(MsgId.ID_UPGRADE_NOBILITY, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Dictionary<string, long> costs = new Dictionary<string, long>();
            if (tables["NobilityUpgrade"].ContainsKey(next))
            {
                foreach (JsonData row in tables["NobilityUpgrade"][next])
                {
                    string tid = Quests.Str(row, "thingId");
                    costs[tid] = (costs.ContainsKey(tid) ? costs[tid] : 0) + Quests.Int(row, "number");
                }
            }
            string lacking = Things.Lacking(a, costs);
            if (lacking != null)
            {
                s.Reply(MsgId.ID_UPGRADE_NOBILITY, new CommonResp { code = Things.Short(a, lacking, costs[lacking]) });
                return;
            }
            Changes c = new Changes();
            Things.TakeAll(a, costs, c);
            user.nobility = next;
            c.User.user = user;
            s.Reply(MsgId.ID_UPGRADE_NOBILITY, new CommonResp { code = RetCode.SUCCESS }, c);
        }
    }
}
