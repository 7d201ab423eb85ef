/*
 * Builds a new Game from a chosen poker site, tournament structure, blind level and a grid of
 * player stacks, hero hole cards and pre-flop actions. The constructor seeds the game from a
 * parsed template or a fresh Game, applies saved settings, and then fills the combo boxes in a
 * cascade: choosing a site fills the structures, and choosing a structure fills the blind levels,
 * each through a SelectedIndexChanged handler. Grid events rebuild the game's player list through
 * UpdatePlayers, which names the seats, assigns the blinds and sets default actions. OK stores the
 * settings and sets a flag that FormClosing reads to validate the game, cancelling the close when
 * validation fails.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using log4net;
using System.Collections.Generic;
using SitNGoWizard.UI;
using SitNGoWizard.General;
using SitNGoWizard.Localization;
using SitNGoWizard.Properties;

namespace SitNGoWizard
{
	/// <summary>
	/// Summary description for NewGameForm.
	/// </summary>
	public class NewGameForm : BaseForm
	{
        /// <summary>
        /// Grid column positions; the values must match the order in which InitializeComponent adds
        /// the four columns, because every cell lookup casts these to an index.
        /// </summary>
        private enum ColumnIndex
        {
            Player = 0,
            Stack = 1,
            Cards = 2,
            Action = 3
        }

        /// <summary>
        /// Class-wide logger for this form.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(NewGameForm));

        /// <summary>
        /// Supplies site IDs, tournament structures and hand-history parsing for the combo boxes
        /// and the template game.
        /// </summary>
        private IPokerSiteManager m_pokerSiteManager;
        private AppOptions m_appOptions;
        /// <summary>
        /// The game being assembled; it is exposed through NewGame and changed in place by every
        /// handler.
        /// </summary>
        private Game m_newGame;
        /// <summary>
        /// Grid row of the hero, or -1 while no hero has been picked; OK enablement, naming and
        /// action defaults all depend on it.
        /// </summary>
        private int m_heroIndex;
        /// <summary>
        /// Hero hole cards as a card string; it is shown in the hero's Cards cell and converted to
        /// cards in UpdatePlayers.
        /// </summary>
        private string m_heroHoleCards;
        /// <summary>
        /// Set only by the OK click, so that FormClosing validates only closes that OK started.
        /// </summary>
        private bool m_okButtonClicked;
        /// <summary>
        /// Row whose action context menu is open; ActionMenuItem_Click reads it because the menu
        /// click carries no row.
        /// </summary>
        private int _menuItemPlayerIndex;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Label _tournamentStructureLabel;
        private System.Windows.Forms.ComboBox comboBoxTournamentStructure;
        private System.Windows.Forms.DataGridView _dataGridViewPlayers;
        private System.Windows.Forms.ComboBox comboBoxBlinds;
        private System.Windows.Forms.Label _blindsLabel;
        private System.Windows.Forms.CheckBox _smallBlindEliminatedCheckBox;
        private System.Windows.Forms.CheckBox _autoAdjustCheckBox;
        private System.Windows.Forms.LinkLabel _translateLinkLabel;
        private System.Windows.Forms.ComboBox _pokerSiteComboBox;
        private System.Windows.Forms.Label _pokerSiteLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPlayer;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStack;
        private System.Windows.Forms.DataGridViewLinkColumn ColumnHoleCards;
        private System.Windows.Forms.DataGridViewLinkColumn ColumnAction;

        /// <summary>
        /// The template game's seating is discarded right away, so the grid is the only source of
        /// players.
        /// </summary>
        public NewGameForm(Form parent, IPokerSiteManager pokerSiteManager, AppOptions appOptions) : base(parent, "NewGameForm")
		{
            m_pokerSiteManager = pokerSiteManager;
            m_appOptions = appOptions;
            // A hand history named new_game.txt in the data folder acts as a template; only its
            // first parsed game is copied.
            ArrayList games = m_pokerSiteManager.ParseHandHistoryFile("NewGame", appOptions, Util.GetDataFolder() + "new_game.txt", false);
            if (null != games && 0 < games.Count)
            {
                m_newGame = new Game((Game)games[0]);
            }
            else
            {
                // With no usable template, a fresh Game is built from the site manager and options
                // instead.
                m_newGame = new Game(m_pokerSiteManager, m_appOptions);
            }
            m_newGame.Players.Clear();
            m_newGame.PlayerIDs.Clear();
            m_heroIndex = -1;
            m_heroHoleCards = "AdKs";
            m_okButtonClicked = false;
            // LoadSettings runs before InitializeComponent because it touches only the game and
            // saved settings, never the controls.
            LoadSettings();

            InitializeComponent();

            // Setting the site selection here fires the site, structure and blind handlers in
            // turn, so the combo boxes and the game's blinds are filled before the grid is set up.
            InitializePokerSites();
            _smallBlindEliminatedCheckBox.Checked = false;
            _autoAdjustCheckBox.Checked = Settings.Default.NewGameAutoAdjustLastStack;

            // Must follow InitializeComponent because it reads grid row 0.
            InitializePlayers();

            // The translate link shows only when localization allows translation for this form's
            // type name.
            _translateLinkLabel.Visible = LocalizationManager.Instance.AllowTranslation(GetType().Name);
        }

        public Game NewGame
        {
            get { return m_newGame; }
        }

        /// <summary>
        /// Lists the filtered site IDs and selects the saved site, falling back to the first entry
        /// when the saved ID is absent.
        /// </summary>
        private void InitializePokerSites()
        {
            List<string> pokerSiteIDs = m_pokerSiteManager.GetFilteredPokerSiteIDs(m_appOptions);
            int initialSelectableIndex = 0;
            _pokerSiteComboBox.Items.Clear();
            for (int index = 0; index < pokerSiteIDs.Count; ++index)
            {
                string name = pokerSiteIDs[index];
                _pokerSiteComboBox.Items.Add(name);
                if (name == Settings.Default.NewGameSiteID && index < _pokerSiteComboBox.Items.Count)
                {
                    initialSelectableIndex = index;
                }
            }
            // When the site list is empty nothing is selected, so the structure and blind cascade
            // never runs.
            if (0 < _pokerSiteComboBox.Items.Count)
            {
                if (0 <= initialSelectableIndex && initialSelectableIndex < _pokerSiteComboBox.Items.Count)
                {
                    // Items were just cleared, so the selection changes from -1 and the
                    // SelectedIndexChanged handler always fires.
                    _pokerSiteComboBox.SelectedIndex = initialSelectableIndex;
                }
                else
                {
                    _pokerSiteComboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Called from the site handler; fills the structures of the selected site and selects the
        /// saved structure ID, or the first entry.
        /// </summary>
        private void InitializeStructures()
        {
            string selectedSiteID = _pokerSiteComboBox.SelectedItem.ToString();
            int initialSelectableIndex = 0;
            List<TournamentStructure> structures = m_pokerSiteManager.GetTournamentStructures(selectedSiteID);

            comboBoxTournamentStructure.Items.Clear();
            for (int index = 0; index < structures.Count; ++index)
            {
                TournamentStructure structure = structures[index];
                comboBoxTournamentStructure.Items.Add(structure.ID);
                if (structure.ID == Settings.Default.NewGameTournamentStructureID
                    && index < comboBoxTournamentStructure.Items.Count)
                {
                    initialSelectableIndex = index;
                }
            }
            if (0 < comboBoxTournamentStructure.Items.Count)
            {
                if (0 <= initialSelectableIndex && initialSelectableIndex < comboBoxTournamentStructure.Items.Count)
                {
                    comboBoxTournamentStructure.SelectedIndex = initialSelectableIndex;
                }
                else
                {
                    comboBoxTournamentStructure.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Fills the blind levels for the game's current site and structure, falling back to the
        /// site's default structure when the pair does not resolve.
        /// </summary>
        private void InitializeBlinds()
        {
            comboBoxBlinds.Items.Clear();
            TournamentStructure tournamentStructure = m_pokerSiteManager.GetTournamentStructure(NewGame.SiteID, NewGame.TournamentStructureID);
            if (null == tournamentStructure)
            {
                tournamentStructure = m_pokerSiteManager.GetDefaultTournamentStructure(NewGame.SiteID, NewGame.Options);
            }
            // Selects the first level whose big blind reaches the saved big blind. With levels
            // 10/20, 15/30, 25/50 and a saved value of 30, 15/30 is chosen. When every level is
            // lower, nothing is selected.
            foreach (TournamentStructure.Level level in tournamentStructure.Levels)
            {
                comboBoxBlinds.Items.Add(level);
                if (null == comboBoxBlinds.SelectedItem
                    && level.BigBlind >= Settings.Default.NewGameBigBlind)
                {
                    // Assigning SelectedItem raises comboBoxBlinds_SelectedIndexChanged, which
                    // copies that level's blinds and ante into the game.
                    comboBoxBlinds.SelectedItem = level;
                }
            }
        }

        /// <summary>
        /// Puts focus on the Stack cell of the first row so typing starts with a stack; entering
        /// the cell also fires CellEnter.
        /// </summary>
        private void InitializePlayers()
        {
            NewGame.Players.Clear();
            _dataGridViewPlayers.Select();
            DataGridViewRow row = _dataGridViewPlayers.Rows[0];
            DataGridViewCell cell = row.Cells[(int)ColumnIndex.Stack];
            _dataGridViewPlayers.CurrentCell = cell;
        }

        /// <summary>
        /// Copies the saved defaults into the game; a site and structure pair that the manager
        /// cannot resolve is replaced by a fixed PokerStars full-table structure.
        /// </summary>
        private void LoadSettings()
        {
            NewGame.SiteID = Settings.Default.NewGameSiteID;

            NewGame.TournamentStructureID = Settings.Default.NewGameTournamentStructureID;
            if (null == m_pokerSiteManager.GetTournamentStructure(NewGame.SiteID, NewGame.TournamentStructureID))
            {
                NewGame.SiteID = "PokerStars";
                NewGame.TournamentStructureID = "No Limit Hold'em Full Table";
            }

            NewGame.BigBlind = Settings.Default.NewGameBigBlind;
            NewGame.SmallBlindEliminated = Settings.Default.NewGameSmallBlindEliminated;
            NewGame.HeroHoleCards = DeckUtil.StringToCards(Settings.Default.NewGameHeroHoleCards);
            NewGame.Players.Clear();
        }

        /// <summary>
        /// Writes the game's final site, structure, actual big blind, blind flag, player count,
        /// hero ID and hole cards to the settings, then persists them.
        /// </summary>
        public void SaveSettings()
        {
            Settings.Default.NewGameSiteID = NewGame.SiteID;
            Settings.Default.NewGameTournamentStructureID = NewGame.TournamentStructureID;
            Settings.Default.NewGameBigBlind = NewGame.ActualBigBlind;
            Settings.Default.NewGameSmallBlindEliminated = NewGame.SmallBlindEliminated;
            Settings.Default.NewGamePlayerCount = NewGame.Players.Count;
            // The hero ID is stored only when a hero exists, so the previous saved value survives
            // otherwise.
            if (null != NewGame.Hero)
            {
                Settings.Default.NewGameHeroID = NewGame.Hero.ID;
            }
            Settings.Default.NewGameHeroHoleCards = DeckUtil.CardsToString(NewGame.HeroHoleCards);
            Settings.Default.NewGameAutoAdjustLastStack = _autoAdjustCheckBox.Checked;
            Settings.Default.Save();
        }

        private DataGridViewCell GetCellAt(int rowIndex, int columnIndex)
        {
            DataGridViewRow row = _dataGridViewPlayers.Rows[rowIndex];
            return row.Cells[columnIndex];
        }

        /// <summary>
        /// Returns 0 for an empty stack cell; otherwise the cell text is parsed by Util.ParseInt.
        /// </summary>
        private int GetStackAt(int rowIndex)
        {
            DataGridViewCell cell = GetCellAt(rowIndex, (int)ColumnIndex.Stack);
            if (null != cell.Value)
            {
                return Util.ParseInt(cell.Value.ToString());
            }
            return 0;
        }

        /// <summary>
        /// The Action cell value is cast straight to Action; an empty cell gives null.
        /// </summary>
        private Action GetActionAt(int rowIndex)
        {
            DataGridViewCell cell = GetCellAt(rowIndex, (int)ColumnIndex.Action);
            if (null != cell.Value)
            {
                return (Action)cell.Value;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the player list from the grid, then writes names, default actions and blind
        /// seats back. Rows without a stack are skipped.
        /// </summary>
        private void UpdatePlayers()
        {
            int rowCount = _dataGridViewPlayers.Rows.Count;
            NewGame.Players.Clear();
            for (int index = 0; index < rowCount; ++index)
            {
                DataGridViewCell stackCell = GetCellAt(index, (int)ColumnIndex.Stack);
                if (null != stackCell.Value)
                {
                    string name;
                    // Seat names follow row order. With four rows and the hero on row 2, the names
                    // are UTG, UTG+1, Hero, UTG+3.
                    if (m_heroIndex == index)
                    {
                        name = "Hero";
                    }
                    else if (0 == index)
                    {
                        name = "UTG";
                    }
                    else
                    {
                        name = "UTG+" + index.ToString();
                    }
                    int stackSize = Util.ParseInt(stackCell.Value.ToString());
                    NewGame.AddPlayer(name, index, stackSize);
                }
            }
            // With no stacked rows the method stops here, so it never indexes an empty player
            // list.
            if (0 == NewGame.Players.Count)
            {
                return;
            }
            // Each name is written to the row with the same index as the player, so the Player
            // column shows the generated IDs.
            for (int index = 0; index < NewGame.Players.Count; ++index)
            {
                Player player = (Player)NewGame.Players[index];
                DataGridViewCell nameCell = GetCellAt(index, (int)ColumnIndex.Player);
                nameCell.Value = player.ID;
            }
            if (0 <= m_heroIndex)
            {
                NewGame.HeroPlayerID = ((Player)NewGame.Players[m_heroIndex]).ID;
                NewGame.HeroHoleCards = DeckUtil.StringToCards(m_heroHoleCards);

                // The hero's action starts as Fold; players after the hero get no action, and
                // players before the hero get a default action.
                NewGame.Hero.Action = new Action(Action.ActionType.Fold);

                for (int index = 0; index < NewGame.Players.Count; ++index)
                {
                    DataGridViewCell actionCell = GetCellAt(index, (int)ColumnIndex.Action);
                    if (index < m_heroIndex)
                    {
                        Player player = (Player)NewGame.Players[index];
                        // A seat with more than one allowed action defaults to the last allowed
                        // type; the choice is kept in the cell Tag so later rebuilds keep the
                        // user's pick, and Value holds its display text.
                        Action.ActionType[] allowableActionTypes = player.AllowableActionTypesArray;
                        if (null != allowableActionTypes && 1 < allowableActionTypes.Length)
                        {
                            if (null == actionCell.Tag)
                            {
                                actionCell.Tag = new Action(allowableActionTypes[allowableActionTypes.Length - 1]);
                            }
                            actionCell.Value = ((Action)actionCell.Tag).ToString();
                        }
                        else
                        {
                            // A seat with one allowed action or fewer gets a None action and shows
                            // no text.
                            actionCell.Tag = new Action(Action.ActionType.None);
                        }
                        player.Action = (Action)actionCell.Tag;
                    }
                    else
                    {
                        // Rows from the hero onward have their cell text and Tag cleared, so a
                        // changed hero seat drops the old choices.
                        actionCell.Value = null;
                        actionCell.Tag = null;
                    }
                }
            }
            // The first row acts first, the last row is the big blind, and the second-to-last row
            // is the small blind unless the eliminated box is checked, which gives an empty ID.
            // With three players, rows 0, 1 and 2 are first to act, small blind and big blind.
            NewGame.FirstToActPlayerID = ((Player)NewGame.Players[0]).ID;
            if (1 < NewGame.Players.Count)
            {
                NewGame.SmallBlindPlayerID = _smallBlindEliminatedCheckBox.Checked ? string.Empty : ((Player)NewGame.Players[NewGame.Players.Count - 2]).ID;
            }
            if (0 < NewGame.Players.Count)
            {
                NewGame.BigBlindPlayerID = ((Player)NewGame.Players[NewGame.Players.Count - 1]).ID;
            }
        }

        /// <summary>
        /// When auto-adjust is on, gives the row the chips left over from the tournament total
        /// after the rows above it.
        /// </summary>
        private void UpdateLastStack(int lastRowIndex)
        {
            if (_autoAdjustCheckBox.Checked)
            {
                string siteID = _pokerSiteComboBox.SelectedItem.ToString();
                string tournamentName = comboBoxTournamentStructure.SelectedItem.ToString();
                TournamentStructure tournamentStructure = m_pokerSiteManager.GetTournamentStructure(siteID, tournamentName);
                if (null == tournamentStructure)
                {
                    tournamentStructure = m_pokerSiteManager.GetDefaultTournamentStructure(siteID, m_appOptions);
                }
                // Total chips are tables times players times starting chips. With 1 table, 9
                // players and 1500 chips the total is 13500; rows above holding 3000 and 2500
                // leave 8000 for this row.
                int totalChips = tournamentStructure.StartingTableCount * tournamentStructure.PlayerCount * tournamentStructure.ChipCount;
                for (int prevRowIndex = 0; prevRowIndex < lastRowIndex; ++prevRowIndex)
                {
                    DataGridViewCell stackCell = GetCellAt(prevRowIndex, (int)ColumnIndex.Stack);
                    int chips = 0;
                    // Stack text that fails to parse as an integer is ignored, not subtracted.
                    if (null != stackCell.Value && Int32.TryParse(stackCell.Value.ToString(), out chips))
                    {
                        totalChips -= chips;
                    }
                }
                DataGridViewCell lastStackCell = GetCellAt(lastRowIndex, (int)ColumnIndex.Stack);
                // The result is clamped at zero when the rows above already hold more than the
                // total.
                lastStackCell.Value = 0 < totalChips ? totalChips : 0;
            }
        }

        /// <summary>
        /// Refreshes the Cards column: the hero row shows the hole cards and other rows with a
        /// value show Pick. Empty cells stay empty.
        /// </summary>
        private void UpdateCards()
        {
            for (int index = 0; index < _dataGridViewPlayers.Rows.Count; ++index)
            {
                DataGridViewCell cell = GetCellAt(index, (int)ColumnIndex.Cards);
                if (null != cell.Value)
                {
                    if (index == m_heroIndex)
                    {
                        cell.Value = m_heroHoleCards;
                    }
                    else
                    {
                        cell.Value = "Pick";
                    }
                }
            }
        }

        /// <summary>
        /// OK is enabled only once a hero row exists.
        /// </summary>
        private void UpdateOK()
        {
            _okButton.Enabled = (0 <= m_heroIndex);
        }

		private void EditCards(int rowIndex, Point location)
        {
            // Position the HandPicker window to the Form's client area
            Rectangle clientRect = new Rectangle(Location, Size);
            // The picker gets the current hole cards, the click location and the form's screen
            // rectangle; the result arrives through HandPickerClosed.
            HandPicker handPicker = new HandPicker(m_heroHoleCards, location, clientRect);
            handPicker.HandPickerClosed += new HandPicker.HandPickerClosedHandler(handPicker_HandPickerClosed);
            handPicker.Show(this);
        }

        /// <summary>
        /// Builds a context menu of the player's allowed action types at the cursor. Rows outside
        /// the player list, and players without allowed types, get no menu.
        /// </summary>
        private void EditAction(int rowIndex, Point location)
        {
            if (0 > rowIndex || rowIndex >= NewGame.Players.Count)
            {
                return;
            }
            Player player = (Player)NewGame.Players[rowIndex];
            Action.ActionType[] allowableActionTypes = player.AllowableActionTypesArray;
            if (null == allowableActionTypes)
            {
                return;
            }
            MenuItem[] menuItems = new MenuItem[allowableActionTypes.Length];
            for (int index = 0; index < allowableActionTypes.Length; ++index)
            {
                if (Action.ActionType.RaiseTo == allowableActionTypes[index])
                {
                    // Raise gets an ellipsis because picking it opens a dialog for the amount.
                    // Every item's Tag holds its action type for the click handler.
                    menuItems[index] = new MenuItem(Action.GetLocalizedString(allowableActionTypes[index]) + "...", new System.EventHandler(ActionMenuItem_Click));
                    menuItems[index].Tag = allowableActionTypes[index];
                }
                else
                {
                    menuItems[index] = new MenuItem(Action.GetLocalizedString(allowableActionTypes[index]), new System.EventHandler(ActionMenuItem_Click));
                    menuItems[index].Tag = allowableActionTypes[index];
                }
            }
            ContextMenu menu = new ContextMenu(menuItems);
            Point loc = PointToClient(Cursor.Position);
            // Remembers the row so the click handler knows which player the chosen item belongs
            // to.
            _menuItemPlayerIndex = rowIndex;
            menu.Show(this, loc, LeftRightAlignment.Right);
        }

        /// <summary>
        /// Applies the chosen action to the remembered player, then recalculates the wagers of the
        /// whole table when the action changed.
        /// </summary>
        private void ActionMenuItem_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            if (string.Empty == menuItem.Text)
            {
                return;
            }
            // Rebuilds the players first so the index and each player's current Action match the
            // grid.
            UpdatePlayers();
            Player player = (Player)NewGame.Players[_menuItemPlayerIndex];
            bool actionChanged = false;
            DataGridViewCell actionCell = GetCellAt(_menuItemPlayerIndex, (int)ColumnIndex.Action);
            Action.ActionType actionType = (Action.ActionType)menuItem.Tag;

            switch (actionType)
            {
                case Action.ActionType.RaiseTo:
                    RaiseEditor raiseEditor = new RaiseEditor(player);
                    Util.CenterForm(raiseEditor, this, Cursor.Position);
                    // A raise is stored only when the dialog returns OK and the amount differs
                    // from the player's current amount.
                    if (DialogResult.OK == raiseEditor.ShowDialog()
                        && raiseEditor.Amount != player.Action.Amount)
                    {
                        actionCell.Tag = new Action(Action.ActionType.RaiseTo, _menuItemPlayerIndex, raiseEditor.Amount);
                        actionChanged = true;
                    }
                    break;
                case Action.ActionType.Call:
                    if (Action.ActionType.Call != player.Action.Type)
                    {
                        actionCell.Tag = new Action(Action.ActionType.Call, _menuItemPlayerIndex, player.ComputeAmountToCall());
                        actionChanged = true;
                    }
                    break;
                case Action.ActionType.Check:
                    if (Action.ActionType.Check != player.Action.Type)
                    {
                        actionCell.Tag = new Action(Action.ActionType.Check, _menuItemPlayerIndex, 0);
                        actionChanged = true;
                    }
                    break;
                case Action.ActionType.Push:
                    if (Action.ActionType.Push != player.Action.Type)
                    {
                        // A push wagers the player's whole stack.
                        actionCell.Tag = new Action(Action.ActionType.Push, _menuItemPlayerIndex, player.Stack);
                        actionChanged = true;
                    }
                    break;
                case Action.ActionType.Fold:
                // Any type not handled above is treated as a fold.
                default:
                    if (Action.ActionType.Fold != player.Action.Type)
                    {
                        actionCell.Tag = new Action(Action.ActionType.Fold, _menuItemPlayerIndex, 0);
                        actionChanged = true;
                    }
                    break;
            }
            // The Tag always holds the player's action, changed or not, and it is copied back to
            // the player.
            player.Action = (Action)actionCell.Tag;
            if (actionChanged)
            {
                // Update pot wagers
                int highestBet = 0;
                // Walks the players in seat order and tracks the highest wager so far. Calls are
                // re-priced, and a push no larger than an earlier bet becomes a call. For example,
                // after a raise to 600, a 400 push becomes a Call.
                foreach (Player p in NewGame.Players)
                {
                    if (Action.ActionType.Call == p.Action.Type)
                    {
                        p.Action.Amount = p.ComputeAmountToCall();
                    }
                    else if (Action.ActionType.Push == p.Action.Type
                        && p.Action.Amount <= highestBet)
                    {
                        p.Action.Type = Action.ActionType.Call;
                    }
                    if (p.Action.Amount > highestBet)
                    {
                        highestBet = p.Action.Amount;
                    }
                }

                // A push could change when any player calls
                if (0 <= m_heroIndex)
                {
                    Player heroPlayer = (Player)NewGame.Players[m_heroIndex];
                    // A hero call that costs less than the hero's stack is turned into a push of
                    // the whole stack, and the hero's Action cell Tag is updated to match.
                    if (Action.ActionType.Call == heroPlayer.Action.Type
                        && heroPlayer.ComputeAmountToCall() < heroPlayer.Stack)
                    {
                        heroPlayer.Action = new Action(Action.ActionType.Push, m_heroIndex, heroPlayer.Stack);
                        actionCell = GetCellAt(m_heroIndex, (int)ColumnIndex.Action);
                        actionCell.Tag = heroPlayer.Action;
                    }
                }
                // The second rebuild rewrites the cell text from the updated Tags.
                UpdatePlayers();
            }
        }

        /// <summary>
        /// The row holding the selected cell becomes the hero row; the grid allows single selection
        /// only. The cards are refreshed before the players so the hero cell shows the new hand.
        /// </summary>
        private void handPicker_HandPickerClosed(object sender, HandPickerEventArgs e)
        {
            m_heroHoleCards = e.Hand;
            m_heroIndex = _dataGridViewPlayers.SelectedCells[0].RowIndex;
            UpdateCards();
            UpdatePlayers();
        }

        /// <summary>
        /// Stores the selections in the settings and sets the flag for FormClosing. SaveSettings
        /// runs last, so its values win for the keys both write, such as the big blind.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            NewGame.PlayerIDs.Clear();
            NewGame.SmallBlindEliminated = _smallBlindEliminatedCheckBox.Checked;
            Settings.Default.NewGameSiteID = _pokerSiteComboBox.SelectedItem.ToString();
            Settings.Default.NewGameTournamentStructureID = comboBoxTournamentStructure.SelectedItem.ToString();
            if (null != comboBoxBlinds.SelectedItem)
            {
                TournamentStructure.Level level = (TournamentStructure.Level)comboBoxBlinds.SelectedItem;
                Settings.Default.NewGameBigBlind = level.BigBlind;
            }
            Settings.Default.NewGameAutoAdjustLastStack = _autoAdjustCheckBox.Checked;
            Settings.Default.Save();
            m_okButtonClicked = true;
            SaveSettings();
        }
        /// <summary>
        /// First link of the cascade: records the site and fills the structures for it.
        /// </summary>
        private void _pokerSiteComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewGame.SiteID = _pokerSiteComboBox.SelectedItem.ToString();
            InitializeStructures();
        }

        /// <summary>
        /// Records the structure and fills its blind levels, which in turn sets the game's blinds.
        /// </summary>
        private void comboBoxTournamentStructure_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NewGame.TournamentStructureID = comboBoxTournamentStructure.SelectedItem.ToString();
            InitializeBlinds();
        }

        /// <summary>
        /// Copies the selected level's big blind, small blind and ante into the game.
        /// </summary>
        private void comboBoxBlinds_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            TournamentStructure.Level level = (TournamentStructure.Level)comboBoxBlinds.SelectedItem;
            NewGame.BigBlind = level.BigBlind;
            NewGame.SmallBlind = level.SmallBlind;
            NewGame.Ante = level.Ante;
        }

        /// <summary>
        /// When a row is entered, empty cells are filled in: the stack through auto-adjust, the
        /// name through a player rebuild, and the cards with a Pick link.
        /// </summary>
        private void dataGridViewPlayers_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // CellEnter can report row indexes outside the grid, which are ignored.
            if (0 > e.RowIndex || e.RowIndex >= _dataGridViewPlayers.Rows.Count)
            {
                return;
            }
            DataGridViewRow row = _dataGridViewPlayers.Rows[e.RowIndex];
            if (null == row)
            {
                return;
            }
            if (null == row.Cells[(int)ColumnIndex.Stack].Value)
            {
                UpdateLastStack(e.RowIndex);
            }
            if (null == row.Cells[(int)ColumnIndex.Player].Value)
            {
                UpdatePlayers();
            }
            if (null == row.Cells[(int)ColumnIndex.Cards].Value)
            {
                // null cards get Pick option
                row.Cells[(int)ColumnIndex.Cards].Value = "Pick";
            }
        }

        /// <summary>
        /// Row additions need no handling; new rows are filled in when a cell is entered.
        /// </summary>
        private void dataGridViewPlayers_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the hero index aligned with the remaining rows. Removing the hero's row clears the
        /// hero and its cards; removing rows above it shifts the index up. For example, a hero on
        /// row 3 moves to row 2 after one row above is removed.
        /// </summary>
        private void dataGridViewPlayers_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            if (e.RowIndex == m_heroIndex)
            {
                m_heroIndex = -1;
                m_heroHoleCards = string.Empty;
            }
            else if (e.RowIndex < m_heroIndex)
            {
                m_heroIndex -= e.RowCount;
            }
            // After the rebuild, the final row's stack is recalculated from the rows above it.
            int lastRowIndex = _dataGridViewPlayers.Rows.Count;
            UpdatePlayers();
            UpdateLastStack(lastRowIndex - 1);
        }

        /// <summary>
        /// Only clicks in the Cards and Action columns open an editor; clicks in other columns are
        /// ignored.
        /// </summary>
        private void dataGridViewPlayers_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            switch (e.ColumnIndex)
            {
                case (int)ColumnIndex.Cards:
                    EditCards(e.RowIndex, e.Location);
                    break;
                case (int)ColumnIndex.Action:
                    EditAction(e.RowIndex, e.Location);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on every close. Only a close started by OK is validated, and each failed check
        /// cancels the close so the user can edit.
        /// </summary>
        private void NewGameForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_okButtonClicked)
            {
                UpdatePlayers();
                // Player count and hero checks come first, then Game.Validate, whose exception
                // message is shown as the warning.
                if (2 > NewGame.Players.Count)
                {
                    MessageBox.Show(this, "You must create at least two players.", "WarningFlags", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
                else if (0 > m_heroIndex || string.Empty == m_heroHoleCards)
                {
                    MessageBox.Show(this, "Please click in the Cards column to pick your hole cards.", "WarningFlags", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
                try
                {
                    NewGame.PlayerIDs.Clear();
                    NewGame.Validate(string.Empty);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(this, exception.Message, "WarningFlags", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
                // The flag is cleared whatever the outcome, so a later Cancel or window close
                // skips validation.
                m_okButtonClicked = false;
            }
        }

        /// <summary>
        /// Opens the localized string editor for this form's type name.
        /// </summary>
        private void OnTranslateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LocalizedStringEditor.Show(this, GetType().Name);
        }

        private void OnHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Opens the compiled help file at a fixed topic ID when the title bar help button is
            // clicked.
            Help.ShowHelp(this, "SitNGoWizard.chm", HelpNavigator.TopicId, "1400");
        }

        /// <summary>
        /// Localizable properties follow; the localization system sets each one, and the attribute
        /// supplies its default text.
        /// </summary>
        [LocalizedStringAttribute(DefaultValue = @"New Game")]
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The setter appends a colon, so the getter returns the text with the colon.
        /// </summary>
        [LocalizedStringAttribute(DefaultValue = @"&Tournament structure")]
        public string TournamentStructureLabel
        {
            get { return _tournamentStructureLabel.Text; }
            set { _tournamentStructureLabel.Text = value + ":"; }
        }

        [LocalizedStringAttribute(DefaultValue = @"&Blinds")]
        public string BlindsLabel
        {
            get { return _blindsLabel.Text; }
            set { _blindsLabel.Text = value + ":"; }
        }

        [LocalizedStringAttribute(DefaultValue = @"&Small blind eliminated")]
        public string SmallBlindEliminatedLabel
        {
            get { return _smallBlindEliminatedCheckBox.Text; }
            set { _smallBlindEliminatedCheckBox.Text = value; }
        }

        [LocalizedStringAttribute(DefaultValue = @"&Auto-adjust last stack")]
        public string AutoAdjustLabel
        {
            get { return _autoAdjustCheckBox.Text; }
            set { _autoAdjustCheckBox.Text = value; }
        }

        [LocalizedStringAttribute(DefaultValue = @"Player")]
        public string PlayerColumnHeading
        {
            get { return _dataGridViewPlayers.Columns[(int)ColumnIndex.Player].HeaderText; }
            set { _dataGridViewPlayers.Columns[(int)ColumnIndex.Player].HeaderText = value; }
        }

        [LocalizedStringAttribute(DefaultValue = @"Stack")]
        public string StackColumnHeading
        {
            get { return _dataGridViewPlayers.Columns[(int)ColumnIndex.Stack].HeaderText; }
            set { _dataGridViewPlayers.Columns[(int)ColumnIndex.Stack].HeaderText = value; }
        }

        [LocalizedStringAttribute(DefaultValue = @"Cards")]
        public string CardsColumnHeading
        {
            get { return _dataGridViewPlayers.Columns[(int)ColumnIndex.Cards].HeaderText; }
            set { _dataGridViewPlayers.Columns[(int)ColumnIndex.Cards].HeaderText = value; }
        }

        [LocalizedStringAttribute(DefaultValue = @"Action")]
        public string ActionColumnHeading
        {
            get { return _dataGridViewPlayers.Columns[(int)ColumnIndex.Action].HeaderText; }
            set { _dataGridViewPlayers.Columns[(int)ColumnIndex.Action].HeaderText = value; }
        }

        /// <summary>
        /// The label text is a shared prefix followed by the word. Only the word is a link: with a
        /// two-character prefix, Translate links characters 2 through 10. The getter removes the
        /// prefix.
        /// </summary>
        [LocalizedStringAttribute(DefaultValue = @"Translate", LinkTo = @"CommonStrings.TranslateLabel")]
        public string TranslateLabel
        {
            get { return _translateLinkLabel.Text.Substring(CommonStrings.Instance.TranslatePrefix.Length); }
            set
            {
                _translateLinkLabel.LinkArea = new LinkArea(CommonStrings.Instance.TranslatePrefix.Length, value.Length);
                _translateLinkLabel.Text = CommonStrings.Instance.TranslatePrefix + value;
            }
        }

        [LocalizedStringAttribute(DefaultValue = @"OK", LinkTo = @"CommonStrings.OKLabel")]
        public string OKLabel
        {
            get { return _okButton.Text; }
            set { _okButton.Text = value; }
        }

        [LocalizedStringAttribute(DefaultValue = @"Cancel", LinkTo = @"CommonStrings.CancelLabel")]
        public string CancelLabel
        {
            get { return _cancelButton.Text; }
            set { _cancelButton.Text = value; }
        }

        [LocalizedStringAttribute(DefaultValue = @"Player's stack size before the hand begins")]
        public string StackColumnToolTip
        {
            get { return _dataGridViewPlayers.Columns[(int)ColumnIndex.Stack].ToolTipText; }
            set { _dataGridViewPlayers.Columns[(int)ColumnIndex.Stack].ToolTipText = value; }
        }

        [LocalizedStringAttribute(DefaultValue = @"Hero's hole cards")]
        public string CardsColumnToolTip
        {
            get { return _dataGridViewPlayers.Columns[(int)ColumnIndex.Cards].ToolTipText; }
            set { _dataGridViewPlayers.Columns[(int)ColumnIndex.Cards].ToolTipText = value; }
        }

        [LocalizedStringAttribute(DefaultValue = @"Each players pre-flop action")]
        public string ActionColumnToolTip
        {
            get { return _dataGridViewPlayers.Columns[(int)ColumnIndex.Action].ToolTipText; }
            set { _dataGridViewPlayers.Columns[(int)ColumnIndex.Action].ToolTipText = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// The designer's component container is disposed only on an explicit dispose, not from
			// a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            _cancelButton = new Button();
            _okButton = new Button();
            _tournamentStructureLabel = new Label();
            comboBoxTournamentStructure = new ComboBox();
            _dataGridViewPlayers = new DataGridView();
            comboBoxBlinds = new ComboBox();
            _blindsLabel = new Label();
            _smallBlindEliminatedCheckBox = new CheckBox();
            _autoAdjustCheckBox = new CheckBox();
            _translateLinkLabel = new LinkLabel();
            _pokerSiteComboBox = new ComboBox();
            _pokerSiteLabel = new Label();
            ColumnPlayer = new DataGridViewTextBoxColumn();
            ColumnStack = new DataGridViewTextBoxColumn();
            ColumnHoleCards = new DataGridViewLinkColumn();
            ColumnAction = new DataGridViewLinkColumn();
            ((System.ComponentModel.ISupportInitialize)_dataGridViewPlayers).BeginInit();
            SuspendLayout();
            // 
            // _cancelButton
            // 
            _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Location = new Point(298, 319);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new Size(75, 23);
            _cancelButton.TabIndex = 11;
            _cancelButton.Text = "Cancel";
            // 
            // _okButton
            // 
            _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _okButton.DialogResult = DialogResult.OK;
            _okButton.Location = new Point(218, 319);
            _okButton.Name = "_okButton";
            _okButton.Size = new Size(75, 23);
            _okButton.TabIndex = 10;
            _okButton.Text = "OK";
            _okButton.Click += new EventHandler(buttonOK_Click);
            // 
            // _tournamentStructureLabel
            // 
            _tournamentStructureLabel.AutoSize = true;
            _tournamentStructureLabel.Location = new Point(13, 42);
            _tournamentStructureLabel.Name = "_tournamentStructureLabel";
            _tournamentStructureLabel.Size = new Size(111, 13);
            _tournamentStructureLabel.TabIndex = 2;
            _tournamentStructureLabel.Text = "&Tournament structure:";
            _tournamentStructureLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxTournamentStructure
            // 
            comboBoxTournamentStructure.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            comboBoxTournamentStructure.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTournamentStructure.FormattingEnabled = true;
            comboBoxTournamentStructure.Location = new Point(167, 39);
            comboBoxTournamentStructure.Name = "comboBoxTournamentStructure";
            comboBoxTournamentStructure.Size = new Size(206, 21);
            comboBoxTournamentStructure.TabIndex = 3;
            comboBoxTournamentStructure.SelectedIndexChanged += new EventHandler(comboBoxTournamentStructure_SelectedIndexChanged);
            // 
            // _dataGridViewPlayers
            // 
            _dataGridViewPlayers.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right))));
            _dataGridViewPlayers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _dataGridViewPlayers.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dataGridViewPlayers.Columns.AddRange(new DataGridViewColumn[] {
            ColumnPlayer,
            ColumnStack,
            ColumnHoleCards,
            ColumnAction});
            _dataGridViewPlayers.Location = new Point(12, 139);
            _dataGridViewPlayers.MultiSelect = false;
            _dataGridViewPlayers.Name = "_dataGridViewPlayers";
            _dataGridViewPlayers.Size = new Size(361, 174);
            _dataGridViewPlayers.TabIndex = 8;
            _dataGridViewPlayers.CellMouseClick += new DataGridViewCellMouseEventHandler(dataGridViewPlayers_CellMouseClick);
            _dataGridViewPlayers.RowsAdded += new DataGridViewRowsAddedEventHandler(dataGridViewPlayers_RowsAdded);
            _dataGridViewPlayers.CellEnter += new DataGridViewCellEventHandler(dataGridViewPlayers_CellEnter);
            _dataGridViewPlayers.RowsRemoved += new DataGridViewRowsRemovedEventHandler(dataGridViewPlayers_RowsRemoved);
            // 
            // comboBoxBlinds
            // 
            comboBoxBlinds.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            comboBoxBlinds.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxBlinds.FormattingEnabled = true;
            comboBoxBlinds.Location = new Point(167, 66);
            comboBoxBlinds.Name = "comboBoxBlinds";
            comboBoxBlinds.Size = new Size(206, 21);
            comboBoxBlinds.TabIndex = 5;
            comboBoxBlinds.SelectedIndexChanged += new EventHandler(comboBoxBlinds_SelectedIndexChanged);
            // 
            // _blindsLabel
            // 
            _blindsLabel.AutoSize = true;
            _blindsLabel.Location = new Point(13, 69);
            _blindsLabel.Name = "_blindsLabel";
            _blindsLabel.Size = new Size(38, 13);
            _blindsLabel.TabIndex = 4;
            _blindsLabel.Text = "&Blinds:";
            _blindsLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _smallBlindEliminatedCheckBox
            // 
            _smallBlindEliminatedCheckBox.AutoSize = true;
            _smallBlindEliminatedCheckBox.Location = new Point(167, 93);
            _smallBlindEliminatedCheckBox.Name = "_smallBlindEliminatedCheckBox";
            _smallBlindEliminatedCheckBox.Size = new Size(126, 17);
            _smallBlindEliminatedCheckBox.TabIndex = 6;
            _smallBlindEliminatedCheckBox.Text = "&Small blind eliminated";
            _smallBlindEliminatedCheckBox.UseVisualStyleBackColor = true;
            // 
            // _autoAdjustCheckBox
            // 
            _autoAdjustCheckBox.AutoSize = true;
            _autoAdjustCheckBox.Location = new Point(167, 116);
            _autoAdjustCheckBox.Name = "_autoAdjustCheckBox";
            _autoAdjustCheckBox.Size = new Size(127, 17);
            _autoAdjustCheckBox.TabIndex = 7;
            _autoAdjustCheckBox.Text = "&Auto-adjust last stack";
            _autoAdjustCheckBox.UseVisualStyleBackColor = true;
            // 
            // _translateLinkLabel
            // 
            _translateLinkLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            _translateLinkLabel.AutoSize = true;
            _translateLinkLabel.Image = Properties.Resources.translate;
            _translateLinkLabel.ImageAlign = ContentAlignment.MiddleLeft;
            _translateLinkLabel.Location = new Point(13, 329);
            _translateLinkLabel.Name = "_translateLinkLabel";
            _translateLinkLabel.Size = new Size(51, 13);
            _translateLinkLabel.TabIndex = 9;
            _translateLinkLabel.TabStop = true;
            _translateLinkLabel.Text = "Translate";
            _translateLinkLabel.TextAlign = ContentAlignment.MiddleRight;
            _translateLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(OnTranslateLinkLabel_LinkClicked);
            // 
            // _pokerSiteComboBox
            // 
            _pokerSiteComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _pokerSiteComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _pokerSiteComboBox.FormattingEnabled = true;
            _pokerSiteComboBox.Location = new Point(167, 12);
            _pokerSiteComboBox.Name = "_pokerSiteComboBox";
            _pokerSiteComboBox.Size = new Size(206, 21);
            _pokerSiteComboBox.TabIndex = 1;
            _pokerSiteComboBox.SelectedIndexChanged += new EventHandler(_pokerSiteComboBox_SelectedIndexChanged);
            // 
            // _pokerSiteLabel
            // 
            _pokerSiteLabel.AutoSize = true;
            _pokerSiteLabel.Location = new Point(13, 15);
            _pokerSiteLabel.Name = "_pokerSiteLabel";
            _pokerSiteLabel.Size = new Size(54, 13);
            _pokerSiteLabel.TabIndex = 0;
            _pokerSiteLabel.Text = "&Poker site";
            _pokerSiteLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ColumnPlayer
            // 
            ColumnPlayer.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            ColumnPlayer.HeaderText = "Player";
            ColumnPlayer.Name = "ColumnPlayer";
            ColumnPlayer.ReadOnly = true;
            // 
            // ColumnStack
            // 
            ColumnStack.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Format = "N0";
            dataGridViewCellStyle1.NullValue = "0";
            ColumnStack.DefaultCellStyle = dataGridViewCellStyle1;
            ColumnStack.HeaderText = "Stack";
            ColumnStack.MaxInputLength = 8;
            ColumnStack.Name = "ColumnStack";
            ColumnStack.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnStack.ToolTipText = "Player's stack size before the hand begins";
            // 
            // ColumnHoleCards
            // 
            ColumnHoleCards.ActiveLinkColor = Color.Blue;
            ColumnHoleCards.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.SelectionBackColor = Color.White;
            dataGridViewCellStyle2.SelectionForeColor = Color.Blue;
            ColumnHoleCards.DefaultCellStyle = dataGridViewCellStyle2;
            ColumnHoleCards.HeaderText = "Cards";
            ColumnHoleCards.Name = "ColumnHoleCards";
            ColumnHoleCards.Resizable = DataGridViewTriState.True;
            ColumnHoleCards.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnHoleCards.ToolTipText = "Hero's hole cards";
            ColumnHoleCards.VisitedLinkColor = Color.Blue;
            ColumnHoleCards.Width = 50;
            // 
            // ColumnAction
            // 
            ColumnAction.ActiveLinkColor = Color.Blue;
            ColumnAction.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.SelectionBackColor = Color.White;
            dataGridViewCellStyle3.SelectionForeColor = Color.Blue;
            ColumnAction.DefaultCellStyle = dataGridViewCellStyle3;
            ColumnAction.HeaderText = "Action";
            ColumnAction.LinkColor = Color.Blue;
            ColumnAction.Name = "ColumnAction";
            ColumnAction.Resizable = DataGridViewTriState.True;
            ColumnAction.VisitedLinkColor = Color.Blue;
            // 
            // NewGameForm
            // 
            AcceptButton = _okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelButton;
            ClientSize = new Size(385, 354);
            Controls.Add(_pokerSiteComboBox);
            Controls.Add(_pokerSiteLabel);
            Controls.Add(_translateLinkLabel);
            Controls.Add(_autoAdjustCheckBox);
            Controls.Add(_smallBlindEliminatedCheckBox);
            Controls.Add(comboBoxBlinds);
            Controls.Add(_blindsLabel);
            Controls.Add(_dataGridViewPlayers);
            Controls.Add(comboBoxTournamentStructure);
            Controls.Add(_tournamentStructureLabel);
            Controls.Add(_cancelButton);
            Controls.Add(_okButton);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(330, 330);
            Name = "NewGameForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "New Game";
            HelpButtonClicked += new System.ComponentModel.CancelEventHandler(OnHelpButtonClicked);
            FormClosing += new FormClosingEventHandler(NewGameForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)_dataGridViewPlayers).EndInit();
            ResumeLayout(false);
            PerformLayout();

		}
		#endregion
    }
}
