/*
 * Fills one side of a battle report with data from a BSide: its soldier counts, wall figures and
 * either a player or a barbarian camp. ConstructFromXML first binds the controllers and children
 * by index. After that, InitPlayerData or InitBarbarainData sets the layout. Each sets the
 * green/red color and the left/right page, picks a battleState page and fills its own parts, then
 * calls CommonUI for the numbers both kinds share. Player sides take their soldier summary from
 * MailCommon, while barbarian sides build it here from the monster list and the config power
 * values. Click handlers are attached with Set on each call, so a reused component keeps only the
 * latest handlers.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.mail
{
	public class UIBattleSideInfo : GComponent
	{
		public Controller lrDirect;
		public Controller heroState;
		public Controller playerState;
		public Controller battleState;
		public Controller tagState;
		public Controller colorState;
		public Controller returnState;
		public GTextField powerLoseTxt;
		public GRichTextField positionTxt;
		public GTextField battleSideTxt;
		public GImage line;
		public GTextField armyLoseTxt;
		public GTextField totalSoldierTxt;
		public GTextField woundedSoldierTxt;
		public GTextField dieSoldierTxt;
		public GTextField surviveSoldierTxt;
		public GTextField userNameTxt;
		public GLabel playerIcon;
		public GLabel unionPos;
		public GTextField tagTxt;
		public GGroup tagGp;
		public GGroup nameGroup;
		public GLabel dragonIcon;
		public GTextField dragonLevel;
		public GGroup dragonGp;
		public UIHeroItem hero;
		public GLoader kingFlag;
		public GLabel barbarianIcon;
		public GTextField barbarianLevel;
		public GTextField mysideTip;
		public GTextField backNum;
		public GGroup backGp;
		public GTextField wallLoseTxt;
		public GTextField wallDurableTxt;
		public GTextField wallLeftHp;
		public Transition t0;
		public const string URL = "ui://8r791umbk4it1o";

		/// <summary>
		/// Registers a package with UIManager under this class's namespace string, then creates
		/// BattleSideInfo from the "mail" package. The cast relies on the package mapping that
		/// component to this class.
		/// </summary>
		public static UIBattleSideInfo CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIBattleSideInfo).Namespace);
			return (UIBattleSideInfo)UIPackage.CreateObject("mail", "BattleSideInfo");
		}

		/// <summary>
		/// The controller and child indices must match the order in the package layout. Some
		/// children are skipped, and inserting or moving one in the editor shifts the indices and
		/// breaks the casts.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			lrDirect = GetControllerAt(0);
			heroState = GetControllerAt(1);
			playerState = GetControllerAt(2);
			battleState = GetControllerAt(3);
			tagState = GetControllerAt(4);
			colorState = GetControllerAt(5);
			returnState = GetControllerAt(6);
			powerLoseTxt = (GTextField)GetChildAt(1);
			positionTxt = (GRichTextField)GetChildAt(2);
			battleSideTxt = (GTextField)GetChildAt(3);
			line = (GImage)GetChildAt(4);
			armyLoseTxt = (GTextField)GetChildAt(9);
			totalSoldierTxt = (GTextField)GetChildAt(16);
			woundedSoldierTxt = (GTextField)GetChildAt(17);
			dieSoldierTxt = (GTextField)GetChildAt(18);
			surviveSoldierTxt = (GTextField)GetChildAt(19);
			userNameTxt = (GTextField)GetChildAt(20);
			playerIcon = (GLabel)GetChildAt(22);
			unionPos = (GLabel)GetChildAt(23);
			tagTxt = (GTextField)GetChildAt(24);
			tagGp = (GGroup)GetChildAt(25);
			nameGroup = (GGroup)GetChildAt(26);
			dragonIcon = (GLabel)GetChildAt(30);
			dragonLevel = (GTextField)GetChildAt(31);
			dragonGp = (GGroup)GetChildAt(32);
			hero = (UIHeroItem)GetChildAt(33);
			kingFlag = (GLoader)GetChildAt(34);
			barbarianIcon = (GLabel)GetChildAt(36);
			barbarianLevel = (GTextField)GetChildAt(37);
			mysideTip = (GTextField)GetChildAt(39);
			backNum = (GTextField)GetChildAt(42);
			backGp = (GGroup)GetChildAt(43);
			wallLoseTxt = (GTextField)GetChildAt(44);
			wallDurableTxt = (GTextField)GetChildAt(50);
			wallLeftHp = (GTextField)GetChildAt(53);
			t0 = GetTransitionAt(0);
		}
        private void _setBattleSideText()
        {
            battleSideTxt.text = "fuck";
        }

        /// <summary>
        /// isMe true shows the tip and selects the "green" page; false hides it and selects "red".
        /// </summary>
        private void _setMySide(bool isMe)
        {
            mysideTip.visible = isMe;
            colorState.selectedPage = isMe ? "green" : "red";
        }

        /// <summary>
        /// Any value other than exactly "left", including null, selects the right page.
        /// </summary>
        private void _setDirect(string direct)
        {
            if (direct == "left")
            {
                lrDirect.selectedPage = "left";
            }
            else
            {
                lrDirect.selectedPage = "right";
            }
        }

        /// <summary>
        /// A barbarian side is never marked as mine. CommonUI is called with soldierBack true, so
        /// returnState lands on "true" and backGp is made visible, and then the last line hides
        /// backGp again.
        /// </summary>
        public void InitBarbarainData(string direct, nornera.proto.BSide side, int xy, string kingdom)
        {
            _setMySide(false);
            _setDirect(direct);
            battleState.SetSelectedPage("barbarian");

            (barbarianIcon as UIMapTypeIcon).InitWithMap(MAP_TYPE.BARBARIAN, null);
            // For example, barbarianLevel 5 gives "Lv.5 " followed by the localized barbarian
            // word.
            UIUitls.Set(barbarianLevel, GameUtils.FormatStr("Lv.{0} {1}", side.barbarianLevel, Locale.Text(LocaleKey.Common_barbarian)));
            UIUitls.Set(positionTxt, GameUtils.xy2StringKingdom(kingdom, xy));
            // Set replaces any earlier click handler. StopPropagation keeps the click from also
            // reaching parent objects. The closure captures xy and kingdom from this call.
            positionTxt.onClick.Set(context =>
            {
                context.StopPropagation();
                UICommon.Inst.GotoMap(xy, kingdom, false, false);
            });
            // Builds the summary from the monster list rather than from MailCommon, since monsters
            // have no player entries.
            var ss = GetMonsterSummary(side.monsters);
            CommonUI(side, ss, true);
            backGp.visible = false;
        }

        /// <summary>
        /// When side is null, only the color and direction are updated, and every other field keeps
        /// what it showed before.
        /// </summary>
        public void InitPlayerData(string direct, nornera.proto.BSide side, bool myside, bool soldierBack)
        {
            _setMySide(myside);
            _setDirect(direct);
            if (side != null)
            {
                battleState.SetSelectedPage("normal");
                InitHeroUI(side.hero);
                InitUserData(side.user);

                var ss = MailCommon.Inst.GetSoldierSummary(side.players, soldierBack);

                // The player icon shows only when the user exists, uid is above zero and leader is
                // non-empty. A missing user, a uid of zero or below, or an empty leader selects
                // "unknow".
                if (side.user != null && side.user.uid > 0)
                {
                    if (!string.IsNullOrEmpty(side.user.leader))
                    {
                        playerState.SetSelectedPage("know");
                        (playerIcon as UIPlayerIcon).InitWithLeader(side.user.leader);
                    }
                    else
                    {
                        playerState.SetSelectedPage("unknow");
                    }
                }
                else
                {
                    playerState.SetSelectedPage("unknow");
                }
                dragonGp.visible = side.dragon != null;
                if (side.dragon != null)
                {
                    // The dragon group is placed beside the hero, whose position is read after
                    // _setDirect has switched lrDirect. Example: with hero.x 100 and actualWidth
                    // 120, left gives x 24 and right gives x 248.
                    float x = direct.Equals("left") ? hero.x - 76 : hero.x + hero.actualWidth + 28;
                    dragonGp.x = x;
                    (dragonIcon as UIDragonIcon).InitWithGid(side.dragon.gid);
                    UIUitls.Set(dragonLevel, GameUtils.FormatStr("Lv.{0}", side.dragon.level));
                }

                CommonUI(side, ss, soldierBack);
            }
        }

        /// <summary>
        /// Writes the summary figures shared by player and barbarian sides. When side.wall is null
        /// the wall fields are not touched, so they keep their earlier text.
        /// </summary>
        private void CommonUI(nornera.proto.BSide side, SoldierSummary ss, bool soldierBack)
        {
            UIUitls.Set(powerLoseTxt, ss.powerLose);
            UIUitls.Set(totalSoldierTxt, GameUtils.FormatThousandNumber(ss.original));
            UIUitls.Set(woundedSoldierTxt, GameUtils.FormatThousandNumber(ss.wounded));
            // The dead count is derived: original 1000, survive 600 and wounded 150 give 250.
            UIUitls.Set(dieSoldierTxt, GameUtils.FormatThousandNumber(ss.original - ss.survive - ss.wounded));
            UIUitls.Set(surviveSoldierTxt, GameUtils.FormatThousandNumber(ss.survive));
            UIUitls.Set(armyLoseTxt, GameUtils.FormatThousandNumber(ss.armyLose));
            UIUitls.Set(backNum, GameUtils.FormatThousandNumber(ss.backNum));
            backGp.visible = soldierBack;
            // bool.ToString yields "True" or "False", so it is lowercased to match page names
            // "true" and "false".
            returnState.selectedPage = soldierBack.ToString().ToLower();
            if (side.wall != null)
            {
                // Remaining durability is original minus lost: originalHp 5000 and loseHp 1200
                // give 3800.
                UIUitls.Set(wallLeftHp, GameUtils.FormatThousandNumber(side.wall.originalHp - side.wall.loseHp));
                UIUitls.Set(wallLoseTxt, GameUtils.FormatThousandNumber(side.wall.loseHp));
                UIUitls.Set(wallDurableTxt, GameUtils.FormatThousandNumber(side.wall.originalHp));
            }
        }

        /// <summary>
        /// Sums the counts over all monsters, and wounded is always 0.
        /// </summary>
        private SoldierSummary GetMonsterSummary(System.Collections.Generic.List<nornera.proto.BMonster> monsterList)
        {
            var ss = new SoldierSummary();
            foreach (var monster in monsterList)
            {
                // Level is used as a 1-based index, so level 1 reads element 0. A missing mid,
                // level 0 or a level past the array throws before the null check is reached.
                var row = config.Config.Inst.WorldMonsterHashList[monster.mid].Array[monster.level - 1];
                // A null config row skips only the power loss, and the counts are still added.
                if (row != null)
                {
                    // Example: number 10, survive 4 and Power 50 add 300 to powerLose and 6 to
                    // armyLose.
                    ss.powerLose += row.Power * (monster.number - monster.survive);
                }
                ss.original += monster.number;
                ss.wounded = 0;
                ss.survive += monster.survive;
                ss.armyLose += (monster.number - monster.survive);
            }
            return ss;
        }

        /// <summary>
        /// With no hero, only the "noHero" page is set, and kingFlag keeps its previous visibility.
        /// </summary>
        private void InitHeroUI(nornera.proto.BHero h)
        {
            if (h != null)
            {
                heroState.SetSelectedPage("haveHero");
                hero.InitData(h, true);
                kingFlag.visible = h.isLeader;
            }
            else
            {
                heroState.SetSelectedPage("noHero");
            }
        }

        /// <summary>
        /// A null user leaves all name, tag, position and click handler fields unchanged.
        /// </summary>
        private void InitUserData(nornera.proto.BUser user)
        {
            if (user != null)
            {
                // The tag is compared with string.Empty exactly, so a null unionTag takes the tag
                // branch.
                if (user.unionTag == string.Empty)
                {
                    tagState.SetSelectedPage("noTag");
                    tagTxt.text = string.Empty;
                    (unionPos as UI.components.UIUnionPos).InitState();
                }
                else
                {
                    tagState.SetSelectedPage("tag");
                    UIUitls.Set(tagTxt, GameUtils.FormatStr("[{0}]", user.unionTag));
                    (unionPos as UI.components.UIUnionPos).InitWithUnionPos((int)user.unionPos, (int)user.unionOfficer, false);
                }
                UIUitls.Set(userNameTxt, user.name);
                // The length is read back from the displayed text. A 15-character name becomes its
                // first 12 characters plus "...".
                if (userNameTxt.text.Length > 12)
                {
                    UIUitls.Set(userNameTxt, userNameTxt.text.Substring(0, 12) + "...");
                }
                // The group bounds are recomputed after the text changes, so the width used for
                // centering below matches the new name and tag.
                tagGp.EnsureBoundsCorrect();
                nameGroup.EnsureBoundsCorrect();
                // Centers the name group on the line. Example: line.x 200 and width 400 give a
                // center of 400, so a group 180 wide gets x 310.
                nameGroup.x = line.x + line.width * 0.5f - nameGroup.width * 0.5f;
                UIUitls.Set(positionTxt, GameUtils.xy2StringKingdom(user.kingdom, user.xy));
                positionTxt.onClick.Set(context =>
                {
                    context.StopPropagation();
                    UICommon.Inst.GotoMap(user.xy, user.kingdom, false, false);
                });
                // Opens the role view for user.uid even when the "unknow" page is shown.
                playerIcon.onClick.Set(context =>
                {
                    context.StopPropagation();
                    Params param = new Params().Add("roleUid", user.uid);
                    GameSystem.Inst.GetManager<manager.UIManager>().OpenFull<UI.role.RoleInfoView>(param);
                });
            }
        }
	}
}
