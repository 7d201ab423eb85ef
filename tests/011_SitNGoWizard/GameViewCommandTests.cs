using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SitNGoWizard;
using SitNGoWizard.General;
using SitNGoWizard.OpponentModel;
using SitNGoWizard.Poker;
using SitNGoWizard.UI;
using Xunit;

namespace Tests.SitNGoWizard
{
    /// <summary>
    /// The game view's in-page commands, the quiz, charts, export and the tools, through MainForm's
    /// own handlers: the page's "command:args" links through OnWebBrowserNavigating (Mono's
    /// WebBrowser raises no Navigating), the menus through their click handlers. A modal dialog
    /// is answered by a timer, as a user would.
    /// </summary>
    [Collection("011 MainForm")]
    public class GameViewCommandTests : IDisposable
    {
        static readonly string Samples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleHandHistories");

        static readonly string NotesFile = Path.Combine(Util.GetDataFolder(), "..", "PokerStars", "notes.txt");

        // The poker client's notes file is looked for once per site, when the first game is shown.
        static GameViewCommandTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(NotesFile));
            File.WriteAllText(NotesFile, string.Empty);
        }

        readonly MainForm form = new MainForm(new string[0]);

        public GameViewCommandTests()
        {
            Call("OpenFile", Samples);
            Call("OpenGame", "30000000001");
        }

        // The form's poker client timer would go on ticking into the next test's dialogs.
        public void Dispose() { MainFormTests.Close(form); }

        Game G => form.CurrentGame;

        object Call(string name, params object[] args) => MainFormTests.Call(form, name, args);

        /// <summary>A click on a link of the page.</summary>
        void Go(string url) => Call("OnWebBrowserNavigating", null, new WebBrowserNavigatingEventArgs(new Uri(url), string.Empty));

        /// <summary>Runs <paramref name="run"/> while the first open T is answered by <paramref name="answer"/>.</summary>
        internal static T Answer<T>(System.Action run, Action<T> answer) where T : Form
        {
            T seen = null;
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    T open = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (null == open) return;
                    if (open != seen) answer(seen = open);
                    else open.Close();   // answered before its modal loop ran: closed with the answer kept
                };
                timer.Start();
                run();
            }
            return seen;
        }

        internal static void Ok(Form f) => f.DialogResult = DialogResult.OK;

        Player Opponent => G.Players.Cast<Player>().First(p => p != G.Hero);

        [Fact]
        public void Cards_pick_the_hand_of_the_hero_or_make_another_player_hero()
        {
            string old = DeckUtil.CardsToString(G.HeroHoleCards);
            Go("cards:" + Opponent.ID + ":");
            string id = Opponent.ID;
            HandPicker picker = Application.OpenForms.OfType<HandPicker>().Single();
            picker.Close();
            Application.DoEvents();   // Mono would end the next dialog's loop with the closed picker's pending messages
            Assert.Equal(id, G.Hero.ID);
            Assert.Equal(global::SitNGoWizard.Action.ActionType.Push, G.Hero.Action.Type);
            Assert.NotEqual(old, DeckUtil.CardsToString(G.HeroHoleCards));
        }

        [Fact]
        public void Stack_and_blinds_editors_change_the_game()
        {
            Player p = Opponent;
            int total = G.Players.Cast<Player>().Sum(x => x.Stack);
            Answer<StackEditor>(() => Go("stack:" + p.ID), Ok);
            Assert.Equal(total, G.Players.Cast<Player>().Sum(x => x.Stack));

            Answer<BlindPicker>(() => Go("blinds:"), b => { b.SmallBlind = 150; b.BigBlind = 300; b.Ante = 25; Ok(b); });
            Assert.Equal(300, G.BigBlind);
            Assert.Equal(150, G.SmallBlind);
            Assert.Equal(25, G.Ante);
        }

        [Fact]
        public void Action_and_model_menus_set_the_player()
        {
            Player p = Opponent;
            // ContextMenu.Show runs its own loop under Mono; the menu's items are clicked for the
            // player it was opened for, as ShowActionMenu/ShowModelMenu record it.
            typeof(MainForm).GetField("m_menuItemPlayerID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, p.ID);
            Call("ActionMenuItem_Click", new MenuItem("Fold") { Tag = global::SitNGoWizard.Action.ActionType.Fold }, EventArgs.Empty);
            Assert.Equal(global::SitNGoWizard.Action.ActionType.Fold, G.FindPlayerByID(p.ID).Action.Type);

            string model = global::SitNGoWizard.OpponentModel.OpponentModelManager.Instance.OpponentModelNames.Last();
            Call("ModelMenuItem_Click", new MenuItem(model), EventArgs.Empty);
            Assert.Equal(model, G.FindPlayerByID(p.ID).OpponentModelName);
        }

        [Fact]
        public void Players_are_inserted_and_deleted_but_not_the_hero()
        {
            int count = G.Players.Count;
            // A message box the redraw may raise is closed as a user would.
            Answer<Form>(() => Go("insert:" + Opponent.ID), f => f.Close());
            Assert.Equal(count + 1, G.Players.Count);
            Answer<Form>(() => Go("delete:" + Opponent.ID), f => f.Close());
            Assert.Equal(count, G.Players.Count);
            Go("delete:" + G.Hero.ID);
            Assert.Equal(count, G.Players.Count);
        }

        [Fact]
        public void The_edge_picker_sets_the_hero_edge()
        {
            double edge = 0;
            Answer<EdgePicker>(() => Go("edge:0"), e => { ((TrackBar)e.Controls.Find("trackBarEdge", true)[0]).Value = 5; edge = e.Edge; Ok(e); });
            Assert.NotEqual(0, edge);
            Assert.Equal(edge, G.Hero.HeroEdge, 6);
        }

        [Fact]
        public void Hero_hand_range_browser_shows_the_range()
        {
            HeroHandRangeBrowser b = Answer<HeroHandRangeBrowser>(() => Go("herohandrange:"), f => f.Close());
            Assert.NotNull(b);
        }

        PlayerActionTreeNode EditableNode => G.PlayerActionTree.Root.Cast<PlayerActionTreeNode>().First(n => n.IsEditable && n.Player != G.Hero);

        [Fact]
        public void A_hand_range_drawn_on_the_slider_is_the_players_range()
        {
            string path = EditableNode.Path;
            Answer<HandRangePicker>(() => Go("handrange:" + path), p =>
            {
                // The user drags the include end of the slider to its far right.
                TrackBarRangeControl bar = p.Controls.Find("trackBarRangeControl", true).OfType<TrackBarRangeControl>().Single();
                foreach (string m in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(TrackBarRangeControl).GetMethod(m, BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(bar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, bar.Width, bar.Height / 2, 0) });
                Ok(p);
            });
            Assert.Equal(1.0, G.GetUserDefinedHandRange(path).IncludeRange, 6);
            Assert.Equal(1.0, G.FindPlayerActionNode(path).HandRange.IncludeRange, 6);
        }

        [Fact]
        public void Expand_shows_and_hides_the_outcomes_of_a_node()
        {
            string path = EditableNode.Path;
            Go("expand:" + path.Replace("#", "[HASH]") + ":true");
            Assert.True(G.IsNodeExpanded(path));
            Go("expand:" + path + ":false");
            Assert.False(G.IsNodeExpanded(path));
        }

        [Fact]
        public void Copy_to_clipboard_writes_the_game_for_the_forums()
        {
            Clipboard.Clear();
            Answer<CopyToClipboardOptions>(() => Call("CopyToClipboardCommand"), c =>
            {
                c.Controls.Find("_formatComboBox", true).OfType<ComboBox>().Single().SelectedIndex = 0;
                Ok(c);
            });
            string text = Clipboard.GetText();
            Assert.Contains(G.Hero.ID, text);
            Assert.Contains("[b]", text);
        }

        [Fact]
        public void The_hand_range_survey_saves_the_ranges_given()
        {
            CustomOpponentModel survey = null;
            Answer<HandRangeSurveyForm>(() => Go("survey:"), f =>
            {
                foreach (ComboBox box in f.Controls.OfType<ComboBox>()) box.SelectedIndex = 0;
                HandRangeGrid grid = f.Controls.OfType<HandRangeGrid>().Single();
                grid[1, 0].Value = 0.25;
                f.Controls.OfType<Button>().Single().PerformClick();
                survey = f.Survey;
            });
            string file = Path.Combine(OpponentModelManager.Instance.HandRangeSurveyFolder, survey.Name + ".xml");
            Assert.True(File.Exists(file), file);
            Assert.Equal(0.25, survey.HandRanges[survey.HandRangeKeys.First()], 6);
        }

        [Fact]
        public void Quiz_starts_asks_and_scores()
        {
            Answer<QuizOptionsDialog>(() => Go("quiz:start"), Ok);   // the default site's structure deals the blinds
            Assert.Equal(IPokerSite.SiteID.PokerStars, Assert.IsType<QuizGame>(G).SiteID);
            QuizGame first = Assert.IsType<QuizGame>(Assert.Single(form.CurrentTournament.Games));   // the view shows a copy
            Assert.Equal(QuizManager.QuizTournamentID, form.CurrentTournament.Name);
            Go("quiz:Push");
            Assert.Equal(global::SitNGoWizard.Action.ActionType.Push, first.UserActionType);
            Assert.NotEqual(StatusDefs.None, first.Status);
            QuizGame second = Assert.IsType<QuizGame>(form.CurrentTournament.Games[1]);
            Assert.Equal(1, second.PreviousGameCount);
            Assert.Equal(StatusDefs.Success == first.Status ? 1 : 0, second.PreviousCorrectAnswerCount);
            Go("quiz:quit");
        }

        [Fact]
        public void The_minimum_blind_level_choices_end_at_the_maximum_level()
        {
            QuizOptions quiz = new QuizOptions(form.PokerSiteManager, form.AppOptions);
            string[] levels = quiz.CurrentTournamentStruture.Levels.Select(l => l.ToString()).ToArray();
            quiz.MaximumBlindLevel = levels[2];
            Assert.Equal(new[] { "Any", levels[0], levels[1], levels[2] },
                new MinimumBlindLevelConverter().GetStandardValues(null).Cast<string>());
        }

        [Fact]
        public void Charts_open_on_the_game()
        {
            Go("chart:Diff:");
            ChartForm chart = Application.OpenForms.OfType<ChartForm>().Single();
            Assert.Same(G, chart.Game);
            // The chart's worker computes the series, then the window draws them.
            var control = (Syncfusion.Windows.Forms.Chart.ChartControl)typeof(ChartForm).GetField("chart", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chart);
            DateTime end = DateTime.Now.AddSeconds(60);
            while (DateTime.Now < end && !control.Series.Cast<Syncfusion.Windows.Forms.Chart.ChartSeries>().Any(x => 0 < x.Points.Count))
                Application.DoEvents();
            // The form's closing sleeps until its worker ends, while the worker may wait in Invoke: the worker is stopped first.
            typeof(ChartForm).GetField("_threadCancelled", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(chart, true);
            while ((bool)typeof(ChartForm).GetField("_threadRunning", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chart))
                Application.DoEvents();
            chart.Close();
            Assert.Contains(control.Series.Cast<Syncfusion.Windows.Forms.Chart.ChartSeries>(), x => 0 < x.Points.Count);
        }

        [Fact]
        public void Hand_history_editor_shows_the_current_hand()
        {
            Call("EditHandHistoryCommand");
            HandHistoryEditor editor = Application.OpenForms.OfType<HandHistoryEditor>().Single();
            Assert.Contains(G.Name, File.ReadAllText(HandHistoryEditor.FileName));
            editor.Close();
        }
    
        [Fact]
        public void Player_notes_are_read_and_written_in_the_poker_client_notes_file()
        {
            string notes = NotesFile;
            File.WriteAllText(notes, "[username=Somebody]\nold\n[username=" + Opponent.ID + "]\ncalls light\n");
            try
            {
                string shown = null;
                Answer<PlayerNotesEditor>(() => Go("notes:" + Opponent.ID), n =>
                {
                    TextBox box = n.Controls.OfType<TextBox>().Single();
                    shown = box.Text;
                    box.Text = "pushes any two";
                    Ok(n);
                });
                Assert.Equal("calls light", shown ?? "(no editor)");
                string written = File.ReadAllText(notes);
                Assert.Contains("[username=" + Opponent.ID + "]\npushes any two", written.Replace("\r", ""));
                Assert.Contains("[username=Somebody]\nold", written.Replace("\r", ""));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(NotesFile), true);
            }
        }

        [Fact]
        public void Notes_of_a_player_new_to_the_party_notes_file_are_written()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PartyNotes");
            string notes = Path.Combine(folder, "Notes.txt");
            Directory.CreateDirectory(folder);
            File.WriteAllText(notes, "Alice~tight>\r\n");
            try
            {
                var options = new global::SitNGoWizard.Options { ["caseInsensitiveParser"] = false, ["applicationFolderParty"] = folder };
                IPokerSite party = new PokerSiteManager(options).GetPokerSite("Party");
                Assert.True(party.CanEditPlayerNotes);
                party.SetPlayerNotes("Zoe", "pushes any two");
                Assert.Equal("pushes any two", party.GetPlayerNotes("Zoe"));
                Assert.Equal("tight", party.GetPlayerNotes("Alice"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void A_user_defined_tournament_structure_is_made_as_a_copy()
        {
            int rows = -1;
            Answer<UserDefinedTournamentStructureEditor>(() => Call("menuItemCustomStructures_Click", null, EventArgs.Empty), editor =>
            {
                DataGridView grid = (DataGridView)typeof(UserDefinedTournamentStructureEditor).GetField("dataGridViewStructues", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                int before = grid.Rows.Count;
                Answer<NewTournamentStructureDialog>(() => typeof(UserDefinedTournamentStructureEditor).GetMethod("toolStripButtonNew_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, EventArgs.Empty }),
                    d => { d.SiteID = G.SiteID; d.Description = "Copied structure"; Ok(d); });
                rows = grid.Rows.Count - before;
                editor.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal(1, rows);
        }

        [Fact]
        public void The_opponent_model_form_lists_the_custom_models()
        {
            Call("menuItemEditUserDefinedOpponentModel_Click", null, EventArgs.Empty);
            CustomOpponentModelForm models = form.CustomOpponentModelForm;
            Assert.True(models.Visible);
            Assert.Equal(global::SitNGoWizard.OpponentModel.OpponentModelManager.Instance.CustomOpponentModelNames.Count,
                models.Controls.OfType<ComboBox>().Single().Items.Count);
            models.Close();
        }

        [Fact]
        public void The_edge_editor_sets_the_default_edges()
        {
            double saved = Edge.Instance.ComputeEdge(0, 10);
            try
            {
                Answer<EdgeEditor>(() => Call("menuItemDefaultEdge_Click", null, EventArgs.Empty), e =>
                {
                    e.Controls.OfType<DataGridView>().Single()[0, 9].Value = 0.125;
                    Ok(e);
                });
                Assert.Equal(0.125, Edge.Instance.ComputeEdge(0, 10), 6);
                Assert.Equal(-1.0, form.AppOptions.MinimumEdge);
            }
            finally
            {
                Edge.Instance.SetEdge(0, 10, saved);
            }
        }

        [Fact]
        public void Translate_opens_the_strings_of_the_page()
        {
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> shown = null;
            Answer<LocalizedStringEditor>(() => Go("translate:home"), e => { shown = e.Contexts; e.DialogResult = DialogResult.Cancel; });
            Assert.Equal(new[] { "HomePageStrings" }, shown.Keys);
            Assert.NotEmpty(shown["HomePageStrings"]);
        }
    }
}
