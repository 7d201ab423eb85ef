extern alias Limit;
using System.Windows.Forms;
using Xunit;
using Limit::CalleDor._;
using Limit::AppConfiguration;

namespace Tests.CalleDorLimit
{
    [Collection("CalleDor Limit windows")]
    public class WizardTests
    {
        static int Step(Mainf_Limit m) => Ui.Get<int>(m, "currentStep");

        static void Click(Mainf_Limit m, string button) => Ui.Call(m, "OnStepButtonClick", Ui.Get<object>(m, button), System.EventArgs.Empty);

        [Fact]
        public void Steps_1_to_4_open_while_steps_5_to_9_ask_for_the_upgrade_unlicensed()
        {
            AppSettings.IsExtended = false;
            var m = Ui.ShownAdvisor();

            Click(m, "stepButton3");
            Assert.Equal(3, Step(m));
            Assert.True(Ui.Get<Control>(m, "movieListPanel").Visible);
            Assert.False(Ui.Get<Control>(m, "infoPanel").Visible);

            foreach (var b in new[] { "stepButton5", "stepButton7", "stepButton9" })
                Assert.Equal(new[] { typeof(UpgradeDialog) }, Ui.Answering(DialogResult.OK, () => Click(m, b)));
            Assert.Equal(3, Step(m));

            Click(m, "stepButton1");
            Assert.Equal(1, Step(m));
            Assert.False(Ui.Get<Control>(m, "movieListPanel").Visible);
            Assert.True(Ui.Get<Control>(m, "welcomeLabel").Visible);
            m.FindForm().Dispose();
        }

        [Fact]
        public void Licensed_step_6_shows_the_filter_and_loads_the_filter_movie()
        {
            AppSettings.IsExtended = true;
            try
            {
                var m = Ui.ShownAdvisor();
                Ui.Call(m, "InitStep6Grid");
                Assert.Empty(Ui.Answering(DialogResult.OK, () => Click(m, "stepButton7")));
                Assert.Equal(6, Step(m));
                Assert.True(Ui.Get<Control>(m, "filterGroupBox").Visible);
                Assert.Equal(0, Ui.Get<ComboBox>(m, "filterComboBox").SelectedIndex);
                Assert.Equal("http://www.vendor.example/media/ptr_home.xml", Ui.Get<string>(m, "movieFolder"));
                m.FindForm().Dispose();
            }
            finally { AppSettings.IsExtended = false; }
        }

        [Fact]
        public void Step_5_keeps_the_chosen_hand_type_when_a_game_type_reloads_the_hands()
        {
            AppSettings.IsExtended = true;
            var m = Ui.ShownAdvisor();
            try
            {
                var hands = Ui.Get<Control>(m, "licensePanel");
                RadioButton Radio(string name) => Ui.Get<RadioButton>(hands, name);
                Ui.Call(hands, "HandleHandTypeChanged", Radio("RadioWinningHands"), System.EventArgs.Empty);
                Ui.Call(hands, "HandleGameTypeChanged", Radio("RadioTournamentGames"), System.EventArgs.Empty);

                Assert.True(Radio("RadioTournamentGames").Checked);
                Assert.False(Radio("RadioCashGames").Checked);
                Assert.True(Radio("RadioWinningHands").Checked);
            }
            finally { AppSettings.IsExtended = false; m.FindForm().Dispose(); }
        }
    }
}
