// Stand-in for the game server: VIP. The account's VIP level follows its vipPoint by the
// UserVipLevel table: the level is the highest row index whose vipPoint the account holds.
using nornera.proto;

namespace GameServer
{
    public static class Vip
    {
        /// <summary>Adds VIP points (an item's use, a purchase) and raises the VIP level they reach; both blocks go into c.</summary>
        public static void AddPoints(Account a, int points, Changes c)
        {
            UserResource res = a.UserData.userResource;
            res.vipPoint += points;
            c.User.userResource = res;
            int level = LevelOf(res.vipPoint);
            if (level != a.UserData.user.vipLevel)
            {
                a.UserData.user.vipLevel = level;
                c.User.user = a.UserData.user;
            }
        }

        /// <summary>The VIP level of that many points (0 below the first row's).</summary>
        public static int LevelOf(int vipPoint)
        {
            int level = 0;
            LitJson.JsonData rows = Program.Tables["UserVipLevel"];
            for (int i = 0; i < rows.Count; i++)
            {
                if (Quests.Int(rows[i], "vipPoint") <= vipPoint)
                {
                    level = i;
                }
            }
            return level;
        }
    }
}
