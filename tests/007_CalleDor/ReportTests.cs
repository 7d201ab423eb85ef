extern alias Limit;
using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Xunit;
using Limit::CalleDor._;
using Limit::AppConfiguration;

namespace Tests.CalleDorLimit
{
    [Collection("CalleDor Limit windows")]
    public class ReportTests
    {
        [Fact]
        public void Report_generation_for_all_players_or_per_player_and_the_step_8_view_stop_at_the_gateways_hidden_connection_string()
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<LbConfig><pos><pos2recCol>5432</pos2recCol><pos2rgrColumn>beltelin</pos2rgrColumn><pos2rgrYoYColumn>localhost</pos2rgrYoYColumn>"
                + "<pos2agrColumn>postgres</pos2agrColumn></pos><syntaxColumns></syntaxColumns></LbConfig>");
            // The advisor reports its failures to 008's log, pointed here at a file of this test's own.
            FieldInfo logPath = Type.GetType("Logger, CalleDor.5").GetField("LogPath", BindingFlags.Static | BindingFlags.NonPublic);
            object oldLog = logPath.GetValue(null);
            string log = Path.GetTempFileName();
            logPath.SetValue(null, log);
            string manifest = AppSettings.ManifestFilePath;
            AppSettings.ManifestFilePath = Path.GetTempFileName();
            File.WriteAllText(AppSettings.ManifestFilePath, "<Databases/>");
            var advisor = Ui.ShownAdvisor();
            try
            {
                advisor.HEMConfigPathForTester = config;
                advisor.LoadDatabaseConfig();

                Ui.Answering(DialogResult.OK, () => Ui.Call(advisor, "StartProcessing", null, EventArgs.Empty));
                Mainf_Limit.RangeDialog.PerPlayer = true;
                Ui.Answering(DialogResult.OK, () => Ui.Call(advisor, "StartProcessing", null, EventArgs.Empty));
                Ui.Answering(DialogResult.OK, () => Ui.Call(Ui.Get<object>(advisor, "reportPanel"), "RunFilterAndLoad"));

                string text = File.ReadAllText(log);
                Assert.DoesNotContain("NullReferenceException", text);
                Assert.Equal(3, Regex.Matches(text, "ArgumentException: Format of the initialization string").Count);
                Assert.Contains("PlayerRecord.LoadPlayers", text);
                Assert.Contains("ReportRecord.LoadReports", text);
            }
            finally
            {
                logPath.SetValue(null, oldLog);
                AppSettings.ManifestFilePath = manifest;
                advisor.FindForm().Dispose();
            }
        }

        [Fact]
        public void Loading_forms_of_the_report_and_the_step_8_view_touch_no_control_from_their_worker()
        {
            var advisor = Ui.ShownAdvisor();
            bool checks = Control.CheckForIllegalCrossThreadCalls;
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                // Each worker runs as its view starts it, with the load already over, so it shows its form and closes it.
                foreach (var (panel, work, argument) in new[] { ("reportPanel", "ShowLoadingForm", (object)null), ("movieListPanel", "busyWorker_DoWork", true) })
                {
                    Exception error = null;
                    var worker = new Thread(() => { try { Ui.Call(Ui.Get<object>(advisor, panel), work, null, new DoWorkEventArgs(argument)); } catch (Exception e) { error = e.InnerException ?? e; } });
                    worker.Start();
                    worker.Join();
                    Assert.Null(error);
                }
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = checks;
                advisor.FindForm().Dispose();
            }
        }

        [Fact]
        public void A_read_hand_keeps_the_player_apart_from_the_seat_and_sees_the_hero_win()
        {
            // The PostgreSQL server the data-access tests use (see .ci/run); a row of every column ReadHand reads.
            string Env(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;
            string[] columns = { "PokerHand_ID", "Room", "Username", "TablePositionType_ID", "SeatNumber", "PreFlopPlayerActionType_ID", "StreetWentAllin",
                "HandTimeStamp", "GameTypeDescription", "PokerGame", "HomeCard1", "HomeCard2", "HomeCard3", "HomeCard4", "FlopCard1int", "FlopCard2int",
                "FlopCard3int", "TurnCardint", "RiverCardint", "showedHand", "shownString", "winningString", "NetAmountWon", "BigBlind", "PositionType_ID",
                "PreFlopPositionType", "FlopPositionType", "EquityBucketBackup", "SklanskyBucks", "EquityPct", "ShowedString" };
            string Value(string column) => column == "Username" ? "Ann" : column == "SeatNumber" ? "3" : column == "ShowedString" ? "ann (wins with a pair)" : "7";
            using (var db = new NpgsqlConnection(string.Format("Host={0};Port={1};Username={2};Password={3};Database=postgres;Pooling=false",
                Env("DORVINIA_PGHOST", "127.0.0.1"), Env("DORVINIA_PGPORT", "5433"), Env("DORVINIA_PGUSER", "postgres"), Env("DORVINIA_PGPASSWORD", ""))))
            {
                db.Open();
                using (var reader = new NpgsqlCommand("select " + string.Join(", ", columns.Select(c => "'" + Value(c) + "' as \"" + c + "\"")), db).ExecuteReader())
                {
                    reader.Read();
                    var hand = Limit::PokerHistory.PokerHandRecord.ReadHand(reader);
                    Assert.Equal("Ann", hand.GetPlayerName());
                    Assert.Equal("3", hand.GetSeatNumber());
                    Assert.True(hand.GetIsHeroWinner());
                }
            }
        }
    }
}
