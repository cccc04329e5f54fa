// Stand-in for the game server: the city boosts that using a goods item sets, as CityBuffView counts them
// down: a buff goods (directUseType "buff") gives the temporary goods buff effectHash at effectValue for
// effectTime seconds a goods; a shield (indirectUseType "protect") or anti-scout goods (indirectUseType
// "antiScout") runs the city's protect or anti-scout time on by effectTime seconds a goods.
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class CityBoosts
    {
        /// <summary>True when the goods row is a city boost: kept for the bag's use (545/546), which calls this.</summary>
        public static bool IsBoost(JsonData goods)
        {
            string use = Things.Str(goods, "indirectUseType");
            return Things.Str(goods, "directUseType") == "buff" || use == "protect" || use == "antiScout";
        }

        /// <summary>
        /// Applies number goods of the row (already taken or bought) to the account: false (no change) when the
        /// row is no city boost. A live buff of the same value runs on; another value starts afresh.
        /// </summary>
        public static bool Apply(Account a, JsonData goods, int number, Changes c)
        {
            if (!IsBoost(goods) || number <= 0)
            {
                return false;
            }
            int now = Program.Now();
            int seconds = (int)(Things.Num(goods, "effectTime") > 0 ? Things.Num(goods, "effectTime") : Things.Num(goods, "effectValue")) * number;
            City city = a.UserData.city;
            string use = Things.Str(goods, "indirectUseType");
            if (use == "protect")
            {
                if (city.protectEndTime <= now)
                {
                    city.protectStartTime = now;
                    city.protectEndTime = now;
                }
                city.protectEndTime += seconds;
                c.User.city = city;
                return true;
            }
            if (use == "antiScout")
            {
                if (city.antiScoutEndTime <= now)
                {
                    city.antiScoutStartTime = now;
                    city.antiScoutEndTime = now;
                }
                city.antiScoutEndTime += seconds;
                c.User.city = city;
                return true;
            }
            string buffId = Things.Str(goods, "effectHash");
            float value = (float)Things.Num(goods, "effectValue");
            UserBuffTemporary buff = a.UserListData.userBuffTemporarys.Find(b => b.buffType == UserBuffTemporary.BuffType.BUFF_TYPE_GOODS && b.buffId == buffId);
            if (buff == null)
            {
                buff = new UserBuffTemporary { id = a.NewId(), buffType = UserBuffTemporary.BuffType.BUFF_TYPE_GOODS, buffId = buffId };
                a.UserListData.userBuffTemporarys.Add(buff);
            }
            if (buff.endTime <= now || buff.value != value)
            {
                buff.value = value;
                buff.startTime = now;
                buff.endTime = now;
            }
            buff.endTime += seconds;
            c.Lists.userBuffTemporarys.Add(buff);
            return true;
        }
    }
}
