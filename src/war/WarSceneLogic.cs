/*
 * Replays battles whose outcome is already decided as an animated scene. Awake builds lookup
 * tables, Start picks the map, and InitWithRound spawns heroes, dragons, unit groups, a wall or
 * monsters for the current round. FixedUpdate then waits until every group, dragon and standing
 * wall reports its turn done before it advances currentTurn and replays the next BattleTurn, while
 * Update drags the camera and heroes along with the front line. When the turns run out, RoundOver
 * picks the winner and either NextRound restarts setup for the next entry in warParams.BattleDatas
 * or GameOver hands off to the result UI. The static warParams must be filled by a WarParams Init
 * method before the scene starts.
 */
using nornera.proto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using manager;
using data;
using System;
using config;
using FairyGUI;
using UI.main;
using UI.world;

namespace war
{
    /// <summary>
    /// Scene controller shared by the unit, wall, dragon and projectile components: they receive it
    /// through their Init or Send calls and call back into it, for example to spawn or return
    /// projectiles or to ask for a group's next target. Per-round state (battleData, currentTurn,
    /// the data dictionaries, hero and dragon references) is rebuilt by InitWithRound, while the
    /// group arrays, side roots and lookup tables live for the whole scene.
    /// </summary>
    public class WarSceneLogic : MonoBehaviour
    {
        private const float TURN_SECONDS_LIMIT = 0;
        /// <summary>
        /// Distance the camera sits ahead of the leading living infantry or cavalry group on the z
        /// axis; RoundOver also subtracts it from the camera z to give winners the z to march to.
        /// </summary>
        private const float CAMERA_Z_OFFSET = 60;
        /// <summary>
        /// Camera offsets used when no melee group is left to follow: the M pair applies to a
        /// living master group and the S pair to a living siege group, and each _W value is chosen
        /// while a wall is still standing and in the way.
        /// </summary>
        private const float CAMERA_Z_OFFSET_M = 35;
        private const float CAMERA_Z_OFFSET_M_W = 20;
        private const float CAMERA_Z_OFFSET_S = 20;
        private const float CAMERA_Z_OFFSET_S_W = 5;
        /// <summary>
        /// Z distance each side root is shifted when a round starts, pushing the two armies apart;
        /// NextRound shifts the roots back by the same amount so repeated rounds do not drift.
        /// </summary>
        private const float MOVE_BEFORE_START = 25f;
        /// <summary>
        /// Shared speed, in world units per second, for the camera's z catch-up and for the heroes
        /// that trail it in CheckMoveCamera.
        /// </summary>
        private const float CAMERA_SPEED = 15;
        /// <summary>
        /// Absolute z passed to each DragonAction; the sign is mirrored between the two sides in
        /// _createDragon.
        /// </summary>
        private const float DRAGON_Z = 150;

        private Vector3 cameraVelocity = Vector3.zero;
        /// <summary>
        /// Root objects of the two armies, found by name in Awake. Their children named like
        /// "infantry1", "master2", "siege3" and "hero" are the parents that units are placed under,
        /// so those names must exist in the scene.
        /// </summary>
        private GameObject self;
        private GameObject enemy;
		/// <summary>
		/// Parent of the spawned projectile objects; RoundOver deactivates all of its children so
		/// no projectile keeps flying after the round ends.
		/// </summary>
		public GameObject projectors;
        private GameObject selfHero;
        private GameObject enemyHero;

        /// <summary>
        /// Unit groups of each side. Each group carries a teamId and an stype ("infantry",
        /// "cavalry", "master", "siege") that the turn logic matches against BattleTurnTeam
        /// entries, and both arrays are iterated in every FixedUpdate.
        /// </summary>
        public GroupAction[] selfSet;
        public GroupAction[] enemySet;
        public WarSoundControl soundControl;
        public WallAction wallAction;

        /// <summary>
        /// IsRun is true only while isStart is set and isOver is clear; Pause and Resume toggle
        /// isStart, RoundOver sets isOver and NextRound clears it again.
        /// </summary>
        private bool isOver = false;
        private bool isStart = false;

        /// <summary>
        /// Per unit type ("infantry", "cavalry", "master", "siege"): fallback prefab name, how many
        /// figures a formation may hold, and the range, beRange and speed values handed to
        /// SoldierAction.Init.
        /// </summary>
        private Dictionary<string, TypeLocalConfig> typeLocalConfigDict;
        private Dictionary<string, ShadowConfig> shadowConfigDict;
        /// <summary>
        /// Same layout as typeLocalConfigDict but keyed by monster prefab name from PrefabConf, so
        /// a monster's formation size and prefab lookup both go through its prefab name rather than
        /// its type.
        /// </summary>
        private Dictionary<string, TypeLocalConfig> monsterLocalConfigDict;
        /// <summary>
        /// Projectile pools keyed by the shooter's prefab name; CreateProjector routes siege units
        /// to the siege pools and every other unit type to projectorPoolDict, and a shooter whose
        /// prefab has no pool fires nothing.
        /// </summary>
        private Dictionary<string, SiegeProjectorPool> siegeProjectorPoolDict;
        private Dictionary<string, ProjectorPool> projectorPoolDict;
        /// <summary>
        /// Public per-prefab local offsets for siege weapons, keyed by the same prefab names as
        /// siegeProjectorPoolDict.
        /// </summary>
        public Dictionary<string, Vector3> siegeProjectorPosDict;
        /// <summary>
        /// Map name to scene number for challenge battles; _createMap keeps a looked-up number only
        /// when it is 1 or 2, and anything else falls back to the timestamp choice.
        /// </summary>
        private Dictionary<string, int> chanllengeMapDict;

        /// <summary>
        /// Immutable bundle of per-type placement and movement values; a struct so dictionary
        /// lookups hand out copies.
        /// </summary>
        private struct TypeLocalConfig
        {
            public TypeLocalConfig(string defaultName, int gridNum, float range, float beRange, float speed)
            {
                DefaultName = defaultName;
                GridNum = gridNum;
                Range = range;
                BeRange = beRange;
                Speed = speed;
            }

            public string DefaultName { get; private set; }
            public int GridNum { get; private set; }
            public float Range { get; private set; }
            public float BeRange { get; private set; }
            public float Speed { get; private set; }
        }

        /// <summary>
        /// Scale and offset for the flat shadow object under a unit: the Vector2 x and y are
        /// applied to the shadow's local x and z, with y fixed at 1 for scale and 0.01 for
        /// position.
        /// </summary>
        private struct ShadowConfig
        {
            public ShadowConfig(Vector2 scale, Vector2 position)
            {
                Scale = scale;
                Position = position;
            }
            public Vector2 Scale { get; private set; }
            public Vector2 Position { get; private set; }
        }

		/// <summary>
		/// Builds every lookup table and finds the scene roots. Unity runs Awake before Start, so
		/// chanllengeMapDict and the other tables are ready when Start calls _createMap.
		/// </summary>
		void Awake(){
			typeLocalConfigDict = new Dictionary<string, TypeLocalConfig>(){
				{ "infantry", new TypeLocalConfig("Swordman", 9, 2f, 2f, 10f) },
				{ "cavalry", new TypeLocalConfig("CompanionCavalry", 9, 4f, 4f, 15f) },
				{ "master", new TypeLocalConfig("Sorcerer", 6, 25f, 2f, 15f) },
				{ "siege", new TypeLocalConfig("Ballista", 1, 40f, 5f, 15f) },
			};
			monsterLocalConfigDict = new Dictionary<string, TypeLocalConfig>(){
				{ "BlackWidow", new TypeLocalConfig("CompanionCavalry", 5, 3f, 4f, 15f) },
				{ "BuriedSnake", new TypeLocalConfig("Sorcerer", 4, 25f, 4f, 15f) },
				{ "Cyclops", new TypeLocalConfig("Swordman", 5, 3f, 3f, 10f) },
				{ "Ghost", new TypeLocalConfig("Sorcerer", 6, 25f, 3f, 15f) },
				{ "GoblinRider", new TypeLocalConfig("CompanionCavalry", 9, 4f, 4f, 15f) },
				{ "GoblinSpearmen", new TypeLocalConfig("Sorcerer", 6, 25f, 2f, 15f) },
				{ "Orc", new TypeLocalConfig("Swordman", 9, 4f, 4f, 10f) },
				{ "Treebread", new TypeLocalConfig("Swordman", 5, 4f, 4f, 10f) },
			};
			shadowConfigDict = new Dictionary<string, ShadowConfig>(){
				{ "Swordman", new ShadowConfig(new Vector2(0.04f, 0.04f), new Vector2(0.01f, -0.02f)) },
				{ "CompanionCavalry", new ShadowConfig(new Vector2(0.04f, 0.09f), new Vector2(0.02f, -0.08f)) },
				{ "Sorcerer", new ShadowConfig(new Vector2(0.04f, 0.04f), new Vector2(0.01f, -0.02f)) },
				{ "Ballista", new ShadowConfig(new Vector2(0.08f, 0.09f), new Vector2(0.01f, 0.06f)) },

				{ "Gladiator", new ShadowConfig(new Vector2(0.05f, 0.05f), new Vector2(0.01f, -0.02f)) },
				{ "GoldenCavalry", new ShadowConfig(new Vector2(0.05f, 0.08f), new Vector2(0.01f, -0.06f)) },
				{ "Mage", new ShadowConfig(new Vector2(0.04f, 0.04f), new Vector2(0.01f, 0.04f)) },
				{ "AdvBallista", new ShadowConfig(new Vector2(0.08f, 0.09f), new Vector2(0.01f, 0.06f)) },
				{ "BarbaricGiant", new ShadowConfig(new Vector2(0.07f, 0.1f), new Vector2(0.01f, -0.02f)) },
				{ "GryphonRider", new ShadowConfig(new Vector2(0.09f, 0.08f), new Vector2(0.01f, 0.13f)) },
				{ "Diviner", new ShadowConfig(new Vector2(0.04f, 0.05f), new Vector2(0.01f, 0.04f)) },
				{ "Cannon", new ShadowConfig(new Vector2(0.07f, 0.1f), new Vector2(0.01f, -0.17f)) },
				{ "ArmorGiant", new ShadowConfig(new Vector2(0.07f, 0.1f), new Vector2(0.01f, -0.08f)) },
				{ "RoyalRider", new ShadowConfig(new Vector2(0.09f, 0.1f), new Vector2(0.01f, -0.01f)) },
				{ "AdvDiviner", new ShadowConfig(new Vector2(0.04f, 0.05f), new Vector2(0.01f, 0.04f)) },
				{ "AdvCannon", new ShadowConfig(new Vector2(0.07f, 0.1f), new Vector2(0.01f, -0.17f)) },
				{ "TwoHeader", new ShadowConfig(new Vector2(0.12f, 0.09f), new Vector2(-0.04f, 0.1f)) },
				{ "DragonRider", new ShadowConfig(new Vector2(0.15f, 0.2f), new Vector2(0.01f, 0.03f)) },
				{ "Summoner", new ShadowConfig(new Vector2(0.04f, 0.04f), new Vector2(0.01f, -0.02f)) },
				{ "Catapult", new ShadowConfig(new Vector2(0.09f, 0.14f), new Vector2(0.01f, 0.05f)) },
                { "BuriedSnake", new ShadowConfig(new Vector2(0.03f, 0.09f), new Vector2(0.01f, -0.01f)) },
                { "Treebread", new ShadowConfig(new Vector2(0.08f, 0.08f), new Vector2(0.01f, -0.02f)) },

			};
			projectorPoolDict = new Dictionary<string, ProjectorPool>(){
				{ "Sorcerer",new ProjectorPool(40, "Prefabs/Soldiers/Projectors/dandao_huo") },
				{ "Mage",new ProjectorPool(40, "Prefabs/Soldiers/Projectors/dandao_huo") },
				{ "Diviner",new ProjectorPool(40, "Prefabs/Soldiers/Projectors/dandao_bing") },
				{ "AdvDiviner",new ProjectorPool(40, "Prefabs/Soldiers/Projectors/dandao_bing") },
				{ "Summoner",new ProjectorPool(40, "Prefabs/Soldiers/Projectors/dandao_zi") },
                {"GoblinSpearmen", new ProjectorPool(40, "Prefabs/Monsters/Projectors/spear") },
                { "Ghost",new ProjectorPool(40, "Prefabs/Monsters/Projectors/ghost") },
                { "BuriedSnake",new ProjectorPool(40, "Prefabs/Monsters/Projectors/snake") },

			};
			siegeProjectorPoolDict = new Dictionary<string, SiegeProjectorPool>(){
				{ "Ballista", new SiegeProjectorPool(6, "Prefabs/Soldiers/Projectors/jian1") },
				{ "AdvBallista", new SiegeProjectorPool(6, "Prefabs/Soldiers/Projectors/jian2") },
				{ "Cannon", new SiegeProjectorPool(6, "Prefabs/Soldiers/Projectors/paodan") },
				{ "AdvCannon", new SiegeProjectorPool(6, "Prefabs/Soldiers/Projectors/paodan") },
				{ "Catapult", new SiegeProjectorPool(6, "Prefabs/Soldiers/Projectors/shitou") },
			};
            // Lookup results of 3, 4 or 5 are later replaced in _createMap, because only scene
            // numbers 1 and 2 are kept there.
            chanllengeMapDict = new Dictionary<string, int>()
            {
                { "tuitu01", 2 },
                { "tuitu02", 3 },
                { "tuitu03", 4 },
                { "tuitu04", 1 },
                { "tuitu05", 5 },
                { "tuitu06", 3 },
                { "tuitu07", 1 },
                { "tuitu08", 2 },
                { "tuitu09", 5 },
                { "tuitu10", 4 },
                { "tuitu11", 2 },
                { "tuitu12", 4 },
            };
			siegeProjectorPosDict = new Dictionary<string, Vector3>(){
				{ "Ballista",new Vector3(0,0.38f,0.24f)},
				{ "AdvBallista",new Vector3(0,0.38f,0.24f)},
				{ "Cannon",new Vector3(0,0.38f,0.15f)},
				{ "AdvCannon",new Vector3(0,0.38f,0.15f)},
				{ "Catapult",new Vector3(0,0.84f,0.2f)},
			};

			// GameObject.Find returns only active objects, so the "self", "enemy" and "projectors"
			// objects must be active in the scene when Awake runs.
			self = GameObject.Find("self");
			enemy = GameObject.Find("enemy");
			projectors = GameObject.Find("projectors");
		}

        /// <summary>
        /// Hand-off object that a caller fills before the war scene loads; Start and InitWithRound
        /// read it through the static warParams field. Each Init method sets only its own
        /// properties, so whatever it skips keeps the value already held by the instance.
        /// </summary>
        public class WarParams
        {
            /// <summary>
            /// When true, OnDestroy drops the static warParams, so the next war scene needs a
            /// freshly built WarParams.
            /// </summary>
            public bool clearOnDestroy = true;

            public List<RoundBattleResultData> BattleDatas { get; private set; }
            public int SelfUid { get; private set; }
            public string ChallengeStage { get; private set; }
            public WarType WarType { get; private set; }
            public int MonsterLevel { get; private set; }

            /// <summary>
            /// Barbarian battles leave SelfUid at its current value; on a new instance that is 0,
            /// which Start replaces with the logged-in user's uid.
            /// </summary>
            public void InitBabarian(List<RoundBattleResultData> battleDatas)
            {
                this.BattleDatas = battleDatas;
                this.WarType = WarType.BABARIAN;
            }
            public void InitNormal(List<RoundBattleResultData> battleDatas, int selfUid = 0)
            {
                this.BattleDatas = battleDatas;
                this.SelfUid = selfUid;
                this.WarType = WarType.NORMAL;
            }
            /// <summary>
            /// Scales the first round's first defending monster so its losses are multiplied by
            /// huntBoost (capped at its original count), then rewrites the per-turn survive values
            /// of defenceTurnTeams[0] so each turn's loss grows by the same ratio. Nothing changes
            /// when huntBoost is 1 or less, when there are no rounds, or when the monster starts
            /// with no survivors.
            /// </summary>
            public void InitHunt(List<RoundBattleResultData> battleDatas, int huntBoost, int monsterLevel)
            {
                this.BattleDatas = battleDatas;
                this.MonsterLevel = monsterLevel;
                this.WarType = WarType.HUNT;
                if (huntBoost > 1 && battleDatas.Count > 0)
                {
                    RoundBattleResultData battleData = battleDatas[0];
                    if (battleData.defenceSide.soldiers.Count > 0 && battleData.defenceSide.soldiers[0].survive > 0)
                    {
                        BattleSoldier monster = battleData.defenceSide.soldiers[0];
                        // Example: original 1000 and survive 800 give deadLimit 200; with
                        // huntBoost 3 that is 600 dead, so survive becomes 400 and rate is 600 /
                        // 200 = 3. With deadLimit 0 the rate is left at 1.
                        int deadLimit = monster.original - monster.survive;
                        int deadMonsterNumberRaw = deadLimit * huntBoost;
                        int deadMonsterNumber = Mathf.Min(deadMonsterNumberRaw, monster.original);
                        monster.survive = monster.original - deadMonsterNumber;
                        float rate = deadLimit > 0 ? (deadMonsterNumber *1f) / deadLimit : 1f;
                        int lastResult = monster.original;
                        int lastRawResult = monster.original;

                        int num = 0;
                        // Continuing the example with turn survive values 900 then 800: turn 0
                        // loses 100 and is rewritten to 1000 - 3 * 100 = 700, turn 1 loses 100 and
                        // becomes 700 - 300 = 400. The loop stops at the first turn with no
                        // defence teams.
                        for (int i = 0; i < battleData.battleTurns.Count; ++i)
                        {
                            BattleTurn battleTurn = battleData.battleTurns[i];
                            if (battleTurn.defenceTurnTeams.Count == 0)
                                break;
                            BattleTurnTeam btt = battleTurn.defenceTurnTeams[0];

                            int result = lastResult - btt.survive;
                            lastResult = btt.survive;
                            btt.survive = Mathf.RoundToInt(lastRawResult - rate * result);
                            lastRawResult = btt.survive;
                            num++;
                            // The last turn is pinned to the scaled monster.survive so rounding
                            // across turns cannot leave the final value off from the total; this
                            // only happens when the loop reaches the last turn without breaking.
                            if (num == battleData.battleTurns.Count)
                            {
                                btt.survive = monster.survive;
                            }
                        }
                    }
                }
            }
            public void InitChallenge(List<RoundBattleResultData> battleDatas, string challengeStage)
            {
                this.BattleDatas = battleDatas;
                this.ChallengeStage = challengeStage;
                SelfUid = 0;
                this.WarType = WarType.CHALLENGE;
            }
        }

        /// <summary>
        /// Chooses how InitWithRound builds the defending side and how isMyAttack and the round
        /// result are decided.
        /// </summary>
        public enum WarType
        {
            NORMAL = 0,
            HUNT = 1,
            BABARIAN = 2,
            CHALLENGE = 3,
        }

        /// <summary>
        /// Fills warParams with one hand-built round: three attacking and three defending soldier
        /// entries, a wall, and three turns in which the attacker's siege, master and infantry
        /// teams hit the wall before the wall falls (survive 0 in turn 1). The same round object is
        /// added twice, so two rounds are played, and InitNormal with no uid makes the logged-in
        /// user the attacker because the attack side holds that uid.
        /// </summary>
        public static void Test() {
            RoundBattleResultData data = new RoundBattleResultData();

            data.warResult = true;
            data.timestamp = 120001;
            data.hasWall = true;
            data.caughtHero = false;

            BattleResultSide side = new BattleResultSide();
            data.attackSide = side;
            side.uids.Add(Data.Inst.User.uid);
            side.hid = "40000022";
            side.heroStar = 1;
            side.heroLevel = 1;
            side.heroQuality = BattleResultSide.HeroQuality.QUALITY_BLUE;
            side.soldiers.Add(new BattleSoldier());
            side.soldiers[0].configId = "13000008";
            side.soldiers[0].original = 90;
            side.soldiers[0].survive = 90;
            side.soldiers.Add(new BattleSoldier());
            side.soldiers[1].configId = "13000003";
            side.soldiers[1].original = 90;
            side.soldiers[1].survive = 90;
            side.soldiers.Add(new BattleSoldier());
            side.soldiers[2].configId = "13000002";
            side.soldiers[2].original = 90;
            side.soldiers[2].survive = 90;
            side = new BattleResultSide();
            data.defenceSide = side;
            side.hid = "40000022";
            side.heroStar = 1;
            side.heroLevel = 1;
            side.heroQuality = BattleResultSide.HeroQuality.QUALITY_BLUE;
            side.soldiers.Add(new BattleSoldier());
            side.soldiers[0].configId = "13000002";
            side.soldiers[0].original = 81;
            side.soldiers[0].survive = 81;
            side.soldiers.Add(new BattleSoldier());
            side.soldiers[1].configId = "13000020";
            side.soldiers[1].original = 81;
            side.soldiers[1].survive = 81;
            side.soldiers.Add(new BattleSoldier());
            side.soldiers[2].configId = "13000003";
            side.soldiers[2].original = 81;
            side.soldiers[2].survive = 81;
            data.battleTurns.Add(new BattleTurn());
            data.battleTurns.Add(new BattleTurn());
            data.battleTurns.Add(new BattleTurn());
            BattleTurn turn = data.battleTurns[0];
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams[0].teamId = BattleTeamId.TEAM_SIEGE_1;
            turn.attackTurnTeams[0].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[0].survive = 25;
            turn.attackTurnTeams[1].teamId = BattleTeamId.TEAM_SIEGE_2;
            turn.attackTurnTeams[1].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[1].survive = 25;
            turn.attackTurnTeams[2].teamId = BattleTeamId.TEAM_SIEGE_3;
            turn.attackTurnTeams[2].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[2].survive = 25;
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams[3].teamId = BattleTeamId.TEAM_MASTER_1;
            turn.attackTurnTeams[3].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[3].survive = 25;
            turn.attackTurnTeams[4].teamId = BattleTeamId.TEAM_MASTER_2;
            turn.attackTurnTeams[4].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[4].survive = 25;
            turn.attackTurnTeams[5].teamId = BattleTeamId.TEAM_MASTER_3;
            turn.attackTurnTeams[5].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[5].survive = 25;
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams[6].teamId = BattleTeamId.TEAM_INFANTRY_1;
            turn.attackTurnTeams[6].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[6].survive = 25;
            turn.attackTurnTeams[7].teamId = BattleTeamId.TEAM_INFANTRY_2;
            turn.attackTurnTeams[7].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[7].survive = 25;
            turn.attackTurnTeams[8].teamId = BattleTeamId.TEAM_INFANTRY_3;
            turn.attackTurnTeams[8].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[8].survive = 25;

            turn = data.battleTurns[1];
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams[0].teamId = BattleTeamId.TEAM_SIEGE_1;
            turn.attackTurnTeams[0].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[0].survive = 20;
            turn.attackTurnTeams[1].teamId = BattleTeamId.TEAM_SIEGE_2;
            turn.attackTurnTeams[1].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[1].survive = 20;
            turn.attackTurnTeams[2].teamId = BattleTeamId.TEAM_SIEGE_3;
            turn.attackTurnTeams[2].targetTeamId = BattleTeamId.TEAM_WALL;
            turn.attackTurnTeams[2].survive = 20;

            turn = data.battleTurns[2];
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams.Add(new BattleTurnTeam());
            turn.attackTurnTeams[0].teamId = BattleTeamId.TEAM_SIEGE_1;
            turn.attackTurnTeams[0].targetTeamId = BattleTeamId.TEAM_INFANTRY_1;
            turn.attackTurnTeams[0].survive = 15;
            turn.attackTurnTeams[1].teamId = BattleTeamId.TEAM_SIEGE_2;
            turn.attackTurnTeams[1].targetTeamId = BattleTeamId.TEAM_INFANTRY_2;
            turn.attackTurnTeams[1].survive = 15;
            turn.attackTurnTeams[2].teamId = BattleTeamId.TEAM_SIEGE_3;
            turn.attackTurnTeams[2].targetTeamId = BattleTeamId.TEAM_INFANTRY_3;
            turn.attackTurnTeams[2].survive = 15;

            turn = data.battleTurns[0];
            turn.wallTeam = new WallTurnTeam();
            turn.defenceTurnTeams.Add(new BattleTurnTeam());
            turn.defenceTurnTeams.Add(new BattleTurnTeam());
            turn.defenceTurnTeams.Add(new BattleTurnTeam());
            turn.defenceTurnTeams[0].teamId = BattleTeamId.TEAM_SIEGE_1;
            turn.defenceTurnTeams[0].targetTeamId = BattleTeamId.TEAM_SIEGE_1;
            turn.defenceTurnTeams[0].survive = 27;
            turn.defenceTurnTeams[1].teamId = BattleTeamId.TEAM_SIEGE_2;
            turn.defenceTurnTeams[1].targetTeamId = BattleTeamId.TEAM_SIEGE_2;
            turn.defenceTurnTeams[1].survive = 27;
            turn.defenceTurnTeams[2].teamId = BattleTeamId.TEAM_SIEGE_3;
            turn.defenceTurnTeams[2].targetTeamId = BattleTeamId.TEAM_SIEGE_3;
            turn.defenceTurnTeams[2].survive = 27;

            turn = data.battleTurns[1];
            turn.wallTeam = new WallTurnTeam();
            turn.wallTeam.targetTeamIds.Add(BattleTeamId.TEAM_INFANTRY_1);
            turn.wallTeam.targetTeamIds.Add(BattleTeamId.TEAM_INFANTRY_2);
            turn.wallTeam.targetTeamIds.Add(BattleTeamId.TEAM_INFANTRY_3);
            turn.wallTeam.survive = 0;
            turn.defenceTurnTeams.Add(new BattleTurnTeam());
            turn.defenceTurnTeams.Add(new BattleTurnTeam());
            turn.defenceTurnTeams.Add(new BattleTurnTeam());
            turn.defenceTurnTeams[0].teamId = BattleTeamId.TEAM_SIEGE_1;
            turn.defenceTurnTeams[0].targetTeamId = BattleTeamId.TEAM_SIEGE_1;
            turn.defenceTurnTeams[0].survive = 27;
            turn.defenceTurnTeams[1].teamId = BattleTeamId.TEAM_SIEGE_2;
            turn.defenceTurnTeams[1].targetTeamId = BattleTeamId.TEAM_SIEGE_2;
            turn.defenceTurnTeams[1].survive = 27;
            turn.defenceTurnTeams[2].teamId = BattleTeamId.TEAM_SIEGE_3;
            turn.defenceTurnTeams[2].targetTeamId = BattleTeamId.TEAM_SIEGE_3;
            turn.defenceTurnTeams[2].survive = 27;

            turn = data.battleTurns[2];
            turn.defenceTurnTeams.Add(new BattleTurnTeam());
            turn.defenceTurnTeams.Add(new BattleTurnTeam());
            turn.defenceTurnTeams.Add(new BattleTurnTeam());
            turn.defenceTurnTeams[0].teamId = BattleTeamId.TEAM_SIEGE_1;
            turn.defenceTurnTeams[0].targetTeamId = BattleTeamId.TEAM_SIEGE_1;
            turn.defenceTurnTeams[0].survive = 27;
            turn.defenceTurnTeams[1].teamId = BattleTeamId.TEAM_SIEGE_2;
            turn.defenceTurnTeams[1].targetTeamId = BattleTeamId.TEAM_SIEGE_2;
            turn.defenceTurnTeams[1].survive = 27;
            turn.defenceTurnTeams[2].teamId = BattleTeamId.TEAM_SIEGE_3;
            turn.defenceTurnTeams[2].targetTeamId = BattleTeamId.TEAM_SIEGE_3;
            turn.defenceTurnTeams[2].survive = 27;

            List<RoundBattleResultData> list = new List<RoundBattleResultData>();
            list.Add(data);
            list.Add(data);

            warParams = new WarParams();
            warParams.InitNormal(list);
        }

        /// <summary>
        /// Static so it survives the scene load; it must be set before Start runs, which reads it
        /// without a null check.
        /// </summary>
        public static WarParams warParams;
        private RoundBattleResultData battleData;

        private int selfUid;
        private Dictionary<string, MilitaryData> selfDataDict;
        private Dictionary<string, MilitaryData> enemyDataDict;

        /// <summary>
        /// Seconds since the current round's setup, counted in Update even while paused; RoundOver
        /// logs it.
        /// </summary>
        private float timeLast;
        /// <summary>
        /// True when the local player is the attacker. It decides which array plays attack or
        /// defence each turn, which side gets the wall and which way the armies and camera are
        /// offset.
        /// </summary>
        private bool isMyAttack = false;
        private int currentRound = 0;
        public int currentTurn = 0;

        private GameObject mapPrefab;
        private DragonAction selfDragonAction;
        private DragonAction enemyDragonAction;
        private GameObject monsterBlood;

        private Sequence sequence1;
        private Sequence sequence2;

        /// <summary>
        /// Set when a turn's actions have been dispatched; FixedUpdate polls _checkTurnOver only
        /// while it is true and clears it once the turn is done, so a turn is ended only once.
        /// </summary>
        private bool startTurnAction;
        /// <summary>
        /// Size of a floating health bar in the units returned by GroupAction.GetWarBloodPos, used
        /// for the overlap test in _adjustBlueRedBlood.
        /// </summary>
        private const float BLOOD_H = 12;
        private const float BLOOD_W = 85;
        private float turnTime;

        /// <summary>
        /// Z the camera is easing toward; CheckMoveCamera changes it only when a new estimate
        /// differs by more than 10.
        /// </summary>
        private float cameraTargetZ;

        /// <summary>
        /// A zero SelfUid means the logged-in user's uid. The map is built only while currentRound
        /// is still 0, so later rounds reuse the same map.
        /// </summary>
        void Start()
        {
            selfUid = warParams.SelfUid;
            if (selfUid == 0)
            {
                selfUid = Data.Inst.User.uid;
            }
            if (currentRound == 0)
            {
                _createMap();
            }
            StartCoroutine(_initLater());
        }

        /// <summary>
        /// Waits one frame end so the scene is drawn before the loading screen closes;
        /// InitWithRound is passed as the close callback, so setup only starts after the loading
        /// screen is gone.
        /// </summary>
        private IEnumerator _initLater()
        {
            yield return new WaitForEndOfFrame();
            UI.components.UILightScreenLoad.Inst.Close(InitWithRound);
        }

        /// <summary>
        /// Sets up one round from warParams.BattleDatas[currentRound]: fresh per-type totals for
        /// both sides, units and heroes spawned, the wall placed and the armies slid into position.
        /// Does nothing when there is no entry for currentRound. The turn loop itself starts one
        /// second later from _moveCameraOnStart.
        /// </summary>
        private void InitWithRound()
        {
            selfDataDict = new Dictionary<string, MilitaryData>(){
                { "siege",new MilitaryData()},
                { "master",new MilitaryData()},
                { "cavalry",new MilitaryData()},
                { "infantry",new MilitaryData()}
            };
            enemyDataDict = new Dictionary<string, MilitaryData>(){
                { "siege",new MilitaryData()},
                { "master",new MilitaryData()},
                { "cavalry",new MilitaryData()},
                { "infantry",new MilitaryData()}
            };
            isStart = false;
            timeLast = 0;

            if (warParams.BattleDatas != null && warParams.BattleDatas.Count > currentRound)
            {
                battleData = warParams.BattleDatas[currentRound];
                currentTurn = 0;
                // In normal battles the player attacks unless their uid is listed among the
                // defenders; hunts, barbarian and challenge battles always treat the player as the
                // attacker.
                if (warParams.WarType == WarType.NORMAL)
                {
                    this.isMyAttack = !battleData.defenceSide.uids.Contains(selfUid);
                }
                else {
                    this.isMyAttack = true;
                }

                // Hunts and barbarian battles always put the attack side on the self root and
                // build the defenders from monster configs. Other types place each side by
                // isMyAttack, so the local player's army is always on the self root.
                if (warParams.WarType == WarType.HUNT)
                {
                    CreateSoldiers(battleData.attackSide, false);
                    CreateMonster(battleData.defenceSide);
                }
                else if (warParams.WarType == WarType.BABARIAN)
                {
                    CreateSoldiers(battleData.attackSide, false);
                    CreateBabarian(battleData.defenceSide);
                }
                else
                {
                    CreateSoldiers(battleData.attackSide, !isMyAttack);
                    CreateSoldiers(battleData.defenceSide, isMyAttack);
                }

                // With a wall, the side that owns it (the defender) is placed at once while the
                // other side walks 25 units back over two seconds; without a wall both sides walk
                // apart. Either way enemy ends 25 further along +z and self 25 further along -z,
                // which NextRound undoes.
                if (battleData.hasWall)
                {
                    CreateWall();

                    if (isMyAttack)
                    {
                        enemy.transform.position += new Vector3(0, 0, MOVE_BEFORE_START);
                        self.transform.DOMoveZ(self.transform.position.z - MOVE_BEFORE_START, 2f);
                    }
                    else
                    {
                        enemy.transform.DOMoveZ(enemy.transform.position.z + MOVE_BEFORE_START, 2f);
                        self.transform.position -= new Vector3(0, 0, MOVE_BEFORE_START);
                    }
                    // Passing isMyAttack as isEnemy lifts the defending side's masters onto the
                    // wall and moves its siege behind it.
                    MoveMasterOnWall(isMyAttack);
                }
                else
                {
                    enemy.transform.DOMoveZ(enemy.transform.position.z + MOVE_BEFORE_START, 2f);
                    self.transform.DOMoveZ(self.transform.position.z - MOVE_BEFORE_START, 2f);
                }

                soundControl.PlayRunAudio();

                // CompleteAddMember runs after all creation calls so every group has received its
                // members before the turns start.
                for (int i = 0; i < selfSet.Length; ++i)
                {
                    selfSet[i].CompleteAddMember();
                }
                for (int i = 0; i < enemySet.Length; ++i)
                {
                    enemySet[i].CompleteAddMember();
                }
                StartCoroutine(_moveCameraOnStart());

                // The UI receives the same selfDataDict and enemyDataDict that the creation
                // methods filled, so their showNum and numberRate values must already be set here.
                manager.UIManager.Inst.WarMainView.InitData(isMyAttack, selfDataDict, enemyDataDict, currentRound,
                    warParams.MonsterLevel,
                    warParams.WarType == WarType.CHALLENGE);
                // The round announcement sound plays only when the battle has more than one round.
                if (warParams.BattleDatas.Count > 1)
                {
                    soundControl.PlayRound();
                }
            }
        }

        /// <summary>
        /// After a one-second pause the camera tweens to its fighting view and the first turn is
        /// dispatched; isStart is set last, so FixedUpdate begins polling only after the first
        /// turn's actions exist.
        /// </summary>
        private IEnumerator _moveCameraOnStart()
        {
            yield return new WaitForSeconds(1f);
            Camera.main.transform.DOMove(new Vector3(-40, 40, 70), 1f);
            Camera.main.transform.DORotate(new Vector3(33, 148, 0), 1f);
            _startTurn();
            isStart = true;
        }

        /// <summary>
        /// Seeds Unity's random generator with the round timestamp so any later random choices in
        /// the scene repeat for the same battle, then picks a map. Challenge battles look up the
        /// map number through stage, chapter and chanllengeMapDict; any result other than 1 or 2
        /// falls back to timestamp % 2 + 1, e.g. timestamp 120001 gives map 2.
        /// </summary>
        private void _createMap()
        {
            UnityEngine.Random.InitState(warParams.BattleDatas[currentRound].timestamp);
            int sceneId = 0;
            if (warParams.WarType == WarType.CHALLENGE)
            {
                var stageConfig = Config.Inst.ChallengeStageHash[warParams.ChallengeStage];
                string chapterId = stageConfig.Chapter;
                var chapterConfig = Config.Inst.ChallengeChapterHash[chapterId];
                string mapName = chapterConfig.Map;
                if (chanllengeMapDict != null)
                {
                    chanllengeMapDict.TryGetValue(mapName, out sceneId);
                }
            }
            if (sceneId == 0 || sceneId > 2)
            {
                sceneId = warParams.BattleDatas[currentRound].timestamp % 2 + 1;
            }
            var map = Instantiate(Resources.Load<GameObject>("Prefabs/Map/zhandou_0" + sceneId));
            map.transform.position = Vector3.zero;
        }

        /// <summary>
        /// Places the three master parents of the given side on the wall at y 5.5 (x 0, -28.5 and
        /// 23.5) and moves its siege parents to z 48 or -48, mirrored by side. All six child names
        /// must exist under the root.
        /// </summary>
        private void MoveMasterOnWall(bool isEnemy)
        {
            GameObject sideGo = isEnemy ? enemy : self;
            Transform transform = sideGo.transform.Find("master1");
            Transform transform2 = sideGo.transform.Find("master2");
            Transform transform3 = sideGo.transform.Find("master3");
            float z = isEnemy ? 8.2f : -11.8f;
            transform.localPosition = new Vector3(0, 5.5f, z);
            transform2.localPosition = new Vector3(-28.5f, 5.5f, z);
            transform3.localPosition = new Vector3(23.5f, 5.5f, z);

            Transform transform4 = sideGo.transform.Find("siege1");
            Transform transform5 = sideGo.transform.Find("siege2");
            Transform transform6 = sideGo.transform.Find("siege3");
            float z2 = isEnemy ? -48 : 48;
            transform4.localPosition = new Vector3(0, 0, z2);
            transform5.localPosition = new Vector3(-22, 0, z2);
            transform6.localPosition = new Vector3(22, 0, z2);
        }

        /// <summary>
        /// Creates the hero and dragon when their ids are set, then folds every soldier entry into
        /// the side's per-type totals before building the four teams. Entries whose config type is
        /// not one of the four keys are skipped.
        /// </summary>
        private void CreateSoldiers(BattleResultSide side, bool isEnemy)
        {
            Dictionary<string, MilitaryData> dict = isEnemy ? enemyDataDict : selfDataDict;
            if (!string.IsNullOrEmpty(side.hid))
            {
                _createHeroGO(side.hid, isEnemy);
            }
            if (!string.IsNullOrEmpty(side.gid))
            {
                _createDragon(side.gid, isEnemy);
            }
            for (int i = 0; i < side.soldiers.Count; i++)
            {
                var battleSoldier = side.soldiers[i];
                var configSoldier = Config.Inst.SoldierHash[battleSoldier.configId];
                MilitaryData mData;
                // StopRunMode is overwritten by each matching entry, so the last soldier in the
                // list decides the value.
                if (dict.TryGetValue(configSoldier.Type, out mData))
                {
                    if (configSoldier.Type == "infantry" || configSoldier.Type == "cavalry")
                    {
                        soundControl.StopRunMode = 0;
                    }
                    else if (configSoldier.Type == "master")
                    {
                        soundControl.StopRunMode = 1;
                    }
                    else if (configSoldier.Type == "siege")
                    {
                        soundControl.StopRunMode = 2;
                    }
                    // The team shows the highest-star soldier config; on equal stars the first
                    // entry seen is kept. Counts from every entry of the type are summed.
                    if (configSoldier.Star > mData.star)
                    {
                        mData.sid = battleSoldier.configId;
                        mData.star = configSoldier.Star;
                    }
                    mData.original += battleSoldier.original;
                    mData.survive += battleSoldier.survive;
                }
            }

            // Teams are built after all entries are summed, because _createTeam splits the summed
            // original count across the formation parents.
            _createTeam("infantry", isEnemy);
            _createTeam("cavalry", isEnemy);
            _createTeam("master", isEnemy);
            _createTeam("siege", isEnemy);
        }

        /// <summary>
        /// Like CreateSoldiers, but reads monster configs and keeps every distinct config id of a
        /// type in a comma-separated sid, so _createTeam can give each formation parent its own
        /// monster. Only infantry, cavalry and master teams are built for barbarians.
        /// </summary>
        private void CreateBabarian(BattleResultSide side)
        {
            for (int i = 0; i < side.soldiers.Count; i++)
            {
                var battleSoldier = side.soldiers[i];
                var configMonster = Config.Inst.MonsterHash[battleSoldier.configId];
                MilitaryData mData;
                if (enemyDataDict.TryGetValue(configMonster.Type, out mData))
                {
                    if (configMonster.Type == "infantry" || configMonster.Type == "cavalry")
                    {
                        soundControl.StopRunMode = 0;
                    }
                    else if (configMonster.Type == "master")
                    {
                        soundControl.StopRunMode = 1;
                    }
                    else if (configMonster.Type == "siege")
                    {
                        soundControl.StopRunMode = 2;
                    }
                    // Example: ids "a", "b", "a" in that order leave sid "a,b"; an id is appended
                    // only when the string does not already contain it.
                    if (mData.sid == null)
                    {
                        mData.sid = battleSoldier.configId;
                    }
                    else if (!mData.sid.Contains(battleSoldier.configId))
                    {
                        mData.sid += ',' + battleSoldier.configId;
                    }
                    mData.original += battleSoldier.original;
                    mData.survive += battleSoldier.survive;
                }
            }

            _createTeam("infantry", true, true);
            _createTeam("cavalry", true, true);
            _createTeam("master", true, true);

        }

        /// <summary>
        /// Builds a single boss-style group from the first defending entry: between one and five
        /// monster figures, the first carrying the health bar. Its totals are written directly,
        /// with a fixed numberRate of 2000 per figure instead of the ratio _setShowNum computes.
        /// </summary>
        private void CreateMonster(BattleResultSide side)
        {
            if (side.soldiers.Count > 0)
            {
                BattleSoldier battleSoldier = side.soldiers[0];
                float rate = 2000;
                // One figure per 2000 monsters, clamped to 1..5; e.g. 6000 gives 3, and 500 rounds
                // to 0 but is clamped to 1.
                int count = Mathf.RoundToInt(battleSoldier.original * 1.0f / rate);
                HashSet<GameObject> hashSet = RankMonster(Mathf.Clamp(count, 1, 5), battleSoldier.configId);
                Monster configMonster = Config.Inst.MonsterHash[battleSoldier.configId];

                // The parent is the enemy child named by the monster type plus "1", such as
                // "infantry1"; if that child is missing the figures are created but left
                // unparented.
                Transform parent2 = enemy.transform.Find(configMonster.Type + 1);
                if(parent2 != null)
                {
                    _setParent(hashSet, parent2, true);
                }
                MilitaryData mData;
                if (enemyDataDict.TryGetValue(configMonster.Type, out mData))
                {
                    if (configMonster.Type == "infantry" || configMonster.Type == "cavalry")
                    {
                        soundControl.StopRunMode = 0;
                    }
                    else if (configMonster.Type == "master")
                    {
                        soundControl.StopRunMode = 1;
                    }
                    else if (configMonster.Type == "siege")
                    {
                        soundControl.StopRunMode = 2;
                    }
                    mData.sid = battleSoldier.configId;
                    mData.showNum = hashSet.Count;
                    mData.original = battleSoldier.original;
                    mData.survive = battleSoldier.survive;
                    mData.numberRate = rate;
                }
            }
        }

        /// <summary>
        /// Replaces the side's hero under its "hero" child: a carriage root object, a shadow, and
        /// the hero model from PrefabConf when that prefab exists. The root is stored in selfHero
        /// or enemyHero for the camera, victory and flee logic.
        /// </summary>
        private void _createHeroGO(string hid, bool isEnemy)
        {
            GameObject gameObj = isEnemy ? enemy : self;
            Transform transform = gameObj.transform.Find("hero");
            Transform old = transform.Find("heroGo");
            if(old != null)
            {
                // DestroyImmediate removes the old object at once, before the replacement with the
                // same name is added, instead of waiting for the end of the frame as Destroy does.
                DestroyImmediate(old.gameObject);
            }
            GameObject heroGo = Instantiate(Resources.Load<GameObject>("Prefabs/Heros/Yingxiongmache"));
            heroGo.name = "heroGo";
            heroGo.transform.parent = transform;
            heroGo.transform.localPosition = Vector3.zero;
            GameObject go2 = Instantiate(Resources.Load<GameObject>("Prefabs/Soldiers/Soldiers_shadow"));
            go2.transform.parent = heroGo.transform;
            go2.transform.localScale = new Vector3(0.12f, 1, 0.18f);
            go2.transform.localPosition = new Vector3(0, 0.01f, 0);
            GameObject prefab = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Heros/{0}/{0}", PrefabConf.Inst[hid]));
            if(prefab != null)
            {
                GameObject go = Instantiate(prefab);
                GameUtils.ChangeShader(go);
                go.transform.parent = heroGo.transform;
                go.transform.localPosition = new Vector3(0, 0.216f, -0.34f);
                go.AddComponent<HeroFight>();
            }
            // Looking at (own x, 0, 0) turns the hero to face along z toward the z = 0 line
            // between the armies.
            heroGo.transform.LookAt(new Vector3(heroGo.transform.position.x, 0, 0));

            if(isEnemy){
                enemyHero = heroGo;
            } else {
                selfHero = heroGo;
            }
        }

        /// <summary>
        /// Spawns the dragon for gid, falling back to the prefab at Prefabs/Dragons/70000001 when
        /// gid has no prefab. The two z values passed to Init are mirrored by side.
        /// </summary>
        private void _createDragon(string gid, bool isEnemy)
        {
            GameObject prefab = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Dragons/{0}/{0}", gid));
            GameObject go = prefab != null ? Instantiate(prefab) : Instantiate(Resources.Load<GameObject>("Prefabs/Dragons/70000001/70000001"));
            DragonAction action = go.AddComponent<DragonAction>();
            float selfZ = isEnemy ? -DRAGON_Z : DRAGON_Z;
            float enemyZ = isEnemy ? DRAGON_Z : -DRAGON_Z;
            action.Init(this, gid, selfZ, enemyZ, isEnemy);
            if (isEnemy)
            {
                enemyDragonAction = action;
            }
            else
            {
                selfDragonAction = action;
            }
        }

        /// <summary>
        /// Turns a side's summed totals for one type into figures spread over that type's formation
        /// parents. A team with no sid or no original count gets no figures. Cavalry uses parents 2
        /// and 3; other types use parents 1 to 3.
        /// </summary>
        private void _createTeam(string stype, bool isEnemy, bool isMonster = false)
        {
            // isSide is true only for the master team of the side that owns the wall (the
            // defender), which gets wall positions instead of a field formation.
            bool isSide = (stype == "master" && battleData.hasWall) && isMyAttack == isEnemy;
            Dictionary<string, MilitaryData> dict = isEnemy ? enemyDataDict : selfDataDict;
            GameObject sideGo = isEnemy ? enemy : self;
            int layerSize = stype == "cavalry" ? 2 : 3;
            MilitaryData mData;
            if (dict.TryGetValue(stype, out mData))
            {
                string sidStr = mData.sid;
                if (sidStr != null && mData.original > 0)
                {
                    string[] sidStrArray = sidStr.Split(',');

                    // The first parent takes the remainder: original 10 over three parents gives
                    // counts 4, 3 and 3. These counts are upper limits, since each Rank method
                    // stops at its formation size.
                    int baseCount = mData.original / layerSize;
                    int remainder = mData.original % layerSize;
                    int showNum = 0;
                    int startParentIndex = 4 - layerSize;
                    for (int i = startParentIndex; i <= 3; ++i)
                    {
                        Transform parent2 = sideGo.transform.Find(stype + i);
                        int count = (i == startParentIndex) ? baseCount + remainder : baseCount;
                        // Parent i uses sid entry i-1, clamped to the last entry, so a single id
                        // is shared by every parent while a barbarian list of three gives each
                        // parent its own monster.
                        int varyId = Mathf.Min(i - 1, sidStrArray.Length - 1);
                        HashSet<GameObject> hashSet = (isSide) ? RankOnWall(i == startParentIndex, count, sidStrArray[varyId], isEnemy, isMonster) : Rank(count, sidStrArray[varyId], isEnemy, isMonster);
                        showNum += hashSet.Count;
                        _setParent(hashSet, parent2);
                    }
                    _setShowNum(mData, showNum);
                }
            }
        }

        /// <summary>
        /// Picks a formation by grid size and fills it with up to count figures. Monster sizes come
        /// from monsterLocalConfigDict by prefab name; soldier sizes come from typeLocalConfigDict
        /// by type, with the tables above giving 1, 4, 5, 6 or 9. An unknown type or a size without
        /// a case returns an empty set.
        /// </summary>
        private HashSet<GameObject> Rank(int count, string sid, bool isEnemy, bool isMonster)
        {
            int gridNum = 0;
            if (isMonster)
            {
                TypeLocalConfig configMonsterLocal;
                if (monsterLocalConfigDict.TryGetValue(PrefabConf.Inst[sid], out configMonsterLocal))
                {
                    gridNum = configMonsterLocal.GridNum;
                }
            }
            else
            {
                var configSoldier = Config.Inst.SoldierHash[sid];
                TypeLocalConfig configLocal;
                if (typeLocalConfigDict.TryGetValue(configSoldier.Type, out configLocal))
                {
                    gridNum = configLocal.GridNum;
                    if (configSoldier.Type == "infantry" || configSoldier.Type == "cavalry")
                    {
                        if (configSoldier.Star >= 3)
                        {
                            // Infantry and cavalry of star 3 or more use a smaller formation: 9 /
                            // 2 + 1 = 5, which routes them to Rank5.
                            gridNum = gridNum / 2 + 1;
                        }
                    }
                }
            }

            HashSet<GameObject> set = new HashSet<GameObject>();
            switch (gridNum)
            {
                case 1: //siege
                    set = Rank1(count, sid, isEnemy, isMonster);
                    break;
                case 4:
                    set = Rank4(count, sid, isEnemy, isMonster);
                    break;
                case 5:
                    set = Rank5(count, sid, isEnemy, isMonster);
                    break;
                case 6:
                    set = Rank6(count, sid, isEnemy, isMonster);
                    break;
                case 8:
                    set = Rank8(count, sid, isEnemy, isMonster);
                    break;
                case 9:
                    set = Rank9(count, sid, isEnemy, isMonster);
                    break;
                case 12:
                    set = Rank12(count, sid, isEnemy, isMonster);
                    break;
                case 16:
                    set = Rank16(count, sid, isEnemy, isMonster);
                    break;
            }
            return set;
        }


        /// <summary>
        /// Wall formations exist only for grid sizes 4 and 6: the first parent of the team gets the
        /// centre layout and the others the plain wall layout. Any other size yields no figures.
        /// </summary>
        private HashSet<GameObject> RankOnWall(bool isCenter, int count, string sid, bool isEnemy, bool isMonster)
        {
            int gridNum = 0;
            if (isMonster)
            {
                TypeLocalConfig configMonsterLocal;
                if (monsterLocalConfigDict.TryGetValue(PrefabConf.Inst[sid], out configMonsterLocal))
                {
                    gridNum = configMonsterLocal.GridNum;
                }
            }
            else
            {
                var configSoldier = Config.Inst.SoldierHash[sid];
                TypeLocalConfig configLocal;
                if (typeLocalConfigDict.TryGetValue(configSoldier.Type, out configLocal))
                {
                    gridNum = configLocal.GridNum;
                }
            }
            HashSet<GameObject> set = new HashSet<GameObject>();
            switch (gridNum)
            {
                case 4:
                    set = isCenter ? Rank4OnCenter(count, sid, isEnemy, isMonster) : Rank4OnWall(count, sid, isEnemy, isMonster);
                    break;
                case 6:
                    set = isCenter ? Rank6OnCenter(count, sid, isEnemy, isMonster) : Rank6OnWall(count, sid, isEnemy, isMonster);
                    break;
            }
            return set;
        }


        /// <summary>
        /// Places up to count monster figures on a 10-unit grid using the same cells as Rank5. In
        /// order they land at (5, -5), (-5, -5), (15, -5), (0, 15) and (10, 15): the first cell is
        /// pulled back 10 in z and cells with positive z are pulled 5 toward x = 0. Only the first
        /// figure is created as the centre with the health bar.
        /// </summary>
        private HashSet<GameObject> RankMonster(int count, string mid)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int row = 0; row < 3; ++row)
            {
                for (int column = 0; column < 3; ++column)
                {
                    if (temp > count)
                        return re;
                    if (row == 0 && column == 0 || row != 0 && column != 0)
                    {
                        float z = (row / 2 + 1) * 10 - 5;
                        if (row % 2 == 1)
                        {
                            z = -z;
                        }
                        float x = (column / 2 + 1) * 10 - 5;
                        if (column % 2 == 1)
                        {
                            x = -x;
                        }
                        if (row == 0 && column == 0)
                        {
                            z -= 10;
                        }
                        if (z > 0)
                        {
                            if (x > 0)
                            {
                                x -= 5;
                            }
                            if (x < 0)
                            {
                                x += 5;
                            }
                        }
                        re.Add(_createMonsterGO(mid, new Vector3(x, 0, z), (row == 0 && column == 0)));
                        temp += 1;
                    }
                }
            }
            return re;
        }


        /// <summary>
        /// Up to 16 figures on a 4 x 4 grid, filled row by row. For index n the offset is (n / 2 +
        /// 1) * step - step / 2, negated for odd n, giving z of 2.1, -2.1, 6.3, -6.3 and x of 1.8,
        /// -1.8, 5.4, -5.4, so early figures fill the middle first.
        /// </summary>
        private HashSet<GameObject> Rank16(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int row = 0; row < 4; ++row)
            {
                for (int column = 0; column < 4; ++column)
                {
                    if (temp > count)
                        return re;
                    float z = (row / 2 + 1) * 4.2f - 2.1f;
                    if (row % 2 == 1)
                    {
                        z = -z;
                    }
                    float x = (column / 2 + 1) * 3.6f - 1.8f;
                    if (column % 2 == 1)
                    {
                        x = -x;
                    }
                    re.Add(_createSoldierOrMonster(sid, new Vector3(x, 0, z), isEnemy, isMonster));
                    temp += 1;
                }
            }
            return re;
        }

        /// <summary>
        /// Up to 9 figures on a 3 x 3 grid: rows at z 2.7, -2.7, 8.1 and columns at x 2.5, -2.5,
        /// 7.5, so the first three fill the front row around the centre.
        /// </summary>
        private HashSet<GameObject> Rank9(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int row = 0; row < 3; ++row)
            {
                for (int column = 0; column < 3; ++column)
                {
                    if (temp > count)
                        return re;
                    float z = (row / 2 + 1) * 5.4f - 2.7f;
                    if (row % 2 == 1)
                    {
                        z = -z;
                    }
                    float x = (column / 2 + 1) * 5f - 2.5f;
                    if (column % 2 == 1)
                    {
                        x = -x;
                    }
                    re.Add(_createSoldierOrMonster(sid, new Vector3(x, 0, z), isEnemy, isMonster));
                    temp += 1;
                }
            }
            return re;
        }

        /// <summary>
        /// The 3 x 3 grid with the third row's first cell skipped, giving 8 cells; figures in
        /// column 0 shift 2.7 in z, so that column sits at z 5.4 and 0. The skip comes before the
        /// count check, so the skipped cell never uses up a figure.
        /// </summary>
        private HashSet<GameObject> Rank8(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int row = 0; row < 3; ++row)
            {
                for (int column = 0; column < 3; ++column)
                {
                    if (row == 2 && column == 0)
                    {
                        continue;
                    }
                    if (temp > count)
                        return re;
                    float z = (row / 2 + 1) * 5.4f - 2.7f;
                    if (row % 2 == 1)
                    {
                        z = -z;
                    }
                    float x = (column / 2 + 1) * 5f - 2.5f;
                    if (column % 2 == 1)
                    {
                        x = -x;
                    }
                    if (column == 0)
                    {
                        z += 2.7f;
                    }
                    re.Add(_createSoldierOrMonster(sid, new Vector3(x, 0, z), isEnemy, isMonster));
                    temp += 1;
                }
            }
            return re;
        }
        /// <summary>
        /// Five cells of the 3 x 3 grid: the first cell plus the four where both row and column are
        /// non-zero, i.e. (2.5, 2.7), (-2.5, -2.7), (7.5, -2.7), (-2.5, 8.1) and (7.5, 8.1).
        /// </summary>
        private HashSet<GameObject> Rank5(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int row = 0; row < 3; ++row)
            {
                for (int column = 0; column < 3; ++column)
                {
                    if (row == 0 && column == 0 || row != 0 && column != 0)
                    {
                        if (temp > count)
                            return re;
                        float z = (row / 2 + 1) * 5.4f - 2.7f;
                        if (row % 2 == 1)
                        {
                            z = -z;
                        }
                        float x = (column / 2 + 1) * 5f - 2.5f;
                        if (column % 2 == 1)
                        {
                            x = -x;
                        }
                        re.Add(_createSoldierOrMonster(sid, new Vector3(x, 0, z), isEnemy, isMonster));
                        temp += 1;
                    }
                }
            }
            return re;
        }

        /// <summary>
        /// The four cells of the 3 x 3 grid whose row and column are both non-zero, leaving out the
        /// first row and column.
        /// </summary>
        private HashSet<GameObject> Rank4(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int row = 0; row < 3; ++row)
            {
                for (int column = 0; column < 3; ++column)
                {
                    if (row != 0 && column != 0)
                    {
                        if (temp > count)
                            return re;
                        float z = (row / 2 + 1) * 5.4f - 2.7f;
                        if (row % 2 == 1)
                        {
                            z = -z;
                        }
                        float x = (column / 2 + 1) * 5f - 2.5f;
                        if (column % 2 == 1)
                        {
                            x = -x;
                        }
                        re.Add(_createSoldierOrMonster(sid, new Vector3(x, 0, z), isEnemy, isMonster));
                        temp += 1;
                    }
                }
            }
            return re;
        }

        /// <summary>
        /// Two rows at z 2.7 and -2.7 by three columns at x 1.8, -1.8 and 5.4.
        /// </summary>
        private HashSet<GameObject> Rank6(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int row = 0; row < 2; ++row)
            {
                for (int column = 0; column < 3; ++column)
                {
                    if (temp > count)
                        return re;
                    float z = (row / 2 + 1) * 5.4f - 2.7f;
                    if (row % 2 == 1)
                    {
                        z = -z;
                    }
                    float x = (column / 2 + 1) * 3.6f - 1.8f;
                    if (column % 2 == 1)
                    {
                        x = -x;
                    }
                    re.Add(_createSoldierOrMonster(sid, new Vector3(x, 0, z), isEnemy, isMonster));
                    temp += 1;
                }
            }
            return re;
        }

        /// <summary>
        /// Same six cells as Rank6 but with rows at z 3.25 and -3.25, the layout used for the side
        /// master parents standing on the wall.
        /// </summary>
        private HashSet<GameObject> Rank6OnWall(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int row = 0; row < 2; ++row)
            {
                for (int column = 0; column < 3; ++column)
                {
                    if (temp > count)
                        return re;
                    float z = (row / 2 + 1) * 4.6f - 1.35f;
                    if (row % 2 == 1)
                    {
                        z = -z;
                    }
                    float x = (column / 2 + 1) * 3.6f - 1.8f;
                    if (column % 2 == 1)
                    {
                        x = -x;
                    }
                    re.Add(_createSoldierOrMonster(sid, new Vector3(x, 0, z), isEnemy, isMonster));
                    temp += 1;
                }
            }
            return re;
        }
        /// <summary>
        /// Up to four figures in a single row raised to y 1 at z 1.3, with x of 1, -1, 3 and -3 in
        /// that order.
        /// </summary>
        private HashSet<GameObject> Rank4OnWall(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int i = 0; i < 4; ++i)
            {
                if (temp > count)
                    return re;
                float x = (i / 2 + 1) * 2 - 1;
                if (i % 2 == 1)
                {
                    x = -x;
                }
                re.Add(_createSoldierOrMonster(sid, new Vector3(x, 1f, 1.3f), isEnemy, isMonster));
                temp += 1;
            }
            return re;
        }

        /// <summary>
        /// Up to four wall figures: two at x -7.5 and 7.5 on top of the wall (y 7.7), then one each
        /// near the wall's far ends at x 36.8 and -37.8. _resetMasterWhenWallDie later pulls any
        /// figure beyond |x| 30 back in.
        /// </summary>
        private HashSet<GameObject> Rank4OnCenter(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int i = -1; i < 2; ++i)
            {
                if (i != 0)
                {
                    if (temp > count)
                        return re;
                    float x = i * 7.5f;
                    re.Add(_createSoldierOrMonster(sid, new Vector3(x, 7.7f, 1.3f), isEnemy, isMonster));
                    temp += 1;
                }
            }
            if (temp > count)
                return re;
            re.Add(_createSoldierOrMonster(sid, new Vector3(36.8f, 6.4f, 1.3f), isEnemy, isMonster));
            temp += 1;
            if (temp > count)
                return re;
            re.Add(_createSoldierOrMonster(sid, new Vector3(-37.8f, 6.4f, 1.3f), isEnemy, isMonster));
            return re;
        }


        /// <summary>
        /// Up to six wall figures: four at x ±7.5 and z ±2 at height 6.7, then the same two far-end
        /// positions as Rank4OnCenter at height 5.4.
        /// </summary>
        private HashSet<GameObject> Rank6OnCenter(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int row = -1; row < 2; ++row)
            {
                for (int column = -1; column < 2; ++column)
                {
                    if (row != 0 && column != 0)
                    {
                        if (temp > count)
                            return re;
                        float z = row * 2;
                        float x = column * 7.5f;
                        re.Add(_createSoldierOrMonster(sid, new Vector3(x, 6.7f, z), isEnemy, isMonster));
                        temp += 1;
                    }
                }
            }
            if (temp > count)
                return re;
            re.Add(_createSoldierOrMonster(sid, new Vector3(36.8f, 5.4f, 0), isEnemy, isMonster));
            temp += 1;
            if (temp > count)
                return re;
            re.Add(_createSoldierOrMonster(sid, new Vector3(-37.8f, 5.4f, 0), isEnemy, isMonster));
            return re;
        }


        /// <summary>
        /// Up to 12 figures on three rows (z 2.7, -2.7, 8.1) by four columns (x 2.3, -2.3, 6.9,
        /// -6.9).
        /// </summary>
        private HashSet<GameObject> Rank12(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            int temp = 1;
            for (int row = 0; row < 3; ++row)
            {
                for (int column = 0; column < 4; ++column)
                {
                    if (temp > count)
                        return re;
                    float z = (row / 2 + 1) * 5.4f - 2.7f;
                    if (row % 2 == 1)
                    {
                        z = -z;
                    }
                    float x = (column / 2 + 1) * 4.6f - 2.3f;
                    if (column % 2 == 1)
                    {
                        x = -x;
                    }
                    re.Add(_createSoldierOrMonster(sid, new Vector3(x, 0, z), isEnemy, isMonster));
                    temp += 1;
                }
            }
            return re;
        }

        /// <summary>
        /// Siege teams show at most one figure per parent, at a fixed offset, and none when count
        /// is 0.
        /// </summary>
        private HashSet<GameObject> Rank1(int count, string sid, bool isEnemy, bool isMonster = false)
        {
            HashSet<GameObject> re = new HashSet<GameObject>();
            if (count > 0)
            {
                re.Add(_createSoldierOrMonster(sid, new Vector3(2.3f, 0, -6f), isEnemy, isMonster));
            }
            return re;
        }

        private GameObject _createSoldierOrMonster(string id, Vector3 localPosition, bool isEnemy, bool isMonster)
        {
            return isMonster ? _createMonsterGO(id, localPosition) : _createSoldierGO(id, localPosition, isEnemy);
        }

        /// <summary>
        /// Builds one soldier figure with its SoldierAction and shadow; returns null when the
        /// soldier type has no entry in typeLocalConfigDict.
        /// </summary>
        private GameObject _createSoldierGO(string sid, Vector3 localPosition, bool isEnemy)
        {
            var configSoldier = Config.Inst.SoldierHash[sid];
            TypeLocalConfig configLocal;
            if (typeLocalConfigDict.TryGetValue(configSoldier.Type, out configLocal))
            {
                string prefabName = PrefabConf.Inst[sid];
                GameObject prefab = null;
                // Prefab lookup falls through three paths: the side-specific "_blue" variant (only
                // for the local player's side), the plain prefab for this soldier, then the type's
                // default prefab name.
                if (!isEnemy)
                {
                    prefab = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Soldiers/Soldiers_L/{0}/{0}_L_blue", prefabName));
                }
                if (prefab == null)
                {
                    prefab = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Soldiers/Soldiers_L/{0}/{0}_L", prefabName));
                }
                if (prefab == null)
                {
                    prefab = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Soldiers/Soldiers_L/{0}/{0}_L", configLocal.DefaultName));
                }
                GameObject go = Instantiate(prefab);
                GameUtils.ChangeShader(go);
                var action = go.AddComponent<SoldierAction>();
                action.Init(sid, localPosition, configSoldier.Type, configLocal.Range, configLocal.BeRange, configLocal.Speed, false);
                GameObject go2 = Instantiate(Resources.Load<GameObject>("Prefabs/Soldiers/Soldiers_shadow"));
                go2.transform.parent = go.transform;
                go2.name = "shadow";
                ShadowConfig shadowConfig;
                // Shadow settings are keyed by prefab name, not type; names without an entry keep
                // the shadow prefab's own scale and sit at the unit's origin.
                if (shadowConfigDict.TryGetValue(prefabName, out shadowConfig))
                {
                    go2.transform.localScale = new Vector3(shadowConfig.Scale.x, 1, shadowConfig.Scale.y);
                    go2.transform.localPosition = new Vector3(shadowConfig.Position.x, 0.01f, shadowConfig.Position.y);
                }
                else
                {
                    go2.transform.localPosition = new Vector3(0, 0.01f, 0);
                }

                return go;
            }
            return null;
        }

        /// <summary>
        /// Builds one monster figure like _createSoldierGO but from monster configs and prefab
        /// paths. Returns null when the prefab name has no entry in monsterLocalConfigDict.
        /// </summary>
        private GameObject _createMonsterGO(string mid, Vector3 localPosition, bool isCenter = false)
        {
            string prefabName = PrefabConf.Inst[mid];
            config.Monster configMonster = Config.Inst.MonsterHash[mid];
            TypeLocalConfig configLocal;
            if (monsterLocalConfigDict.TryGetValue(prefabName, out configLocal))
            {
                GameObject go = Instantiate(Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Monsters/Monsters_L/{0}/{0}_L", prefabName)));
                var action = go.AddComponent<SoldierAction>();
                action.Init(mid, localPosition, configMonster.Type, configLocal.Range, configLocal.BeRange, configLocal.Speed, isCenter);
                GameObject go2 = Instantiate(Resources.Load<GameObject>("Prefabs/Soldiers/Soldiers_shadow"));
                go2.transform.parent = go.transform;
                go2.name = "shadow";
                ShadowConfig shadowConfig;
                if (shadowConfigDict.TryGetValue(prefabName, out shadowConfig))
                {
                    go2.transform.localScale = new Vector3(shadowConfig.Scale.x, 1, shadowConfig.Scale.y);
                    go2.transform.localPosition = new Vector3(shadowConfig.Position.x, 0.01f, shadowConfig.Position.y);
                }
                else
                {
                    go2.transform.localPosition = new Vector3(0, 0.01f, 0);
                }
                // The centre figure gets the FairyGUI health bar and shows the full bar at once;
                // monsterBlood keeps only the most recently created bar, which SetMonsterBlood
                // updates each turn.
                if (isCenter)
                {
                    monsterBlood = Instantiate(Resources.Load<GameObject>("Prefabs/Soldiers/monsterblood"));
                    monsterBlood.transform.parent = go.transform;
                    monsterBlood.transform.localPosition = new Vector3(0.3f, 0.7f, 0);
                    monsterBlood.name = "monsterBlood";
                    SetMonsterBlood(true);
                }
                return go;
            }
            return null;
        }

        /// <summary>
        /// Hands each figure to its formation parent through SoldierAction and turns it to face the
        /// z = 0 line at its own x. Objects without a SoldierAction are skipped.
        /// </summary>
        private void _setParent(HashSet<GameObject> set, Transform parent, bool isMonster = false)
        {
            foreach (GameObject go in set)
            {
                var sa = go.GetComponent<SoldierAction>();
                if (sa != null)
                {
                    sa.SetParent(parent, isMonster);
                    sa.transform.LookAt(new Vector3(sa.transform.position.x, 0, 0));
                }
            }
        }

        /// <summary>
        /// numberRate is how many real units one figure stands for, e.g. 90 soldiers shown by 9
        /// figures gives 10. With no figures shown both fields keep their previous values.
        /// </summary>
        private void _setShowNum(MilitaryData mData, int showNum)
        {
            if (showNum > 0)
            {
                mData.showNum = showNum;
                mData.numberRate = (mData.original * 1.0f) / showNum;
            }
        }

        /// <summary>
        /// The wall always belongs to the defender: when the player attacks it is the enemy prefab
        /// with z shift -10, otherwise the player's own prefab with +10. The WallAction is kept in
        /// wallAction, which turn, target and camera logic read.
        /// </summary>
        private void CreateWall()
        {
            bool isEnemy = isMyAttack;
            string prefabPath;
            float deltaZ;
            if (isEnemy)
            {
                prefabPath = "Prefabs/Soldiers/WarWall_Enemy";
                deltaZ = -10f;
            }
            else
            {
                deltaZ = 10f;
                prefabPath = "Prefabs/Soldiers/WarWall_Self";
            }
            if(prefabPath != null){
                GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
                wallAction = go.AddComponent<WallAction>();
                wallAction.Init(this, isEnemy, deltaZ);
            }
        }

        /// <summary>
        /// True only between the start of a round's first turn and RoundOver, and never while
        /// paused.
        /// </summary>
        public bool IsRun
        {
            get
            {
                return isStart && !isOver;
            }
        }

        /// <summary>
        /// Camera follow runs in Update with the frame's deltaTime, so it stays smooth apart from
        /// the fixed-step turn logic.
        /// </summary>
        void Update()
        {
            timeLast += Time.deltaTime;
            if (IsRun)
            {
                CheckMoveCamera(Time.deltaTime);
            }
        }

        /// <summary>
        /// Drives the turn loop at a fixed step. When every actor reports done, the turn is ended;
        /// if the wall fell during it, the next turn starts from the master drop animation's
        /// callback, otherwise it starts here at once. Group updates and health bar spacing run on
        /// every step, even when not running.
        /// </summary>
        void FixedUpdate()
        {
            if (IsRun && startTurnAction )
            {
                if (_checkTurnOver())
                {
                    startTurnAction = false;

                    if(!_endLastTurn())
                    {
                        currentTurn += 1;
                        _startTurn();
                    }
                }
            }

            for (int i = 0; i < selfSet.Length; ++i)
            {
                GroupAction ga = selfSet[i];
                ga.GroupUpdate();
            }
            for (int i = 0; i < enemySet.Length; ++i)
            {
                GroupAction ga = enemySet[i];
                ga.GroupUpdate();
            }
            _adjustBlueRedBlood();
        }

        /// <summary>
        /// Keeps enemy health bars from covering the player's: an enemy bar that overlaps any self
        /// bar is moved by -(dy) - 10, e.g. bars at y 100 and 105 give dy = |105 - 112| = 7 and a
        /// move of -17. A zero position means the group has no bar to place and is skipped.
        /// </summary>
        private void _adjustBlueRedBlood()
        {
            for (int i = 0; i < enemySet.Length; ++i)
            {
                GroupAction ga = enemySet[i];
                Vector2 vector1 = ga.GetWarBloodPos();
                if(vector1 == Vector2.zero)
                {
                    continue;
                }
                for (int j = 0; j < selfSet.Length; ++j)
                {
                    GroupAction ga2 = selfSet[j];
                    Vector2 vector2 = ga2.GetWarBloodPos();
                    if(vector2 != Vector2.zero && _isIntersect(vector1.x, vector1.y, vector2.x, vector2.y))
                    {
                        float dy = Mathf.Abs(vector2.y - (vector1.y + BLOOD_H));
                        ga.MoveWarBloodPos(-dy - 10);
                    }
                }
            }
        }

        /// <summary>
        /// True when any corner of the first bar lies inside the second, edges included; both bars
        /// are BLOOD_W by BLOOD_H with the given point as the low corner.
        /// </summary>
        private bool _isIntersect(float x1, float y1, float x2, float y2)
        {
            float blood2RightX = x2 + BLOOD_W;
            float blood2TopY = y2 + BLOOD_H;
            float blood1RightX = x1 + BLOOD_W;
            float blood1TopY = y1 + BLOOD_H;

            if (  (x1 >= x2 && x1 <= blood2RightX && y1 >= y2 && y1 <= blood2TopY) ||
                (x1 >= x2 && x1 <= blood2RightX && blood1TopY >= y2 && blood1TopY <= blood2TopY) ||
                (blood1RightX >= x2 && blood1RightX <= blood2RightX && y1 >= y2 && y1 <= blood2TopY) ||
                (blood1RightX >= x2 && blood1RightX <= blood2RightX && blood1TopY >= y2 && blood1TopY <= blood2TopY) )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A turn is over only when every group on both sides has finished attacking, every group
        /// that was targeted has finished its death animation, both dragons (if present) are done,
        /// and a standing wall is done.
        /// </summary>
        private bool _checkTurnOver()
        {
            turnTime += Time.fixedDeltaTime;
            for (int i = 0; i < selfSet.Length; ++i)
            {
                GroupAction ga = selfSet[i];
                if (!ga.AttackDone() || ga.beTargeted && !ga.DieComplete())
                {
                    return false;
                }
            }
            for (int i = 0; i < enemySet.Length; ++i)
            {
                GroupAction ga = enemySet[i];
                if (!ga.AttackDone() || ga.beTargeted && !ga.DieComplete())
                {
                    return false;
                }
            }
            if (selfDragonAction != null && !selfDragonAction.AttackDone())
            {
                return false;
            }
            if (enemyDragonAction != null && !enemyDragonAction.AttackDone())
            {
                return false;
            }
            if (wallAction != null && !wallAction.IsDie && !wallAction.AttackDone())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the finished turn on every group and the wall, stops the melee or master loop
        /// sounds once no such group is left alive on either side, and tells the UI.
        /// SetMonsterBlood runs before currentTurn advances, so the bar shows the survive value of
        /// the turn that just ended. Returns true only when the wall fell in this turn, which makes
        /// FixedUpdate leave the next turn to _resetMasterWhenWallDie.
        /// </summary>
        private bool _endLastTurn()
        {
            SetMonsterBlood();

            bool isResetMaster = false;

            bool removeMaster = true;
            bool removeSoldier = true;
            for (int i = 0; i < selfSet.Length; ++i)
            {
                GroupAction ga = selfSet[i];
                ga.EndTurn();
                ga.Reset();
                if (!ga.AllDie)
                {
                    if (ga.stype == "infantry" || ga.stype == "cavalry")
                    {
                        removeSoldier = false;
                    }
                    else if (ga.stype == "master")
                    {
                        removeMaster = false;
                    }
                }
            }
            for (int i = 0; i < enemySet.Length; ++i)
            {
                GroupAction ga = enemySet[i];
                ga.EndTurn();
                ga.Reset();
                if (!ga.AllDie)
                {
                    if (ga.stype == "infantry" || ga.stype == "cavalry")
                    {
                        removeSoldier = false;
                    }
                    else if (ga.stype == "master")
                    {
                        removeMaster = false;
                    }
                }
            }
            if (removeSoldier)
            {
                soundControl.StopICAudio();
            }
            if (removeMaster)
            {
                soundControl.StopMAudio();
            }
            // A wall that was already down is skipped, so the fall sound and master drop happen
            // once.
            if(wallAction != null && !wallAction.IsDie)
            {
                wallAction.EndTurn();
                wallAction.Reset();

                if (wallAction.IsDie)
                {
                    isResetMaster = true;
                    _resetMasterWhenWallDie(isMyAttack);
                    soundControl.PlayWallFall();
                }
            }
            // The flag passed is true when the round result goes against the local player.
            manager.UIManager.Inst.WarMainView.EndTurn(battleData.warResult != isMyAttack);
            return isResetMaster;
        }
        /// <summary>
        /// After the wall falls, drops the wall-owning side's three master parents to the ground
        /// and walks them forward 15 units, turned by ry while moving. Only sequence1's completion
        /// advances currentTurn and calls _startTurn, so the next turn waits for master1's two
        /// half-second steps.
        /// </summary>
        private void _resetMasterWhenWallDie(bool isEnemy)
        {
            GameObject gameObj = isEnemy ? enemy : self;
            float z = isEnemy ? -15 : 15;
            float ry = isEnemy ? 180 : 0;
            Transform master1 = gameObj.transform.Find("master1");
            Transform master2 = gameObj.transform.Find("master2");
            Transform master3 = gameObj.transform.Find("master3");
            // Figures under master1 other than the "group" child come down to ground level
            // alongside their parent.
            for (int i = 0; i < master1.childCount; ++i)
            {
                Transform t = master1.GetChild(i);
                if (t.name != "group")
                {
                    t.DOLocalMoveY(0, 0.5f);
                }
            }
            master1.transform.localEulerAngles = new Vector3(0, ry, 0);
            sequence1 = DOTween.Sequence();
            sequence1.Append(master1.transform.DOLocalMoveY(0, 0.5f)).Append(master1.transform.DOLocalMoveZ(master1.transform.position.z + z, 0.5f));
            sequence1.OnComplete(() =>
            {
                master1.transform.localEulerAngles = Vector3.zero;
                currentTurn += 1;
                _startTurn();
            });
            // The two far-end figures from Rank4OnCenter or Rank6OnCenter (|x| above 30) are
            // pulled in to x ±2.5, and master2 and master3 close in to x -18 and 18.
            for (int i = 0; i < master1.childCount; ++i)
            {
                Transform t = master1.GetChild(i);
                if (t.localPosition.x > 30)
                {
                    t.DOLocalMoveX(2.5f, 1f);
                }
                else if (t.localPosition.x < -30)
                {
                    t.DOLocalMoveX(-2.5f, 1f);
                }
            }
            master2.transform.localEulerAngles = new Vector3(0, ry, 0);
            sequence2 = DOTween.Sequence();
            sequence2.Append(master2.transform.DOLocalMoveY(0, 0.5f)).Append(master2.transform.DOLocalMoveZ(master2.transform.position.z + z, 0.5f));
            sequence2.OnComplete(() =>
            {
                master2.transform.localEulerAngles = Vector3.zero;
            });
            master2.transform.DOLocalMoveX(-18, 1f);
            master3.transform.localEulerAngles = new Vector3(0, ry, 0);
            Sequence sequence3 = DOTween.Sequence();
            sequence3.Append(master3.transform.DOLocalMoveY(0, 0.5f)).Append(master3.transform.DOLocalMoveZ(master3.transform.position.z + z, 0.5f));
            sequence3.OnComplete(() =>
            {
                master3.transform.localEulerAngles = Vector3.zero;
            });
            master3.transform.DOLocalMoveX(18, 1f);

        }

        /// <summary>
        /// Dispatches turn currentTurn to both sides, the wall and the dragons, then lets
        /// FixedUpdate wait for it; once currentTurn reaches the turn count the round ends instead.
        /// </summary>
        private void _startTurn()
        {
            turnTime = 0;
            int num = battleData.battleTurns.Count;
            if (currentTurn < num)
            {
                BattleTurn battleTurn = battleData.battleTurns[currentTurn];

                manager.UIManager.Inst.WarMainView.StartTurn(battleTurn, currentTurn, num);

                _startTurn(true);
                _startTurn(false);
                bool isWallDie = false;
                if (wallAction != null && !wallAction.IsDie && battleTurn.wallTeam != null)
                {
                    int willLastValue = battleTurn.wallTeam.survive;
                    // If the next turn has no wallTeam, the wall is told it will end this turn at
                    // 0 so it collapses now rather than vanishing between turns.
                    if (currentTurn + 1 < num && battleData.battleTurns[currentTurn + 1].wallTeam == null)
                    {
                        willLastValue = 0;
                    }
                    wallAction.StartTurn(battleTurn.wallTeam.targetTeamIds, willLastValue);
                    // The flag is set whenever the wall takes part in this turn, and it is what
                    // the attacking dragon's StartTurn receives.
                    isWallDie = true;
                }

                // Dragons are picked by battle role: the attacking dragon is the player's when the
                // player attacks. A turn flag that is set for a side with no dragon reaches a null
                // reference here.
                DragonAction selfDragonAction2 = isMyAttack ? selfDragonAction : enemyDragonAction;
                DragonAction enemyDragonAction2 = isMyAttack ? enemyDragonAction : selfDragonAction;

                if (battleTurn.attackDragon)
                {
                    selfDragonAction2.StartTurn(isWallDie);
                }
                if (battleTurn.defenceDragon)
                {
                    enemyDragonAction2.StartTurn(false);
                }

                startTurnAction = true;
            }
            else
            {
                RoundOver();
            }
        }


        /// <summary>
        /// Starts one battle role's groups. isAttack selects the attack or defence team list;
        /// comparing it with isMyAttack picks which on-screen array and totals play that role.
        /// Living groups listed this turn get their recorded survivors, others keep their current
        /// numbers and still get a target.
        /// </summary>
        private void _startTurn(bool isAttack)
        {
            GroupAction[] selfSet = (isAttack == isMyAttack) ? this.selfSet : this.enemySet;
            Dictionary<string, MilitaryData> dataDict = (isAttack == isMyAttack) ? selfDataDict : enemyDataDict;

            BattleTurn battleTurn = battleData.battleTurns[currentTurn];
            List<BattleTurnTeam> list = isAttack ? battleTurn.attackTurnTeams : battleTurn.defenceTurnTeams;

            Dictionary<BattleTeamId, BattleTurnTeam> dictTeam = new Dictionary<BattleTeamId, BattleTurnTeam>();
            for (int i = 0; i < list.Count; i++)
            {
                BattleTurnTeam btt = list[i];

                // Keyed by teamId; if a team appears twice in one turn, the later entry wins.
                dictTeam[btt.teamId] = btt;
            }
            for (int i = 0; i < selfSet.Length; ++i)
            {
                GroupAction ga = selfSet[i];
                if (!ga.AllDie)
                {
                    BattleTurnTeam battleTurnTeam;
                    if (dictTeam.TryGetValue(ga.teamId, out battleTurnTeam))
                    {
                        int showNumber;
                        // Converts real survivors to figures with the group type's numberRate:
                        // with a rate of 10, survive 27 shows 3 figures, and survive 4 would round
                        // to 0 but is raised to 1 so a living team never disappears.
                        float rate = dataDict[ga.stype].numberRate;
                        showNumber = Mathf.RoundToInt(battleTurnTeam.survive * 1.0f / rate);
                        if (showNumber == 0 && battleTurnTeam.survive > 0)
                        {
                            showNumber = 1;
                        }
                        // surviveNumber = floor(survive * 100 / rate * TotalNumber); e.g. survive
                        // 27, rate 10 and TotalNumber 3 give 810.
                        int surviveNumber = Mathf.FloorToInt(battleTurnTeam.survive * 100.0f / rate * ga.TotalNumber);
                        bool attendAction;
                        BattleTeamId targetTeamId = _findTargetId(currentTurn, ga, isAttack, out attendAction);
                        ga.StartTurn(targetTeamId, battleTurnTeam.isCrit, showNumber, battleTurnTeam.dragonDeadPercent, attendAction, surviveNumber);
                        if (targetTeamId == BattleTeamId.TEAM_WALL)
                        {
                            _wallBeTarget(ga);
                        }
                    }
                    else
                    {
                        bool attendAction;
                        BattleTeamId targetTeamId = _findTargetId(currentTurn, ga, isAttack, out attendAction);
                        // A group not listed this turn gets no crit, a dragonDeadPercent of 0 and
                        // -1 as surviveNumber, and keeps RestNumber figures.
                        ga.StartTurn(targetTeamId, false, ga.RestNumber, 0, attendAction, -1);
                        if (targetTeamId == BattleTeamId.TEAM_WALL)
                        {
                            _wallBeTarget(ga);
                        }
                    }
                }
            }
        }

        private void _wallBeTarget(GroupAction ga)
        {
            if (wallAction != null && !wallAction.IsDie)
            {
                wallAction.AsTarget(ga.members.Length);
            }
        }

        /// <summary>
        /// Updates the boss health bar from the first defending team's survive value in the current
        /// turn, or from the entry's original count when init is set. The value is read on a
        /// 0..10000 scale: 4500 shows "45%" and fills 0.45 of the bar width.
        /// </summary>
        private void SetMonsterBlood(bool init = false)
        {
            if(monsterBlood != null && battleData.defenceSide.soldiers.Count > 0 
                && battleData.battleTurns[currentTurn].defenceTurnTeams.Count > 0)
            {
                int survive = init ? battleData.defenceSide.soldiers[0].original : battleData.battleTurns[currentTurn].defenceTurnTeams[0].survive;
                UIPanel uIPanel = monsterBlood.GetComponent<UIPanel>();
                if(uIPanel != null)
                {
                    UIMonsterBlood uIMonsterBlood = (UIMonsterBlood)uIPanel.ui;
                    uIMonsterBlood.title.text = (survive * 1.0f / 100) + "%";
                    uIMonsterBlood.hp.maskArea.width = uIMonsterBlood.hp.width * survive * 1.0f / 10000;
                }
            }
        }


        /// <summary>
        /// Looks up a group's target from the following turn onward; isAttack is derived from the
        /// group's side and isMyAttack, and the attend flag is discarded.
        /// </summary>
        public BattleTeamId _findNextTargetId(GroupAction ga, bool isEnemey)
        {
            bool b;
            bool isAttack = isEnemey == isMyAttack ? false : true;
            return _findTargetId(currentTurn + 1, ga, isAttack, out b);
        }

        /// <summary>
        /// Finds the team a group should aim at. Attackers default to the wall while it stands;
        /// then turns from currentTurnNum onward are scanned for this team's first entry with a
        /// real target. With no recorded target and no wall, the nearest living opposing group by
        /// squared distance is chosen, or TEAM_NONE if none lives.
        /// </summary>
        private BattleTeamId _findTargetId(int currentTurnNum, GroupAction ga, bool isAttack, out bool attendAction)
        {
            BattleTeamId bestBattleTeamId = BattleTeamId.TEAM_NONE;
            if(isAttack && wallAction != null && !wallAction.IsDie)
            {
                bestBattleTeamId = BattleTeamId.TEAM_WALL;
            }
            List<BattleTurn> battleTurns = battleData.battleTurns;
            attendAction = false;
            for (int i = currentTurnNum; i < battleTurns.Count; ++i)
            {
                List<BattleTurnTeam> list = (isAttack) ? battleTurns[i].attackTurnTeams : battleTurns[i].defenceTurnTeams;
                for (int j = 0; j < list.Count; ++j)
                {
                    BattleTurnTeam btt = list[j];
                    if (ga.teamId == btt.teamId)
                    {
                        if(btt.targetTeamId != BattleTeamId.TEAM_NONE)
                        {
                            // attendAction compares against the field currentTurn, not the
                            // parameter, so only a target found in the turn now playing counts as
                            // taking part.
                            attendAction = i == currentTurn;
                            return btt.targetTeamId;
                        }
                    }
                }
                // With the wall as default only the first scanned turn is checked; if this team
                // has no target there, the wall is returned without looking further ahead.
                if(bestBattleTeamId == BattleTeamId.TEAM_WALL)
                {
                    return bestBattleTeamId;
                }
            }

            if(bestBattleTeamId == BattleTeamId.TEAM_NONE)
            {
                GroupAction[] gaset = (isAttack == isMyAttack) ? enemySet : selfSet;
                GroupAction ga2 = null;
                float sqrMagnitude = 0;
                for (int j = 0; j < gaset.Length; ++j)
                {
                    GroupAction tmpGa = gaset[j];
                    if (!tmpGa.AllDie)
                    {
                        float nsm = (ga.transform.position - tmpGa.transform.position).sqrMagnitude;
                        if (ga2 == null || nsm < sqrMagnitude)
                        {
                            ga2 = tmpGa;
                            sqrMagnitude = nsm;
                        }
                    }
                }
                if(ga2 != null)
                {
                    bestBattleTeamId = ga2.teamId;
                }
            }

            return bestBattleTeamId;
        }

        /// <summary>
        /// Ends the current round: loop sounds stop, projectiles are hidden, further turn
        /// processing stops through isOver, and the winner and loser animations play. A further
        /// round is started only when the player won and BattleDatas has entries left; otherwise
        /// the battle ends.
        /// </summary>
        public void RoundOver()
        {
            soundControl.StopAllLoopSounds();
            LogUtils.D("time last:{0}", timeLast);

            isOver = true;

            for (int i = 0; i < projectors.transform.childCount; ++i)
            {
                projectors.transform.GetChild(i).gameObject.SetActive(false);
            }
            bool enemyWin = false;

            // In hunts the player is never shown as the loser, whatever warResult says.
            if (warParams.WarType == WarType.HUNT)
            {
                enemyWin = false;
            }
            else
            {
                enemyWin = battleData.warResult != isMyAttack;
            }
            manager.UIManager.Inst.WarMainView.Over(enemyWin);
            _victory(enemyWin);
            if (!enemyWin && currentRound < warParams.BattleDatas.Count - 1)
            {
                StartCoroutine(NextRound());
            }
            else
            {
                StartCoroutine(GameOver(enemyWin));
            }
        }

        /// <summary>
        /// After 1.2 seconds, removes both armies, undoes the MOVE_BEFORE_START offsets and
        /// advances currentRound. InitWithRound and clearing isOver wait for the camera's
        /// one-second overview move, so setup runs with the camera already in place; the map is
        /// kept.
        /// </summary>
        private IEnumerator NextRound()
        {
            yield return new WaitForSeconds(1.2f);
            ClearSoldiers(false);
            ClearSoldiers(true);
            enemy.transform.position -= new Vector3(0, 0, MOVE_BEFORE_START);
            self.transform.position += new Vector3(0, 0, MOVE_BEFORE_START);
            currentRound += 1;
            Camera.main.transform.DOMove(new Vector3(-90, 180, 20), 1).OnComplete(() =>
            {
                InitWithRound();
                isOver = false;
            });
            Camera.main.transform.DORotate(new Vector3(60, 100, 0), 1);
        }

        /// <summary>
        /// Plays the win or fail sound, waits 1.2 seconds, then shows the result: challenge battles
        /// open ChallengeResultView with all round data and the stage id, other types use the war
        /// view's own result panel.
        /// </summary>
        private IEnumerator GameOver(bool enemyWin)
        {
            if (enemyWin)
            {
                soundControl.PlayFail();
            }
            else
            {
                soundControl.PlayWin();
            }
            yield return new WaitForSeconds(1.2f);
            manager.UIManager.Inst.WarMainView.CloseSpeedArrow();
            if (warParams.WarType == WarType.CHALLENGE)
            {
                Params param = new Params();
                param.Add("resultDatas", warParams.BattleDatas);
                param.Add("nextStage", warParams.ChallengeStage);
                manager.UIManager.Inst.OpenFull<UI.main.ChallengeResultView>(param);
            }
            else
            {
                manager.UIManager.Inst.WarMainView.ShowResult(enemyWin);
            }
        }

        /// <summary>
        /// Clears a side's group members and destroys its hero and dragon objects so the next round
        /// can create new ones.
        /// </summary>
        private void ClearSoldiers(bool isEnemy)
        {
            GroupAction[] gaSet = (isEnemy) ? enemySet : selfSet;
            for (int i = 0; i < gaSet.Length; ++i)
            {
                gaSet[i].ClearMember();
            }
            GameObject heroGo = (isEnemy) ? enemyHero : selfHero;
            if(heroGo != null)
            {
                Destroy(heroGo);
            }
            DragonAction da = (isEnemy) ? enemyDragonAction : selfDragonAction;
            if(da != null)
            {
                Destroy(da.gameObject);
            }
        }

        /// <summary>
        /// isEnemy names the winning side: its groups march toward the camera z minus
        /// CAMERA_Z_OFFSET and its hero goes idle, while the losing groups flee and the losing hero
        /// is either caged or flees depending on caughtHero.
        /// </summary>
        private void _victory(bool isEnemy)
        {
            GroupAction[] gaSet = (isEnemy) ? enemySet : selfSet;
            GroupAction[] gaSet2 = (isEnemy) ? selfSet : enemySet;
            for (int i = 0; i < gaSet.Length; ++i)
            {
                gaSet[i].Victory(Camera.main.transform.position.z - CAMERA_Z_OFFSET);
            }
            for (int i = 0; i < gaSet2.Length; ++i)
            {
                gaSet2[i].Flee();
            }
            HeroVictory(isEnemy);
            if (battleData.caughtHero)
            {
                HeroCaught(!isEnemy);
            }
            else
            {
                HeroFlee(!isEnemy);
            }
        }

        /// <summary>
        /// Turns the hero away and sends it 280 units along z (negated for the enemy hero) at 30
        /// units per second, about 9.3 seconds; DOKill first stops any tween already moving it.
        /// </summary>
        private void HeroFlee(bool isEnemy)
        {
            GameObject hero = isEnemy ? enemyHero : selfHero;
            if (hero != null)
            {
                HeroFight hf = hero.GetComponentInChildren<HeroFight>();
                if (hf != null)
                {
                    hf.onlyIdle = true;
                }
                HeroRunState(true, isEnemy);
                float targetZ = 280;
                if (isEnemy) targetZ = -targetZ;
                Vector3 gotoPosition = new Vector3(0, 0, hero.transform.position.z + targetZ);
                hero.transform.DOKill();
                hero.transform.DOLookAt(gotoPosition, 0.5f).OnComplete(() =>
                {
                    float z = Math.Abs(gotoPosition.z - hero.transform.position.z);
                    hero.transform.DOMove(gotoPosition, z / 30);
                });
            }
        }

        /// <summary>
        /// Drops a cage from 30 units above the hero in one second with an accelerating ease; on
        /// landing an effect spawns and the catch sound plays. The cage's shadow grows from scale 1
        /// to 2.8 over the same second so it tracks the fall.
        /// </summary>
        private void HeroCaught(bool isEnemy)
        {
            GameObject hero = isEnemy ? enemyHero : selfHero;
            if (hero != null)
            {
                HeroFight hf = hero.GetComponentInChildren<HeroFight>();
                if (hf != null)
                {
                    hf.onlyIdle = true;
                }
                HeroRunState(false, isEnemy);
                GameObject prison = Instantiate(Resources.Load<GameObject>("Prefabs/Heros/laolong"));
                prison.transform.position = hero.transform.position + new Vector3(0, 30, 0);
                prison.transform.DOMoveY(0, 1f).SetEase(Ease.InExpo).OnComplete(() =>
                {
                    GameObject go = Instantiate(Resources.Load<GameObject>("Effects/laolong_texiao"));
                    go.transform.position = prison.transform.position;
                    soundControl.PlayHeroCatch();
                });
                GameObject go2 = Instantiate(Resources.Load<GameObject>("Prefabs/Soldiers/Soldiers_shadow"));
                go2.transform.parent = prison.transform;
                go2.transform.localPosition = new Vector3(0, 0.01f, 0);
                go2.transform.localScale = Vector3.one;
                go2.transform.DOScale(new Vector3(2.8f, 1, 2.8f), 1f).SetEase(Ease.InExpo);
            }
        }

        /// <summary>
        /// Sets the "isRun" animator parameter on the hero root when an Animator is present there.
        /// </summary>
        private void HeroRunState(bool isRun, bool isEnemy)
        {
            GameObject hero = isEnemy ? enemyHero : selfHero;
            if (hero != null)
            {
                Animator animator = hero.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.SetBool("isRun", isRun);
                }
            }
        }

        /// <summary>
        /// Puts the winning hero into its idle-only fight state and stops its run animation.
        /// </summary>
        private void HeroVictory(bool isEnemy)
        {
            GameObject hero = isEnemy ? enemyHero : selfHero;
            if (hero != null)
            {
                HeroFight hf = hero.GetComponentInChildren<HeroFight>();
                if (hf != null)
                {
                    hf.onlyIdle = true;
                }
                HeroRunState(false, isEnemy);
            }
        }

        /// <summary>
        /// Picks the z the camera should follow, in priority order: the first living player
        /// infantry or cavalry group, then (when no wall stands) the first living enemy infantry or
        /// cavalry group, then the player's first living master group, then the first living siege
        /// group. If all are gone the current camera z is returned so the camera stays put.
        /// </summary>
        private float _calNewCameraZ()
        {
            for (int i = 0; i < selfSet.Length; ++i)
            {
                GroupAction ga = selfSet[i];
                if (!ga.AllDie)
                {
                    if (ga.stype == "infantry" || ga.stype == "cavalry")
                    {
                        return ga.transform.position.z + CAMERA_Z_OFFSET;
                    }
                }
            }
            if (wallAction == null || wallAction.IsDie)
            {
                for (int i = 0; i < enemySet.Length; ++i)
                {
                    GroupAction ga = enemySet[i];
                    if (!ga.AllDie)
                    {
                        if (ga.stype == "infantry" || ga.stype == "cavalry")
                        {
                            return ga.transform.position.z + CAMERA_Z_OFFSET;
                        }
                    }
                }
            }
            for (int i = 0; i < selfSet.Length; ++i)
            {
                GroupAction ga = selfSet[i];
                if (!ga.AllDie && ga.stype == "master")
                {
                    if (wallAction == null || wallAction.IsDie)
                    {
                        return ga.transform.position.z + CAMERA_Z_OFFSET_M;
                    }
                    else
                    {
                        return ga.transform.position.z + CAMERA_Z_OFFSET_M_W;
                    }
                }
            }
            for (int i = 0; i < selfSet.Length; ++i)
            {
                GroupAction ga = selfSet[i];
                if (!ga.AllDie && ga.stype == "siege")
                {
                    if (wallAction == null || wallAction.IsDie || wallAction.IsEnemy)
                    {
                        return ga.transform.position.z + CAMERA_Z_OFFSET_S;
                    }
                    else
                    {
                        return ga.transform.position.z + CAMERA_Z_OFFSET_S_W;
                    }
                }
            }
            return Camera.main.transform.position.z;
        }
            
        /// <summary>
        /// Eases the camera's z toward the target at CAMERA_SPEED, e.g. 0.02 s of movement shifts
        /// it 0.3 units and it stops within 1 unit. Each hero then trails the camera by a fixed gap
        /// (45 for the player's, 95 for the enemy's) and runs while moving, unless the standing
        /// wall belongs to that hero's own side.
        /// </summary>
        private void CheckMoveCamera(float deltaTime)
        {
            float cameraNewZ = _calNewCameraZ();
            // Hysteresis: with a target of 50, a new estimate of 58 is ignored and 61 replaces it,
            // so small group jitter does not keep retargeting the camera.
            int threhold = 10;
            if (Mathf.Abs(cameraNewZ - cameraTargetZ) > threhold)
            {
                cameraTargetZ = cameraNewZ;
            }
            if (Mathf.Abs(cameraTargetZ - Camera.main.transform.position.z) > 1f)
            {
                float deltaZ = cameraTargetZ - Camera.main.transform.position.z;
                float delta = deltaZ > 0 ? System.Math.Min(CAMERA_SPEED * deltaTime, deltaZ) : System.Math.Max(-CAMERA_SPEED * deltaTime, deltaZ);
                Camera.main.transform.position += new Vector3(0, 0, delta);
            }

            if (selfHero != null)
            {
                if (wallAction == null || wallAction.IsDie || wallAction.IsEnemy)
                {
                    Vector3 heroGoPosition = selfHero.transform.position;
                    float targetZ = Camera.main.transform.position.z - 45f;
                    if (Mathf.Abs(targetZ - heroGoPosition.z) > 1f)
                    {
                        float deltaZ = targetZ - heroGoPosition.z;
                        float delta = deltaZ > 0 ? System.Math.Min(CAMERA_SPEED * deltaTime, deltaZ) : System.Math.Max(-CAMERA_SPEED * deltaTime, deltaZ);
                        HeroRunState(true, false);
                        selfHero.transform.position += new Vector3(0, 0, delta);
                    }
                    else
                    {
                        HeroRunState(false, false);
                    }
                }
            }
            if (enemyHero != null)
            {
                if (wallAction == null || wallAction.IsDie || !wallAction.IsEnemy)
                {
                    Vector3 heroGoPosition = enemyHero.transform.position;
                    float targetZ = Camera.main.transform.position.z - 95f;
                    if (Mathf.Abs(targetZ - heroGoPosition.z) > 1f)
                    {
                        float deltaZ = targetZ - heroGoPosition.z;
                        float delta = deltaZ > 0 ? System.Math.Min(CAMERA_SPEED * deltaTime, deltaZ) : System.Math.Max(-CAMERA_SPEED * deltaTime, deltaZ);
                        HeroRunState(true, true);
                        enemyHero.transform.position += new Vector3(0, 0, delta);
                    }
                    else
                    {
                        HeroRunState(false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Takes a projectile from the pool matching the sender's prefab name and launches it;
        /// siege units draw from the siege pools, all others from projectorPoolDict. No shot is
        /// made when the prefab has no pool or the pool returns null.
        /// </summary>
        public void CreateProjector(SoldierAction sender)
        {
            if (sender.stype == "siege")
            {
                SiegeProjectorPool spp;
                if (siegeProjectorPoolDict.TryGetValue(PrefabConf.Inst[sender.sid], out spp))
                {
                    SiegeProjectorAction spa = spp.New;
                    if (spa != null)
                    {
                        spa.Send(this, sender);
                    }
                }
            }
            else
            {
                ProjectorPool pp;
                if (projectorPoolDict.TryGetValue(PrefabConf.Inst[sender.sid], out pp))
                {
                    ProjectorAction pa = pp.New;
                    if (pa != null)
                    {
                        pa.Send(this, sender);
                    }
                }
            }
        }

		/// <summary>
		/// Returns a finished projectile to the pool chosen by the shooter's sid; it must match the
		/// pool CreateProjector took it from.
		/// </summary>
		public void HideProjector(ProjectorAction action, string sid)
		{
			ProjectorPool pp;
			if (projectorPoolDict.TryGetValue(PrefabConf.Inst[sid], out pp))
			{
				pp.Return(action, true);
			}
		}

		public void HideSiegeProjector(SiegeProjectorAction action, string sid)
		{
			SiegeProjectorPool spp;
			if (siegeProjectorPoolDict.TryGetValue(PrefabConf.Inst[sid], out spp))
			{
				spp.Return(action, true);
			}
		}

        /// <summary>
        /// Kills the two stored master sequences with completion so their callbacks cannot act on
        /// this destroyed scene later, drops the static warParams when allowed, and tears down the
        /// UI. A failing DestroyAllUI is only logged so the scene's teardown still finishes.
        /// </summary>
        void OnDestroy()
        {
            if(sequence1 != null)
            {
                sequence1.Kill(true);
            }
            if(sequence2 != null)
            {
                sequence2.Kill(true);
            }
            if (warParams.clearOnDestroy)
            {
                warParams = null;
            }
            try
            {
                manager.UIManager.Inst.DestroyAllUI();
            }
            catch(System.Exception e)
            {
                Debug.Log("DestroyAllUI error:" + e.Message);
            }
        }

        /// <summary>
        /// Clearing isStart turns IsRun off, which halts turn checks and camera follow; groups
        /// still get GroupUpdate each fixed step.
        /// </summary>
        public void Pause()
        {
            isStart = false;
            soundControl.PauseAllLoopSounds(true);
        }

        /// <summary>
        /// Turns IsRun back on unless the round is already over, and resumes looping sounds.
        /// </summary>
        public void Resume()
        {
            isStart = true;
            soundControl.PauseAllLoopSounds(false);
        }
    }
}
