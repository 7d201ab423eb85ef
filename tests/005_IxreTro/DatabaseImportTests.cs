using System;
using System.IO;
using IxreTro;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests.IxreTro
{
    public class DatabaseImportTests
    {
        static string Create(string extension, string sql)
        {
            string path = Path.Combine(Path.GetTempPath(), "ixretro_" + Guid.NewGuid().ToString("N") + extension);
            using (var con = new SqliteConnection("Data Source=" + path + ";Version=3;"))
            {
                con.Open();
                using (var cmd = new SqliteCommand(sql, con)) cmd.ExecuteNonQuery();
            }
            return path;
        }

        static void AssertTheHand(Hand hand)
        {
            Assert.Equal(new[] { "Anna", "Bert", "Carl" }, hand.Players.Player.ConvertAll(p => p.PlayerName).ToArray());
            Assert.Equal("AhKd", hand.Players[0].DealtCards.ToString().Replace(" ", ""));
            Assert.Equal(0.35m, hand.Players[0].NetAmountWon);
            Assert.Equal(-0.30m, hand.Players[2].NetAmountWon);
            Assert.Equal("2c7d9h", hand.FlopCards.ToString());
        }

        [Fact]
        public void A_Prima_DAT_file_is_read_from_its_HandHistory_table()
        {
            string xml = File.ReadAllText(ImportTests.Data(Path.Combine("sites", "prima.txt"))).Replace("----PRIMA.DAT----\n", "").Replace("'", "''");
            string dat = Create(".DAT", "CREATE TABLE HandHistory (HandID INTEGER, XMLDump TEXT, TableName TEXT);"
                + "INSERT INTO HandHistory VALUES (1, '" + xml + "', 'Aqua');"
                + "INSERT INTO HandHistory VALUES (2, '" + xml.Replace("2100000001", "2100000002") + "', 'Aqua');");
            Hands hands = new Hands(dat, false);
            Assert.Equal(2, hands.HandCount);
            Assert.Equal((int)global::IxreTro.Parsers.SitesType.Prima, hands[0].SiteID);
            Assert.Equal("2100000002", hands[1].GameNumber);
            AssertTheHand(hands[0]);
            File.Delete(dat);
        }

        // An Ongame client database holding one hand (7, at table t1).
        const string OngameSql = "CREATE TABLE hand (id INTEGER, TableID TEXT, SessionID INTEGER, DealerPosition INTEGER, StartedAtYear, StartedAtMonth, StartedAtDay, StartedAtHour, StartedAtMinute, StartedAtSecond, EndedAtYear, EndedAtMonth, EndedAtDay, EndedAtHour, EndedAtMinute, EndedAtSecond);"
            + "INSERT INTO hand VALUES (7, 't1', 1, 1, 2010, 3, 5, 21, 7, 33, 2010, 3, 5, 21, 8, 0);"
            + "CREATE TABLE PokerTable (ID TEXT, Name TEXT, GameType INTEGER, IsHiLoTable INTEGER);"
            + "INSERT INTO PokerTable VALUES ('t1', 'Aqua', 0, 0);"
            + "CREATE TABLE LimitInfo (tableID TEXT, lowLimit INTEGER, highLimit INTEGER, isPotLimit INTEGER, isNoLimit INTEGER);"
            + "INSERT INTO LimitInfo VALUES ('t1', 10, 20, 0, 1);"
            + "CREATE TABLE Tournament (id INTEGER, sessionID INTEGER);"
            + "CREATE TABLE Player (handid INTEGER, name TEXT, position INTEGER, cash INTEGER, potshare INTEGER);"
            + "INSERT INTO Player VALUES (7, 'Anna', 0, 1000, 105), (7, 'Bert', 1, 1000, 0), (7, 'Carl', 2, 1000, 0);"
            + "CREATE TABLE Action (handid INTEGER, Phase INTEGER, Counter INTEGER, playername TEXT, action INTEGER, amount INTEGER);"
            + "INSERT INTO Action VALUES (7, 0, 1, 'Bert', 4, 5), (7, 0, 2, 'Carl', 4, 10),"
            + " (7, 1, 3, 'Anna', 7, 30), (7, 1, 4, 'Bert', 0, 0), (7, 1, 5, 'Carl', 2, 20),"
            + " (7, 2, 6, 'Carl', 1, 0), (7, 2, 7, 'Anna', 3, 40), (7, 2, 8, 'Carl', 0, 0);"
            + "CREATE TABLE CommunityCard (handid INTEGER, counter INTEGER, cardvalue INTEGER, cardColor INTEGER);"
            + "INSERT INTO CommunityCard VALUES (7, 1, 0, 0), (7, 2, 5, 3), (7, 3, 7, 2);"
            + "CREATE TABLE PlayerCard (handid INTEGER, playername TEXT, round INTEGER, cardisshown INTEGER, cardValue INTEGER, cardColor INTEGER);"
            + "INSERT INTO PlayerCard VALUES (7, 'Anna', 0, 1, 12, 2), (7, 'Anna', 0, 1, 11, 3);";

        [Fact]
        public void An_Ongame_DB_file_is_rebuilt_as_text_and_parsed()
        {
            string db = Create(".DB", OngameSql);
            Hands hands = new Hands(db, false);
            Assert.Equal(1, hands.HandCount);
            Assert.Equal((int)global::IxreTro.Parsers.SitesType.OnGame, hands[0].SiteID);
            Assert.Equal("7", hands[0].GameNumber);
            Assert.Equal(new DateTime(2010, 3, 5, 21, 7, 33), hands[0].StartDate);
            Assert.Equal(0.10m, hands[0].BigBlindAmount);
            AssertTheHand(hands[0]);
            File.Delete(db);
        }

        // An auto-import of 2003 hands: the last one (the only one ending a second later) is in the skip
        // list, so the 2002 others go to work files of up to 2000 hands each.
        [Fact]
        public void A_large_Ongame_auto_import_writes_every_hand_not_skipped_to_its_work_files()
        {
            string db = Create(".DB", OngameSql.Replace("(7, 't1', 1, 1, 2010, 3, 5, 21, 7, 33, 2010, 3, 5, 21, 8, 0)", "(7, 't1', 1, 1, 2012, 3, 5, 21, 7, 33, 2012, 3, 5, 21, 8, 0)")
                + "INSERT INTO hand SELECT 7 + n.i, TableID, SessionID, DealerPosition, StartedAtYear, StartedAtMonth, StartedAtDay, StartedAtHour, StartedAtMinute, StartedAtSecond, EndedAtYear, EndedAtMonth, EndedAtDay, EndedAtHour, EndedAtMinute, EndedAtSecond + (n.i = 2002)"
                + " FROM hand, (WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 2002) SELECT i FROM n) AS n WHERE id = 7;"
                + "INSERT INTO Player SELECT h.id, name, position, cash, potshare FROM hand h, Player p WHERE p.handid = 7 AND h.id > 7;"
                + "INSERT INTO Action SELECT h.id, Phase, Counter, playername, action, amount FROM hand h, Action a WHERE a.handid = 7 AND h.id > 7;"
                + "INSERT INTO CommunityCard SELECT h.id, counter, cardvalue, cardColor FROM hand h, CommunityCard c WHERE c.handid = 7 AND h.id > 7;"
                + "INSERT INTO PlayerCard SELECT h.id, playername, round, cardisshown, cardValue, cardColor FROM hand h, PlayerCard c WHERE c.handid = 7 AND h.id > 7;"
                + "CREATE INDEX hi ON hand (id); CREATE INDEX pi ON Player (handid); CREATE INDEX ai ON Action (handid); CREATE INDEX ci ON CommunityCard (handid); CREATE INDEX ki ON PlayerCard (handid);");
            Directory.CreateDirectory(Path.Combine(CommonFunctions.ApplicationPath(), "Importing", "Work Folder"));
            Hands hands = new Hands(db, new System.Collections.Generic.List<string> { "2009" }, true);
            Assert.True(hands.IsOngameSplit);
            Assert.Equal(2, hands.FileSplitCount);
            int written = 0;
            for (int i = 0; i < hands.FileSplitCount; i++)
            {
                string part = CommonFunctions.ApplicationPath() + "\\Importing\\Work Folder\\" + Path.GetFileName(db.Substring(0, db.Length - 4) + "_" + i + ".txt");
                written += File.ReadAllText(part).Split(new[] { "\nHand #" }, StringSplitOptions.None).Length - 1;
                File.Delete(part);
            }
            Assert.Equal(2002, written);
            File.Delete(db);
        }

        // The client holds its database locked while it plays; the hands are read from the copy in the work folder.
        [Fact]
        public void An_Ongame_DB_file_locked_by_the_client_is_read_from_its_copy()
        {
            string db = Create(".DB", OngameSql);
            using (var client = new SqliteConnection("Data Source=" + db + ";Version=3;"))
            {
                client.Open();
                using (var cmd = new SqliteCommand("BEGIN EXCLUSIVE", client)) cmd.ExecuteNonQuery();
                Hands hands = new Hands(db, false);
                Assert.Equal(1, hands.HandCount);
                AssertTheHand(hands[0]);
            }
            File.Delete(db);
        }
    }
}
