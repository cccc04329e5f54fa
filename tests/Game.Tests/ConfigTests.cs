/*
 * Loads the shipped config documents into the shared Config.Inst and checks values the city code
 * reads from them, then checks that a near-empty main document with no i18n still gives usable
 * defaults. Each test starts from Clear because Config.Inst outlives a single test. The
 * "singletons" collection keeps xUnit from running these tests alongside the other tests that
 * share it.
 */
using config;
using System;
using System.IO;
using Xunit;

namespace Game.Tests {
    // the config documents of data/, read as LoadingView.InitConfig reads them: Config.Read(main, i18n), then InitCustom
    [Collection( "singletons" )]
    public class ConfigTests {
        /// <summary>
        /// Climbs from the test binary's directory one parent at a time to the first directory that
        /// holds both data and src, then returns data/name as text. Requiring src as well keeps a
        /// lone data folder from ending the search. Reaching the file-system root throws
        /// DirectoryNotFoundException.
        /// </summary>
        static string DataFile( string name ) {
            for ( DirectoryInfo d = new DirectoryInfo( AppContext.BaseDirectory ); d != null; d = d.Parent ) {
                if ( Directory.Exists( Path.Combine( d.FullName, "data" ) ) && Directory.Exists( Path.Combine( d.FullName, "src" ) ) ) return File.ReadAllText( Path.Combine( d.FullName, "data", name ) );
            }
            throw new DirectoryNotFoundException( "data/" );
        }

        [Fact]
        public void DataDocumentsGiveWhatTheCityReads() {
            Config.Inst.Clear();
            Config.Inst.Read( DataFile( "config.json" ), DataFile( "config_en.json" ) );
            Config.Inst.InitCustom();
            Config c = Config.Inst;
            string castle = c.BuildingIds.CastleId;
            Assert.Equal( "castle", castle );
            Assert.Equal( "Castle", c.BuildingHash[castle].Name );
            Assert.Equal( 10, c.BuildingUpgradeHashList[castle].Array.Count );
            Assert.Equal( 200, c.BuildingUpgradeHashList[castle][0].Wood );
            Assert.Equal( 60, c.BuildingUpgradeHashList[castle][0].Time );
            Assert.Equal( 10, c.CastleUpgradeList.Array.Count );
            Assert.Equal( new[] { "land_castle" }, c.landBuildingDict[castle] );
            Assert.Equal( 1, c.Constants.BuildingQueueNum );
            Assert.Equal( 0.1f, c.Constants.FuryInitialATKRate );
            // In C# source "\\n" is a backslash followed by n, so the stored text keeps the escape
            // unexpanded.
            Assert.Equal( "A new version is available.\\nPlease update the game.", c.MessageTextHash["Upgrade_notice"].Text );
        }

        // Read treats an absent document as empty and ReadJson turns every missing table into an empty one;
        // the indexers then hand back defaults
        [Fact]
        public void MissingTablesAndMissingI18nLoadEmpty() {
            Config.Inst.Clear();
            Config.Inst.Read( "{\"Building\":{\"castle\":{\"id\":\"castle\",\"maxNumber\":1}}}", null );
            Config.Inst.InitCustom();
            Config c = Config.Inst;
            Assert.Equal( 1, c.BuildingHash["castle"].MaxNumber );
            // with no i18n document the name comes back as an empty string, not null
            Assert.Equal( "", c.BuildingHash["castle"].Name );
            Assert.Empty( c.BuildingUpgradeHashList["castle"].Array );
            Assert.Equal( 0, c.Constants.BuildingQueueNum );
        }
    }
}
