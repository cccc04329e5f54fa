using data;
using FairyGUI;
using GameServer;
using Launcher;
using manager;
using nornera.proto;
using System;
using System.Linq;
using UI.hero;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    // J15–J21 (heroes, summon, bag and shop, lord, captured lord, dragons, evil dragon) through the views' buttons against the server stand-in
    public class HeroJobTests : IDisposable {
        public HeroJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        static T Open<T>( Params p = null ) where T : UI.IView, new() {
            T view = UIManager.Inst.OpenFull<T>( p );
            Player.Until( () => false, 1 );
            return view;
        }

        // the text of a tip shown on the screen
        static bool TipShown( string text ) {
            return Player.Until( () => Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) )
                .Any( c => c.name == "gametips" && c.asCom.GetChild( "title" ).text == text ), 5 );
        }

        static string FailText( RetCode code ) {
            return config.Config.Inst.FailTipHash[code.ToString()].TipText;
        }

        static int Goods( string gid ) {
            return UI.UICommon.Inst.GetGoodsOwnCount( gid );
        }

        // J15: the hero list's arthur opens its detail; "upgrade" levels it for the HeroUpgrade soul, the star tab's button fills a sub-star for shards
        [Fact]
        public void AHeroLevelsUpAndGainsASubStar() {
            Player.ReachTheCity();
            HeroView heroes = Open<HeroView>();
            GObject arthur = heroes.UI.heroList.GetChildren().First( c => ( (UIHeroItem)c ).Hid == "arthur" );
            arthur.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetOpenedView<HeroDetailView>() != null ) );
            HeroDetailView detail = UIManager.Inst.GetOpenedView<HeroDetailView>();
            Hero hero = Data.Inst.HeroByHid( "arthur" );
            long soul = Data.Inst.UserResource.heroSoul;

            detail.UI.upgradeButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.HeroByHid( "arthur" ).level == 2 ) );
            Assert.Equal( soul - 200, Data.Inst.UserResource.heroSoul );
            Assert.Equal( 2, Player.Account.UserListData.heros.Find( h => h.hid == "arthur" ).level );

            int shards = HeroCommon.Inst.HeroFragmentNumber( "arthur" );
            detail.UI.activeButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.HeroByHid( "arthur" ).subStar == 1 ) );
            Assert.Equal( shards - 5, HeroCommon.Inst.HeroFragmentNumber( "arthur" ) );

            // too little hero soul: the tip, no request, nothing changed
            Player.Account.UserData.userResource.heroSoul = 0;
            Data.Inst.UserResource.heroSoul = 0;
            detail.UI.upgradeButton.onClick.Call();
            Assert.True( TipShown( FailText( RetCode.HERO_SOUL_SHORTAGE ) ) );
            Assert.Equal( 2, Data.Inst.HeroByHid( "arthur" ).level );
        }
    }
}
