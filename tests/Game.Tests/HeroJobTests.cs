/*
 * Tests of the hero jobs: each one either clicks a view's buttons or sends a raw request through
 * Player.Request, and then checks the client's copy (Data.Inst) and often also the server's copy
 * (Player.Account). The constructor resets the engine loop and starts the local server before
 * Player.ReachTheCity builds the account. Any change made to that account after ReachTheCity is
 * written to both copies, because a direct write to one copy does not change the other. Open,
 * RoleScreen, Find and Pick locate views and list items, and TipShown with FailText checks the
 * configured failure tip for a RetCode.
 */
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
    // the hero jobs (heroes, summon, bag and shop, lord, captured lord, dragons, evil dragon) through the views' buttons against the server stand-in
    public class HeroJobTests : IDisposable {
        /// <summary>
        /// xUnit builds a new instance for each fact, so this runs before every test: the loop is
        /// reset and the server started before the test's ReachTheCity.
        /// </summary>
        public HeroJobTests() {
            EngineLoop.Reset();
            LocalServer.Start();
        }

        /// <summary>
        /// xUnit calls Dispose after each fact; it repeats the reset and stops the server that the
        /// constructor started.
        /// </summary>
        public void Dispose() {
            EngineLoop.Reset();
            LocalServer.Stop();
        }

        /// <summary>
        /// Opens the view full-screen with the optional Params, then waits once before returning
        /// it.
        /// </summary>
        static T Open<T>( Params p = null ) where T : UI.IView, new() {
            T view = UIManager.Inst.OpenFull<T>( p );
            // The condition is never true, so Until returns only when its limit of 1 runs out;
            // this is a pause that lets the new view build before its buttons are clicked. The
            // result is ignored on purpose.
            Player.Until( () => false, 1 );
            return view;
        }

        // the text of a tip shown on the screen
        static bool TipShown( string text ) {
            // Checks only the direct children of GRoot for a component named "gametips" whose
            // "title" child shows the text, and retries until the limit of 5. The bool is returned
            // so each caller can assert on it.
            return Player.Until( () => Enumerable.Range( 0, GRoot.inst.numChildren ).Select( i => GRoot.inst.GetChildAt( i ) )
                .Any( c => c.name == "gametips" && c.asCom.GetChild( "title" ).text == text ), 5 );
        }

        /// <summary>
        /// The failure tip is looked up by the RetCode's enum name, so assertions compare against
        /// the configured text rather than a literal.
        /// </summary>
        static string FailText( RetCode code ) {
            return config.Config.Inst.FailTipHash[code.ToString()].TipText;
        }

        /// <summary>
        /// This is the client-side count of a goods id; the server's list is not read here.
        /// </summary>
        static int Goods( string gid ) {
            return UI.UICommon.Inst.GetGoodsOwnCount( gid );
        }

        // the statue's free call draws from NormalHeroProbability; the token call takes the summon token
        [Fact]
        public void TheStatueSummonsOnceFreeAndOnceForAToken() {
            Player.ReachTheCity();
            UI.summon.SummonView statue = Open<UI.summon.SummonView>();
            // The token count is taken before both calls, so the paid call can be checked as
            // exactly one token fewer.
            int token = Goods( config.Config.Inst.GoodsIds.NormalCallGoodsId );
            statue.UI.norFreeSummonButton.onClick.Call();
            // The wait is on the client's counter; the next assertions then show that the same
            // reply also reached the server account.
            Assert.True( Player.Until( () => Data.Inst.HeroCallLog.normalCallTimes == 1 ) );
            Assert.Equal( 1, Data.Inst.HeroCallLog.luck );
            Assert.Equal( 1, Player.Account.UserData.heroCallLog.normalCallTimes );

            // The paid normal call raises luck to 2, as the free one raised it to 1, and it uses
            // one token.
            statue.UI.norSummonButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.HeroCallLog.luck == 2 ) );
            Assert.Equal( token - 1, Goods( config.Config.Inst.GoodsIds.NormalCallGoodsId ) );

            // no advanced token and too few diamonds: the tip, nothing sent
            int diamonds = Data.Inst.User.diamond;
            // Both copies are zeroed because a direct write reaches only the copy it names.
            Player.Account.UserData.user.diamond = Data.Inst.User.diamond = 0;
            // The advanced token is removed from the server list and the client list alike, so
            // neither side has one to use.
            Player.Account.UserListData.goodss.RemoveAll( g => g.gid == config.Config.Inst.GoodsIds.AdvanceCallGoodsId );
            Data.Inst.Goodss.RemoveAll( g => g.gid == config.Config.Inst.GoodsIds.AdvanceCallGoodsId );
            UIManager.Inst.CloseAll();
            // The statue is opened again after the data change, and the advanced call is made from
            // this new view.
            statue = Open<UI.summon.SummonView>();
            statue.UI.advSummonButon.onClick.Call();
            Assert.True( TipShown( FailText( RetCode.DIAMOND_SHORTAGE ) ) );
            // Luck is still 2, so no call went through.
            Assert.Equal( 2, Data.Inst.HeroCallLog.luck );
        }

        // the shop tab buys a food pack for its Shop price; the bag tab uses it for 1000 food; a teleport shows on the
        // bag's military tab; the resource view sells the other resources' packs
        [Fact]
        public void TheShopSellsAFoodPackAndTheBagUsesIt() {
            Player.ReachTheCity();
            // The "type" param opens the bag store on its diamondShop tab.
            UI.bag.BagStoreView bag = Open<UI.bag.BagStoreView>( new Params { { "type", "diamondShop" } } );
            // The typeControl page is set directly, since no tab button is clicked here.
            bag.UI.typeControl.selectedPage = "resource"; // the tab button as the player taps it
            Player.Until( () => false, 1 );
            int diamonds = Data.Inst.User.diamond, packs = Goods( "foodPack" );
            // The click selects the item, and buyButton then buys whatever is selected, so the two
            // clicks have to come in this order.
            Pick<UI.bag.UIStoreSubItem>( bag.UI.goodsList, i => i.sid == "shop_foodPack" ).onClick.Call();
            bag.UI.buyButton.onClick.Call();
            Assert.True( Player.Until( () => Goods( "foodPack" ) == packs + 1 ) );
            // The food pack costs 10 diamonds.
            Assert.Equal( diamonds - 10, Data.Inst.User.diamond );

            long food = Data.Inst.City.food;
            bag.UI.tabControl.selectedPage = "bag";
            Player.Until( () => false, 1 );
            // On the bag tab, items are matched by the gid of their Goods data instead of a shop
            // sid.
            Pick<UI.bag.UIBagSubItem>( bag.UI.goodsOwnList, i => ( (Goods)i.data ).gid == "foodPack" ).onClick.Call();
            bag.UI.useButton.onClick.Call();
            // The check is "at least 1000 more", so the wait only needs the pack's effect to have
            // arrived.
            Assert.True( Player.Until( () => Data.Inst.City.food >= food + 1000 ) );
            // One pack bought and one used leaves the count where it started.
            Assert.Equal( packs, Goods( "foodPack" ) );

            // a random teleport bought on the shop's military tab shows on the bag's
            bag.UI.tabControl.selectedPage = "diamondShop";
            bag.UI.typeControl.selectedPage = "military";
            Player.Until( () => false, 1 );
            Pick<UI.bag.UIStoreSubItem>( bag.UI.goodsList, i => i.sid == "shop_randomTeleport" ).onClick.Call();
            bag.UI.buyButton.onClick.Call();
            // The wait expects exactly 1 teleport, so the account must start with none.
            Assert.True( Player.Until( () => Goods( "randomTeleport" ) == 1 ) );
            bag.UI.tabControl.selectedPage = "bag";
            Player.Until( () => false, 1 );
            Assert.NotNull( Pick<UI.bag.UIBagSubItem>( bag.UI.goodsOwnList, i => ( (Goods)i.data ).gid == "randomTeleport" ) );

            // the resource bar's stone, iron and crystal tabs sell their packs; the crystal one bought and used there
            ResourceView resources = Open<ResourceView>( new Params { { "resId", "rock" } } );
            // Tabs 2, 3 and 4 are mapped to names through tab − 2: for example, tab 3 gives index
            // 1, "iron", and so expects "shop_ironPack" as the list's first item.
            for ( int tab = 2; tab <= 4; tab++ ) {
                resources.UI.typeControl.selectedIndex = tab;
                Player.Until( () => false, 1 );
                Assert.Equal( "shop_" + new[] { "rock", "iron", "crystal" }[tab - 2] + "Pack", ( (UI.components.UICommonGoodsItem)resources.UI.resourceList.GetChildAt( 0 ) ).sid );
            }
            long crystal = Data.Inst.City.crystal;
            diamonds = Data.Inst.User.diamond;
            ( (UI.components.UICommonGoodsItem)resources.UI.resourceList.GetChildAt( 0 ) ).buyUseButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.City.crystal == crystal + 1000 ) );
            Assert.Equal( diamonds - 10, Data.Inst.User.diamond ); // shop_crystalPack
            // This closes the resource view so the bag is again the view in use.
            UIManager.Inst.CloseCurrent();

            // the last chest: the reply finds its entry (at 0) and shows what it gave, then the entry goes
            bag.UI.typeControl.selectedPage = "chest";
            Player.Until( () => false, 1 );
            int speedups = Goods( "speedup1m" );
            Pick<UI.bag.UIBagSubItem>( bag.UI.goodsOwnList, i => ( (Goods)i.data ).gid == "resourceChest" ).onClick.Call();
            bag.UI.useButton.onClick.Call();
            // Two conditions are waited on together: the chest gave 2 speed-ups, and its entry is
            // gone from the client's goods.
            Assert.True( Player.Until( () => Goods( "speedup1m" ) == speedups + 2 && Data.Inst.GoodsByGid( "resourceChest" ) == null ) );
            // The reward view appears only after the reply, so it is waited on separately.
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.components.CommonRewardView>() != null ) );
            UIManager.Inst.CloseCurrent();

            // too few diamonds for the shop's price: the tip, nothing bought
            packs = Goods( "foodPack" );
            // Five diamonds is below the pack's price of 10.
            Player.Account.UserData.user.diamond = Data.Inst.User.diamond = 5;
            bag.UI.tabControl.selectedPage = "diamondShop";
            bag.UI.typeControl.selectedPage = "resource";
            Player.Until( () => false, 1 );
            Pick<UI.bag.UIStoreSubItem>( bag.UI.goodsList, i => i.sid == "shop_foodPack" ).onClick.Call();
            bag.UI.buyButton.onClick.Call();
            Assert.True( TipShown( FailText( RetCode.DIAMOND_SHORTAGE ) ) );
            Assert.Equal( packs, Goods( "foodPack" ) );
        }

        // the weapon's change view wears the sword (its buff the account's); the talent's detail sets a point; the rename card's view renames the lord (a taken name refused by the check)
        [Fact]
        public void TheLordWearsArmourSetsATalentAndIsRenamed() {
            // A second account is given the name first, so "Mordred" is already taken when the
            // lord tries it later.
            GameServer.Program.Accounts.Create( "someone-else", "en", GameServer.Program.Now() ).UserData.user.name = "Mordred";
            Player.ReachTheCity();
            Armor sword = Data.Inst.Armors.Find( x => x.aid == "ironSword" );
            // The params name the slot ("weapon"), the armour id and memoryId 0.
            UI.role.ChangeArmorView armour = Open<UI.role.ChangeArmorView>( new Params { { "position", "weapon" }, { "id", sword.id }, { "memoryId", 0 } } );
            armour.UI.equipButton.onClick.Call();
            // The wait is on the client's @using flag for the sword's id.
            Assert.True( Player.Until( () => Data.Inst.ArmorById( sword.id ).@using ) );
            Assert.Equal( 1, Data.Inst.UserBuffByBuffId( "armyATKRate" ).value ); // its ArmorAddon, the account's buff

            UIManager.Inst.CloseAll();
            // This opens the talent in the lord's current group, which is where the one point is
            // spent.
            UI.role.TalentDetailView talent = Open<UI.role.TalentDetailView>( new Params { { "tid", "50002001" }, { "group", Data.Inst.User.currentTalentGroup } } );
            talent.UI.upgradeButton.onClick.Call();
            // The upgrade shows up as the talent's level1 field reaching 1 on the client.
            Assert.True( Player.Until( () => Data.Inst.Talents.Exists( t => t.talentId == "50002001" && t.level1 == 1 ) ) );
            // the one point of level 1 is spent: the tip, nothing sent
            UIManager.Inst.CloseAll();
            // Group 1 is passed explicitly; its only point went to 50002001 above.
            talent = Open<UI.role.TalentDetailView>( new Params { { "tid", "50002002" }, { "group", 1 } } );
            talent.UI.upgradeButton.onClick.Call();
            Assert.True( TipShown( FailText( RetCode.TALENT_POINT_SHORTAGE ) ) );
            // The server's talent list has no entry for the refused talent.
            Assert.DoesNotContain( Player.Account.UserListData.talents, t => t.talentId == "50002002" );

            UIManager.Inst.CloseAll();
            UI.role.UIMainRole role = RoleScreen();
            // The change-name button first opens a use-goods prompt; its action button uses the
            // rename card and opens ChangeNameView.
            role.changeNameButton.onClick.Call();
            Player.Until( () => false, 1 );
            UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>().UI.actionButton.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetOpenedView<UI.components.ChangeNameView>() != null ) );
            UI.components.ChangeNameView rename = UIManager.Inst.GetOpenedView<UI.components.ChangeNameView>();
            string name = Data.Inst.User.name;
            rename.UI.newNameTxt.text = "Mordred";
            // Leaving the field starts the name check; the input box's state page then shows its
            // result.
            rename.UI.newNameTxt.onFocusOut.Call();
            Assert.True( Player.Until( () => rename.UI.inputBox.state.selectedPage == "wrong" ) );
            // Confirming with the taken name and then with an empty one must both leave the name
            // unchanged; after a pause, the server name is compared with the name saved earlier.
            rename.UI.confirmButton.onClick.Call();
            rename.UI.newNameTxt.text = "";
            rename.UI.confirmButton.onClick.Call();
            Player.Until( () => false, 1 );
            Assert.Equal( name, Player.Account.UserData.user.name );

            // Focus is given back before typing, and leaving it again rechecks the new name.
            rename.UI.newNameTxt.onFocusIn.Call();
            rename.UI.newNameTxt.text = "Galahad";
            rename.UI.newNameTxt.onFocusOut.Call();
            Assert.True( Player.Until( () => rename.UI.inputBox.state.selectedPage == "right" ) );
            rename.UI.confirmButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.User.name == "Galahad" ) );
            // The rename card is used up by the successful rename.
            Assert.Equal( 0, Goods( config.Config.Inst.GoodsIds.ChangeNameGoodsId ) );
        }

        // a captured lord cannot pay a ransom beyond his crystal; he takes the poison (one vial a day of wait left), then revives with a feather
        // before his revive time (UserUpgrade killWaitTime) is over
        [Fact]
        public void ACapturedLordDiesAndRevives() {
            // The server's clock is used so the capture times match what the server compares
            // against.
            int now = GameServer.Program.Now();
            // This account exists only so that capturedByUid names a real uid.
            Account captor = GameServer.Program.Accounts.Create( "captor", "en", now );
            // The captured state, the ransom and both vials are set in the callback, so the
            // account starts out captured.
            Player.ReachTheCity( a => {
                a.UserData.userRole.leaderState = UserRole.LeaderState.LEADER_STATE_KILL_WAIT;
                a.UserData.userRole.capturedByUid = captor.Uid;
                a.UserData.userRole.stateStartTime = now;
                a.UserData.userRole.stateEndTime = now + 86400 - 100; // a fresh capture's wait (PrisonUpgrade killWaitingTime)
                a.UserData.userRole.ransom = 5000;
                a.UserListData.goodss.Add( new Goods { id = a.NewId(), gid = "suicideGoods", number = 1 } );
                a.UserListData.goodss.Add( new Goods { id = a.NewId(), gid = "reviveGoods", number = 1 } );
            } );
            UI.role.UIMainRole role = RoleScreen();
            role.specialPos.payRansomButton.onClick.Call();
            // The ransom of 5000 is beyond the lord's crystal, so only the tip appears and the
            // server's ransom stays.
            Assert.True( TipShown( FailText( RetCode.CRYSTAL_SHORTAGE ) ) );
            Assert.Equal( 5000, Player.Account.UserData.userRole.ransom );

            // The kill-self button opens a use-goods prompt, and its action button uses the
            // suicide goods.
            role.killSelfButton.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>() != null ) );
            UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>().UI.actionButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_KILLED ) );
            Assert.Equal( 0, Goods( "suicideGoods" ) );
            // Death clears the captor.
            Assert.Equal( 0, Data.Inst.UserRole.capturedByUid );
            // The new wait is the KillWaitTime of the first UserUpgrade row, measured as end minus
            // start.
            Assert.Equal( config.Config.Inst.UserUpgradeList.Array[0].KillWaitTime, Data.Inst.UserRole.stateEndTime - Data.Inst.UserRole.stateStartTime );
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>() == null ) ); // the reply closes the prompt

            // Revive goes through the same prompt, and it is used before the revive time ends.
            role.reviveButton.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>() != null ) );
            UIManager.Inst.GetCurrentView<UI.components.UseGoodsView>().UI.actionButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_NORMAL ) );
            Assert.Equal( 0, Goods( "reviveGoods" ) );
        }

        // the dragon's detail levels it for DragonUpgrade soul and crystal; the tribute's amount view pays dragon meat for soul and obsidian
        [Fact]
        public void TheDragonLevelsUpAndTakesTribute() {
            Player.ReachTheCity();
            // Ember's id is taken from the client's dragon list and passed to the detail view.
            Dragon ember = Data.Inst.Dragons.Find( d => d.gid == "ember" );
            // These baselines are taken before the upgrade, so the tribute check below adds on top
            // of the upgrade's costs.
            long soul = Data.Inst.UserResource.dragonSoul, crystal = Data.Inst.City.crystal, obsidian = Data.Inst.UserResource.obsidian;
            UI.dragoncave.DragonDetailView detail = Open<UI.dragoncave.DragonDetailView>( new Params { { "dragonId", ember.id } } );
            detail.UI.upgradeButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.DragonById( ember.id ).level == 2 ) );
            // Going from level 1 to level 2 costs 200 dragon soul and 100 crystal.
            Assert.Equal( soul - 200, Data.Inst.UserResource.dragonSoul );
            Assert.Equal( crystal - 100, Data.Inst.City.crystal );

            detail.UI.payTributeButton.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetOpenedView<UI.dragoncave.PayTributeView>() != null ) );
            UI.dragoncave.PayTributeView tribute = UIManager.Inst.GetOpenedView<UI.dragoncave.PayTributeView>();
            // A click on the dragon-meat treasure opens the view for choosing an amount.
            tribute.UI.treasureList.GetChildren().First( c => ( (UI.dragoncave.UITreasureItem)c ).Gid == "dragonMeat" ).onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetCurrentView<UI.dragoncave.TributeNumView>() != null ) );
            int meat = Goods( "dragonMeat" );
            // The amount is whatever that view offers by default; the test works out how much was
            // paid from the drop in the meat count.
            UIManager.Inst.GetCurrentView<UI.dragoncave.TributeNumView>().UI.tributeButton.onClick.Call();
            Assert.True( Player.Until( () => Goods( "dragonMeat" ) < meat ) );
            int paid = meat - Goods( "dragonMeat" );
            // Each meat pays 50 soul and 20 obsidian: for example, 3 paid gives soul − 200 + 150
            // and obsidian + 60.
            Assert.Equal( soul - 200 + 50 * paid, Data.Inst.UserResource.dragonSoul );
            Assert.Equal( obsidian + 20 * paid, Data.Inst.UserResource.obsidian );

            // too little crystal for the next level: the tip, nothing sent
            UIManager.Inst.CloseAll();
            // Crystal is zeroed on both copies, below the 100 the next level would take.
            Player.Account.UserData.city.crystal = Data.Inst.City.crystal = 0;
            detail = Open<UI.dragoncave.DragonDetailView>( new Params { { "dragonId", ember.id } } );
            detail.UI.upgradeButton.onClick.Call();
            Assert.True( TipShown( FailText( RetCode.CRYSTAL_SHORTAGE ) ) );
            // The server still has ember at level 2.
            Assert.Equal( 2, Player.Account.UserListData.dragons.Find( d => d.gid == "ember" ).level );
        }

        // in the dragon cave a tap on the evil dragon shoots (free attacks first); the battle takes its health, the drop comes from its awardPack
        [Fact]
        public void TheEvilDragonIsShotAndDrops() {
            // Five arrows are set on the account before it is built, so the last tap has too few.
            Player.ReachTheCity( a => a.UserData.userResource.elvenArrow = 5 );
            UI.UICommon.Inst.GotoDragonCave();
            // The scene load is given a limit of 30, compared with the default used elsewhere.
            Assert.True( Player.Until( () => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "DragonCaveScene" && UIManager.Inst.DragonCaveMainView != null, 30 ) );
            // Hero soul and dragon soul are summed because the drop can be either one.
            long soul = Data.Inst.UserResource.heroSoul + Data.Inst.UserResource.dragonSoul;
            // Each of the three free attacks waits until the client's freeAttackTimes equals the
            // loop counter, so the taps never overlap.
            for ( int free = 1; free <= 3; free++ ) {
                Player.Until( () => false, 1 );
                string tap = Launcher.Commands.Run( "tap 70000005" );
                Assert.True( tap.StartsWith( "tapped 70000005" ), tap );
                Assert.True( Player.Until( () => Data.Inst.EvilDragonLog.freeAttackTimes == free ) );
            }
            Assert.True( Data.Inst.EvilDragonLog.percent < 100 );
            // The client's percent equals the server's, so the reply carried the health loss
            // across.
            Assert.Equal( Player.Account.UserData.evilDragonLog.percent, Data.Inst.EvilDragonLog.percent );
            // The drop shows as either more soul in total or more than 5 dragon meat.
            Assert.True( Data.Inst.UserResource.heroSoul + Data.Inst.UserResource.dragonSoul > soul || Goods( "dragonMeat" ) > 5 );

            // no free attack left and 5 arrows of the 10 an attack takes: the tip, nothing sent
            Player.Until( () => false, 1 );
            Launcher.Commands.Run( "tap 70000005" );
            Assert.True( TipShown( FailText( RetCode.EVILARROW_SHORTAGE ) ) );
            // The server's arrows are still 5, so no attack was sent.
            Assert.Equal( 5, Player.Account.UserData.userResource.elvenArrow );
        }

        // the summon rules: draws follow the table's weights; one free call a day; the luck hero needs full luck and the VIP level
        [Fact]
        public void SummonDrawsFollowTheWeightsAndTheFreeCallAndLuckLimits() {
            var rows = new System.Collections.Generic.List<LitJson.JsonData>();
            // Weights of 30, 10 and 0 are parsed as LitJson rows, and Draw reads the weight from
            // the "p" field.
            foreach ( string row in new[] { "{\"id\":\"a\",\"p\":30}", "{\"id\":\"b\",\"p\":10}", "{\"id\":\"c\",\"p\":0}" } ) rows.Add( LitJson.JsonMapper.ToObject( row ) );
            int a = 0, c = 0;
            // With 4000 draws, "a" should come out about 4000 × 30 / 40 = 3000 times; the range
            // 2800–3200 allows for chance. "c" has weight 0, so it must never be drawn.
            for ( int i = 0; i < 4000; i++ ) {
                string id = Summon.Draw( rows, "p" )["id"].ToString();
                if ( id == "a" ) a++;
                if ( id == "c" ) c++;
            }
            Assert.InRange( a, 2800, 3200 );
            Assert.Equal( 0, c );

            // Luck starts at 99, so one call makes it full.
            Player.ReachTheCity( x => x.UserData.heroCallLog.luck = 99 );
            ThingsResp free = Player.Request<ThingsResp>( MsgId.ID_NORMAL_CALL_HERO, new NormalCallHeroReq { useGoods = false } );
            Assert.Equal( RetCode.SUCCESS, free.code );
            // A draw can give either a hero or goods, so the thing's tid is looked up in both
            // hashes.
            Assert.True( config.Config.Inst.HeroHash.Contains( free.things[0].tid ) || config.Config.Inst.GoodsHash.Contains( free.things[0].tid ) );
            // A second free call on the same day is refused.
            Assert.Equal( RetCode.HERO_FREE_CALL_EXCEED, Player.Request<ThingsResp>( MsgId.ID_NORMAL_CALL_HERO, new NormalCallHeroReq { useGoods = false } ).code );
            Assert.Equal( 100, Data.Inst.HeroCallLog.luck );

            // Full luck alone is not enough, because the VIP level is too low.
            Assert.Equal( RetCode.VIP_LEVEL_SHORTAGE, Player.Request<ThingsResp>( MsgId.ID_GET_LUCK_HERO, new GetLuckHeroReq() ).code );
            // Only the server's VIP level is raised, since the check is made there.
            Player.Account.UserData.user.vipLevel = 3;
            ThingsResp luck = Player.Request<ThingsResp>( MsgId.ID_GET_LUCK_HERO, new GetLuckHeroReq() );
            Assert.Equal( RetCode.SUCCESS, luck.code );
            Assert.True( config.Config.Inst.HeroHash.Contains( luck.things[0].tid ) );
            // The luck hero gives 10 of the hero.
            Assert.Equal( 10, luck.things[0].number );
            Assert.True( Data.Inst.HeroCallLog.getLuckHeroTime > 0 );
            // Taking the luck hero uses up the luck, so a second request is refused.
            Assert.Equal( RetCode.HERO_LUCK_SHORTAGE, Player.Request<ThingsResp>( MsgId.ID_GET_LUCK_HERO, new GetLuckHeroReq() ).code );

            // ten advanced calls: the one owned token and nine bought at the Shop price
            int diamonds = Data.Inst.User.diamond;
            ThingsResp ten = Player.Request<ThingsResp>( MsgId.ID_TEN_ADVANCE_CALL_HERO, new TenAdvanceCallHeroReq { buyAndUse = true, buyAndUseNumber = 9 } );
            // The nine tokens bought cost 9 × 200 = 1800 diamonds, more than the account has.
            Assert.Equal( RetCode.DIAMOND_SHORTAGE, ten.code );
            Player.Account.UserData.user.diamond = 5000;
            ten = Player.Request<ThingsResp>( MsgId.ID_TEN_ADVANCE_CALL_HERO, new TenAdvanceCallHeroReq { buyAndUse = true, buyAndUseNumber = 9 } );
            Assert.Equal( 10, ten.things.Count );
            // 5000 − 1800 leaves 3200, and the one owned token is used along with the nine bought.
            Assert.Equal( 5000 - 9 * 200, Data.Inst.User.diamond );
            Assert.Equal( 0, Goods( "advanceCallGoods" ) );
        }

        // the goods rules: things (stamina, VIP points), chests by their TreasurePack groups, shop limits, alliance coins
        [Fact]
        public void GoodsGiveTheirEffects() {
            // Two VIP point packs are added when the account is built; only one is used.
            Player.ReachTheCity( x => x.UserListData.goodss.Add( new Goods { id = x.NewId(), gid = "vipPointPack", number = 2 } ) );
            int stamina = Data.Inst.UserResource.stamina;
            Goods pack = Data.Inst.Goodss.Find( g => g.gid == "staminaPack" );
            // Asking for 2 stamina packs is refused as a goods shortage, and the single pack is
            // used afterwards.
            Assert.Equal( RetCode.GOODS_SHORTAGE, Player.Request<ThingsResp>( MsgId.ID_DIRECT_USE_GOODS, new DirectUseGoodsReq { goodsId = pack.id, number = 2 } ).code );
            Assert.Equal( RetCode.SUCCESS, Player.Request<ThingsResp>( MsgId.ID_DIRECT_USE_GOODS, new DirectUseGoodsReq { goodsId = pack.id, number = 1 } ).code );
            Assert.Equal( stamina + 20, Data.Inst.UserResource.stamina );

            Goods vip = Data.Inst.Goodss.Find( g => g.gid == "vipPointPack" );
            Player.Request<ThingsResp>( MsgId.ID_DIRECT_USE_GOODS, new DirectUseGoodsReq { goodsId = vip.id, number = 1 } );
            // One pack gives 100 VIP points, which is enough for VIP level 1.
            Assert.Equal( 100, Data.Inst.UserResource.vipPoint );
            Assert.Equal( 1, Data.Inst.User.vipLevel );

            int speedups = Goods( "speedup1m" ), food = Goods( "foodPack" ), wood = Goods( "woodPack" );
            ThingsResp chest = Player.Request<ThingsResp>( MsgId.ID_DIRECT_USE_GOODS, new DirectUseGoodsReq { goodsId = Data.Inst.Goodss.Find( g => g.gid == "resourceChest" ).id, number = 1 } );
            // The chest gives 2 things: two speed-ups, and one pack that is either food or wood,
            // so only the sum of the two pack counts is checked.
            Assert.Equal( 2, chest.things.Count );
            Assert.Equal( speedups + 2, Goods( "speedup1m" ) );
            Assert.Equal( food + wood + 1, Goods( "foodPack" ) + Goods( "woodPack" ) );

            // a speed-up is used on a queue, not from the bag
            Assert.Equal( RetCode.FAIL, Player.Request<ThingsResp>( MsgId.ID_DIRECT_USE_GOODS, new DirectUseGoodsReq { goodsId = Data.Inst.Goodss.Find( g => g.gid == "speedup1m" ).id, number = 1 } ).code );

            // buy and use at once; then the alliance shop for coins
            ThingsResp bought = Player.Request<ThingsResp>( MsgId.ID_BUY_AND_DIRECT_USE_GOODS, new BuyAndDirectUseGoodsReq { sid = "shop_arrowPack", number = 2 } );
            // The arrow pack's thing is the arrows themselves, with 40 of them for the two packs.
            Assert.Equal( "elvenArrow", bought.things[0].tid );
            Assert.Equal( 40, Data.Inst.UserResource.elvenArrow );
            // The union speed-up costs 100 coins: at first there are too few, and 150 coins leave
            // 50 after the purchase.
            Assert.Equal( RetCode.UNIONCOINS_SHORTAGE, Player.Request<CommonResp>( MsgId.ID_BUY_GOODS_FROM_UNION, new BuyGoodsFromUnionReq { sid = "union_speedup1h", number = 1 } ).code );
            Player.Account.UserData.userResource.unionCoins = 150;
            Assert.Equal( RetCode.SUCCESS, Player.Request<CommonResp>( MsgId.ID_BUY_GOODS_FROM_UNION, new BuyGoodsFromUnionReq { sid = "union_speedup1h", number = 1 } ).code );
            Assert.Equal( 50, Data.Inst.UserResource.unionCoins );
        }

        // the talent rules: points by the lord's level, a talent's dependency and top level, reset and switch of plan for the reset scroll
        [Fact]
        public void TalentPointsFollowTheLevelAndTheDependencies() {
            Player.ReachTheCity();
            // 50002003 fails, as do 4 points on 50002001; 2 points fail as a shortage of the
            // lord's points; 1 point succeeds.
            Assert.Equal( RetCode.FAIL, Player.Request<CommonResp>( MsgId.ID_SET_TALENT_POINT, new SetTalentPointReq { talentGroup = 1, tid = "50002003", addPoint = 1 } ).code );
            Assert.Equal( RetCode.FAIL, Player.Request<CommonResp>( MsgId.ID_SET_TALENT_POINT, new SetTalentPointReq { talentGroup = 1, tid = "50002001", addPoint = 4 } ).code );
            Assert.Equal( RetCode.TALENT_POINT_SHORTAGE, Player.Request<CommonResp>( MsgId.ID_SET_TALENT_POINT, new SetTalentPointReq { talentGroup = 1, tid = "50002001", addPoint = 2 } ).code );
            Assert.Equal( RetCode.SUCCESS, Player.Request<CommonResp>( MsgId.ID_SET_TALENT_POINT, new SetTalentPointReq { talentGroup = 1, tid = "50002001", addPoint = 1 } ).code );
            // Group 2 has its own point, so spending it leaves group 1 at 0.
            Assert.Equal( RetCode.SUCCESS, Player.Request<CommonResp>( MsgId.ID_SET_TALENT_POINT, new SetTalentPointReq { talentGroup = 2, tid = "50001001", addPoint = 1 } ).code );
            Assert.Equal( 0, UI.role.RoleCommon.Inst.TalentPointLeft( 1 ) );

            // Resetting group 1 gives its point back, removes its talent's buff and leaves group
            // 2's talent at level 1.
            Assert.Equal( RetCode.SUCCESS, Player.Request<CommonResp>( MsgId.ID_RESET_TALENT_POINT, new ResetTalentPointReq { talentGroup = 1 } ).code );
            Assert.Equal( 1, UI.role.RoleCommon.Inst.TalentPointLeft( 1 ) );
            Assert.Equal( 0, Data.Inst.UserBuffByBuffId( "buildingSpeedRate" ).value ); // the reset talent's buff taken off again
            Assert.Equal( 1, UI.role.RoleCommon.Inst.GetTalentLevel( "50001001", 2 ) );
            // Switching to plan 2 needs the reset scroll, so the current group stays 1.
            Assert.Equal( RetCode.GOODS_SHORTAGE, Player.Request<CommonResp>( MsgId.ID_APPLY_TALENT, new ApplyTalentReq { talentGroup = 2 } ).code );
            Assert.Equal( 1, Data.Inst.User.currentTalentGroup );
        }

        // the lord's screen, as the main screen's head opens it
        static UI.role.UIMainRole RoleScreen() {
            // The panel's ui is cast through object to UIMain, and a click on its head icon opens
            // the lord's screen.
            UIMain main = (UIMain)(object)GameObject.Find( "UIPanel" ).GetComponent<UIPanel>().ui;
            main.headInfo.userIcon.onClick.Call();
            Player.Until( () => false, 1 );
            // The role screen is searched for from GRoot, since its position in the tree is not
            // fixed.
            return Find<UI.role.UIMainRole>( GRoot.inst );
        }

        /// <summary>
        /// This is a depth-first search that goes in child order: each child is tested before its
        /// own descendants, and the first match is returned. It returns null when nothing matches.
        /// </summary>
        static T Find<T>( GComponent parent ) where T : GComponent {
            foreach ( GObject c in parent.GetChildren() ) {
                T found = c as T ?? ( c is GComponent ? Find<T>( (GComponent)c ) : null );
                if ( found != null ) return found;
            }
            return null;
        }

        // the sub-item of a list of rows (bag, shop) that matches
        static T Pick<T>( GList rows, Func<T, bool> match ) where T : GObject {
            // Each row is a component whose GList children hold the items; all of those are
            // flattened and the first match is returned. First throws when nothing matches, so a
            // missing item fails the test right here.
            return rows.GetChildren().SelectMany( r => ( (GComponent)r ).GetChildren().OfType<GList>().SelectMany( l => l.GetChildren() ) )
                .OfType<T>().First( match );
        }

        // a new account's first hero leads; the lord's leader button opens the change view, where gawain chosen leads (1044)
        [Fact]
        public void AnotherHeroLeadsTheTroops() {
            // Gawain is added when the account is built, so the change view can list him next to
            // arthur.
            Player.ReachTheCity( a => a.UserListData.heros.Add( Heroes.NewHero( a, "gawain" ) ) );
            Assert.Equal( "arthur", Data.Inst.UserRole.leader );
            RoleScreen();
            // The clicks go in order: the leader button, then the list's entry 1, then change,
            // with a pause after each so the next view can open.
            foreach ( string path in new[] { "MainRole/LeaderButton", "ChangeLeader/leaderList/1", "ChangeLeader/changeButton" } ) {
                Assert.StartsWith( "clicked", Commands.Run( "click " + path ) );
                Player.Until( () => false, 1 );
            }
            Assert.True( Player.Until( () => Data.Inst.UserRole.leader == "gawain" ) );
            // The server account also shows gawain as leader.
            Assert.Equal( "gawain", Player.Account.UserData.userRole.leader );
        }

        // the hero list's arthur opens its detail; "upgrade" levels it for the HeroUpgrade soul, the star tab's button fills a
        // sub-star for shards, the quality view's button turns it gold
        [Fact]
        public void AHeroLevelsUpGainsASubStarAndTurnsGold() {
            Player.ReachTheCity();
            HeroView heroes = Open<HeroView>();
            // Arthur is found by the hid of its hero-list item, and a click opens its detail.
            GObject arthur = heroes.UI.heroList.GetChildren().First( c => ( (UIHeroItem)c ).Hid == "arthur" );
            arthur.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetOpenedView<HeroDetailView>() != null ) );
            HeroDetailView detail = UIManager.Inst.GetOpenedView<HeroDetailView>();
            Assert.Equal( "green", detail.UI.quality.selectedPage ); // arthur's Hero row
            Hero hero = Data.Inst.HeroByHid( "arthur" );
            long soul = Data.Inst.UserResource.heroSoul;

            detail.UI.upgradeButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.HeroByHid( "arthur" ).level == 2 ) );
            // Going from level 1 to level 2 takes 200 hero soul.
            Assert.Equal( soul - 200, Data.Inst.UserResource.heroSoul );
            Assert.Equal( 2, Player.Account.UserListData.heros.Find( h => h.hid == "arthur" ).level );

            // Shards are counted before the sub-star, which costs 5 of them.
            int shards = HeroCommon.Inst.HeroFragmentNumber( "arthur" );
            detail.UI.activeButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.HeroByHid( "arthur" ).subStar == 1 ) );
            Assert.Equal( shards - 5, HeroCommon.Inst.HeroFragmentNumber( "arthur" ) );

            // one quality upgrade reaches the gold its view shows, for arthur's qualityUpgradeNum of the quality goods (1043)
            int qualityGoods = Goods( "heroQualityGoods" );
            detail.UI.qualityButton.onClick.Call();
            Assert.True( Player.Until( () => UIManager.Inst.GetOpenedView<UpgradeQualityView>() != null ) );
            UIManager.Inst.GetOpenedView<UpgradeQualityView>().UI.upgradeButton.onClick.Call();
            Assert.True( Player.Until( () => Data.Inst.HeroByHid( "arthur" ).quality == Hero.HeroQuality.QUALITY_GOLD ) );
            // The gold quality takes 10 of the quality goods.
            Assert.Equal( qualityGoods - 10, Goods( "heroQualityGoods" ) );

            // too little hero soul: the tip, no request, nothing changed
            Player.Account.UserData.userResource.heroSoul = 0;
            Data.Inst.UserResource.heroSoul = 0;
            detail.UI.upgradeButton.onClick.Call();
            Assert.True( TipShown( FailText( RetCode.HERO_SOUL_SHORTAGE ) ) );
            // Arthur stays at level 2.
            Assert.Equal( 2, Data.Inst.HeroByHid( "arthur" ).level );
        }
    }
}
