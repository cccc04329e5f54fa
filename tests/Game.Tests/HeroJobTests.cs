using data;
using FairyGUI;
using GameServer;
using Launcher;
using manager;
using nornera.proto;
using System;
using System.Linq;
using UI.hero;
using UI.main;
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

        // J16: the statue's free call draws from NormalHeroProbability; the token call takes the summon token
        [Fact]
        public void TheStatueSummonsOnceFreeAndOnceForAToken() {
            Player.ReachTheCity();
            UI.summon.SummonView statue = Open<UI.summon.SummonView>();
            int token = Goods( config.Config.Inst.GoodsIds.NormalCallGoodsId );
            statue.UI.norFreeSummonButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.HeroCallLog.normalCallTimes == 1 ) );
            Assert.Equal( 1, Data.Inst.HeroCallLog.luck );
            Assert.Equal( 1, Player.Account.UserData.heroCallLog.normalCallTimes );

            statue.UI.norSummonButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.HeroCallLog.luck == 2 ) );
            Assert.Equal( token - 1, Goods( config.Config.Inst.GoodsIds.NormalCallGoodsId ) );

            // no advanced token and too few diamonds: the tip, nothing sent
            int diamonds = Data.Inst.User.diamond;
            Player.Account.UserData.user.diamond = Data.Inst.User.diamond = 0;
            Player.Account.UserListData.goodss.RemoveAll( g => g.gid == config.Config.Inst.GoodsIds.AdvanceCallGoodsId );
            Data.Inst.Goodss.RemoveAll( g => g.gid == config.Config.Inst.GoodsIds.AdvanceCallGoodsId );
            UIManager.Inst.CloseAll();
            statue = Open<UI.summon.SummonView>();
            statue.UI.advSummonButon.onClick.Call();
            Assert.True( TipShown( FailText( RetCode.DIAMOND_SHORTAGE ) ) );
            Assert.Equal( 2, Data.Inst.HeroCallLog.luck );
        }

        // J17: the shop tab buys a food pack for its Shop price; the bag tab uses it for 1000 food
        [Fact]
        public void TheShopSellsAFoodPackAndTheBagUsesIt() {
            Player.ReachTheCity();
            UI.bag.BagStoreView bag = Open<UI.bag.BagStoreView>( new Params { { "type", "diamondShop" } } );
            bag.UI.typeControl.selectedPage = "resource"; // the tab button as the player taps it
            Player.Until( () => false, 1 );
            int diamonds = Data.Inst.User.diamond, packs = Goods( "foodPack" );
            Pick<UI.bag.UIStoreSubItem>( bag.UI.goodsList, i => i.sid == "shop_foodPack" ).onClick.Call();
            bag.UI.buyButton.onClick.Call();
            Assert.True( Player.Until( () => Goods( "foodPack" ) == packs + 1 ) );
            Assert.Equal( diamonds - 10, Data.Inst.User.diamond );

            long food = Data.Inst.City.food;
            bag.UI.tabControl.selectedPage = "bag";
            Player.Until( () => false, 1 );
            Pick<UI.bag.UIBagSubItem>( bag.UI.goodsOwnList, i => ( (Goods)i.data ).gid == "foodPack" ).onClick.Call();
            bag.UI.useButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.City.food >= food + 1000 ) );
            Assert.Equal( packs, Goods( "foodPack" ) );

            // too few diamonds for the shop's price: the tip, nothing bought
            Player.Account.UserData.user.diamond = Data.Inst.User.diamond = 5;
            bag.UI.tabControl.selectedPage = "diamondShop";
            Player.Until( () => false, 1 );
            Pick<UI.bag.UIStoreSubItem>( bag.UI.goodsList, i => i.sid == "shop_foodPack" ).onClick.Call();
            bag.UI.buyButton.onClick.Call();
            Assert.True( TipShown( FailText( RetCode.DIAMOND_SHORTAGE ) ) );
            Assert.Equal( packs, Goods( "foodPack" ) );
        }

        // J18: the weapon's change view wears the sword; the talent's detail sets a point; the rename card's view renames the lord (a taken name refused by the check)
        [Fact]
        public void TheLordWearsArmourSetsATalentAndIsRenamed() {
            GameServer.Program.Accounts.Create( "someone-else", "en", GameServer.Program.Now() ).UserData.user.name = "Mordred";
            Player.ReachTheCity();
            Armor sword = Data.Inst.Armors.Find( x => x.aid == "ironSword" );
            UI.role.ChangeArmorView armour = Open<UI.role.ChangeArmorView>( new Params { { "position", "weapon" }, { "id", sword.id }, { "memoryId", 0 } } );
            armour.UI.equipButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.ArmorById( sword.id ).@using ) );

            UIManager.Inst.CloseAll();
            UI.role.TalentDetailView talent = Open<UI.role.TalentDetailView>( new Params { { "tid", "swiftBuilding" }, { "group", Data.Inst.User.currentTalentGroup } } );
            talent.UI.upgradeButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.Talents.Exists( t => t.talentId == "swiftBuilding" && t.level1 == 1 ) ) );
            // the one point of level 1 is spent: the tip, nothing sent
            UIManager.Inst.CloseAll();
            talent = Open<UI.role.TalentDetailView>( new Params { { "tid", "richHarvest" }, { "group", 1 } } );
            talent.UI.upgradeButton.onClick.Call();
            Assert.True( TipShown( FailText( RetCode.TALENT_POINT_SHORTAGE ) ) );
            Assert.DoesNotContain( Player.Account.UserListData.talents, t => t.talentId == "richHarvest" );

            UIManager.Inst.CloseAll();
            UI.role.UIMainRole role = RoleScreen();
            role.changeNameButton.onClick.Call();
            Player.Until( () => false, 1 );
            UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>().UI.actionButton.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetOpenedView<UI.components.ChangeNameView>() != null ) );
            UI.components.ChangeNameView rename = UIManager.Inst.GetOpenedView<UI.components.ChangeNameView>();
            string name = Data.Inst.User.name;
            rename.UI.newNameTxt.text = "Mordred";
            rename.UI.newNameTxt.onFocusOut.Call();
            Assert.True( Player.Until( () => rename.UI.inputBox.state.selectedPage == "wrong" ) );
            rename.UI.confirmButton.onClick.Call();
            rename.UI.newNameTxt.text = "";
            rename.UI.confirmButton.onClick.Call();
            Player.Until( () => false, 1 );
            Assert.Equal( name, Player.Account.UserData.user.name );

            rename.UI.newNameTxt.onFocusIn.Call();
            rename.UI.newNameTxt.text = "Galahad";
            rename.UI.newNameTxt.onFocusOut.Call();
            Assert.True( Player.Until( () => rename.UI.inputBox.state.selectedPage == "right" ) );
            rename.UI.confirmButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.User.name == "Galahad" ) );
            Assert.Equal( 0, Goods( config.Config.Inst.GoodsIds.ChangeNameGoodsId ) );
        }

        // J19: a captured lord cannot pay a ransom beyond his crystal; he takes the poison (one vial a day of wait left), then revives with a feather
        [Fact]
        public void ACapturedLordDiesAndRevives() {
            int now = GameServer.Program.Now();
            Account captor = GameServer.Program.Accounts.Create( "captor", "en", now );
            Player.ReachTheCity( a => {
                a.UserData.userRole.leaderState = UserRole.LeaderState.LEADER_STATE_KILL_WAIT;
                a.UserData.userRole.capturedByUid = captor.Uid;
                a.UserData.userRole.stateStartTime = now;
                a.UserData.userRole.stateEndTime = now + 2 * 86400 - 100;
                a.UserData.userRole.ransom = 5000;
                a.UserListData.goodss.Add( new Goods { id = a.NewId(), gid = "suicideGoods", number = 2 } );
                a.UserListData.goodss.Add( new Goods { id = a.NewId(), gid = "reviveGoods", number = 1 } );
            } );
            UI.role.UIMainRole role = RoleScreen();
            role.specialPos.payRansomButton.onClick.Call();
            Assert.True( TipShown( FailText( RetCode.CRYSTAL_SHORTAGE ) ) );
            Assert.Equal( 5000, Player.Account.UserData.userRole.ransom );

            role.killSelfButton.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>() != null ) );
            UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>().UI.useManyButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_KILLED ) );
            Assert.Equal( 0, Goods( "suicideGoods" ) );
            Assert.Equal( 0, Data.Inst.UserRole.capturedByUid );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>() == null ) ); // the reply closes the prompt

            role.reviveButton.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>() != null ) );
            UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>().UI.actionButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_NORMAL ) );
            Assert.Equal( 0, Goods( "reviveGoods" ) );
        }

        // the lord's screen, as the main screen's head opens it
        static UI.role.UIMainRole RoleScreen() {
            UIMain main = (UIMain)(object)GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui;
            main.headInfo.userIcon.onClick.Call();
            Player.Until( () => false, 1 );
            return Find<UI.role.UIMainRole>( GRoot.inst );
        }

        static T Find<T>( GComponent parent ) where T : GComponent {
            foreach ( GObject c in parent.GetChildren() ) {
                T found = c as T ?? ( c is GComponent ? Find<T>( (GComponent)c ) : null );
                if ( found != null ) return found;
            }
            return null;
        }

        // the sub-item of a list of rows (bag, shop) that matches
        static T Pick<T>( GList rows, Func<T, bool> match ) where T : GObject {
            return rows.GetChildren().SelectMany( r => ( (GComponent)r ).GetChildren().OfType<GList>().SelectMany( l => l.GetChildren() ) )
                .OfType<T>().First( match );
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
