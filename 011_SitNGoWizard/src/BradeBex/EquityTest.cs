using System;
using System.Xml;
using System.Collections;
using System.IO;
using SitNGoWizard.Poker;
using SitNGoWizard.OpponentModel;
using SitNGoWizard.Properties;

namespace SitNGoWizard
{
	public class EquityTest
	{
		#region Members

		private AppOptions _appOptions;
		private IPokerSiteManager _pokerSiteManager;
		private XmlDocument equityTestDoc;

		#endregion // Members

		public EquityTest()
		{
			equityTestDoc = Util.CreateXmlDocument("EquityTests");
		}

		#region Public Methods

		public void GenerateEquityTest(string rootFolder)
		{
			try
			{
				_appOptions = new AppOptions();
				_pokerSiteManager = new PokerSiteManager(_appOptions);
				ICM.Initialize();

				// Initialize the tests
				_appOptions["useDynamicPayouts"] = false;
				_appOptions["opponentModelName"] = "Fixed";
				_appOptions["defaultHeroOpponentModel"] = "Fixed";
				Settings.Default.EmpiricalOpponentModeling = false;
				OpponentModelManager.Instance.DefaultOpponentModelName = "Fixed";
				
				// Bring in the hand histories
				ParseFolder(rootFolder);

				// Save the resulting tests
				SaveEquityTests(rootFolder);
			}
			catch ( Exception e )
			{
				// Catch and ignore any problems
				Console.WriteLine(e.Message);
			}
		}

		#endregion // Public Methods

		#region Private Methods

		private void ParseFolder(string folder)
		{
			Console.WriteLine("Parsing {0}", folder);

			string[] files = Directory.GetFiles(folder);
			if ( 0 < files.Length )
			{
				ArrayList tournaments = new ArrayList();

				foreach ( string file in files )
				{
					ParseFile(tournaments, file);
				}

				// Only folders that directly contain files produce tests, and subfolders are
				// handled recursively, each with its own tournament list.
				AppendEquityTests(folder, tournaments);
			}

			string[] folders = Directory.GetDirectories(folder);
			foreach ( string tempFolder in folders )
			{
				ParseFolder(tempFolder);
			}
		}

		private void ParseFile(ArrayList tournaments, string file)
		{
			// Skips the generated output file so a rerun does not parse it as a hand history.
			if ( Path.GetFileName(file).ToLower() == "equitytests.xml" )
			{
				return;
			}

			Console.WriteLine("Parsing {0}", file);

			// Bring in the games
			ArrayList games = _pokerSiteManager.ParseHandHistoryFile(string.Empty, _appOptions, file, true);

			// Bring in the games
			foreach ( Game game in games )
			{
				Tournament tournament = null;

				// Find the tournament
				foreach ( Tournament tournamentI in tournaments )
				{
					// Games from different files in the same folder are grouped by TournamentID.
					if ( tournamentI.Name == game.TournamentID )
					{
						tournament = tournamentI;
						break;
					}
				}

				// If not found
				if ( tournament == null )
				{
					tournament = new Tournament(_pokerSiteManager, _appOptions, file);
					tournament.Name = game.TournamentID;
					tournament.SiteID = game.SiteID;
					tournaments.Add(tournament);
				}

				// Attach the game to the proper tournament
				tournament.Games.Add(game);
				game.Tournament = tournament;

				game.Validate(file);
			}
			// The list is re-sorted after every file.
			tournaments.Sort();
		}

		private void AppendEquityTests(string folder, ArrayList tournaments)
		{
			// Tournament elements go under the first child of the root element.
			XmlElement sitElement = (XmlElement)equityTestDoc.DocumentElement.FirstChild;

			foreach ( Tournament tournament in tournaments )
			{
				// Determine if the tournament is finalized
				tournament.InitializeGameEquityModes();

				// Create the tournament element
				XmlElement tournamentElement = equityTestDoc.CreateElement("Tournament");

				// And create the properties for it
				XmlAttribute attribute = equityTestDoc.CreateAttribute("name");
				attribute.Value = tournament.Name;
				tournamentElement.Attributes.Append(attribute);

				foreach ( Game game in tournament.Games )
				{
					game.Validate("");
					if ( game.CanAnalyze )
					{
						game.Flags |= Game.GameFlags.ChipEquityModel;
						game.ValidatePlayerActions();

						// Get the equities after clearing cache
						game.InvalidateAnalysis();
						// Cached results may come from dynamic parameters, so they are cleared
						// before recomputing under the chip equity model.
						game.ClearCache();	// need to clear because previous analysis may be incorrect due to dynamic parameters
					}
				}
				
				// Add the tournament element  to the document
				sitElement.AppendChild(tournamentElement);
			}
		}

		private void SaveEquityTests(string rootFolder)
		{
			// The output path is relative to rootFolder, two levels up.
			equityTestDoc.Save(Path.Combine(rootFolder, Path.Combine("..\\..\\BradeBex\\", "EquityTests.xml")));
		}

		#endregion // Private Methods
	}
}
