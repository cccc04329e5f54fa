// Stand-in for the game server: the city wall, as WallDefenceView computes its health. Burning (STATE_FIRE) it
// loses hourRate an hour from stateStartTime until fireEndTime; broken (STATE_BROKEN) it gets back hourRate an hour
// (Constants.wallRepairHourRate with the wallRepairSpeedRate buffs, BuildingBuff.WallRepairSpeed) until whole again
// (STATE_NORMAL): that is the repair's wait. Repairing at once costs CommonBuff.wallHealthDiamondExchange diamonds
// for the health lost; putting the fire out takes one extinguish-fire goods. The damage itself comes from attacks; a lost
// defence sets the wall burning for Constants.wallFireTime seconds at wallFireHourRate an hour.
using System;
using System.Collections.Generic;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Wall
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_REPAIR_WALL] = Repair;
            handlers[MsgId.ID_EXTINGUISH_FIRE] = Extinguish;
            Program.Ticks.Add(Tick);
        }

        static JsonData T { get { return Program.Tables; } }

        /// <summary>The wall's full health: WallUpgrade.wallHealth of its level with the wall health buffs (BuildingBuff.MaxWallHealth).</summary>
        public static int MaxHealth(Account a)
        {
            int level = Castle.MaxLevel(a, T["BuildingIds"]["wallId"].ToString());
            if (level <= 0 || level > T["WallUpgrade"].Count)
            {
                return 0;
            }
            float health = (float)Things.Num(T["WallUpgrade"][level - 1], "wallHealth");
            return (int)Math.Round(Queues.WithBuff(a, health, Queues.BuffId("wallHealthRateId"), Queues.BuffId("wallHealthValueRateId")), MidpointRounding.AwayFromZero);
        }

        /// <summary>The health lost at the time, as WallDefenceView counts it (whole points, within 0 and the full health).</summary>
        public static int Lost(Account a, int now)
        {
            WallState w = a.UserData.wallState;
            if (w.state == WallState.StateType.STATE_NORMAL)
            {
                return 0;
            }
            int until = w.state == WallState.StateType.STATE_FIRE ? Math.Min(now, w.fireEndTime) : now;
            int change = (int)(w.hourRate / 3600f * Math.Max(0, until - w.stateStartTime));
            int lost = w.originLoseHealth + (w.state == WallState.StateType.STATE_FIRE ? change : w.state == WallState.StateType.STATE_BROKEN ? -change : 0);
            return Math.Max(0, Math.Min(MaxHealth(a), lost));
        }

        /// <summary>The wall repairs itself from the time at the repair speed, having lost lost.</summary>
        static void Broken(Account a, int lost, int from)
        {
            WallState w = a.UserData.wallState;
            w.state = lost > 0 ? WallState.StateType.STATE_BROKEN : WallState.StateType.STATE_NORMAL;
            w.originLoseHealth = lost;
            w.stateStartTime = from;
            w.hourRate = (int)Math.Round(Queues.WithBuff(a, (float)Things.Num(T["Constants"], "wallRepairHourRate"), Queues.BuffId("wallRepairSpeedRateId")), MidpointRounding.AwayFromZero);
            w.fireEndTime = 0;
            w.stateEndTime = lost > 0 && w.hourRate > 0 ? from + (int)Math.Ceiling(lost * 3600.0 / w.hourRate) : from;
        }

        /// <summary>For attacks: the wall loses lost health now and burns on for fireSeconds at fireHourRate an hour.</summary>
        public static void Damage(Account a, int lost, int fireSeconds, int fireHourRate, Changes c)
        {
            int now = Program.Now();
            WallState w = a.UserData.wallState;
            int total = Math.Min(MaxHealth(a), Lost(a, now) + lost);
            if (fireSeconds > 0)
            {
                w.state = WallState.StateType.STATE_FIRE;
                w.originLoseHealth = total;
                w.stateStartTime = now;
                w.hourRate = fireHourRate;
                w.fireEndTime = now + fireSeconds;
                w.stateEndTime = w.fireEndTime;
            }
            else
            {
                Broken(a, total, now);
            }
            c.User.wallState = w;
        }

        /// <summary>1026: the health lost back at once for its diamonds; a burning wall burns on from whole.</summary>
        static void Repair(Session s, byte[] body)
        {
            Account a = s.Account;
            int now = Program.Now();
            WallState w = a.UserData.wallState;
            int lost = Lost(a, now);
            Changes c = new Changes();
            if (w.state == WallState.StateType.STATE_NORMAL || lost <= 0 && w.state != WallState.StateType.STATE_BROKEN)
            {
                s.Send(MsgId.ID_REPAIR_WALL, new CommonResp { code = RetCode.FAIL });
                return;
            }
            if (!Things.Take(a, T["ResourceIds"]["diamondId"].ToString(), (long)Math.Ceiling(lost / 100f), c))
            {
                s.Send(MsgId.ID_REPAIR_WALL, new CommonResp { code = RetCode.DIAMOND_SHORTAGE });
                return;
            }
            if (w.state == WallState.StateType.STATE_FIRE)
            {
                w.originLoseHealth = 0;
                w.stateStartTime = now;
            }
            else
            {
                Broken(a, 0, now);
            }
            c.User.wallState = w;
            s.Reply(MsgId.ID_REPAIR_WALL, new CommonResp(), c);
        }

        /// <summary>1025: one extinguish-fire goods ends the fire; the wall then repairs itself.</summary>
        static void Extinguish(Session s, byte[] body)
        {
            Account a = s.Account;
            int now = Program.Now();
            Changes c = new Changes();
            if (a.UserData.wallState.state != WallState.StateType.STATE_FIRE)
            {
                s.Send(MsgId.ID_EXTINGUISH_FIRE, new CommonResp { code = RetCode.FAIL });
                return;
            }
            int lost = Lost(a, now);
            if (!Things.Take(a, T["GoodsIds"]["extinguishFireGoodsId"].ToString(), 1, c))
            {
                s.Send(MsgId.ID_EXTINGUISH_FIRE, new CommonResp { code = RetCode.GOODS_SHORTAGE });
                return;
            }
            Broken(a, lost, now);
            c.User.wallState = a.UserData.wallState;
            s.Reply(MsgId.ID_EXTINGUISH_FIRE, new CommonResp(), c);
        }

        /// <summary>A fire that has burnt out leaves the wall broken; a broken wall back to full health is whole.</summary>
        static void Tick(int now)
        {
            foreach (Account a in Program.Accounts.All())
            {
                WallState w = a.UserData.wallState;
                if (w == null)
                {
                    continue;
                }
                bool burnt = w.state == WallState.StateType.STATE_FIRE && w.fireEndTime <= now;
                bool mended = w.state == WallState.StateType.STATE_BROKEN && Lost(a, now) <= 0;
                if (burnt || mended)
                {
                    if (burnt)
                    {
                        Broken(a, Lost(a, w.fireEndTime), w.fireEndTime);
                    }
                    if (w.state == WallState.StateType.STATE_BROKEN && Lost(a, now) <= 0)
                    {
                        Broken(a, 0, now);
                    }
                    Changes c = new Changes();
                    c.User.wallState = w;
                    c.Push(a, MsgId.ID_REPAIR_WALL);
                }
            }
        }
    }
}
