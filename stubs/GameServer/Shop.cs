// Stand-in for the game server: purchases and the month card. Billing is a stand-in that never
// completes a purchase, so no receipt is one of a completed order: 352 refuses every verification and
// grants nothing. 580 pays the month card's daily award (UserPersonalData.monthDailyAwards,
// "diamonds;thingIds;numbers") once a UTC day while the account holds days of it.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using nornera.proto;

namespace GameServer
{
    public static class Shop
    {
        public static void Register(Dictionary<MsgId, Action<Session, byte[]>> handlers)
        {
            handlers[MsgId.ID_UNITY_PURCHASE_VERIFY] = Verify;
            handlers[MsgId.ID_GET_MONTH_CARD_AWARD] = MonthCardAward;
        }

        /// <summary>352: PURCHASE_ITEM_NOT_EXIST for a key no Purchase row names, else PURCHASE_INVALID (billing completed no order); no change.</summary>
        static void Verify(Session s, byte[] body)
        {
            UnityPurchaseVerifyReq req = Program.Parse<UnityPurchaseVerifyReq>(body);
            bool known = false;
            foreach (string group in Program.Tables["Purchase"].Keys)
            {
                foreach (JsonData row in Program.Tables["Purchase"][group])
                {
                    known |= Quests.Str(row, "purchaseKey") == req.purchaseKey;
                }
            }
            s.Reply(MsgId.ID_UNITY_PURCHASE_VERIFY, new UnityPurchaseVerifyResp { code = known ? RetCode.PURCHASE_INVALID : RetCode.PURCHASE_ITEM_NOT_EXIST });
        }

        /// <summary>580: while days are held and not yet claimed today: the day's diamonds and things, one day less; else FAIL, no change.</summary>
        static void MonthCardAward(Session s, byte[] body)
        {
            Account a = s.Account;
            UserPersonalData d = a.UserData.userPersonalData;
            string today = DateTimeOffset.FromUnixTimeSeconds(Program.Now()).UtcDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string[] award = (d.monthDailyAwards ?? "").Split(';');
            if (d.monthCardLeftDays <= 0 || d.monthCardDay == today || award.Length != 3)
            {
                s.Reply(MsgId.ID_GET_MONTH_CARD_AWARD, new CommonResp { code = RetCode.FAIL });
                return;
            }
            Changes c = new Changes();
            int diamonds;
            int.TryParse(award[0], out diamonds);
            Things.Give(a, "diamond", diamonds, c);
            if (award[1] != "")
            {
                Things.GiveAll(a, award[1], award[2], c);
            }
            d.monthCardDay = today;
            d.monthCardLeftDays--;
            c.User.userPersonalData = d;
            s.Reply(MsgId.ID_GET_MONTH_CARD_AWARD, new CommonResp { code = RetCode.SUCCESS }, c);
        }
    }
}
