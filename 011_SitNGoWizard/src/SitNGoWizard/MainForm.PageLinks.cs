using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Net.Mail;
using System.Threading;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Grid;
using log4net;

using SitNGoWizard.Localization;
using SitNGoWizard.OpponentModel;
using SitNGoWizard.UI;

namespace SitNGoWizard
{
	/// <summary>
	/// Class to represent the application's main form window
	/// </summary>
	public partial class MainForm : Form, ILocalizable, IMainForm
	{
		/// <summary>
		/// Private method to show the opponent model menu when the model
		/// actions in the HTML are clicked.
		/// </summary>
		/// <param name="playerID">the playerID that was clicked on</param>
		/// <returns></returns>
		private bool ShowModelMenu(string playerID)
		{	
			log.DebugFormat("playerID={0}", playerID);
			
			Player player = CurrentGame.FindPlayerByID(playerID);
			// The hero is compared by reference, so this relies on FindPlayerByID returning the
			// same object as CurrentGame.Hero.
			if (player == CurrentGame.Hero)
			{
				// pop-up disabled for hero
				return false;
			}

			// A player with no model of their own falls back to the application-wide default model
			// name from the options.
			string opponentModelName = (string.Empty != player.OpponentModelName) ? 
				player.OpponentModelName : this.AppOptions["opponentModelName"].ToString();
			
			log.DebugFormat("opponentModelName={0}", opponentModelName);

			IOpponentModel opponentModel;
			
			// When the name matches no known model, the default hero model is used for the menu
			// instead, while the check mark below still compares against the unmatched name.
			if (!OpponentModelManager.Instance.OpponentModels.TryGetValue(opponentModelName, out opponentModel))
			{
				opponentModel = OpponentModelManager.Instance.DefaultHeroOpponentModel;
			}

			
			MenuItem[] items;
			int index=0;
			
			log.DebugFormat("opponentModel={0}", opponentModel);
			// A custom model gets two extra leading items, an edit entry and a separator, so the
			// array is sized two larger and filling the model names starts at index 2.
			if (null != opponentModel && opponentModel is CustomOpponentModel)
			{
				log.Debug("is custom model");
				// The array is sized from OpponentModels.Count but filled from OpponentModelNames,
				// so the two collections must hold the same number of entries or the loop below
				// overruns or leaves null items.
				items = new MenuItem[OpponentModelManager.Instance.OpponentModels.Count + 2];
				items[0] = new MenuItem(GameViewStrings.Instance.EditMessage + " " + opponentModel.Name, new System.EventHandler(this.ModelMenuItem_Click));
				items[1] = new MenuItem("-");
				index = 2;
			}
			else
			{
				items = new MenuItem[OpponentModelManager.Instance.OpponentModels.Count];
			}

			log.DebugFormat("menu items count={0}", items.Length);
			log.DebugFormat("OpponentModelManager.Instance.OpponentModelNames count={0}", OpponentModelManager.Instance.OpponentModelNames.Count);

			foreach (string name in OpponentModelManager.Instance.OpponentModelNames)
			{
				log.DebugFormat("name={0}", name);
				items[index] = new MenuItem(name, new System.EventHandler(this.ModelMenuItem_Click));
				if (opponentModelName == name)
				{
					items[index].Checked = true;
				}

				index++;
			}

			ContextMenu actionMenu = new ContextMenu(items);
			{
				Point position = this.webBrowser.PointToClient(Cursor.Position);
				// The player is remembered in a field because the menu click handler gets only the
				// menu item, not the player it was opened for.
				m_menuItemPlayerID = playerID;
				actionMenu.Show(this, position, LeftRightAlignment.Right);

				// Disable the default menu after our context menu is displayed
				return false;
			}			
		}
		
		/// <summary>
		/// InsertPlayer will insert a player before the given player. This method is called
		/// when the action menu item "Split Player" is chosen in the HTML view. The playerID is sent in the URL
		/// event args.
		/// </summary>
		/// <param name="previousPlayerID">playerID of the player to insert the new player before</param>
		/// <returns></returns>
		private bool InsertPlayer(string previousPlayerID)
		{
			// Don't let the number of players exceed the page limit
			if (MAX_ITEMS_PER_PAGE <= CurrentGame.Players.Count)
			{
				return false;											// tests do this, so don't throw exception
			}

			// An empty ID passes -1 to CurrentGame.InsertPlayer; otherwise the new player goes at
			// the index of the named player.
			if (string.Empty == previousPlayerID)
			{
				CurrentGame.InsertPlayer(-1);
			}
			else
			{
				// An unknown ID gives a null player and a NullReferenceException here.
				Player player = CurrentGame.FindPlayerByID(previousPlayerID);
				int index = player.Index;
				CurrentGame.InsertPlayer(index);
			}

			return true;
		}

		/// <summary>
		/// Called when the delete player action is chosen. Deletes the indicated player.
		/// playerToDeleteID is extracted from the URL event.
		/// </summary>
		/// <param name="playerToDeleteID">playerID of the player to delete</param>
		/// <returns></returns>
		private bool DeletePlayer(string playerToDeleteID)
		{			
			// Don't allow Hero to be deleted by the user
			// Don't let the number of players drop below 2
			if (CurrentGame.Hero.ID == playerToDeleteID ||
				2 >= CurrentGame.Players.Count)
			{
				return false;
			}
			
			Player playerToDelete = CurrentGame.FindPlayerByID(playerToDeleteID);
			CurrentGame.DeletePlayer(playerToDelete);

			return true;
		}

		/// <summary>
		/// Save the scroll position of the tournament view control so it looks good
		/// when we redisplay it.
		/// </summary>
		/// <returns></returns>
		private void SaveTournamentViewScrollPosition()
		{
			HtmlDocument document = webBrowser.Document;
			HtmlElementCollection col = document.GetElementsByTagName("body");

			IEnumerator bodies = col.GetEnumerator();
			// Only the first body element is read; if there is none the previous saved position is
			// kept.
			if (bodies.MoveNext())
			{
				HtmlElement body = (HtmlElement)bodies.Current;
				m_tournamentViewScrollPos = body.ScrollTop;
			}
		}

		/// <summary>
		/// Restore scroll position so previous window looks current.
		/// </summary>
		/// <returns></returns>
		private void RestoreTournamentViewScrollPosition()
		{
			HtmlDocument document = webBrowser.Document;
			// Scrolling goes through the parent window, and only vertical position is restored.
			document.Window.Parent.ScrollTo(0, m_tournamentViewScrollPos);
		}

		/// <summary>
		/// Save the scroll position of the game view control so it looks good
		/// when we redisplay it.
		/// </summary>
		/// <returns></returns>
		private void SaveGameViewScrollPosition()
		{
			HtmlDocument document = webBrowser.Document;
			// Mono's browser may have no document here: the position is then kept.
			if (null == document) return;
			HtmlElementCollection col = document.GetElementsByTagName("body");

			IEnumerator bodies = col.GetEnumerator();
			if (bodies.MoveNext())
			{
				HtmlElement body = (HtmlElement) bodies.Current;
				m_gameViewScrollPos = body.ScrollTop;
			}
		}

		/// <summary>
		/// Restore scroll position so previous window looks current.
		/// </summary>
		/// <returns></returns>
		private void RestoreGameViewScrollPosition()
		{
			HtmlDocument document = webBrowser.Document;
			// Mono's browser may have no document or window here: the position is then left alone.
			HtmlWindow window = null == document ? null : document.Window;
			if (null != window)
				(window.Parent ?? window).ScrollTo(0, m_gameViewScrollPos);
		}

		/// <summary>
		/// Edits the player's notes at the poker site, if the site supports editing player notes.
		/// </summary>
		/// <param name="playerName">the name of the player being edited</param>
		/// <returns></returns>
		private void EditPlayerNotes(string playerName)
		{
			IPokerSite pokerSite = PokerSiteManager.GetPokerSite(CurrentGame.SiteID);
			if (null != pokerSite && pokerSite.CanEditPlayerNotes)
			{
				string playerNotes = pokerSite.GetPlayerNotes(playerName);

				PlayerNotesEditor playerNotesEditor = new PlayerNotesEditor(this, playerName, playerNotes);
				if (DialogResult.OK == playerNotesEditor.ShowDialog(this))
				{
					// Empty notes are not written back, so clearing the text in the editor leaves
					// the site's existing notes in place.
					if (0 < playerNotesEditor.Notes.Length)
					{
						pokerSite.SetPlayerNotes(playerName, playerNotesEditor.Notes);
					}
				}
			}
		}

		#region Localization
		/// <summary>
		/// Private method to translate UI for the appropriate type of data view control being displayed.
		/// </summary>
		/// <param name="screen"></param>
		/// <returns></returns>
		private bool ShowTranslate(string screen)
		{
			bool cancel=false;

			// Each known screen opens the editor for its own string class and redraws that screen
			// on OK; any other value opens the editor unfiltered and then shows the home page.
			if ("home" == screen)
			{
				if (DialogResult.OK == LocalizedStringEditor.Show(this, typeof(HomePageStrings).Name))
				{
					this.ShowHome();
				}
				else
				{
					cancel = true;
				}
			}
			else if ("tournament" == screen)
			{
				if (DialogResult.OK == LocalizedStringEditor.Show(this, typeof(TournamentViewStrings).Name))
				{
					this.UpdateDisplay();
				}
				else
				{
					cancel = true;
				}
			}
			else if ("game" == screen)
			{
				if (DialogResult.OK == LocalizedStringEditor.Show(this, typeof(GameViewStrings).Name))
				{
					this.UpdateDisplay();
				}
				else
				{
					cancel = true;
				}
			}
			else
			{
				if (DialogResult.OK == LocalizedStringEditor.Show(this, string.Empty))
				{
					this.ShowHome();
				}
				else
				{
					cancel = true;
				}
			}

			// True means the user cancelled the editor.
			return cancel;
		}
		#endregion // Localization

		/// <summary>
		/// OnWebBrowserNavigating is called when any URL navigation is called from the browser
		/// control. Essentially, every request to navigate the browser to a new page USING HTML
		/// comes through this handler. The command is extracted and the method calls the
		/// appropriate command. This allows a simple, extensible control for the user interface
		/// to be maintained between the model and the view.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnWebBrowserNavigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			try
			{
				char[] delimiters = new char[] { ':' };
				// "[HASH]" is turned back into '#' and "%25" into '%' before splitting, so
				// arguments can carry those characters through the URL without them being read as
				// a fragment marker or an escape.
				string xmlFileURL = e.Url.ToString().Replace("[HASH]", "#").Replace("%25", "%");

				string[] tokens = xmlFileURL.Split(delimiters);
				
				log.InfoFormat("command={0}, e.Url={1}", tokens[0], e.Url.ToString());
				for(int i=1; i<tokens.Length; i++)
				{
					log.DebugFormat("arg[{0}]={1}", i, tokens[i]);
				}

				// The game view scroll position is saved before any command runs and restored
				// after it, so that redrawing the page after a command keeps the user's place.
				if (null != CurrentGame)
				{
					this.SaveGameViewScrollPosition();
				}

				switch (tokens[0])
				{
					case "exit":
						Application.Exit();
						break;
					case "home":
						this.ShowHome();
						e.Cancel = true;
						break;
					case "newgame":
						this.NewGameCommand();
						e.Cancel = true;
						break;
					case "openfolder":
						this.OpenTournamentCommand();
						e.Cancel = true;
						break;
					case "file":
						log.Debug("before openfile");
						// When the poker site is running, file navigations are always cancelled,
						// and OpenFile is not called at all because of the short-circuit.
						if (IsPokerSiteRunning || OpenFile(e.Url.LocalPath))
						{
							e.Cancel = true;
						}
						log.Debug("after openfile");
						break;
					case "tutorial":
						this.OpenTutorialCommand();
						e.Cancel = true;
						break;
					case "sample":
						this.OpenSampleHandHistories();
						break;
					case "initlicense":
						LicenseManager.Reinitialize(this);
						UpdateTitle();
						ShowHome();
						break;
					case "notes":
						this.EditPlayerNotes(tokens[1]);
						e.Cancel = true;
						break;
					case "register":
						this.ShowLicenseManagement();
						break;
					case "translate":
						// ShowTranslate returns true when the user cancels the editor, which
						// cancels the navigation.
						e.Cancel = this.ShowTranslate(tokens[1]);
						break;
					case "survey":
						this.ShowHandRangeSurvey();
						break;
					case "mrufolders":
						this.ShowMRUFolders();
						break;
					case "mrufolder":
						DateTime beginTime = DateTime.Now;
						TextParser.ResetDescriptionTicks();
						TextParser.ResetGameTicks();

						// Re-attach to folder name with colons from the file URL 
						string folder;
						// A folder such as "C:\path" arrives split into "C" and "\path"; with more
						// than two tokens the first two arguments are joined with a colon again. A
						// third colon in the path would still be lost.
						if (2 < tokens.Length)
						{
							folder = string.Format("{0}:{1}", tokens[1], tokens[2]);
						}
						else
						{
							folder = tokens[1];
						}

						log.InfoFormat("folder={0}", folder);
						// Spaces in the folder come through URL-encoded as "%20" and must be
						// restored before the folder is used as a path.
						CurrentFolder = folder.Replace("%20", " ");
						if (PopulateTournamentComboBox(true, string.Empty))
						{
							// Make sure to add it to the list so we know what was used last
							AddMRUFolders(CurrentFolder);
							// This value is computed but never read.
							TimeSpan duration = DateTime.Now.Subtract(beginTime);
						}
						else
						{
							HomePage home = new HomePage(this);
							home.Heading = Messages.Instance.NoTournamentsFoundHeading;
							home.Message = Messages.Instance.NoTournamentsFound;
							home.AddLink("open", Messages.Instance.OpenTournamentFolder, "openfolder:");
							home.AddBackToHomeLink();
							home.Show();
						}
						e.Cancel = true;
						break;
					case "pokerapp":
						if (!LicenseManager.IsValid)
						{
							e.Cancel = true;
							break;
						}

						// Get hero and hand history
						string heroName = tokens[1];
						string gameID = (2 < tokens.Length) ? tokens[2] : string.Empty;
						// The site token is optional: a missing token or an empty one both give
						// site 0, while any other text that is not an integer throws and is
						// handled by the catch below.
						int site = (3 < tokens.Length) ? ((0 < tokens[3].Length) ? int.Parse(tokens[3]) : 0) : 0;
						// With a folder argument present, the folder is opened and recorded as
						// most recent, and no hand history lookup is made for the hero and game.
						if (4 < tokens.Length)
						{
							// As with "mrufolder", a drive letter and path are rejoined when both
							// pieces are present.
							folder = (5 < tokens.Length) ? string.Format("{0}:{1}", tokens[4], tokens[5]) : tokens[4];
							log.InfoFormat("folder={0}", folder);
							CurrentFolder = folder.Replace("%20", " ");
							// Make sure to add it to the list so we know what was used last
							PopulateTournamentComboBox(true, string.Empty);
							AddMRUFolders(CurrentFolder);
							e.Cancel = true;
							break;
						}
						else if (ShowPokerAppHandHistories(heroName, gameID, site))
						{
							// Found hand history, now view it
						}
						else
						{
							e.Cancel = true;
							break;
						}

						break;
					case "game":
						if (!OpenGame(tokens[1]))
						{
							e.Cancel = true;
						}
						break;
					case "siteid":
						ShowSiteIDMenu();
						e.Cancel = true;
						break;
					case "structure":
						ShowStructureMenu();
						e.Cancel = true;
						break;
					case "cards":
						log.InfoFormat("cards={0}", tokens[1]);
						string cards = tokens[1];
						string defaultHand = (2 < tokens.Length) ? tokens[2] : string.Empty;

						ShowHandPicker(cards, defaultHand);
						e.Cancel = true;
						break;
					case "stack":
						if (!ShowStackEditor(tokens[1]))
						{
							e.Cancel = true;
						}
						break;
					case "blinds":
						if (!ShowBlindPicker())
						{
							e.Cancel = true;
						}
						break;
					case "action":
						ShowActionMenu(tokens[1]);
						e.Cancel = true;
						break;
					case "model":
						ShowModelMenu(tokens[1]);
						e.Cancel = true;
						break;
					case "insert":
						log.InfoFormat("tokens[1]={0}", tokens[1]);
						if (!InsertPlayer(tokens[1]))
						{
							e.Cancel = true;
							break;
						}
						// Added a player to the hand. Recalc hand and update games view to show 
						CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
						CurrentGame.Analyze();
						UpdateDisplay();
						break;
					case "delete":
						log.InfoFormat("tokens[1]={0}", tokens[1]);
						if (!DeletePlayer(tokens[1]))
						{
							e.Cancel = true;
							break;
						}
						// Deleted the player from the hand. Recalc hand and update games view to show

						CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
						CurrentGame.Analyze();
						UpdateDisplay();
						break;
					case "handrange":
						if (!EditHandRange(tokens[1]))
						{
							e.Cancel = true;
						}
						break;
					case "edge":
						// The edge value is parsed with the current culture; text that does not
						// parse throws and lands in the catch below.
						if (!EditEdge(double.Parse(tokens[1])))
						{
							e.Cancel = true;
						}
						break;
					case "expand":
						// Only the exact text "true" expands the node; any other value collapses
						// it.
						this.ExpandAnalysisTreeNode(tokens[1], "true" == tokens[2]);
						break;
					case "gameoptions":
						ShowGameOptionsMenu();
						break;
					case "showdetails":
						if ("HeroPush" == tokens[1])
						{
							CurrentGame.ShowHeroPushDetails = ("true" == tokens[2]) ? true : false;
						}
						else
						{
							CurrentGame.ShowHeroFoldDetails = ("true" == tokens[2]) ? true : false;
						}

						CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
						CurrentGame.Analyze();

						UpdateDisplay();
						break;
					case "options":
						this.OptionsCommand();
						e.Cancel = true;
						break;
					case "quiz":
						this.QuizCommand(tokens[1]);
						break;
					case "herohandrange":
						ShowHeroHandRangeBrowser();
						break;
					case "chart":
						// The chart command needs both a data model name and a further argument;
						// with fewer tokens it does nothing.
						if (2 < tokens.Length)
						{
							// Any data model name other than "HandRange" charts the tournament.
							ChartForm.DataModelType dataModelToGraph = ("HandRange" == tokens[1]) ? 
								ChartForm.DataModelType.HeroHandRange : ChartForm.DataModelType.Diff;
							ChartsCommand(dataModelToGraph, tokens[2]);
						}
						break;
				}
			}
			catch (Exception ex)
			{
				// Any failure while handling a command, including a missing token or a bad number,
				// logs the error, returns to the home page and cancels the navigation.
				log.Error(ex.Message);
				log.Error(ex.StackTrace);
				ShowHome();
				e.Cancel = true;
			}

			// Any navigation whose URL does not start with "file:" is cancelled here, even when a
			// case above left it open, so only file pages ever load in the browser.
			if (!e.Url.ToString().StartsWith("file:"))
			{
				e.Cancel = true;
			}

			this.UpdateHandHistoryEditor();
			if (null != CurrentGame)
			{
				this.RestoreGameViewScrollPosition();
			}

			log.Debug("returns");
		}

		/// <summary>
		/// Called when the user changes the tournament they want to view. The switching of tournaments results
		/// in the tournament comboBox being populated. The full hand history for the last selected tournament
		/// is then displayed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBoxTournament_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			log.DebugFormat("SelectedItem={0}", comboBoxTournament.SelectedItem);
			// The tournament ID is taken from the Name of the selected item, which must be a
			// Tournament.
			CurrentTournamentID = ((Tournament) comboBoxTournament.SelectedItem).Name;
			UpdateDisplay();
		}

		/// <summary>
		/// Called when the user chooses to open a folder.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItemFileOpen_Click(object sender, System.EventArgs e)
		{
			this.OpenTournamentCommand();
		}

		/// <summary>
		/// Called when the user chooses to exit the application.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItemFileExit_Click(object sender, System.EventArgs e)
		{
            Application.Exit();
		}

		/// <summary>
		/// The event handler is called when the menu item "Edit Hand History" is clicked. The active tournament
		/// is processed and the hand history is then presented in a scratchpad type editor where changes can be made
		/// to the cards and the game changes become global to all similar players in the hand history.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItemEditHandHistory_Click(object sender, System.EventArgs e)
		{
			this.EditHandHistoryCommand();
		}

		/// <summary>
		/// The event handler is called when the View menuitem "Up" is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItemViewUp_Click(object sender, System.EventArgs e)
		{
			this.UpCommand();
		}

		/// <summary>
		/// The event handler is called when the View menuitem "Previous" is clicked. The current game is abandoned
		/// and the previous selected game is analyzed and displayed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItemViewPrevious_Click(object sender, System.EventArgs e)
		{
			this.PreviousCommand();
		}

		/// <summary>
		/// The event handler is called when the View menuitem "Next" is clicked. The current game is abandoned
		/// and the next selected game is analyzed and displayed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItemViewNext_Click(object sender, System.EventArgs e)
		{
			this.NextCommand();
		}

		/// <summary>
		/// Called when the View menu is clicked to show the contents of the menu. The menuitems for View
		/// are fully localized here. the menuItem is disabled or enabled state is also determined here.
		/// In this case, the entire menu item is disabled if no valid license is present.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItemView_Popup(object sender, System.EventArgs e)
		{
			this.menuItemViewHome.Text = CommonStrings.Instance.HomeLabel;
			this.menuItemViewUp.Text = CommonStrings.Instance.UpLabel;
			this.menuItemViewPrevious.Text = CommonStrings.Instance.PreviousLabel;
			this.menuItemViewNext.Text = CommonStrings.Instance.NewLabel;
			this.menuItemViewRefresh.Text = CommonStrings.Instance.RefreshLabel;
			this.menuItemHandFilter.Text = MenuStrings.Instance.HandFilterLabel;
			this.menuItemOpponentModeling.Text = CommonStrings.Instance.OpponentModelingLabel;
			this.menuItemEquityModel.Text = CommonStrings.Instance.EquityModelLabel;
			this.menuItemGraphicGameView.Text = CommonStrings.Instance.GraphicGameViewLabel;
			// Without a valid license every View and Tools item is disabled and the checks below
			// are skipped.
			if (!LicenseManager.IsValid)
			{
				menuItemViewHome.Enabled = false;
				menuItemViewUp.Enabled = false;
				menuItemViewPrevious.Enabled = false;
				menuItemViewNext.Enabled = false;
				menuItemViewRefresh.Enabled = false;
				menuItemHandFilter.Enabled = false;
				menuItemOpponentModeling.Enabled = false;
				menuItemEquityModel.Enabled = false;
				menuItemGraphicGameView.Enabled = false;
				menuItemToolsHandHistory.Enabled = false;
				menuItemToolsCharts.Enabled = false;
				menuItemToolsQuiz.Enabled = false;
				menuItemToolsOptions.Enabled = false;
				return;
			}

			// Can't go up until they view a game or player
			menuItemViewUp.Enabled = (null != CurrentGame) && string.Empty != CurrentGame.Name;

			if (null != CurrentGame && string.Empty != CurrentGame.Name)
			{
				// If viewing a game... or a player?
				{
					menuItemViewPrevious.Enabled = this.HasPreviousGame;
					menuItemViewNext.Enabled = this.HasNextGame;
					menuItemViewRefresh.Enabled = true;
					menuItemHandFilter.Enabled = false;
					menuItemEquityModel.Enabled = true;
					menuItemGraphicGameView.Enabled = true;
					menuItemGraphicGameView.Checked = (bool) AppOptions["graphicGameView"];
				}
			}
			else
			{
				// If viewing a tournament
				{
					menuItemViewPrevious.Enabled = (string.Empty != this.GetPreviousTournamentID());
					menuItemViewNext.Enabled = (string.Empty != this.GetNextTournamentID());
					menuItemViewRefresh.Enabled = (null != CurrentTournament);
					menuItemHandFilter.Enabled = true;
					menuItemEquityModel.Enabled = false;
					menuItemGraphicGameView.Enabled = false;
				}
			}

			// Hand history editing is off for the new-game and quiz pseudo-folders, which have no
			// file to edit.
			menuItemToolsHandHistory.Enabled = LicenseManager.IsValid && (string.Empty != CurrentTournamentID) &&
				(CURRENTFOLDER_NewGame != CurrentFolder) &&
				(CURRENTFOLDER_QuizGame != CurrentFolder);
			menuItemToolsCharts.Enabled = LicenseManager.IsValid && (string.Empty != CurrentTournamentID) && 
				(null != CurrentGame);


			// Override some items now that we have a current tournament or not
			this.menuItemOpponentModeling.Enabled = true;

		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			AboutDialog aboutDialog = new AboutDialog(this);
			aboutDialog.ShowDialog();
		}

		private void menuItemHelpHelp_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this, "SitNGoWizard.chm", ""); 
		}

		/// <summary>
		/// Called when the user selects New Game. Creates new game with one hero and two empty villians. The new game
		/// only allows one level.
		/// It is possible that the user will cancel the new game before clicking Ok or Save, in which case the
		/// application should revert to the last known state.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItemFileNewGame_Click(object sender, System.EventArgs e)
		{
			this.ShowTrialWarning();
			this.NewGameCommand();
		}

		private void menuItemViewHome_Click(object sender, System.EventArgs e)
		{
			HomePageCommand();
		}

		private void MainForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{

		}

		private void menuItemReportProblem_Click(object sender, System.EventArgs e)
		{
			MailMessage mailMessage = new MailMessage("reporter@poker-tools.example", "developer@poker-tools.example");
			mailMessage.Subject = "SitNGoWizard Problem Report";
			mailMessage.Body = "This is a test";
			SmtpClient client = new SmtpClient("mail.poker-tools.example");
			client.Send(mailMessage);
		}

		private void menuItemLicenseManagement_Click(object sender, System.EventArgs e)
		{
			ShowLicenseManagement();
		}

		private void menuItemDebug_Popup(object sender, System.EventArgs e)
		{
			menuItemDebugAddGameUnitTest.Enabled = (null != CurrentGame) && string.Empty != CurrentGame.Name;
			menuItemDebugRefresh.Enabled = (null != CurrentTournament);
		}

		private void menuItemDebugAddGameUnitTest_Click(object sender, System.EventArgs e)
		{

		}

		private void menuItemDebugRefresh_Click(object sender, System.EventArgs e)
		{
			this.RefreshCommand();
		}

		private void menuItemDebugCopyToClipboard_Click(object sender, System.EventArgs e)
		{
			this.CopyToClipboardCommand();
		}

		private void menuItemDebugMonteCarloAnalysis_Click(object sender, System.EventArgs e)
		{
			if (null != CurrentGame)
			{
				ChartForm chartForm = new ChartForm();
				chartForm.Game = CurrentGame;
				chartForm.Show();
				chartForm.DataChanged();
			}
		}

		private void DoMonteCarloAnalysis()
		{
		}
		private bool m_loggingOn;

		/// <summary>
		/// Modify enabling and logging level in log4net configuration file. This operates
		/// off the log4net configuration file, editing it and saving it. Once done, it waits
		/// one second for the file to be reloaded in case the watchfile flag is set.
		/// </summary>
		/// <param name="turnOn"></param>
		private void TurnLoggingOn(bool turnOn)
		{
			m_loggingOn = turnOn;
			// The log4net configuration file in the data folder is rewritten in place: the root
			// level becomes ALL or OFF and the file appender's File parameter points at the data
			// folder.
			string configurationFile = Path.Combine(Util.GetDataFolder(), "SitNGoWizard.exe.log4net");
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;

			document.Load(configurationFile);
			XmlElement element = document.DocumentElement;
			IEnumerator elementEnumerator = element.GetEnumerator();
			while (elementEnumerator.MoveNext())
			{
				// Only element children are handled, which skips comments and whitespace nodes in
				// the file.
				if (typeof(XmlElement) == elementEnumerator.Current.GetType())
				{
					XmlElement child = (XmlElement) elementEnumerator.Current;
					// turn logging level off/on by setting root element attribute level value to OFF or ALL
					if ("root" == child.Name)
					{
						IEnumerator childEnumerator = child.GetEnumerator();
						while (childEnumerator.MoveNext())
						{
							if (typeof(XmlElement) == childEnumerator.Current.GetType())
							{
								XmlElement rootChild = (XmlElement) childEnumerator.Current;
								if ("level" == rootChild.Name)
								{
									rootChild.SetAttribute("value", turnOn ? "ALL" : "OFF");
									break;
								}
							}
						}
					}
					// make sure file is SitNGoWizard.exe.log.txt in the data folder
					else if ("appender" == child.Name)
					{
						IEnumerator childEnumerator = child.GetEnumerator();
						while (childEnumerator.MoveNext())
						{
							if (typeof(XmlElement) == childEnumerator.Current.GetType())
							{
								XmlElement rootChild = (XmlElement) childEnumerator.Current;
								if ("param" == rootChild.Name && "File" == rootChild.GetAttribute("name"))
								{
									rootChild.SetAttribute("value", Path.Combine(Util.GetDataFolder(), "SitNGoWizard.exe.log.txt"));
									break;
								}
							}
						}
					}

					// set the debug mode menu item to match the level
					if (null != menuItemHelpDebugMode)
					{
						menuItemHelpDebugMode.Checked = turnOn;
					}
				}
			}

			// The file is written and closed first, then the thread waits one second so a watching
			// log4net can notice and reload the change before more logging happens.
			using (TextWriter writer = new StreamWriter(configurationFile))
			{
				document.Save(writer);
				writer.Close();

				// Allow log4net to detect that this file has changed by waiting a second before leaving
				Thread.Sleep(1000);
			}
			
			log.Debug("Logging turned " + (turnOn ? "on" : "off"));
		}

		/// <summary>toggle the debug mode menu item related to the debugMenu item.</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuItemDebugMode_Click(object sender, System.EventArgs e)
		{
			MenuItem menuItem = (MenuItem) sender;
			// The check mark is flipped first, and its new state decides whether logging is turned
			// on.
			menuItem.Checked = !menuItem.Checked;
			TurnLoggingOn(menuItem.Checked);
			UpdateTitle();
		}

		#region Localization
		private void menuItemFile_Popup(object sender, System.EventArgs e)
		{
			this.menuItemFileNewGame.Text = CommonStrings.Instance.NewLabel + "...";
			this.menuItemFileOpen.Text = CommonStrings.Instance.OpenLabel + "...";
			this.menuItemFileExit.Text = MenuStrings.Instance.ExitLabel;
			// Opening and starting games are blocked while the poker site is running, matching the
			// "file" command above.
			this.menuItemFileNewGame.Enabled = LicenseManager.IsValid && !IsPokerSiteRunning;
			this.menuItemFileOpen.Enabled = LicenseManager.IsValid && !IsPokerSiteRunning;
			this.menuItemFileSave.Enabled = (null != CurrentTournament || null != CurrentGame);
			this.menuItemFileSaveAs.Enabled = (null != CurrentTournament || null != CurrentGame);
		}

		#endregion // Localization

		private void menuItemHomeWebPage_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.poker-tools.example/tiki/tiki-index.php");
		}

		private void menuItemSupportForums_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.poker-tools.example/tiki/tiki-forums.php");
		}

		private void menuItemHelpReleaseNotes_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.poker-tools.example/tiki/Release%2BNotes");
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.poker-tools.example/tiki/tiki-list_faqs.php");
		}

		private void menuItemEmailCustomerSupport_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("mailto:support@poker-tools.example");
		}

		private void menuItemToolsHandHistory_Click(object sender, System.EventArgs e)
		{
			this.EditHandHistoryCommand();
		}

		private void menuItemToolsCharts_Click(object sender, System.EventArgs e)
		{
			this.ChartsCommand();
		}

		private void menuItemToolsQuiz_Click(object sender, System.EventArgs e)
		{
			this.QuizCommand("start");
		}

		private void menuItemToolsOptions_Click(object sender, System.EventArgs e)
		{
			this.OptionsCommand();
		}

		private void menuItemSendHandToNashCalculator_Click(object sender, System.EventArgs e)
		{
			SendHandToNashCalculatorCommand();
		}

		#region Localization

		/// <summary>Called when the Tools menu is Popped up...</summary>
		/// <param name="sender">standard windows forms</param>
		/// <param name="e">standard windows forms</param>
		private void menuItemTools_Popup(object sender, System.EventArgs e)
		{
			this.menuItemCopyToClipboard.Text = CommonStrings.Instance.CopyMainWindowLabel;
			this.menuItemToolsHandHistory.Text = CommonStrings.Instance.EditHandHistoryLabel + "...";
			this.menuItemSendHandToNashCalculator.Text = CommonStrings.Instance.SendHandToNashCalculatorLabel;
			this.menuItemToolsCharts.Text = CommonStrings.Instance.ChartsLabel + "...";
			this.menuItemToolsQuiz.Text = CommonStrings.Instance.QuizLabel + "...";
			this.menuItemToolsOptions.Text = CommonStrings.Instance.OptionsLabel + "...";
			this.menuItemEditUserDefinedOpponentModel.Text = MenuStrings.Instance.OpponentModelsLabel + "...";
			this.menuItemHandRangeSurvey.Text = MenuStrings.Instance.HandRangeSurveyLabel + "...";
			this.menuItemCustomStructures.Text = MenuStrings.Instance.UserDefinedTournamentStructuresLabel + "...";
			this.menuItemDefaultEdge.Text = MenuStrings.Instance.DefaultEdgeLabel + "...";
	
			this.menuItemToolsHandHistory.Enabled = LicenseManager.IsValid && !IsPokerSiteRunning;
			// Sending a hand is only allowed while another player can still be added without
			// passing the page limit.
			this.menuItemSendHandToNashCalculator.Enabled = LicenseManager.IsValid && !IsPokerSiteRunning
				&& (null != CurrentGame) && MAX_ITEMS_PER_PAGE > CurrentGame.Players.Count;
			this.menuItemToolsCharts.Enabled = LicenseManager.IsValid && !IsPokerSiteRunning
				&& (!QuizManagerActive || HasNextGame) 
				&& (null != CurrentGame) && string.Empty != CurrentGame.Name;
			this.menuItemToolsQuiz.Enabled = LicenseManager.IsValid && !QuizManagerActive;
			this.menuItemToolsOptions.Enabled = LicenseManager.IsValid;

			this._menuItem_Translate.Enabled = LocalizationManager.Instance.AllowTranslation();
		}
		#endregion // Localization

		#region Localization
		/// <summary>Called when the Help menu is Popping up...</summary>
		/// <param name="sender">standard windows forms</param>
		/// <param name="e">standard windows forms</param>
		private void menuItemHelp_Popup(object sender, System.EventArgs e)
		{
			this.menuItemHelpHelp.Text = MenuStrings.Instance.HelpMenuLabel + "...";
			this.menuItemHomeWebPage.Text = MenuStrings.Instance.HomeWebPageLabel + "...";
			this.menuItemFAQ.Text = MenuStrings.Instance.FrequentlyAskedQuestionsLabel + "...";
			this.menuItemHelpReleaseNotes.Text = MenuStrings.Instance.ReleaseNotesLabel + "...";
			this.menuItemSupportForums.Text = MenuStrings.Instance.SupportForumsLabel + "...";
			this.menuItemEmailCustomerSupport.Text = MenuStrings.Instance.EmailCustomerSupportLabel + "...";
			this.menuItemLicenseManagement.Text = MenuStrings.Instance.LicenseManagementLabel + "...";
			this.menuItemHelpInstallPreviousVersion.Text = MenuStrings.Instance.InstallPreviousVersionLabel + "...";
			this.menuItemHelpDebugMode.Text = MenuStrings.Instance.DebugModeLabel;
			this.menuItemHelpAbout.Text = MenuStrings.Instance.AboutLabel + "...";

			this.menuItemHelpDebugMode.Enabled = LicenseManager.IsValid;
		}
		#endregion // Localization

		private void menuItemHelpInstallPreviousVersion_Click(object sender, System.EventArgs e)
		{
			// Use the predefined previous version number, if it was previously established, otherwise
			// derive it by decreasing the buildnumber by one.
			string[] PreviousVersionTokens = null;
			if (string.Empty != LicenseManager.PreviousApplicationVersion)
			{
				PreviousVersionTokens = LicenseManager.PreviousApplicationVersion.Split('.');
			}
			else
			{
				PreviousVersionTokens = Application.ProductVersion.Split('.');
				// A version without exactly four parts is left unchanged and fails the check
				// below, so no download starts.
				if (4 == PreviousVersionTokens.Length)
				{
					PreviousVersionTokens[3] = string.Format("{0}", int.Parse(PreviousVersionTokens[3]) - 1);
				}
			}

			// If we have what appears to be a valid version number, then start the download.
			if (null != PreviousVersionTokens && 4 == PreviousVersionTokens.Length)
			{
				string url = string.Format("http://poker-tools.example/downloads/SitNGoWizardSetup_{0}_{1}_{2}_{3}.exe",
					PreviousVersionTokens[0], PreviousVersionTokens[1], PreviousVersionTokens[2],
					PreviousVersionTokens[3]);
				
				Process.Start(url);
			}
		}

		private void menuItemHelpVerifyLicense_Click(object sender, System.EventArgs e)
		{
			LicenseManager.ValidateLicense();
			UpdateTitle();
			UpdateToolbarState();
			UpdateDisplay();
		}

		#region UserLicense
		/// <summary>
		/// Called when the deactivate license menuItem is chosen by the user.
		/// </summary>
		/// <param name="sender">default windows sender</param>
		/// <param name="e">default windows EventArgs</param>
		private void OnDeactivateLicenseMenuItem_Click(object sender, System.EventArgs e)
		{

		}
		#endregion // UserLicense

		/// <summary>
		/// Private method to simply show the CustomOpponentModelForm.
		/// </summary>
		private void menuItemEditUserDefinedOpponentModel_Click(object sender, System.EventArgs e)
		{
			CustomOpponentModelForm.Show();
		}

		/// <summary>
		/// Private event handler invoked when the opponent model changes. The purpose is to recalculate
		/// and display a new hand range based upon the new model.
		/// </summary>
		private void OnOpponentModelChanged(object sender, OpponentModelEventArgs e)
		{
			// With no current game the model change has nothing to recompute.
			if (null != CurrentGame)
			{
				CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
				CurrentGame.Analyze();
				UpdateDisplay();
			}
		}
	} // MainForm
} // namespace SitNGoWizard
