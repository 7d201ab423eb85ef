using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using SitNGoWizard;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tests.SitNGoWizard
{
    using Options = global::SitNGoWizard.Options; // 009 has a namespace of that name

    /// <summary>
    /// A Full Tilt file (button line after the blinds) and the host example (no button) show their
    /// games, a quiz question hides its answer and its answered games stay listed after quitting,
    /// "/log" writes a log, hand histories date their tournaments, and the two files that joined
    /// the build do their work.
    /// </summary>
    [Collection("011 MainForm")]
    public class ProgramAndHostTests
    {
        static string Hands([CallerFilePath] string source = "") => Path.Combine(Path.GetDirectoryName(source), "hands");

        static string Page() => File.ReadAllText(Util.GetTempHtmlFile());

        /// <summary>The deal of every made-up hand in hands/.</summary>
        static readonly DateTime Dealt = new DateTime(2009, 5, 4, 21, 26, 3);

        static void Go(MainForm form, string url) =>
            MainFormTests.Call(form, "OnWebBrowserNavigating", null, new WebBrowserNavigatingEventArgs(new Uri(url), string.Empty));

        /// <summary>
        /// Runs a program's Main as a user starts it: while its window shows with no dialog over it,
        /// <paramref name="look"/> reads it until it has seen what it waits for (or 30 s have passed),
        /// then the window is closed; dialogs are closed as they come.
        /// </summary>
        static void Start(Type program, object[] args, Func<Form, bool> isWindow, Func<Form, bool> look)
        {
            Form seen = null;
            DateTime end = DateTime.Now.AddSeconds(30);
            using (Timer timer = new Timer { Interval = 300 })
            {
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!isWindow(f)) f.Close();
                        else if (f.Visible && f.Enabled && (look(seen = f) || DateTime.Now > end))
                        {
                            if (f is MainForm) MainFormTests.Close((MainForm)f);   // its Closing would ask for a bug report
                            else f.Close();
                        }
                    }
                };
                timer.Start();
                Application.DoEvents();   // a quit message an earlier test's forms left queued would end Main's loop at once
                program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
            }
            Assert.NotNull(seen);
        }

        [Fact]
        public void A_full_tilt_file_lists_its_dated_tournament_and_shows_its_game()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "011-fulltilt-" + Guid.NewGuid().ToString("N"))).FullName;
            File.Copy(Path.Combine(Hands(), "FullTilt.txt"), Path.Combine(folder, "FullTilt.txt"));
            MainForm form = new MainForm(new string[0]);
            Timer boxes = new Timer { Interval = 300 };   // an error box would wait for a click
            boxes.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) f.Close(); };
            boxes.Start();
            try
            {
                form.AppOptions["graphicGameView"] = true;   // the default view, whose seats mark the button
                Assert.True((bool)MainFormTests.Call(form, "OpenFile", Path.Combine(folder, "FullTilt.txt")));
                Assert.Equal("55667788", form.CurrentTournament.Name);
                Assert.Equal(Dealt, form.CurrentTournament.StartTime);
                Assert.Contains("href=\"game:13579246801\"", Page());

                Assert.True((bool)MainFormTests.Call(form, "OpenGame", "13579246801"));
                Assert.Equal("Alice", form.CurrentGame.Button.ID);   // "The button is in seat #1" comes after the blinds
                Assert.Contains("<title>13579246801</title>", Page());
            }
            finally
            {
                boxes.Dispose();
                MainFormTests.Close(form);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void The_host_example_initialises_the_control_and_shows_the_hand_it_hands_it()
        {
            // As in a new host process: the control reads the licence when the host initialises it.
            typeof(LicenseManager).GetProperty("CurrentState").SetValue(null, LicenseManager.State.Expired);
            List<Tournament> tournaments = null;
            string page = null;
            Start(Assembly.Load("BradeBexHost").GetType("BradeBexHost.Program"), new object[0], f => "BradeBex host" == f.Text, host =>
            {
                BradeBexControl control = host.Controls.OfType<BradeBexControl>().Single();
                tournaments = (List<Tournament>)typeof(BradeBexControl).GetField("_tournaments", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                page = Page();
                return true;
            });
            Assert.Equal(LicenseManager.State.Trial, LicenseManager.CurrentState);
            Game game = (Game)Assert.Single(tournaments).Games[0];
            Assert.Equal("50000000001", game.Name);
            Assert.Equal("Hero", game.Hero.ID);
            Assert.Equal(3, game.Players.Count);
            Assert.Equal(100, game.BigBlind);
            Assert.Equal(global::SitNGoWizard.Action.ActionType.Fold, game.FindPlayerByID("Alice").Action.Type);
            Assert.Equal("Alice", game.Button.ID);   // no button line: the player before the small blind
            Assert.Contains("<title>50000000001</title>", page);
        }

        [Fact]
        public void The_control_shows_the_tournament_hands_it_is_handed_and_leaves_out_a_cash_game_hand()
        {
            string hand = (string)Assembly.Load("BradeBexHost").GetType("BradeBexHost.Program").GetField("Hand", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Form host = new Form { Text = "BradeBex host" };
            BradeBexControl control = new BradeBexControl { Dock = DockStyle.Fill };
            host.Controls.Add(control);
            Timer boxes = new Timer { Interval = 300 };   // an error box would wait for a click
            boxes.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList()) f.Close(); };
            boxes.Start();
            try
            {
                host.Show();
                control.Initialize();
                control.SetHandHistories(new List<string> { hand.Replace("IsTourney=\"True\"", "IsTourney=\"False\""), hand });
                var tournaments = (List<Tournament>)typeof(BradeBexControl).GetField("_tournaments", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                Assert.Equal("50000000001", ((Game)Assert.Single(tournaments).Games[0]).Name);
                Assert.Contains("<title>50000000001</title>", Page());
            }
            finally
            {
                boxes.Dispose();
                host.Close();
            }
        }

        [Fact]
        public void Cancelling_the_controls_options_dialog_drops_its_edits_for_the_quiz_too()
        {
            Form host = new Form { Text = "BradeBex host" };
            BradeBexControl control = new BradeBexControl { Dock = DockStyle.Fill };
            host.Controls.Add(control);
            try
            {
                host.Show();
                using (Timer boxes = new Timer { Interval = 300 })   // an error box would wait for a click
                {
                    boxes.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList()) f.Close(); };
                    boxes.Start();
                    control.Initialize();
                }
                bool saved = (bool)control.AppOptions["caseInsensitiveParser"];
                GameViewCommandTests.Answer<OptionsDialog>(() => typeof(BradeBexControl).GetMethod("OptionsCommand", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, null), dialog =>
                {
                    ((AppOptions)((PropertyGrid)dialog.Controls.Find("propertyGridOptions", true)[0]).SelectedObject)["caseInsensitiveParser"] = !saved;
                    dialog.DialogResult = DialogResult.Cancel;
                });
                object quiz = typeof(BradeBexControl).GetField("_quizManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                Options quizAppOptions = (Options)typeof(QuizManager).GetField("m_appOptions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(quiz);
                Assert.Equal(saved, (bool)quizAppOptions["caseInsensitiveParser"]);
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void A_quiz_question_page_holds_no_answer()
        {
            MainForm form = new MainForm(new string[0]);
            try
            {
                GameViewCommandTests.Answer<QuizOptionsDialog>(() => Go(form, "quiz:start"), GameViewCommandTests.Ok);
                // The deals are random: on to a question the analysis answers.
                for (int i = 0; i < 20 && !form.CurrentGame.CanAnalyze; i++)
                    Go(form, "quiz:Fold");
                Assert.True(form.CurrentGame.CanAnalyze);
                string page = Page();
                Assert.Contains("href=\"quiz:Fold\"", page);
                Assert.DoesNotContain("class=\"pushDEV\"", page);
                Assert.DoesNotContain("class=\"recommendation\"", page);
                Go(form, "quiz:quit");
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }

        [Fact]
        public void After_quitting_a_quiz_each_answered_game_opens_its_own_page()
        {
            MainForm form = new MainForm(new string[0]);
            try
            {
                GameViewCommandTests.Answer<QuizOptionsDialog>(() => Go(form, "quiz:start"), GameViewCommandTests.Ok);
                Go(form, "quiz:Fold");
                Game first = (Game)form.CurrentTournament.Games[0], second = (Game)form.CurrentTournament.Games[1];
                Go(form, "quiz:Fold");
                Go(form, "quiz:quit");
                Assert.Equal(QuizManager.QuizTournamentID, form.CurrentTournament.Name);
                string page = Page();
                Assert.Contains("href=\"game:" + first.Name + "\"", page);
                Assert.Contains("href=\"game:" + second.Name + "\"", page);
                Go(form, "game:" + second.Name);   // each row opens its own game
                Assert.NotEqual(first.Name, second.Name);
                Assert.Equal(second.Name, form.CurrentGame.Name);
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }

        [Fact]
        public void Started_with_log_the_program_writes_its_log()
        {
            // A program of its own, as a user starts it: logging is configured once a process.
            string log = Path.Combine(Util.GetDataFolder(), "SitNGoWizard.exe.log.txt");
            File.Delete(log);
            string written = string.Empty;
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SitNGoWizard.exe") + "\" /log")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true   // not the test host's
            };
            using (Process program = Process.Start(start))
            {
                try
                {
                    for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end && !written.Contains("CurrentState="); Thread.Sleep(200))
                    {
                        if (File.Exists(log))
                            using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                                written = reader.ReadToEnd();
                    }
                }
                finally
                {
                    if (!program.HasExited) program.Kill();
                    program.WaitForExit();
                }
            }
            Assert.Contains("Logging turned on", written);
            Assert.Contains("CurrentState=Trial", written);
        }

        [Theory]
        [InlineData("Absolute.txt")]
        [InlineData("Betfair.txt")]
        [InlineData("Bodog.txt")]
        [InlineData("Cake.txt", "776611")]
        [InlineData("CryptoLogic.txt")]
        [InlineData("Entraction.txt")]
        [InlineData("Everest.txt")]
        [InlineData("FullTilt.txt")]
        [InlineData("GiocoDigitale.txt")]
        [InlineData("Microgaming.txt")]
        [InlineData("OnGameNetwork.txt")]
        [InlineData("Pacific.txt")]
        [InlineData("Party.txt")]
        [InlineData("PKR.txt")]
        [InlineData("UltimateBet.txt")]
        [InlineData("Winamax.txt")]
        [InlineData("WPEX.txt")]
        public void A_tournament_is_dated_by_its_hand_history(string file, string tournamentID = "55667788")
        {
            var options = new Options { ["caseInsensitiveParser"] = false };
            Tournament tournament = new Tournament(new PokerSiteManager(options), options, Path.Combine(Hands(), file)) { Name = tournamentID };
            tournament.Games.AddRange(tournament.ParseGames(true, true));
            Assert.Equal(Dealt, tournament.StartTime);
        }

        [Fact]
        public void The_carbon_parser_and_the_licence_deactivation_form_work()
        {
            var options = new Options { ["caseInsensitiveParser"] = false };
            var carbon = new CarbonPokerParser(new PokerSiteManager(options), options);
            Game game = (Game)Assert.Single(carbon.ParseGames("55667788", options, File.ReadAllText(Path.Combine(Hands(), "Carbon.xml"))));
            Assert.Equal(global::SitNGoWizard.Action.ActionType.Fold, game.FindPlayerByID("Alice").Action.Type);   // each player's first action
            Assert.Equal(global::SitNGoWizard.Action.ActionType.Push, game.Hero.Action.Type);

            using (Form parent = new Form())
            using (DeactivateLicenseForm form = new DeactivateLicenseForm(parent, new Dictionary<string, string> { ["1"] = "a", ["2"] = "b", ["3"] = "c" }))
            {
                Button deactivate = (Button)form.Controls.Find("_deactivateButton", true)[0];
                Assert.False(deactivate.Enabled);
                ((CheckBox)form.Controls.Find("_computer2CheckBox", true)[0]).Checked = true;
                Assert.True(deactivate.Enabled);
            }
        }
    }
}
