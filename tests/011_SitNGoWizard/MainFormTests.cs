using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SitNGoWizard;
using SitNGoWizard.UI;
using Xunit;

namespace Tests.SitNGoWizard
{
    using Options = global::SitNGoWizard.Options; // 009 has a namespace of that name

    /// <summary>
    /// The program's jobs through MainForm's own handlers (the WebBrowser renders nothing under
    /// Mono, so the page each one produces is read from the HTML file ShowPage writes). A fresh
    /// install runs as a trial, so the commands are open.
    /// </summary>
    [Collection("011 MainForm")]
    public class MainFormTests : IDisposable
    {
        static readonly string Samples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleHandHistories");
        static readonly string SampleFile = Path.Combine(Samples, "PokerStars Tournament 200000001.txt");

        readonly MainForm form = new MainForm(new string[0]);

        public void Dispose() { Close(form); }

        /// <summary>Ends a form as the program's exit would: its client check timer is not one of its components.</summary>
        internal static void Close(MainForm f)
        {
            ((System.Windows.Forms.Timer)typeof(MainForm).GetField("_pokerSiteCheckTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f))?.Stop();
            f.Dispose();
        }

        object Call(string name, params object[] args) => Call(form, name, args);

        /// <summary>Calls the form's own method of that name and number of arguments.</summary>
        internal static object Call(MainForm f, string name, params object[] args)
        {
            foreach (MethodInfo m in typeof(MainForm).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                if (m.Name == name && m.GetParameters().Length == args.Length)
                    return m.Invoke(f, args);
            throw new MissingMethodException(name);
        }

        T Field<T>(string name) => (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        static string Page() => File.ReadAllText(Util.GetTempHtmlFile());

        [Fact]
        public void Start_shows_the_home_page_and_the_trial_in_the_title()
        {
            Call("ShowHome");
            string page = Page();
            Assert.Contains("href=\"openfolder:\"", page);
            Assert.Contains("href=\"sample:\"", page);
            Assert.Contains("href=\"register:\"", page);
            Assert.Equal(LicenseManager.State.Trial, LicenseManager.CurrentState);
            Assert.Contains("SitNGo Wizard", form.Text);
        }

        [Fact]
        public void Opening_a_folder_lists_its_tournament_and_the_games_in_it()
        {
            Assert.True((bool)Call("OpenFile", Samples));
            Assert.Equal(1, Field<ComboBox>("comboBoxTournament").Items.Count);
            Assert.Equal("200000001", form.CurrentTournament.Name);
            Assert.Equal(2, form.CurrentTournament.Games.Count);
            string page = Page();
            Assert.Contains("href=\"game:30000000001\"", page);
            Assert.Contains("href=\"game:30000000002\"", page);
            Assert.False((bool)Call("OpenFile", Path.Combine(Samples, "missing")));
        }

        [Fact]
        public void A_file_opens_its_tournament_and_a_pasted_hand_opens_instead()
        {
            Assert.True((bool)Call("OpenFile", SampleFile));
            Assert.Equal("200000001", form.CurrentTournament.Name);

            Assert.True((bool)Call("PasteHandHistory", GameAnalysisTests.PokerStarsHand));
            Assert.Equal("164325788", form.CurrentTournament.Name);
            Assert.True((bool)Call("OpenGame", "27853607745"));
            Game game = form.CurrentGame;
            Assert.Equal("Hero", game.Hero.ID);
            Assert.Contains(string.Format("class=\"pushDEV\">{0}<", game.EquityPush), Page());
        }

        [Fact]
        public void Navigation_moves_between_games_up_to_the_tournament_and_home()
        {
            Call("OpenFile", Samples);
            Call("OpenGame", "30000000001");
            Call("NextCommand");
            Assert.Equal("30000000002", form.CurrentGame.Name);
            Call("NextCommand");
            Assert.Equal("30000000002", form.CurrentGame.Name);
            Call("PreviousCommand");
            Assert.Equal("30000000001", form.CurrentGame.Name);
            Assert.Contains("<title>30000000001</title>", Page());

            Call("UpCommand");
            Assert.Null(form.CurrentGame);
            Assert.Contains("href=\"game:30000000002\"", Page());
            Call("RefreshCommand");
            Assert.Equal("200000001", form.CurrentTournament.Name);

            Call("HomePageCommand");
            Assert.Null(form.CurrentTournament);
            Assert.Contains("href=\"openfolder:\"", Page());
        }

        [Fact]
        public void View_settings_change_the_analysis_and_the_options()
        {
            Call("OpenFile", Samples);
            Call("OpenGame", "30000000001");
            bool chip = 0 != (form.CurrentGame.Flags & Game.GameFlags.ChipEquityModel);
            double before = form.CurrentGame.EquityPush;
            Call("OnMenuItemEquityModelClick", null, EventArgs.Empty);
            Assert.NotEqual(chip, 0 != (form.CurrentGame.Flags & Game.GameFlags.ChipEquityModel));
            double after = form.CurrentGame.EquityPush;
            Assert.True((chip ? before : after) > 100 * (chip ? after : before));   // chips, not a share of the prize pool
            Game.GameFlags simulate = form.CurrentGame.Flags & Game.GameFlags.SimulateFutureGames;
            Call("menuItemSimulateFutureGames_Click", null, EventArgs.Empty);
            Assert.Equal(Game.GameFlags.SimulateFutureGames, simulate ^ (form.CurrentGame.Flags & Game.GameFlags.SimulateFutureGames));

            Call("UpCommand");
            try
            {
                Call("menuItemShowErrors_Click", null, EventArgs.Empty);
                Assert.Equal(Options.HandFilterOption.ShowErrors, (Options.HandFilterOption)form.AppOptions["handFilter"]);
                Assert.Equal((int)Options.HandFilterOption.ShowErrors, (int)new AppOptions()["handFilter"]);   // kept for the next start
                foreach (Game game in form.CurrentTournament.Games)
                    Assert.Equal(StatusDefs.Error, game.Status);
                Call("menuItemOpponentModelingEmpirical_Click", null, EventArgs.Empty);
                Assert.True((bool)form.AppOptions["empiricalOpponentModeling"]);
            }
            finally
            {
                Call("menuItemOpponentModelingRuleBased_Click", null, EventArgs.Empty);
                Call("menuItemShowAllGames_Click", null, EventArgs.Empty);
            }
            Assert.Equal(2, form.CurrentTournament.Games.Count);
        }

        [Fact]
        public void Save_writes_the_game_or_the_tournament_and_both_open_again()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "011-save-" + Guid.NewGuid().ToString("N"))).FullName;
            string file = Path.Combine(folder, "saved.xml");
            try
            {
                Call("OpenFile", Samples);
                Call("OpenGame", "30000000001");
                double push = form.CurrentGame.EquityPush;
                form.CurrentTournament.FileName = file;
                Call("menuItemFileSave_Click", null, EventArgs.Empty);
                Assert.True((bool)Call("OpenFile", file));
                Game saved = (Game)Assert.Single(form.CurrentTournament.Games);
                Assert.Equal("30000000001", saved.Name);
                Assert.Equal(push, saved.EquityPush, 9);

                Call("OpenFile", Samples);
                form.CurrentTournament.FileName = file;
                Call("menuItemFileSave_Click", null, EventArgs.Empty);
                Call("OpenFile", file);
                Assert.Equal(2, form.CurrentTournament.Games.Count);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void The_options_dialog_shows_the_options_and_its_changes_are_kept()
        {
            string saved = form.AppOptions.EquityModel;
            using (Timer ok = new Timer { Interval = 300 })
            {
                object selected = null;
                ok.Tick += delegate
                {
                    foreach (Form open in new ArrayList(Application.OpenForms))
                        if (open is OptionsDialog dialog && null == selected)
                        {
                            selected = ((PropertyGrid)dialog.Controls.Find("propertyGridOptions", true)[0]).SelectedObject;
                            form.AppOptions.EquityModel = "Chip";
                            dialog.DialogResult = DialogResult.OK;
                        }
                };
                ok.Start();
                Call("OptionsCommand");
                ok.Stop();
                Assert.Same(form.AppOptions, selected);
            }
            try
            {
                Assert.Equal("Chip", new AppOptions().EquityModel);
            }
            finally
            {
                form.AppOptions.EquityModel = saved;
                form.AppOptions.Save();
            }
        }

        [Fact]
        public void Cancelling_the_options_dialog_drops_its_edits_for_the_quiz_too()
        {
            bool saved = (bool)form.AppOptions["caseInsensitiveParser"];
            GameViewCommandTests.Answer<OptionsDialog>(() => Call("OptionsCommand"), dialog =>
            {
                ((AppOptions)((PropertyGrid)dialog.Controls.Find("propertyGridOptions", true)[0]).SelectedObject)["caseInsensitiveParser"] = !saved;
                dialog.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal(saved, (bool)form.AppOptions["caseInsensitiveParser"]);
            GameViewCommandTests.Answer<QuizOptionsDialog>(() => Call("OnWebBrowserNavigating", null, new WebBrowserNavigatingEventArgs(new Uri("quiz:start"), string.Empty)), GameViewCommandTests.Ok);
            Assert.Equal(saved, (bool)form.CurrentGame.Options["caseInsensitiveParser"]);
        }

        [Fact]
        public void About_and_licence_management_show_the_trial()
        {
            using (AboutDialog about = new AboutDialog(form))
                Assert.Equal("None", about.Controls.Find("textBoxLicenseID", true)[0].Text);
            using (LicenseManagementForm licence = new LicenseManagementForm(form))
            {
                Assert.Contains("State: Trial", licence.StateText);
                Assert.Contains("License ID: None", licence.StateText);
            }
            Assert.InRange(LicenseManager.ActiveDaysRemaining, 1, LicenseManager.TRIAL_DAYS);
            Assert.True(LicenseManager.IsValid);
        }
    }
}
