extern alias Limit;
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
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
    }
}
