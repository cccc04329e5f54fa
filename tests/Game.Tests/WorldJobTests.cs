using data;
using FairyGUI;
using GameServer;
using Launcher;
using manager;
using nornera.proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UI;
using UI.components;
using UI.main;
using UI.military;
using UI.world;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    // J33-J37 the world map: the launcher's player through the views' buttons and taps, another player as a second socket client
    public class WorldJobTests : IDisposable {
        public WorldJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        static IEnumerable<string> Tips() {
            return Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) ).OfType<UITips>().Select( t => t.title );
        }

        static UIMain Main {
            get { return (UIMain)(object)GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui; }
        }

        // a player who has the rename task (the world opens without the first rename) and the soldiers of the start
        static void Ready( Account a ) {
            a.UserListData.tasks.Add( new nornera.proto.Task { id = a.NewId(), tid = GameServer.Program.Tables["TaskIds"]["renameId"].ToString() } );
        }

        static void EnterTheWorld() {
            Main.sceneSwitchButton.onClick.Call();
            Assert.True( Player.Until( () => SceneManager.GetActiveScene().name == "WorldScene" && ObjectUtils.WorldSceneLogic() != null, 30 ), "not in the world" );
        }

        static T View<T>() where T : class, UI.IView {
            return Player.Until( () => UIManager.Inst.GetCurrentView<T>() != null, 10 ) ? UIManager.Inst.GetCurrentView<T>() : null;
        }

        // a finger on the middle of the map's cell (a four-cell object stands on its cells' shared corner)
        static void TapCell( int xy ) {
            Vector3 p = Camera.main.WorldToScreenPoint( GameUtils.Location2Point( xy, false ) );
            Commands.Run( "tap " + (int)p.x + " " + (int)p.y );
        }

        // J33/J34: the world shows a monster near the city; a tap opens its info, attack opens the march; the troop goes, fights
        // by the battle rule, comes home with the monster's pack and the hunt report; the map saw the march; without stamina the tip
        [Fact]
        public void AMonsterTappedOnTheMapIsHuntedAndTheTroopComesBackWithAReport() {
            Player.ReachTheCity( Ready );
            Account me = Player.Account;
            int monsterXy;
            lock ( GameServer.Program.Gate ) {
                monsterXy = World.Xy( World.X( me.UserData.city.xy ) + 3, World.Y( me.UserData.city.xy ) );
                World.Of( me.UserData.city.kingdom ).Elements[monsterXy] = new nornera.proto.WorldMonster { id = World.NewId(), xy = monsterXy, mid = "goblin", level = 1 };
            }
            EnterTheWorld();
            Assert.True( Player.Until( () => GameObject.Find( "Monster_" + monsterXy ) != null, 20 ), "no monster on the map" );
            TapCell( monsterXy );
            MonsterInfoView info = View<MonsterInfoView>();
            Assert.True( Player.Until( () => info.UI.healthPb.max == 500 ) ); // 4119: the monster's health
            info.UI.attackBtn.onClick.Call();
            MarchView march = View<MarchView>();
            Assert.NotNull( march );
            Assert.True( Player.Until( () => march.UI.selection.selectedPage == "true" ) ); // the view fills the rows up to the hero's leadership
            march.UI.btnMarch.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 1 ), string.Join( ";", Tips() ) + Launcher.Screen.Print() );
            Troops troop = Data.Inst.Troopss[0];
            Assert.Equal( Troops.TroopTask.TASK_ATTACK_MONSTER, troop.task );
            Assert.Equal( 10 - 10, Data.Inst.UserResource.stamina ); // huntOriginalStamina 10, needStamina 10
            long exp = Data.Inst.UserResource.exp;
            Assert.True( Player.Until( () => Data.Inst.Troopss.Count == 0, 60 ), "the troop did not come home" );
            Assert.True( Data.Inst.UserResource.exp > exp );
            Assert.Single( Mails.Box( me ).FindAll( g => g.MailTypeId == "huntReport" && g.Rounds.Count == 1 ) );
        }
    }
}
