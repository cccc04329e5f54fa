// Stand-in for the game server: what one request or tick changed in an account, sent to its player before the
// reply in the form Data reads it: DATA_CHANGE (32) with the changed user blocks, the upserted list entries and
// the deleted ids; then, when touched, the union blocks (36/37/38) and the custom blocks (40/41/49).
using nornera.proto;

namespace GameServer
{
    public class Changes
    {
        public readonly UserData User = new UserData();
        public readonly UserListData Lists = new UserListData();
        public readonly DeleteListData Deletes = new DeleteListData();
        public UnionData Union;
        public UnionListData UnionLists;
        public UnionDeleteListData UnionDeletes;
        public CustomData Custom;
        public CustomListData CustomLists;
        public CustomDeleteListData CustomDeletes;

        public void Send(Session s, MsgId id)
        {
            s.Send(MsgId.ID_DATA_CHANGE, new DataChange { msgId = id, userData = User, userListData = Lists, deleteListData = Deletes });
            if (Union != null)
            {
                s.Send(MsgId.ID_UNION_DATA, Union);
            }
            if (UnionLists != null)
            {
                s.Send(MsgId.ID_UNION_LIST_DATA, UnionLists);
            }
            if (UnionDeletes != null)
            {
                s.Send(MsgId.ID_UNION_DELETE_LIST_DATA, UnionDeletes);
            }
            if (Custom != null)
            {
                s.Send(MsgId.ID_CUSTOM_DATA, Custom);
            }
            if (CustomLists != null)
            {
                s.Send(MsgId.ID_CUSTOM_LIST_DATA, CustomLists);
            }
            if (CustomDeletes != null)
            {
                s.Send(MsgId.ID_CUSTOM_DELETE_LIST_DATA, CustomDeletes);
            }
        }

        /// <summary>Sends the changes to the account's player if online (a tick's or another player's change), with the job's id.</summary>
        public void Push(Account account, MsgId id)
        {
            Session s = Program.SessionOf(account.Uid);
            if (s != null)
            {
                Send(s, id);
            }
        }
    }
}
