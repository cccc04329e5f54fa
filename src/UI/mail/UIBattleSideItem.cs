/*
 * Lays out one battle report row with a left side and a right side. The attacker is always on the
 * left and the defender on the right. Which side is marked as mine depends on whoAmI: ATTACKER or
 * ATTACK_LEADER marks the left, DEFENDER or DEFEND_LEADER marks the right, and any other value
 * marks neither.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.mail
{
	public class UIBattleSideItem : GComponent
	{
		public UIBattleSideInfo rightSide;
		public GButton detailButton;
		public UIBattleSideInfo leftSide;
		public GImage line;
		public const string URL = "ui://8r791umb7wx83j";

		public static UIBattleSideItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIBattleSideItem).Namespace);
			return (UIBattleSideItem)UIPackage.CreateObject("mail", "BattleSideItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			rightSide = (UIBattleSideInfo)GetChildAt(2);
			detailButton = (GButton)GetChildAt(3);
			leftSide = (UIBattleSideInfo)GetChildAt(4);
			line = (GImage)GetChildAt(5);
		}

        public void InitPlayerData(nornera.proto.BattleReport report, MyBattleSide whoAmI, bool showLine)
        {
            // showLine controls only the divider. Both sides are filled with soldierBack false, so
            // their return groups stay hidden.
            line.visible = showLine;
            leftSide.InitPlayerData("left", report.attack, (whoAmI == MyBattleSide.ATTACKER || whoAmI == MyBattleSide.ATTACK_LEADER), false);
            rightSide.InitPlayerData("right", report.defence, (whoAmI == MyBattleSide.DEFENDER || whoAmI == MyBattleSide.DEFEND_LEADER), false);
        }

        /// <summary>
        /// In a barbarian fight the left side is always shown as mine with the soldier return
        /// section. The right side is built from monsters at the report's happen position.
        /// </summary>
        public void InitBarbarainData(nornera.proto.BattleReport report)
        {
            leftSide.InitPlayerData("left", report.attack, true, true);
            rightSide.InitBarbarainData("right", report.defence, report.happenXy, report.happenKingdom);
        }
	}
}
