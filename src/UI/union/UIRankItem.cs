/*
 * Shows one row of the donation ranking. Ranks below 4 switch the rank controller to a page named
 * by the rank number and show the rank icon; other ranks show the number as text. The row fills in
 * the player avatar, name and union position icon, plus the day, week or total points chosen by
 * rankType. Clicking the avatar opens that player's role info.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UI.components;
using UI.role;

namespace UI.union
{
	public class UIRankItem : GComponent
	{
		public Controller rankState;
		public GTextField rankLabel;
		public GLoader rankIcon;
		public GLabel positionIcon;
		public GTextField userNameLabel;
		public GLoader basisIcon;
		public GTextField basisLabel;
		public GLabel leaderIcon;

		public const string URL = "ui://ndxf9vu1wo0n9";

		public static UIRankItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRankItem).Namespace);
            return (UIRankItem)UIPackage.CreateObject("union", "RankItem");
        }

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
            
			this.rankState = this.GetControllerAt(0);
			this.rankLabel = (GTextField)this.GetChildAt(1);
			this.rankIcon = (GLoader)this.GetChildAt(2);
			this.positionIcon = (GLabel)this.GetChildAt(3);
			this.userNameLabel = (GTextField)this.GetChildAt(4);
			this.basisIcon = (GLoader)this.GetChildAt(5);
			this.basisLabel = (GTextField)this.GetChildAt(7);
			this.leaderIcon = (GLabel)this.GetChildAt(8);
		}

	    public void InitWithRank(int rank, int rankType,nornera.proto.DonationRankUserInfo userInfo)
        {
            // With a null userInfo the row is left unchanged.
            if (userInfo != null)
            {
                // Exactly one of the rank icon and the rank number is shown. For example, rank 2
                // selects page "2" with the icon, and rank 7 shows "7" as text.
                this.rankIcon.visible = rank < 4;
                this.rankLabel.visible = rank >= 4;
                if (rank < 4)
                {
                    this.rankState.SetSelectedPage(rank.ToString());
                }
                else
                {
                    rankState.SetSelectedPage("hide");
                    UIUitls.Set(rankLabel, rank);
                }
                (this.leaderIcon as UIPlayerIcon).InitWithUserRole(userInfo);
                UIUitls.Set(this.userNameLabel, userInfo.userName);
                var officer = (int) userInfo.unionOfficer;
                (this.positionIcon as UIUnionPos).InitWithUnionPos( (int)userInfo.unionPos, officer, false);
                // rankType 0, 1 and 2 pick day, week and total points; any other value leaves
                // basisLabel as it was.
                if (rankType == 0)
                {
                    UIUitls.Set(this.basisLabel, userInfo.dayPoint);
                } else if (rankType == 1)
                {
                    UIUitls.Set(this.basisLabel, userInfo.weekPoint);
                } else if (rankType == 2)
                {
                    UIUitls.Set(this.basisLabel, userInfo.totalPoint);
                }
                // Set replaces the earlier listener, so a reused row opens the latest player's
                // info.
                this.leaderIcon.onClick.Set(() =>
                {
                    Params @params = new Params();
                    @params.Add("roleUid", userInfo.uid);
                    UIManager.Inst.OpenFull<RoleInfoView>(@params);
                });
            }
        }
    }
}
