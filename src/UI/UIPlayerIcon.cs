/*
 * Player avatar label that forwards every change to its UIPlayerPartIcon child named icon, which
 * ConstructFromXML binds. The Init methods choose the avatar image from several record types.
 * Every leader-based one prefers a locked figure over the leader's hero body portrait.
 */
using FairyGUI;
using FairyGUI.Utils;
using nornera.proto;
using System;

namespace UI
{
    public class UIPlayerIcon : GLabel
    {
        /// <summary>
        /// Only InitWithLockFigure sets this; the other Init methods leave the previous value in
        /// place.
        /// </summary>
        public string LockFid { get { return _fid; } }
        private string _fid;

        private UIPlayerPartIcon iconLabel;

        public UIPlayerIcon() : base()
        {
        }

        public string BgColor
        {
            set
            {
                iconLabel.BgColor = value;
            }
        }

        public string RoleState
        {
            set
            {
                iconLabel.RoleState = value;
                // After the state page is switched, the die state also clears the avatar image.
                if (value.Equals("die"))
                {
                    InitEmpty();
                }
            }
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            iconLabel = this.GetChild("icon") as UIPlayerPartIcon;
        }

        public void InitSystem()
        {
            iconLabel.icon = UIUitls.IconPath("Heros/Body", "system");
        }

        public void InitEmpty()
        {
            iconLabel.icon = string.Empty;
        }

        public void InitSelf()
        {
            global::data.Data gameData = global::data.Data.Inst;
            UserRole userInfo = gameData.UserRole;
            // Reads the current user's role from the global game data instead of taking a record
            // argument.
            _initWithLeader(userInfo.leader, userInfo.lockedFigure);
        }

        public void InitWithLeader(string leader)
        {
            _initWithLeader(leader, null);
        }

        public void InitWithLeader(string leader, string lockedFigure)
        {
            _initWithLeader(leader, lockedFigure);
        }

        public void InitWithUserRole(UserInfo userInfo)
        {
            _initWithLeader(userInfo.leader, userInfo.lockedFigure);
        }

        public void InitWithUserRole(DonationRankUserInfo userInfo)
        {
            _initWithLeader(userInfo.leader, userInfo.lockedFigure);
        }

        public void InitWithUserRole(UnionDiplomacy userInfo)
        {
            _initWithLeader(userInfo.leader, userInfo.lockedFigure);
        }

        /// <summary>
        /// A non-empty lockedFigure wins: leader x with lockedFigure f shows LockedFigures/f, while
        /// a null or empty lockedFigure shows Heros/Body/x.
        /// </summary>
        private void _initWithLeader(string leader, string lockedFigure)
        {
            if (!string.IsNullOrEmpty(lockedFigure))
            {
                iconLabel.icon = UIUitls.IconPath("LockedFigures", lockedFigure);
            }
            else
            {
                iconLabel.icon = UIUitls.IconPath("Heros/Body", leader);
            }
        }

        public void InitWithLockFigure(string fid)
        {
            _fid = fid;
            iconLabel.icon = UIUitls.IconPath("LockedFigures", fid);
        }

        public void InitWithMonster(string mid)
        {
            iconLabel.icon = UIUitls.IconPath("Monsters", mid);
        }

        /// <summary>
        /// The icon name is the enum member's name in lower case, with a hyphen and configId
        /// appended when configId is non-empty.
        /// </summary>
        public void InitWithMapType(MAP_TYPE mapType, string configId = null)
        {
            if (string.IsNullOrEmpty(configId))
            {
                iconLabel.icon = UIUitls.IconPath("MapTypes", mapType.ToString().ToLower());
            }
            else
            {
                iconLabel.icon = UIUitls.IconPath("MapTypes", mapType.ToString().ToLower() + "-" + configId);
            }
        }
    }
}
