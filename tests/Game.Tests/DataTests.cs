/*
 * Feeds Data.Inst the way a login and later server pushes do, then checks both the stored records
 * and the order of the DataNotification callbacks. Login fills the store from the six blocks of
 * one LoginResp. ApplyDataChange then hands each present part of a DataChange to DataChange or
 * DataDelete. Both helpers serialize the message and parse it back first, so the store sees only
 * what survives the wire format. Observers sit on the shared DataNotification.Inst and are removed
 * in finally, so a failed assertion cannot leave them firing in later tests.
 */
using data;
using nornera.proto;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests {
    // the data layer as the program feeds it: the six login blocks (LoadingView.Login), then ID_DATA_CHANGE
    // applied the way NetworkManager.HandleDataChange applies it, each message through its wire bytes
    [Collection( "singletons" )]
    public class DataTests {
        /// <summary>
        /// Every block is set, some only as empty ones, and the store is cleared just before the
        /// six Init calls so records from an earlier test cannot mix in.
        /// </summary>
        static void Login( params Building[] buildings ) {
            var resp = new LoginResp { code = RetCode.SUCCESS, userData = new UserData { user = new User { uid = 7, name = "Lord7" }, city = new City { kingdom = "1", wood = 500 } }, userListData = new UserListData(), unionData = new UnionData(), unionListData = new UnionListData(), customData = new CustomData(), customListData = new CustomListData() };
            resp.userListData.buildings.AddRange( buildings );
            LoginResp r = resp.ToArray().ParseFrom<LoginResp>();
            Data.Inst.Clear();
            Data.Inst.Init( r.userData );
            Data.Inst.Init( r.userListData );
            Data.Inst.Init( r.unionData );
            Data.Inst.Init( r.unionListData );
            Data.Inst.Init( r.customData );
            Data.Inst.Init( r.customListData );
        }

        /// <summary>
        /// Parts are applied in a fixed order: userData updates, then userListData updates, then
        /// deletions, which is why the notices asserted below come in that order. A part that is
        /// absent after parsing is skipped.
        /// </summary>
        static void ApplyDataChange( DataChange change ) {
            DataChange data = change.ToArray().ParseFrom<DataChange>();
            if ( data.userData != null ) Data.Inst.DataChange( data.userData, (short)data.msgId );
            if ( data.userListData != null ) Data.Inst.DataChange( data.userListData, (short)data.msgId );
            if ( data.deleteListData != null ) Data.Inst.DataDelete( data.deleteListData, (short)data.msgId );
        }

        static Building B( int id, string bid, int level ) {
            // the land id is "land_" plus bid, so B( 3, "castle", 3 ) lands on "land_castle", the
            // key BuildingByLand looks up below
            return new Building { id = id, bid = bid, land = "land_" + bid, level = level };
        }

        [Fact]
        public void LoginThenDataChangeReplacesUpsertsDeletesAndNotifies() {
            Login( B( 3, "castle", 3 ), B( 1, "11000011", 2 ) );
            // given as 3 then 1, the buildings come back as 1, 3, so the list is held in id order,
            // not in arrival order
            Assert.Equal( new[] { 1, 3 }, Data.Inst.Buildings.Select( b => b.id ) );
            Assert.Equal( "castle", Data.Inst.BuildingByLand( "land_castle" ).bid );

            var seen = new List<string>();
            // Each before-change call records "before TYPE old>new", with -1 when no "original"
            // entry is passed. Updating building 3 from level 3 to 4 writes "before BUILDINGS
            // 3>4", and inserting building 2 writes "before BUILDINGS -1>1".
            Action<DataType, Params> before = ( t, p ) => seen.Add( "before " + t + " " + ( p.ContainsKey( "original" ) ? ( (Building)p["original"] ).level : -1 ) + ">" + ( (Building)p["current"] ).level );
            Action<DataType> after = t => seen.Add( t.ToString() );
            Action<DataType, int> deleted = ( t, id ) => seen.Add( "delete " + id );
            DataNotification.Inst.AddBeforeChangeObservers( new[] { DataType.BUILDINGS }, before );
            DataNotification.Inst.AddObservers( new[] { DataType.USER, DataType.CITY, DataType.BUILDINGS, DataType.DATA_CHANGE_END }, after );
            DataNotification.Inst.AddDeleteNotObservers( new[] { DataType.BUILDINGS }, deleted );
            try {
                var change = new DataChange { msgId = MsgId.ID_LOGIN, userData = new UserData { user = new User { uid = 7, name = "Renamed" } }, userListData = new UserListData(), deleteListData = new DeleteListData() };
                change.userListData.buildings.Add( B( 3, "castle", 4 ) );
                change.userListData.buildings.Add( B( 2, "11000012", 1 ) );
                change.deleteListData.buildingIds.Add( 1 );
                ApplyDataChange( change );
            } finally {
                DataNotification.Inst.RemoveBeforeChangeObserver( before );
                DataNotification.Inst.RemoveObserver( after );
                DataNotification.Inst.RemoveDeleteObserver( deleted );
            }

            Assert.Equal( "Renamed", Data.Inst.User.name );
            // the change's UserData carried only a User, yet wood is still the 500 from login, so
            // a part left out of a block does not clear the stored one
            Assert.Equal( 500, Data.Inst.City.wood );
            Assert.Equal( new[] { 2, 3 }, Data.Inst.Buildings.Select( b => b.id ) );
            Assert.Equal( 4, Data.Inst.BuildingById( 3 ).level );
            // an update carries the old record as "original", an insert none; each part ends with DATA_CHANGE_END but the delete
            Assert.Equal( new[] { "USER", "DATA_CHANGE_END", "before BUILDINGS 3>4", "before BUILDINGS -1>1", "BUILDINGS", "DATA_CHANGE_END", "delete 1", "BUILDINGS" }, seen );
        }

        // an id the store doesn't hold (already gone, or listed twice) removes nothing and sends no delete notice
        [Fact]
        public void DeletingAnIdNotHeldRemovesNothing() {
            Login( B( 1, "11000011", 2 ), B( 3, "castle", 3 ) );
            var deletedIds = new List<int>();
            Action<DataType, int> deleted = ( t, id ) => deletedIds.Add( id );
            DataNotification.Inst.AddDeleteNotObservers( new[] { DataType.BUILDINGS }, deleted );
            try {
                var change = new DataChange { msgId = MsgId.ID_LOGIN, deleteListData = new DeleteListData() };
                change.deleteListData.buildingIds.AddRange( new[] { 2, 3, 3 } );
                ApplyDataChange( change );
            } finally {
                DataNotification.Inst.RemoveDeleteObserver( deleted );
            }
            // Trace of 2, 3, 3 over a store holding 1 and 3: id 2 finds nothing; the first 3
            // removes building 3 and sends one notice; the second 3 finds nothing. Only building 1
            // remains.
            Assert.Equal( new[] { 1 }, Data.Inst.Buildings.Select( b => b.id ) );
            Assert.Equal( new[] { 3 }, deletedIds );
        }
    }
}
