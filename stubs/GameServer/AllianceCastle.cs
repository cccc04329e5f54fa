// Stand-in for the game server: the alliance fortress and vortex (J32).
using nornera.proto;

namespace GameServer
{
    public static class AllianceCastle
    {
        /// <summary>An alliance gone: its fortress, territory and vortex leave the map.</summary>
        public static void Removed(Alliance al)
        {
        }
    }
}
