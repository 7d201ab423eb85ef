/*
 * Turns XML hand-history session text into tournament descriptions and Game objects for the site
 * registered as SITE_ID, and registers that site's tournament structures with the site manager at
 * construction. Every public entry point first passes the raw text to LoadFile, which parses it
 * into an XmlDocument and keeps it cached in m_doc, so calling CanParse, ParseDescriptions and
 * ParseGames on the same text parses the XML once. ParseGames walks the root's children in
 * document order: a session-level "general" element sets the buy-in and hero nickname for the
 * "game" elements that follow it. Each game is then filled from its own general block (start time,
 * players, button), its blinds round (blinds, ante) and its preflop round (hero cards, first
 * actions, first player to act). Parse errors are logged and end the walk, returning whatever was
 * collected so far.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using log4net;

namespace SitNGoWizard
{
	internal class TitanPokerParser : IParser
	{
		/// <summary>
		/// Written as SiteID on every registered structure and every parsed game, and used as the
		/// first word of each tournament description.
		/// </summary>
		private const string SITE_ID = "IPoker";
		/// <summary>
		/// Every game from ParseGames gets this structure ID, whatever the table size; the other
		/// IDs are only used to register structures.
		/// </summary>
		private const string STRUCTURE_ID = "Full Table";
		private const string SIX_MAX_STRUCTURE_ID = "6-max";
		private const string SIX_MAX_SUPER_TURBO_STRUCTURE_ID = "Super Turbo (6-max)";
		private const string JACKPOT_SIX_MAX_STRUCTURE_ID = "Jackpot (6-max)";
		private const string HEADS_UP_STRUCTURE_ID = "Heads Up";
		private const string SIX_MAX_18_MAN_STRUCTURE_ID = "18-man (6-max)";
		private const string FIVE_MAX_15_MAN_STRUCTURE_ID = "15-man (5-max)";
		
		private const string DON_STRUCTURE_ID = "Double or Nothing";
		private const string SIX_MAX_DON_STRUCTURE_ID = "6-max Double or Nothing";
		private const string SIX_MAX_SUPER_TURBO_DON_STRUCTURE_ID = "6-max Super Turbo Double or Nothing";

		private IPokerSiteManager m_pokerSiteManager;
		private Options m_options;

		/// <summary>
		/// The last successfully loaded document, shared by all parse methods; null means nothing
		/// usable is loaded, and every public method then returns false or an empty result.
		/// </summary>
		private XmlDocument m_doc;
		/// <summary>
		/// Together with m_lastText this is the cache key LoadFile compares against before
		/// reparsing.
		/// </summary>
		private int _textLength;
		private string m_lastText;
		/// <summary>
		/// Three date formats, tried in order by ParseDateTime; compiled once here because every
		/// game's start date goes through them.
		/// </summary>
		private Regex m_dateRegex1;
		private Regex m_dateRegex2;
		private Regex m_dateRegex3;

		public TitanPokerParser( IPokerSiteManager pokerSiteManager, Options options )
		{
			m_pokerSiteManager = pokerSiteManager;
			m_options = options;

			m_doc = null;
			_textLength = 0;
			// Year-first form: four-digit year, month, day separated by '-' or '/', then hh:mm:ss.
			m_dateRegex1 = new Regex( @"(\d{4})[\-\/](\d{1,2})[\-\/](\d{1,2})\s(\d{2})\:(\d{2})\:(\d{2})", RegexOptions.Compiled );
			// Day-first form with a month of one to four word characters and a year of up to four
			// digits, then hh:mm:ss; digits also count as word characters, so a numeric month
			// matches here too.
			m_dateRegex2 = new Regex( @"(\d{1,2})[\-\/](\w{1,4})[\-\/](\d{1,4})\s(\d{2})\:(\d{2})\:(\d{2})", RegexOptions.Compiled );
			// Same as the previous pattern without seconds; it must be tried last, because it also
			// matches the first part of a string that has seconds, which would then be lost.
			m_dateRegex3 = new Regex( @"(\d{1,2})[\-\/](\w{1,4})[\-\/](\d{1,4})\s(\d{2})\:(\d{2})", RegexOptions.Compiled );

			// Structures are registered before the default ID is set, so the manager already holds
			// this site's structures when the default is named.
			AddTournamentStructure();
			pokerSiteManager.SetDefaultTournamentStructureID( SITE_ID, "NLHE Full Table" );
		}

		public override Options Options
		{
			get { return m_options; }
		}

		public override string FileExtension
		{
			get { return "xml"; }
		}

		/// <summary>
		/// Accepts the text only if it loads as XML and its root element is "session" with a
		/// non-empty "sessioncode" attribute.
		/// </summary>
		public override bool CanParse( Options options, string text )
		{
			if ( ! LoadFile( text ) )	
			{
				return false;
			}

			try
			{
				XmlElement docRoot = m_doc.DocumentElement;

				// HasAttribute is checked as well as emptiness because GetAttribute returns an
				// empty string for a missing attribute, so either a missing or an empty
				// sessioncode rejects the text.
				if ( "session" != docRoot.Name || ! docRoot.HasAttribute( "sessioncode" ) || string.Empty == docRoot.GetAttribute( "sessioncode" ) )
				{
					return false;
				}
			}
			catch ( Exception e )
			{
				log.Error( e.Message );
				return false;
			}

			return true;
		}

		/// <summary>
		/// Builds a map from tournament ID to description, one entry per top-level "general"
		/// element that ParseDescription accepts; on a load failure or exception the map holds what
		/// was gathered so far.
		/// </summary>
		public override Hashtable ParseDescriptions( string text )
		{
			Hashtable descHT = new Hashtable();

			if ( ! LoadFile( text ) )	
			{
				return descHT;
			}
	
			try
			{
				XmlElement docRoot = m_doc.DocumentElement;
				IEnumerator ieGameElements = docRoot.GetEnumerator();
			
				while ( ieGameElements.MoveNext() )
				{
					if ( ieGameElements.Current is XmlElement )
					{
						XmlElement elemRound = ( XmlElement )ieGameElements.Current;

						if ( elemRound.Name == "general" )
						{
							string tournamentID = string.Empty;
							string description = string.Empty;

							if ( ParseDescription( elemRound, out tournamentID, out description ) )
							{
								// A later general element with the same tournament ID replaces the
								// earlier description.
								descHT[ tournamentID ] = description;
							}
						}
					}
				}
			}
			catch ( Exception e )
			{
				log.Error( e.Message );
			}

			return descHT;
		}


		/// <summary>
		/// The caller supplies the tournament ID; the file itself only supplies buy-in, hero and
		/// per-game data.
		/// </summary>
		public override ArrayList ParseGames( string tournamentID, Options options, string text )
		{
			ArrayList games = new ArrayList();

			if ( ! LoadFile( text ) )	
			{
				return games;
			}	

			try
			{
				XmlElement docRoot = m_doc.DocumentElement;
				IEnumerator ieGameElements = docRoot.GetEnumerator();
				string buyIn = string.Empty;
				string heroPlayerID = string.Empty;
				
				while ( ieGameElements.MoveNext() )
				{
					if ( ieGameElements.Current is XmlElement )
					{
						XmlElement eleElement = ( XmlElement )ieGameElements.Current;
						
						// Buy-in and hero come from the most recent top-level general element, so
						// games listed before any general element get empty values.
						if ( eleElement.Name == "general" )
						{
							ParseGeneralElement( ref buyIn, ref heroPlayerID, eleElement );
							continue;
						}

						if ( eleElement.Name == "game" )
						{
							Game game = new Game( m_pokerSiteManager, options );
							game.SiteID = SITE_ID;
							game.TournamentID = tournamentID;
							game.TournamentStructureID = STRUCTURE_ID;
							game.BuyIn = buyIn;
							game.HeroPlayerID = heroPlayerID;

							// Runs after the shared fields are set, so the game-level parsing can
							// rely on HeroPlayerID already being present.
							ParseGameElement( ref game, eleElement );
							games.Add( game );
						}
					}
				}
			}
			catch ( Exception e )
			{
				// Any exception, such as an unparsable round or seat number, stops the walk; games
				// added before it stay in the returned list.
				log.Error( e.Message );
			}

			return games;
		}

		/// <summary>
		/// Both values are reset before scanning, so a general element lacking "buyin" or
		/// "nickname" clears what an earlier one set instead of inheriting it.
		/// </summary>
		private void ParseGeneralElement( ref string buyIn, ref string heroPlayerID, XmlElement elemGeneral )
		{
			IEnumerator ieRoundElements = elemGeneral.GetEnumerator();
			buyIn = string.Empty;
			heroPlayerID = string.Empty;
				
			while ( ieRoundElements.MoveNext() )
			{
				if ( ieRoundElements.Current is XmlElement )
				{
					XmlElement elemRound = ( XmlElement )ieRoundElements.Current;
				
					switch ( elemRound.Name )
					{
						case "buyin":
							buyIn = elemRound.InnerText;
							break;
						case "nickname":
							heroPlayerID = elemRound.InnerText;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Takes the game name from the "gamecode" attribute and then dispatches on child elements;
		/// children other than "general" and "round" are ignored.
		/// </summary>
		private void ParseGameElement( ref Game game, XmlElement elemGame )
		{
			game.Name = elemGame.GetAttribute( "gamecode" );
			IEnumerator ieGameElements = elemGame.GetEnumerator();
				
			while ( ieGameElements.MoveNext() )
			{
				if ( ieGameElements.Current is XmlElement )
				{
					XmlElement elemRound = ( XmlElement )ieGameElements.Current;
				
					switch ( elemRound.Name )
					{
						case "general":
							ParseGameGeneralElement( ref game, elemRound );
							break;
					
						case "round":
						{
							// A missing "no" attribute gives an empty string here, and int.Parse
							// then throws, which ends ParseGames at its catch block.
							int roundNum = ( int )int.Parse( elemRound.GetAttribute( "no" ), System.Globalization.NumberStyles.Any );
					
							// Only round 0 (blinds) and round 1 (preflop) are read; later rounds
							// carry no data this parser uses.
							switch ( roundNum )
							{
								case 0: // blinds round
									ParseBlindRoundElement( ref game, elemRound );
									break;

								case 1: // preflop round
									ParsePreflopRoundElement( ref game, elemRound );
									break;
							}
						}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Reads the game's start date and its player list; the date goes through ParseDateTime and
		/// becomes DateTime.MinValue when no pattern matches.
		/// </summary>
		private void ParseGameGeneralElement( ref Game game, XmlElement elemGeneral )
		{
			IEnumerator ieRoundElements = elemGeneral.GetEnumerator();
				
			while ( ieRoundElements.MoveNext() )
			{
				if ( ieRoundElements.Current is XmlElement )
				{
					XmlElement elemRound = ( XmlElement )ieRoundElements.Current;
				
					switch ( elemRound.Name )
					{
						case "startdate":
							game.StartTime = ParseDateTime( elemRound.InnerText );
							break;
					
						case "players":
							ParsePlayersElement( ref game, elemRound );
							break;

						default:
							break;
					}
				}
			}
		}

		/// <summary>
		/// Adds one Player per "player" element that has a name and a positive chip count, and
		/// marks the button.
		/// </summary>
		private void ParsePlayersElement( ref Game game, XmlElement elemPlayers )
		{
			IEnumerator ieRoundElements = elemPlayers.GetEnumerator();
				
			while ( ieRoundElements.MoveNext() )
			{
				if ( ieRoundElements.Current is XmlElement )
				{
					XmlElement elemRound = ( XmlElement )ieRoundElements.Current;
				
					switch ( elemRound.Name )
					{
						case "player":
						{
							// The seat attribute is required: an empty or non-numeric value throws
							// and aborts the whole ParseGames walk.
							int seat = int.Parse( elemRound.GetAttribute( "seat" ) );
							string name = elemRound.GetAttribute( "name" );
							int chips = ParseChips( elemRound.GetAttribute( "chips" ) );

							// Seats with no name or zero chips (including chip text that fails to
							// parse, which ParseChips turns into 0) are left out of game.Players.
							if ( ! string.IsNullOrEmpty( name ) && 0 < chips )
							{
								Player player = new Player( game, name, seat, chips );
								game.Players.Add( player );

								// Any dealer value other than "0", including a missing attribute
								// read as empty, makes this player the button; if several qualify,
								// the last one wins.
								if ( "0" != elemRound.GetAttribute( "dealer" ) )
								{
									game.ButtonPlayerID = player.ID;
								}
							}
						}				
							break;

						default:
							break;
					}
				}
			}
		}
		
		/// <summary>
		/// Converts chip text to a whole number by first stripping decimal or grouping dots, then
		/// parsing and rounding.
		/// </summary>
		private int ParseChips( string value )
		{
			double chipsDouble = 0;
			
			if ( value.Contains( "." ) )
			{
				// A dot third from the end is read as a two-digit decimal part and dropped, e.g.
				// "12.50" becomes "12"; values shorter than three characters would make Substring
				// throw.
				if ( value.Substring( value.Length - 3, 1 ) == "." )
				{
					value = value.Substring( 0, value.Length - 3 );
				}
				else
				{
					// Otherwise the first dot is taken as a thousands separator and removed, e.g.
					// "1.500" becomes "1500"; only the first dot is removed.
					value = value.Remove( value.IndexOf( '.' ), 1 );
				}
			}
			
			// The parse uses the current culture, and the result of TryParse is ignored, so
			// unparsable text yields 0.
			double.TryParse( value, out chipsDouble );		
			return Convert.ToInt32( Math.Round( chipsDouble, 0 ) );
		}

		/// <summary>
		/// Reads the forced bets: type 1 sets the small blind and its player, type 2 the big blind
		/// and its player, type 15 the ante amount; other types are skipped.
		/// </summary>
		private void ParseBlindRoundElement( ref Game game, XmlElement elemRound )
		{
			IEnumerator ieActionElements = elemRound.GetEnumerator();
			
			while ( ieActionElements.MoveNext() )
			{
				if ( ieActionElements.Current is XmlElement )
				{
					XmlElement elemAction = ( XmlElement )ieActionElements.Current;

					switch ( elemAction.Name )
					{
						case "action":
						{
							string playerID = elemAction.GetAttribute( "player" );
							// NumberStyles.Any lets the type attribute carry signs, spaces or
							// separators; a missing type still throws.
							int type = int.Parse( elemAction.GetAttribute( "type" ), System.Globalization.NumberStyles.Any );
							int amount = ParseChips( elemAction.GetAttribute( "sum" ) );

							switch ( type )
							{
								case 1 : // IPOKER_ACTION_SMALL_BLIND 
									game.SmallBlind = amount;
									game.SmallBlindPlayerID = playerID;
									break;
								case 2 : // IPOKER_ACTION_BIG_BLIND
									game.BigBlind = amount;
									game.BigBlindPlayerID = playerID;
									break;
								case 15 : // IPOKER_ACTION_EXTRA_POT_LAST_MAN
									game.Ante = amount;
									break;

							}
						}

							break;
					}
				}
			}
		}

		
		/// <summary>
		/// First collects every preflop action keyed by its "no" attribute and picks up the hero's
		/// pocket cards, then replays the actions in number order to record each player's first
		/// action.
		/// </summary>
		private void ParsePreflopRoundElement( ref Game game, XmlElement elemRound )
		{
			Dictionary<int, TempPlayerAction> actions = new Dictionary<int, TempPlayerAction>();
			IEnumerator ieActionElements = elemRound.GetEnumerator();
			int maxActionNo = -1;

			while ( ieActionElements.MoveNext() )
			{
				if ( ieActionElements.Current is XmlElement )
				{
					XmlElement elemAction = ( XmlElement )ieActionElements.Current;

					switch ( elemAction.Name )
					{
						case "action":
						{
							int no = int.Parse( elemAction.GetAttribute( "no" ), System.Globalization.NumberStyles.Any );
							string playerID = elemAction.GetAttribute( "player" );
							int type = int.Parse( elemAction.GetAttribute( "type" ), System.Globalization.NumberStyles.Any );
							int amount = ParseChips( elemAction.GetAttribute( "sum" ) );
							// Keyed by action number, so a repeated number keeps only the last
							// element; maxActionNo bounds the replay loop below.
							actions[ no ] = new TempPlayerAction( playerID, type, amount );

							if ( maxActionNo < no )
							{
								maxActionNo = no;
							}
						}
							break;
						case "cards":
						{
							string playerID = elemAction.GetAttribute( "player" );
							string type = elemAction.GetAttribute( "type" );

							// Only the hero's cards of type "Pocket" are kept; this compares
							// against game.Hero, which must resolve by the time the preflop round
							// is read.
							if ( "Pocket" == type && playerID == game.Hero.ID )
							{
								game.HeroHoleCards = ParseCards( elemAction.InnerText );
							}
						}
							break;

						default:
							break;
					}
				}
			}

			string firstToActPlayerID = string.Empty;

			// Walks numbers from 0 upward so actions are replayed in table order regardless of
			// their order in the XML; missing numbers are skipped.
			for ( int actionNo = 0; actionNo <= maxActionNo; ++actionNo )
			{
				TempPlayerAction action;

				if ( actions.ContainsKey(actionNo) )
				{
					action = actions[actionNo];

					// The first entry present, whatever its type, names the first player to act;
					// blinds live in round 0, so here this is the first voluntary actor.
					if ( string.Empty == firstToActPlayerID )
					{
						firstToActPlayerID = action.PlayerID;
					}

					Player player = game.FindPlayerByID( action.PlayerID );

					// Once a player's action is set it is never overwritten, so only each player's
					// first counted preflop action is kept; types that leave it None, such as
					// blinds or forced folds, let a later action count.
					if ( Action.ActionType.None == player.Action.Type )
					{
						switch ( action.Type )
						{
							case 0: // IPOKER_ACTION_FOLD
								player.Action.Type = Action.ActionType.Fold;
								player.Action.Amount = 0;
								break;
							case 3: // IPOKER_ACTION_CHECK_CALL
								player.Action.Type = Action.ActionType.Call;
								player.Action.Amount = action.Amount;
								break;
							case 5: // IPOKER_ACTION_RAISE
								player.Action.Type = Action.ActionType.RaiseTo;
								player.Action.Amount = action.Amount;
								break;
							case 6: // IPOKER_ACTION_RERAISE
								player.Action.Type = Action.ActionType.RaiseTo;
								string typeStr = player.Action.TypeString;
								player.Action.Amount = action.Amount;
								typeStr = player.Action.TypeString;
								break;
							case 7: // IPOKER_ACTION_ALLIN
								player.Action.Type = Action.ActionType.Push;
								player.Action.Amount = action.Amount;
								break;
							case 23: // IPOKER_ACTION_RERAISE_ALLIN
								player.Action.Type = Action.ActionType.RaiseTo;
								typeStr = player.Action.TypeString;
								player.Action.Amount = action.Amount;
								typeStr = player.Action.TypeString;
								break;
							case 1:	// IPOKER_ACTION_SMALL_BLIND
							case 2: // IPOKER_ACTION_BIG_BLIND
							case 4: // IPOKER_ACTION_FORCED_FOLD
							default:
								break;
						}

						// Ignore actions after hero
						if ( player.ID == game.Hero.ID )
						{
							// This break leaves the for loop, so nothing numbered after the hero's
							// first entry is recorded, even if that entry's type was one of the
							// ignored ones.
							break;
						}
					}
				}
			}
			// Set once after the loop; stays empty if the preflop round had no actions.
			game.FirstToActPlayerID = firstToActPlayerID;
		}

		/// <summary>
		/// Reads cards written suit letter first, then rank: a suit letter is remembered in lower
		/// case and each rank character emits rank plus that suit, so "SA H10" yields "As" and
		/// "Th". A rank before any suit letter would be paired with the '\0' character.
		/// </summary>
		private string[] ParseCards( string str )
		{
			ArrayList cards = new ArrayList();
			char[] chars = str.ToCharArray();
			char lastCh = '\0';

			for ( int i=0; i<chars.Length; ++i )
			{
				char ch = chars[i];

				switch ( ch )
				{
					// These characters are skipped without changing the remembered suit.
					case ':': // 3a
					case ';': // 3b
					case '<': // 3c
					case '=': // 3d
					case '>': // 3e
					case '?': // 3f
					case '@': // 40
					case 'B': // 42
					case 'E': // 45
					case 'F': // 46
					case 'G': // 47
					case 'I': // 49
					case 'R': // 52
					//		skip
						break;
					case 'S':
					case 'C':
					case 'D':
					case 'H':
						lastCh = char.ToLower( ch );
						break;
					// A '1' is taken as the start of a ten and written as "T"; the following '0'
					// falls into the default branch and is dropped.
					case '1':
						cards.Add( "T" + lastCh.ToString() );
						break;
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
					case 'A':
					case 'J':
					case 'K':
					case 'Q':
						cards.Add( ch.ToString() + lastCh.ToString() );
						break;
					default:
						break;
				}
			}
			
			return ( string [])cards.ToArray( typeof( string ) );
		}

		/// <summary>
		/// Pulls the tournament ID, game type and start date from a general element and builds the
		/// "site ID, tournament ID, start time" description; returns true only when both ID and
		/// description are non-empty.
		/// </summary>
		private bool ParseDescription( XmlElement elemGeneral, out string tournamentID, out string description )
		{
			tournamentID = string.Empty;	
			description = string.Empty;
			string gameType = string.Empty;
			string startTime = string.Empty;
			string buyIn = string.Empty;

			IEnumerator ieRoundElements = elemGeneral.GetEnumerator();
				 
			while ( ieRoundElements.MoveNext() )
			{
				if ( ieRoundElements.Current is XmlElement )
				{
					XmlElement elemRound = ( XmlElement )ieRoundElements.Current;
				
					switch ( elemRound.Name )
					{
						case "tablename":
							// The ID is the trimmed text after the last comma, e.g. "Table A, 123"
							// gives "123"; without a comma LastIndexOf returns -1 and the whole
							// trimmed text is used.
							tournamentID = elemRound.InnerText.Substring( elemRound.InnerText.LastIndexOf( ',' ) + 1 ).Trim();
							break;
							
						case "gametype":
							gameType = elemRound.InnerText;
							break;
							
						case "startdate":
							// DateTime.ToString uses the current culture, so the description's
							// time text depends on the machine settings.
							startTime = ParseDateTime( elemRound.InnerText ).ToString();
							break;
					}
				}
			}

			// Only game types containing "Hold" get a description, so other games make
			// ParseDescription return false and are left out of the map.
			if ( gameType.Contains( "Hold" ) )
			{
				description = string.Format( "{0} {1} {2}", SITE_ID, tournamentID, startTime );
			}

			return ( string.Empty != tournamentID && string.Empty != description );
		}

		/// <summary>
		/// Tries the three stored patterns in order and builds a DateTime from the first match,
		/// returning DateTime.MinValue when none matches.
		/// </summary>
		private DateTime ParseDateTime( string text )
		{
			// ^[(][a-zA-Z0-9]*[)][:]
			
			if ( text.StartsWith( "(" ) )
			{
				// A leading parenthesised prefix is cut by skipping past "):" plus one more
				// character, the space expected after the colon.
				text = text.Substring( text.IndexOf( "):" ) + 3 );
			}

			Match mch = m_dateRegex1.Match( text );
				
			if ( mch.Success ) 
			{
				// Group 1 is the year here; the day-first patterns below use group 1 for the day
				// and group 3 for the year.
				int year = int.Parse( mch.Groups[1].Captures[0].Value.Trim() );
				int month = int.Parse( mch.Groups[2].Captures[0].Value.Trim() );
				int day = int.Parse( mch.Groups[3].Captures[0].Value.Trim() );
				int hour = int.Parse( mch.Groups[4].Captures[0].Value.Trim() );
				int min = int.Parse( mch.Groups[5].Captures[0].Value.Trim() );
				int secs = int.Parse( mch.Groups[6].Captures[0].Value.Trim() );
				
				return new DateTime( year, month, day, hour, min, secs );
			}

			mch = m_dateRegex2.Match( text );
				
			if ( mch.Success )
			{
				int day = int.Parse( mch.Groups[1].Captures[0].Value.Trim() );
				// The month word is converted by Util.MonthStringToInt; out-of-range numbers in
				// any group make the DateTime constructor throw.
				int month = Util.MonthStringToInt( mch.Groups[2].Captures[0].Value.Trim() );
				int year = int.Parse( mch.Groups[3].Captures[0].Value.Trim() );
				int hour = int.Parse( mch.Groups[4].Captures[0].Value.Trim() );
				int min = int.Parse( mch.Groups[5].Captures[0].Value.Trim() );
				int secs = int.Parse( mch.Groups[6].Captures[0].Value.Trim() );
				
				return new DateTime( year, month, day, hour, min, secs );
			}

			mch = m_dateRegex3.Match( text );
				
			if ( mch.Success )
			{
				int day = int.Parse( mch.Groups[1].Captures[0].Value.Trim() );
				int month = Util.MonthStringToInt( mch.Groups[2].Captures[0].Value.Trim() );
				int year = int.Parse( mch.Groups[3].Captures[0].Value.Trim() );
				int hour = int.Parse( mch.Groups[4].Captures[0].Value.Trim() );
				int min = int.Parse( mch.Groups[5].Captures[0].Value.Trim() );
				const int SECS = 0;

				return new DateTime( year, month, day, hour, min, SECS );
			}

			// MinValue is the "no date found" result; callers store it as is.
			return DateTime.MinValue;
		}

		/// <summary>
		/// Registers ten structures under SITE_ID with the site manager, each with a seat count,
		/// starting chips, payout shares and an ordered list of levels.
		/// </summary>
		private void AddTournamentStructure()
		{
			// Full table structure
			TournamentStructure structure = new TournamentStructure();

			structure.SiteID = SITE_ID;
			structure.PlayerCount = 10;
			structure.ChipCount = 1500;
			structure.ID = STRUCTURE_ID;
			// One fraction per paid finishing place, first place first; the array length is the
			// number of places paid, here three.
			structure.Payouts = new double[]{ 0.5, 0.3, 0.2 };

			// Levels are added in playing order, one per call; the first two numbers of each call
			// are blinds in a 1:2 ratio, and the third is zero in every structure except the 6-max
			// Double or Nothing one.
			structure.AddLevel( 10, 20, 0 );
			structure.AddLevel( 15, 30, 0 );
			structure.AddLevel( 20, 40, 0 );
			structure.AddLevel( 30, 60, 0 );
			structure.AddLevel( 50, 100, 0 );
			structure.AddLevel( 75, 150, 0 );
			structure.AddLevel( 100, 200, 0 );
			structure.AddLevel( 150, 300, 0 );
			structure.AddLevel( 200, 400, 0 );
			structure.AddLevel( 300, 600, 0 );
			structure.AddLevel( 400, 800, 0 );
			structure.AddLevel( 600, 1200, 0 );
			structure.AddLevel( 800, 1600, 0 );
			structure.AddLevel( 1000, 2000, 0 );
			structure.AddLevel( 1500, 3000, 0 );
			structure.AddLevel( 2000, 4000, 0 );
			structure.AddLevel( 3000, 6000, 0 );
			structure.AddLevel( 4000, 8000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 6000, 12000, 0 );
			structure.AddLevel( 8000, 16000, 0 );
			structure.AddLevel( 10000, 20000, 0 );
			structure.AddLevel( 12000, 24000, 0 );
			structure.AddLevel( 15000, 30000, 0 );
			structure.AddLevel( 20000, 40000, 0 );
			structure.AddLevel( 25000, 50000, 0 );

			m_pokerSiteManager.AddTournamentStructure( structure );

			// 6-Max structure
			structure = new TournamentStructure();

			structure.SiteID = SITE_ID;
			structure.PlayerCount = 6;
			structure.ChipCount = 1500;
			structure.ID = SIX_MAX_STRUCTURE_ID;
			structure.Payouts = new double[]{ 0.7, 0.3 };

			structure.AddLevel( 10, 20, 0 );
			structure.AddLevel( 15, 30, 0 );
			structure.AddLevel( 20, 40, 0 );
			structure.AddLevel( 30, 60, 0 );
			structure.AddLevel( 50, 100, 0 );
			structure.AddLevel( 75, 150, 0 );
			structure.AddLevel( 100, 200, 0 );
			structure.AddLevel( 150, 300, 0 );
			structure.AddLevel( 200, 400, 0 );
			structure.AddLevel( 300, 600, 0 );
			structure.AddLevel( 400, 800, 0 );
			structure.AddLevel( 600, 1200, 0 );
			structure.AddLevel( 800, 1600, 0 );
			structure.AddLevel( 1000, 2000, 0 );
			structure.AddLevel( 1500, 3000, 0 );
			structure.AddLevel( 2000, 4000, 0 );
			structure.AddLevel( 3000, 6000, 0 );
			structure.AddLevel( 4000, 8000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 6000, 12000, 0 );
			structure.AddLevel( 8000, 16000, 0 );
			structure.AddLevel( 10000, 20000, 0 );
			structure.AddLevel( 12000, 24000, 0 );
			structure.AddLevel( 15000, 30000, 0 );
			structure.AddLevel( 20000, 40000, 0 );
			structure.AddLevel( 25000, 50000, 0 );

			m_pokerSiteManager.AddTournamentStructure( structure );
		
			// 6-Max Super Turbo structure
			structure = new TournamentStructure();

			structure.SiteID = SITE_ID;
			structure.PlayerCount = 6;
			structure.ChipCount = 1500;
			structure.ID = SIX_MAX_SUPER_TURBO_STRUCTURE_ID;
			structure.Payouts = new double[]{ 0.7, 0.3 };

			structure.AddLevel( 10, 20, 0 );
			structure.AddLevel( 20, 40, 0 );
			structure.AddLevel( 30, 60, 0 );
			structure.AddLevel( 50, 100, 0 );
			structure.AddLevel( 75, 150, 0 );
			structure.AddLevel( 100, 200, 0 );
			structure.AddLevel( 150, 300, 0 );
			structure.AddLevel( 200, 400, 0 );
			structure.AddLevel( 300, 600, 0 );
			structure.AddLevel( 400, 800, 0 );
			structure.AddLevel( 500, 1000, 0 );

			m_pokerSiteManager.AddTournamentStructure( structure );

			// 6-Max Jackpot structure
			structure = new TournamentStructure();

			structure.SiteID = SITE_ID;
			structure.PlayerCount = 6;
			structure.ChipCount = 1000;
			structure.ID = JACKPOT_SIX_MAX_STRUCTURE_ID;
			structure.Payouts = new double[]{ 0.5, 0.3, 0.2 };

			structure.AddLevel( 10, 20, 0 );
			structure.AddLevel( 15, 30, 0 );
			structure.AddLevel( 20, 40, 0 );
			structure.AddLevel( 30, 60, 0 );
			structure.AddLevel( 50, 100, 0 );
			structure.AddLevel( 75, 150, 0 );
			structure.AddLevel( 100, 200, 0 );
			structure.AddLevel( 150, 300, 0 );
			structure.AddLevel( 200, 400, 0 );
			structure.AddLevel( 300, 600, 0 );
			structure.AddLevel( 400, 800, 0 );
			structure.AddLevel( 600, 1200, 0 );
			structure.AddLevel( 800, 1600, 0 );
			structure.AddLevel( 1000, 2000, 0 );
			structure.AddLevel( 1500, 3000, 0 );
			structure.AddLevel( 2000, 4000, 0 );
			structure.AddLevel( 3000, 6000, 0 );
			structure.AddLevel( 4000, 8000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 6000, 12000, 0 );
			structure.AddLevel( 8000, 16000, 0 );
			structure.AddLevel( 10000, 20000, 0 );
			structure.AddLevel( 12000, 24000, 0 );
			structure.AddLevel( 15000, 30000, 0 );
			structure.AddLevel( 20000, 40000, 0 );
			structure.AddLevel( 25000, 50000, 0 );

			m_pokerSiteManager.AddTournamentStructure( structure );

			// 18-man (6-max) structure
			structure = new TournamentStructure();

			structure.SiteID = SITE_ID;
			structure.PlayerCount = 6;
			// Two starting tables of six seats, unlike the single-table structures that leave this
			// unset.
			structure.StartingTableCount = 2;
			structure.ChipCount = 1500;
			structure.ID = SIX_MAX_18_MAN_STRUCTURE_ID;
			structure.Payouts = new double[]{ 0.5, 0.3, 0.2 };

			structure.AddLevel( 10, 20, 0 );
			structure.AddLevel( 15, 30, 0 );
			structure.AddLevel( 20, 40, 0 );
			structure.AddLevel( 30, 60, 0 );
			structure.AddLevel( 50, 100, 0 );
			structure.AddLevel( 75, 150, 0 );
			structure.AddLevel( 100, 200, 0 );
			structure.AddLevel( 150, 300, 0 );
			structure.AddLevel( 200, 400, 0 );
			structure.AddLevel( 300, 600, 0 );
			structure.AddLevel( 400, 800, 0 );
			structure.AddLevel( 600, 1200, 0 );
			structure.AddLevel( 800, 1600, 0 );
			structure.AddLevel( 1000, 2000, 0 );
			structure.AddLevel( 1500, 3000, 0 );
			structure.AddLevel( 2000, 4000, 0 );
			structure.AddLevel( 3000, 6000, 0 );
			structure.AddLevel( 4000, 8000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 6000, 12000, 0 );
			structure.AddLevel( 8000, 16000, 0 );
			structure.AddLevel( 10000, 20000, 0 );
			structure.AddLevel( 12000, 24000, 0 );
			structure.AddLevel( 15000, 30000, 0 );
			structure.AddLevel( 20000, 40000, 0 );
			structure.AddLevel( 25000, 50000, 0 );

			m_pokerSiteManager.AddTournamentStructure( structure );

			// 15-man (5-Max) structure
			structure = new TournamentStructure();

			structure.SiteID = SITE_ID;
			structure.PlayerCount = 5;
			structure.StartingTableCount = 3;
			structure.ChipCount = 1500;
			structure.ID = FIVE_MAX_15_MAN_STRUCTURE_ID;
			structure.Payouts = new double[]{ 0.42, 0.28, 0.18, 0.12 };

			structure.AddLevel( 10, 20, 0 );
			structure.AddLevel( 20, 40, 0 );
			structure.AddLevel( 30, 60, 0 );
			structure.AddLevel( 50, 100, 0 );
			structure.AddLevel( 100, 200, 0 );
			structure.AddLevel( 150, 300, 0 );
			structure.AddLevel( 200, 400, 0 );
			structure.AddLevel( 300, 600, 0 );
			structure.AddLevel( 400, 800, 0 );
			structure.AddLevel( 500, 1000, 0 );
			structure.AddLevel( 750, 1500, 0 );
			structure.AddLevel( 1000, 2000, 0 );

			m_pokerSiteManager.AddTournamentStructure( structure );

			// Heads Up
			structure = new TournamentStructure();

			structure.PlayerCount = 2;
			structure.SiteID = SITE_ID;
			structure.ChipCount = 1500;
			structure.ID = HEADS_UP_STRUCTURE_ID;
			structure.Payouts = new double[]{ 1 };

			structure.AddLevel( 10, 20, 0 );
			structure.AddLevel( 15, 30, 0 );
			structure.AddLevel( 20, 40, 0 );
			structure.AddLevel( 30, 60, 0 );
			structure.AddLevel( 50, 100, 0 );
			structure.AddLevel( 75, 150, 0 );
			structure.AddLevel( 100, 200, 0 );
			structure.AddLevel( 150, 300, 0 );
			structure.AddLevel( 200, 400, 0 );
			structure.AddLevel( 300, 600, 0 );
			structure.AddLevel( 400, 800, 0 );
			structure.AddLevel( 600, 1200, 0 );
			structure.AddLevel( 800, 1600, 0 );
			structure.AddLevel( 1000, 2000, 0 );
			structure.AddLevel( 1500, 3000, 0 );
			structure.AddLevel( 2000, 4000, 0 );
			structure.AddLevel( 3000, 6000, 0 );
			structure.AddLevel( 4000, 8000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 6000, 12000, 0 );
			structure.AddLevel( 8000, 16000, 0 );
			structure.AddLevel( 10000, 20000, 0 );
			structure.AddLevel( 12000, 24000, 0 );
			structure.AddLevel( 15000, 30000, 0 );
			structure.AddLevel( 20000, 40000, 0 );
			structure.AddLevel( 25000, 50000, 0 );

			m_pokerSiteManager.AddTournamentStructure( structure );

			// Double or Nothing structure
			structure = new TournamentStructure();

			structure.SiteID = SITE_ID;
			structure.PlayerCount = 10;
			structure.ChipCount = 1500;
			structure.ID = DON_STRUCTURE_ID;
			structure.Payouts = new double[]{ 0.2, 0.2, 0.2, 0.2, 0.2 };

			structure.AddLevel( 10, 20, 0 );
			structure.AddLevel( 20, 40, 0 );
			structure.AddLevel( 30, 60, 0 );
			structure.AddLevel( 50, 100, 0 );
			structure.AddLevel( 100, 200, 0 );
			structure.AddLevel( 150, 300, 0 );
			structure.AddLevel( 200, 400, 0 );
			structure.AddLevel( 300, 600, 0 );
			structure.AddLevel( 400, 800, 0 );
			structure.AddLevel( 500, 1000, 0 );
			structure.AddLevel( 750, 1500, 0 );
			structure.AddLevel( 1000, 2000, 0 );
			structure.AddLevel( 1500, 3000, 0 );
			structure.AddLevel( 2000, 4000, 0 );
			structure.AddLevel( 3000, 6000, 0 );
			structure.AddLevel( 4000, 8000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 5000, 10000, 0 );
			structure.AddLevel( 6000, 12000, 0 );
			structure.AddLevel( 8000, 16000, 0 );
			structure.AddLevel( 10000, 20000, 0 );
			structure.AddLevel( 12000, 24000, 0 );
			structure.AddLevel( 15000, 30000, 0 );
			structure.AddLevel( 20000, 40000, 0 );
			structure.AddLevel( 25000, 50000, 0 );

			m_pokerSiteManager.AddTournamentStructure( structure );

			// 6-Max Don structure
			structure = new TournamentStructure();

			structure.SiteID = SITE_ID;
			structure.PlayerCount = 6;
			structure.ChipCount = 1500;
			structure.ID = SIX_MAX_DON_STRUCTURE_ID;
			structure.Payouts = new double[]{ 0.33, 0.33, 0.33 };
			
			structure.AddLevel( 10, 20, 0 );
			structure.AddLevel( 15, 30, 0 );
			structure.AddLevel( 20, 40, 0 );
			structure.AddLevel( 30, 60, 0 );
			structure.AddLevel( 50, 100, 0 );
			structure.AddLevel( 75, 150, 0 );
			// From this level on the third AddLevel value is non-zero.
			structure.AddLevel( 100, 200, 25 );
			structure.AddLevel( 150, 300, 25 );
			structure.AddLevel( 200, 400, 50 );
			structure.AddLevel( 300, 600, 100 );
			structure.AddLevel( 400, 800, 100 );
			structure.AddLevel( 500, 1000, 100 );
			structure.AddLevel( 600, 1200, 120 );
			structure.AddLevel( 800, 1600, 160 );
			structure.AddLevel( 1000, 2000, 200 );
			structure.AddLevel( 1250, 2500, 250 );
			structure.AddLevel( 1500, 3000, 300 );
			structure.AddLevel( 2000, 4000, 400 );
			structure.AddLevel( 2500, 5000, 500 );
			structure.AddLevel( 3000, 6000, 600 );

			m_pokerSiteManager.AddTournamentStructure( structure );

			// 6-Max Super Turbo Don structure
			structure = new TournamentStructure();

			structure.SiteID = SITE_ID;
			structure.PlayerCount = 6;
			structure.ChipCount = 1500;
			structure.ID = SIX_MAX_SUPER_TURBO_DON_STRUCTURE_ID;
			structure.Payouts = new double[]{ 0.333, 0.333, 0.333 };
			
			structure.AddLevel( 10, 20, 0 );
			structure.AddLevel( 20, 40, 0 );
			structure.AddLevel( 30, 60, 0 );
			structure.AddLevel( 50, 100, 0 );
			structure.AddLevel( 75, 150, 0 );
			structure.AddLevel( 100, 200, 0 );
			structure.AddLevel( 150, 300, 0 );
			structure.AddLevel( 200, 400, 0 );
			structure.AddLevel( 300, 600, 0 );
			structure.AddLevel( 400, 800, 0 );
			structure.AddLevel( 500, 1000, 0 );

			m_pokerSiteManager.AddTournamentStructure( structure );
		}
		
		/// <summary>
		/// Loads the text into m_doc unless it matches the cached copy; returns whether a document
		/// is now available.
		/// </summary>
		private bool LoadFile( string text )
		{
			// The document is reparsed only when nothing is cached or the text differs from the
			// last load.
			if ( null == m_doc || _textLength != text.Length || ! string.Equals( m_lastText, text ) )
			{
				try
				{
					m_lastText = text;
					// A bare "&NZ" would be read as an unterminated entity reference and make the
					// XML load fail, so the ampersand is removed before loading.
					text = text.Replace( "&NZ", "NZ" );
					
					using ( StringReader strReader = new StringReader( text ) )
					{
						m_doc = new XmlDocument();
						// With no resolver, the document does not fetch external DTDs or entities
						// while loading.
						m_doc.XmlResolver = null;
						m_doc.Load( strReader );
					}
					
					// The stored length is taken after the replacement, while the check above
					// compares it with the caller's unmodified text.
					_textLength = text.Length;
				}
				catch ( Exception e )
				{
					log.Warn( e.Message );
					// Clearing the cache on failure makes every public method report no data, and
					// the next call tries to load again.
					m_doc = null;
					_textLength = 0;
				}
			}

			return ( null != m_doc );
		}
	
		/// <summary>
		/// Shared by all instances; the catch blocks log only the exception message, not its stack
		/// trace.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger( typeof( TitanPokerParser ) );

	}


}
