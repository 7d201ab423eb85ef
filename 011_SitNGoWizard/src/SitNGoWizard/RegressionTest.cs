using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Text;

using NUnit.Framework;

using log4net;

using SitNGoWizard.OpponentModel;
using SitNGoWizard.General;
using SitNGoWizard.Properties;

namespace SitNGoWizard
{
    /// <summary>
    /// Summary description for RegressionTest.
    /// </summary>
    [TestFixture]
    public class RegressionTest
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RegressionTest));

        public void RunTest(bool stopOnError)
        {
            _stopOnError = stopOnError;
            // _stopOnError is only stored; nothing shown reads it.
            RunTest();
        }

        public void RunTest(string testCaseName)
        {
            // The extension check ignores case but the removed length is fixed at 4, so
            // "Test_0012.TXT" becomes "Test_0012".
            if (testCaseName.ToLower().EndsWith(".txt"))
            {
                _testCaseToRun = testCaseName.Substring(0, testCaseName.Length - 4);
            }
            else
            {
                _testCaseToRun = testCaseName;
            }
            RunTest();
        }

        [Test]
        public void RunTest()
        {   
            _testCount = 0;
            DateTime startTime = DateTime.Now;

            try
            {
                // The "Fixed" opponent model is registered before parsing because both ParseFile
                // overloads make it the default model by name.
                OpponentModelManager.Instance.OpponentModels["Fixed"] = new FixedOpponentModel();

                // Parse all of the test case files found in Test and compare them
                // with the known results in Target directory
                this.ParseAllFiles();
            }
            catch (Exception e)
            {
                log.DebugFormat(e.Message);
                log.DebugFormat(e.StackTrace);

                // A thrown exception is added to the same report so it fails the test through the
                // finally block instead of escaping.
                _errors.Append(e.Message + "\n");
                _errors.Append(e.StackTrace + "\n");
            }
            finally
            {
                // Failures from AssertTrue are gathered and reported once here, so one bad case
                // does not hide later ones; Assert.Fail throws, so the success log and the timing
                // lines below run only when no error was collected.
                if (0 < _errors.Length)
                {
                    log.Warn(_errors.ToString());

                    Assert.Fail(_errors.ToString());
                }

                log.Debug("TestCaseTest: Success");
                log.DebugFormat(DateTime.Now.ToString());
            }

            DateTime endTime = DateTime.Now;

            log.DebugFormat("TestCaseTest: Tests run={0}", _testCount);
            log.DebugFormat("TestCaseTest: Running time={0}", (endTime - startTime).ToString());
        }

        private static Random _random = new Random();

        /// <summary>
        /// _errors is never cleared, so calling RunTest twice on one instance reports the earlier
        /// run's failures again.
        /// </summary>
        private StringBuilder _errors = new StringBuilder();
        private string _currentTestCase = String.Empty;

        private int _testCount = 0;
        private bool _stopOnError = false;

        private string _testCaseToRun = String.Empty;

        private AppOptions m_appOptions;

        // 2006 WSOP PCA, bubble - 5 players remaining
        private void Test_0001(Game game)
        {
            // Validate that the game is a valid Sit N Go game.
            game.Validate(String.Empty);
        }

        // PokerTracker.5055785.072406140001.7.txt - bugid: 4/24/2006
        // Player actions are PLAYER1|PLAYEZ2|PLAYER1|PLAYEZ2|PLAYER1
        // Because there is an all-in after 4 actions, the push tree has 3 nodes, not 4 nodes.
        private void Test_0002(Game game)
        {
            EquityPushTree equityPushTree = game.EquityPush;

            PlayerActionTreeNode node = game.PlayerActionTree.FindNode("tigerlily7|quickdraw8|SilverMoon|quickdraw8|tigerlily7");
            // Passes when the five-action path is absent, since the all-in after four actions ends
            // the tree earlier.
            AssertTrue(null == node, "Invalid push tree node: " + (node != null ? node.Path : ""));
        }

        // PokerTracker.3178086.020506161853.2.ptr
        // 0.33,0.33,0.33 push in the checked PlayerActionTree path:
        // 3 possible outcomes of the 3 remaining players.
        private void Test_0003(Game game)
        {
            EquityPushTree equityPushTree = game.EquityPush;

            foreach(PlayerActionTreeNode node in game.PlayerActionTree.Root)
            {
                // The fold test keeps only non-fold nodes at this path; Type is a flag set, so
                // Fold is tested by masking.
                if ("oakbarrel3|Skyline9|TheBanjoGuy" == node.Path &&
                    (PlayerActionType.Fold != (PlayerActionType.Fold & node.PlayerAction.Type)))
                {
                    AssertTrue(3 == node.Outcomes.Count, "Outcome count not equal to 3");
                    AssertTrue("0.33" == String.Format("{0:0.00}", ((Outcome)node.Outcomes[0]).Probability), "Outcome probability not equal to 0.33");
                    AssertTrue("0.33" == String.Format("{0:0.00}", ((Outcome)node.Outcomes[1]).Probability), "Outcome probability not equal to 0.33");
                    AssertTrue("0.33" == String.Format("{0:0.00}", ((Outcome)node.Outcomes[2]).Probability), "Outcome probability not equal to 0.33");
                }
            }
        }

        // PokerTracker.3178739.020706034802.4.ptr
        // Hero Push
        private void Test_0004(Game game)
        {
            EquityPushTree equityPushTree = game.EquityPush;

            foreach(PlayerActionTreeNode node in game.PlayerActionTree.Root)
            {
                if ("Helmuth" == node.Path)
                {
                    AssertTrue(1 == node.Outcomes.Count, "Outcome count not equal to 1");
                }
            }
        }


        // PokerTracker.3178739.020706034802.8.ptr
        // Hero Push
        private void Test_0005(Game game)
        {
            EquityPushTree equityPushTree = game.EquityPush;

            foreach(PlayerActionTreeNode node in game.PlayerActionTree.Root)
            {
                if ("Harrington" == node.Path)
                {
                    AssertTrue(1 == node.Outcomes.Count, "Outcome count not equal to 1");
                }
            }
        }

        // PokerTracker.3502187.071906121624.3.txt
        // Showdown for hero push
        private void Test_0006(Game game)
        {
            EquityPushTree equityPushTree = game.EquityPush;
            
            bool foundNode = false;
            foreach(PlayerActionTreeNode node in game.PlayerActionTree.Root)
            {
                if ("pinecone5|riverbend4" == node.Path)
                {
                    AssertTrue(1 == node.Outcomes.Count, "Outcome count not equal to 1");
                    foundNode = true;
                }
            }
            AssertTrue(foundNode, "Node not found");
        }


        // PokerTracker.3502187.071906121624.6.txt
        // No fold tree nodes for players that have folded.
        private void Test_0007(Game game)
        {
            EquityPushTree equityPushTree = game.EquityPush;

            foreach(PlayerActionTreeNode node in game.PlayerActionTree.Root)
            {
                if ("Williams|Harman|Hero" == node.Path)
                {
                    AssertTrue(PlayerActionType.Fold == (PlayerActionType.Fold & node.PlayerAction.Type),
                        "Node path Williams|Harman|Hero should not be in the fold tree");
                }
            }
        }

        // PokerTracker.4137106.081306120202.16.txt
        // Foldtree is missing "fold tree" node path Harman|Negreanu|Harman.
        private void Test_0008(Game game)
        {
            game.Validate(String.Empty);

            EquityPushTree equityPushTree = game.EquityPush;

            bool nodeFound = false;

            foreach(PlayerActionTreeNode node in game.PlayerActionTree.Root)
            {
                if ("Harman|Negreanu|Harman" == node.Path)
                {
                    nodeFound = true;
                    break;
                }
            }

            AssertTrue(nodeFound, "Harmon|Negreanu fold tree node not found");
        }

        // PokerTracker.4137106.081306120202.16.txt
        // Fold Williams opponent equity, because Ted Forrest's moved all-in is given
        // a very low opponent hand range, and it calls,
        // Williams equity certainty should be < 1.0
        private void Test_0009(Game game)
        {
            // Create fold trees.
            game.Validate(String.Empty);

            EquityPushTree equityPushTree = game.EquityPush;

            foreach(PlayerActionTreeNode node in game.PlayerActionTree.Root)
            {
                if ("Williams" == node.Path)
                {
                    AssertTrue(1.0 > node.HandRange.IncludeRange ,
                        "Opponent hand range is not less than 1");
                }
            }
        }

        // PokerTracker.0112377.040106213053.16.txt
        // 4/1/2006 bug, throws exception because of no small blind player.
        private void Test_0010(Game game)
        {
            AssertTrue(null == game.SmallBlindPlayer,
                "Small blind player found when there is no small blind");
        }

        // PokerTracker.0128099.040406113041.4.txt
        // 4/4/2006 bug, throws exception during '3/4 Backdoor Analysis' because
        // some stats (startingChips, finish) are not defined.
        private void Test_0011(Game game)
        {
            AssertTrue(null != game, "Game is null");
        }

        // PokerTracker.0117802.041106123642.16.txt
        // Incorrect finishhh position in SitNGoAnalyzer report.
        private void Test_0012(Game game)
        {
            EquityPushTree equityPushTree = game.EquityPush;

            AssertOutcome(game, "hIgHcArD77", 1);
            AssertOutcome(game, "hIgHcArD77|StackBolt", 1);
            AssertOutcome(game, "hIgHcArD77|StackBolt|mapleleaf", 2);
            AssertOutcome(game, "hIgHcArD77|StackBolt|mapleleaf|hIgHcArD77", 4);
            AssertOutcome(game, "hIgHcArD77|StackBolt|hIgHcArD77", 2);
            PlayerActionTreeNode actionNode = AssertOutcome(game, "hIgHcArD77|mapleleaf", 1);
            // The same path appears twice; the sibling node right after the first is expected to
            // carry a different outcome count.
            AssertOutcome((PlayerActionTreeNode) actionNode.NextSibling, "hIgHcArD77|mapleleaf", 2);
            AssertOutcome(game, "hIgHcArD77|mapleleaf|hIgHcArD77", 2);

            int nodeCount = 0;
            foreach (PlayerActionTreeNode node in game.PlayerActionTree.Root)
            {
                nodeCount++;
            }
            // Counts every node yielded by enumerating the root, which must total 8 for this hand.
            AssertTrue(8 == nodeCount, String.Format("Invalid total node count, expected=8, actual={0}", nodeCount));
        }

        // PokerTracker.4203023.090706191946.1.txt
        // Tree root has two player names.  It is a 3 player
        // sit n go game, and one of them is eliminated in first hand.
        private void Test_0013(Game game)
        {
            EquityPushTree equityPushTree = game.EquityPush;

            AssertOutcome(game, "paul ridge", 1);
            AssertOutcome(game, "paul ridge|hIgHcArD77", 2);
            AssertOutcome(game, "paul ridge|hIgHcArD77|StackBolt", 1);
            AssertOutcome(game, "paul ridge|hIgHcArD77|StackBolt|mapleleaf", 2);
            AssertOutcome(game, "paul ridge|hIgHcArD77|StackBolt|mapleleaf|paul ridge", 4);
            AssertOutcome(game, "paul ridge|hIgHcArD77|StackBolt|mapleleaf|hIgHcArD77", 4);
            AssertOutcome(game, "paul ridge|hIgHcArD77|StackBolt|paul ridge", 2);
            AssertOutcome(game, "paul ridge|hIgHcArD77|StackBolt|paul ridge|hIgHcArD77", 4);
            AssertOutcome(game, "paul ridge|hIgHcArD77|StackBolt|hIgHcArD77", 2);
            PlayerActionTreeNode actionNode = AssertOutcome(game, "paul ridge|hIgHcArD77|mapleleaf", 1);
            AssertOutcome((PlayerActionTreeNode) actionNode.NextSibling, "paul ridge|hIgHcArD77|mapleleaf", 3);
            AssertOutcome(game, "paul ridge|hIgHcArD77|mapleleaf|hIgHcArD77", 2);
            AssertOutcome(game, "paul ridge|hIgHcArD77|mapleleaf|paul ridge", 2);

            AssertTrue(null == game.PlayerActionTree.FindNode("paul ridge|hIgHcArD77|paul ridge"), "Invalid node: paul ridge|hIgHcArD77|paul ridge");
        }

        // PokerTracker.4203725.090806044412.1.txt
        // 9/8/2007, added validation.  Incorrectly removed nodes that did
        // not handle all of the remaining player's logical actions.
        private void Test_0014(Game game)
        {
            EquityPushTree equityPushTree = game.EquityPush;

            AssertOutcome(game, "zedzed", 1);
            AssertOutcome(game, "zedzed|paul ridge", 2);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77", 3);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt", 1);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt|mapleleaf", 2);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt|mapleleaf|zedzed", 4);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt|mapleleaf|paul ridge", 4);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt|mapleleaf|hIgHcArD77", 4);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt|zedzed", 2);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt|zedzed|paul ridge", 4);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt|zedzed|hIgHcArD77", 4);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt|paul ridge", 2);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt|paul ridge|hIgHcArD77", 4);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|StackBolt|hIgHcArD77", 2);
            PlayerActionTreeNode actionNode = AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|mapleleaf", 1);
            AssertOutcome((PlayerActionTreeNode) actionNode.NextSibling, "zedzed|paul ridge|hIgHcArD77|mapleleaf", 4);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|mapleleaf|zedzed", 2);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|mapleleaf|paul ridge", 2);
            AssertOutcome(game, "zedzed|paul ridge|hIgHcArD77|mapleleaf|hIgHcArD77", 2);

            AssertTrue(null == game.PlayerActionTree.FindNode("zedzed|paul ridge|hIgHcArD77|zedzed"), "Invalid node: zedzed|paul ridge|hIgHcArD77|zedzed");
        }

        // PokerTracker.0120199.010506030950.16.txt 1/5/2006 bug, finds the wrong Big Blind player
        private void Test_0015(Game game)
        {
            Player bigBlindPlayer = game.BigBlindPlayer;
            AssertTrue(null != bigBlindPlayer, "Big blind player not found.");
            // Guards the name check so a missing player records one failure instead of throwing.
            if (bigBlindPlayer != null)
            {
                AssertTrue("EAGLE2.2" == bigBlindPlayer.Name, "Big blind player is not EAGLE2.2");
            }
        }

        // PokerTracker.0120199.010506030950.16.txt 1/5/2006 bug, sets invalid big/small blind values
        private void Test_0016(Game game)
        {
            AssertTrue(1000 == game.SmallBlind, "Invalid small blind.");
            AssertTrue(2000 == game.BigBlind, "Invalid big blind.");
        }

        // PokerTracker.0128178.032506072143.16.txt - 3/26/2006 bug, sets invalid big/small blind values
        private void Test_0017(Game game)
        {
            AssertTrue(6000 == game.SmallBlind, "Invalid small blind.");
            AssertTrue(12000 == game.BigBlind, "Invalid big blind.");
        }

        // PokerTracker.0128010.040906191753.16.txt - bug - exception thrown - chip equity push bug and 3/4 analysis bug
        private void Test_0018(Game game)
        {
          game.Flags |= Game.GameFlags.ChipEquityModel;

          EquityPushTree equityPushTree = game.EquityPush;

          PlayerActionTreeNode actionNode = AssertOutcome(game, "gus818|TopStack", 2);
          // Equities are compared exactly as doubles, so any rounding change in chip equity fails
          // this case.
          AssertTrue(2920d == ((Outcome) actionNode.Outcomes[0]).Equity,
            String.Format("Outcome equity for {0} is invalid.", ((Outcome) actionNode.Outcomes[0]).Path));
          AssertTrue(0d == ((Outcome) actionNode.Outcomes[1]).Equity,
            String.Format("Outcome equity for {0} is invalid.", ((Outcome) actionNode.Outcomes[1]).Path));
        }

        /// <summary>
        /// Parses all of the files under the regression test folder.
        /// </summary>
        public void ParseAllFiles()
        {
            Console.WriteLine("Parsing all files");

            IPokerSiteManager pokerSiteManager;

            DateTime startTime = DateTime.Now;
            Console.WriteLine(startTime.ToString());

            try
            {
                m_appOptions = new AppOptions();
                pokerSiteManager = new PokerSiteManager(m_appOptions);
                SitNGoWizard.Poker.ICM.Initialize();
                // Dynamic payouts and empirical opponent modeling are turned off so results do not
                // depend on stored statistics or payout settings, keeping expected numbers stable.
                m_appOptions["useDynamicPayouts"] = false;
                SitNGoWizard.Properties.Settings.Default.EmpiricalOpponentModeling = false;
                OpponentModelManager.Instance.DefaultOpponentModelName = "Fixed";

                string testFolder = RegressionTestFolder;

                // Parse all of the hand histories in the ATP folder.
                ParseFolder(testFolder, pokerSiteManager);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Assert.Fail("{0}", new string[]{e.Message});
            }
            finally
            {
                Console.WriteLine(DateTime.Now.ToString());
            }
        }

        /// <summary>
        /// Parses all of the files under folder.
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="pokerSiteManager"></param>
        private void ParseFolder(string folder, IPokerSiteManager pokerSiteManager)
        {
            Console.WriteLine("Parsing {0}", folder);
            // Subfolders are walked before the folder's own files, depth first, so test cases run
            // in that order.
            string[] folders = Directory.GetDirectories(folder);
            foreach (string folderTemp in folders)
            {
                ParseFolder(folderTemp, pokerSiteManager);
            }

            // Parse all of the hand history files.
            string[] files = Directory.GetFiles(folder);
            foreach (string file in files)
            {
                // The game name filter is always empty on a folder walk, so every single-game
                // tournament in each file is analysed.
                ParseFile(file, String.Empty, pokerSiteManager);
            }
        }

        public void ParseFile(string file)
        {
            ParseFile(file, String.Empty);
        }

        /// <summary>
        /// Parses the specified file and optionally analyzes only the specified game name games.
        /// 
        /// Used by RegressionTestRunner to simplify copy/paste debugging hand histories as regression
        /// tests.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="gameName"></param>
        public void ParseFile(string file, string gameName)
        {
            try
            {
                m_appOptions = new AppOptions();
                m_appOptions["opponentModelName"] = "Fixed";
                m_appOptions["defaultHeroOpponentModel"] = "Fixed";
                IPokerSiteManager pokerSiteManager = new PokerSiteManager(m_appOptions);
                SitNGoWizard.Poker.ICM.Initialize();

                ParseFile(file, gameName, pokerSiteManager);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Assert.Fail("{0}", new string[]{e.Message});
            }
        }

        private void ParseFile(string file, string gameName, IPokerSiteManager pokerSiteManager)
        {
            _currentTestCase = Path.GetFileNameWithoutExtension(file);

            // A non-empty _testCaseToRun limits the run to the one file whose name without
            // extension matches exactly, case-sensitively.
            if (!String.IsNullOrEmpty(_testCaseToRun) && (_testCaseToRun != _currentTestCase))
            {
                return;
            }

            Console.WriteLine("Parsing {0}", file);

            OpponentModelManager.Instance.DefaultOpponentModelName = "Fixed";

            Game game = null;

            try
            {
                // Ok, parsing should not fail, maybe should be expected fail.  In this case
                // when it fails, game = null and AbberatedRegressionTest will insert something
                // like "Game is null" and assert if the AbberatedRegressionTest test case file
                // is not as expected.
                ArrayList games = pokerSiteManager.ParseHandHistoryFile(String.Empty, m_appOptions, file, true);
                
                // This assertion throws an NUnit exception, which the catch below swallows, so an
                // empty file shows up only as a null game in its test case.
                Assert.IsTrue(0 < games.Count, String.Format("No games found: {0}", file));

                // Create unfinished tournaments for each game based on the tournament id
                ArrayList tournaments = new ArrayList();
                foreach (Game gameTemp in games)
                {
                    Tournament tournament = null;

                    // Find an existing tournament object for this game.
                    foreach (Tournament tempTournament in tournaments)
                    {
                        if (tempTournament.Name == gameTemp.TournamentID)
                        {
                            tournament = tempTournament;
                            break;
                        }
                    }

                    // If the game has not been allocated to a tournament object, create one.
                    if (tournament == null)
                    {
                        // Don't really need all of the parsing logic from SitNGoWizardRunner in this case
                        // because we are only working with games that have IsFinished == false.
                        tournament = new Tournament(pokerSiteManager, m_appOptions, file);
                        tournament.Name = gameTemp.TournamentID;
                        tournament.SiteID = gameTemp.SiteID;
                        tournaments.Add(tournament);
                    }

                    // Add the game to the tournament and set the game's tournament.
                    tournament.Games.Add(gameTemp);
                    gameTemp.Tournament = tournament;
                }

                // Sort so that finished (IsFinished == true) tournaments are processed first,
                // because they are more likely to complete analysis without error and
                // help bubble the no concurrent modification error buried by a synchronization bug.
                tournaments.Sort();

                foreach (Tournament tournament in tournaments)
                {
                    tournament.InitializeGameEquityModes();

                    // Only tournaments with exactly one game get a game handed to the test case;
                    // if several tournaments qualify, game ends up as the last one, and files
                    // whose tournaments all hold more games pass null.
                    if (1 == tournament.Games.Count)
                    {
                        game = (Game) tournament.Games[0];

                        // Games listed in ATPGamesToIgnore are skipped but still leave game set,
                        // so their test case receives an unanalysed game.
                        if (!SitNGoWizard.General.MiscUtil.ATPGamesToIgnore.ContainsKey(game.Name))
                        {
                            if (String.IsNullOrEmpty(gameName) || (gameName == game.Name))
                            {
                                game.Validate(file);

                                // The chip equity model is forced for every regression game, so
                                // expected equities such as 2920 in Test_0018 are chip values, not
                                // payout equities.
                                game.Flags |= Game.GameFlags.ChipEquityModel;
                                game.ValidatePlayerActions();

                                // Want to recreate the push tree so that pot values are up top,
                                // not carried over from last HU hand.
                                game.InvalidateAnalysis();

                                game.ClearCache();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // For AbberatedRegressionTests, game = null thus the
                // "Game is null" Assert.
                AssertTrue(null == game, e.Message);
            }

            // Run the test case, passing it the result of parsing.
            Type thisType = this.GetType();
            // The test case is found by reflection: a private instance method whose name equals
            // the file name without extension, e.g. file "Test_0012.txt" runs Test_0012. Files
            // with no matching method are parsed but run no checks and are not counted in
            // _testCount.
            MethodInfo inspectMethod = thisType.GetMethod(_currentTestCase, BindingFlags.NonPublic | BindingFlags.Instance);
            if (null != inspectMethod)
            {
                Console.WriteLine(inspectMethod.Name);
                // game is null when parsing threw or when no tournament held exactly one game;
                // each test case receives that null, so a case that dereferences game then throws,
                // and Invoke wraps the exception, which reaches the catch in RunTest and ends the
                // whole run.
                inspectMethod.Invoke(this, new object [] { game });

                _testCount++;
            }
        }

        private string RegressionTestFolder
        {
            // The path is built by plain concatenation, so Util.PokerFolder must end with a
            // separator.
            get { return Util.PokerFolder + @"ATP\HandHistory\RegressionTest\";}
        }

        /// <summary>
        /// Unlike NUnit asserts this never throws; it records the failure tagged with the current
        /// test case name and returns the condition for callers that want to guard later checks.
        /// </summary>
        private bool AssertTrue(bool condition, string errorMessage)
        {
            if (!condition)
            {
                _errors.Append(_currentTestCase + ": " + errorMessage + "\n");
            }

            return condition;
        }

        private PlayerActionTreeNode AssertOutcome(Game game, string path, int expectedOutcomeCount)
        {
            PlayerActionTreeNode actionNode = game.PlayerActionTree.FindNode(path);
            // A missing node is reported as "Node not found" and null is returned, so callers
            // using NextSibling on the result throw.
            AssertOutcome(actionNode, path, expectedOutcomeCount);
            return actionNode;
        }

        private void AssertOutcome(PlayerActionTreeNode node, string path, int expectedOutcomeCount)
        {
            if (null != node)
            {
                AssertTrue(expectedOutcomeCount == node.Outcomes.Count,
                    String.Format("Invalid outcome count for {0}: expected={1}, actual={2}",
                    path, expectedOutcomeCount, node.Outcomes.Count));

                // Probabilities are summed only when the count matched and there are at least two
                // outcomes; e.g. three outcomes of 0.333 give 0.999, within the 0.001 tolerance.
                if ((node.Outcomes.Count == expectedOutcomeCount) && (1 < node.Outcomes.Count))
                {
                    double total = 0;
                    foreach (Outcome outcome in node.Outcomes)
                    {
                         total += outcome.Probability;
                    }

                    AssertTrue(0.001 > Math.Abs(1 - total), 
                        String.Format("Sum of outcome probabilities={0}: {1}", total, path));
                }
            }
            else
            {
                AssertTrue(false, String.Format("Node not found: {0}", path));
            }
        }
    }
}
