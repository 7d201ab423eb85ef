/*
 * Turns a poker site's hand-history text, made of a header line followed by sibling game XML
 * elements, into Game objects and per-tournament descriptions for the IParser contract. Each
 * public entry point first calls LoadFile, which wraps the text in one root element through a temp
 * file and caches the parsed XmlDocument, so repeated calls with the same text reuse one parse.
 * ParseGameElement builds each Game from the players list, then the BLINDS round, then the PREFLOP
 * round, whose events are replayed in sequence-number order. The constructor registers three
 * tournament structures with the site manager, and every parsed game is tagged with the full-table
 * one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using log4net;

namespace SitNGoWizard
{
	/// <summary>
	/// Holds one preflop event until all events are collected and can be replayed in sequence
	/// order; PlayerID is the ID of the player found by the event's seat, Type is the raw event
	/// type string, and Amount is the truncated chip amount, zero when the event has none.
	/// </summary>
	struct CarbonTempPlayerAction
	{
		public string PlayerID;
		public string Type;
		public int Amount;

		public CarbonTempPlayerAction(string playerID, string type, int amount)
		{
			PlayerID = playerID;
			Type = type;
			Amount = amount;
		}
	}

	class CarbonPokerParser : IParser
	{
		const string CARBON_ROOT_ELEMENT = "CarbonRoot";
		const string SITE_ID = "Carbon";
		const string FULL_TABLE_STRUCTURE_ID = "NLHE Full Table";
		const string SIX_MAX_STRUCTURE_ID = "NLHE (6-max)";
		const string HEADS_UP_STRUCTURE_ID = "NLHE (Heads Up)";

		private static readonly ILog log = LogManager.GetLogger(typeof(CarbonPokerParser));

		IPokerSiteManager m_pokerSiteManager;
		Options m_options;
		/// <summary>
		/// m_doc stays null until LoadFile succeeds; _textLength and m_text record the text it was
		/// built from and are cleared together with it on failure.
		/// </summary>
		XmlDocument m_doc;
		int _textLength;
		string m_text;

		#region Constructors
		public CarbonPokerParser(IPokerSiteManager pokerSiteManager, Options options)
		{
			m_pokerSiteManager = pokerSiteManager;
			m_options = options;
			m_doc = null;
			_textLength = 0;

			// Registering here means the site manager already holds all three structure IDs before
			// any game refers to one.
			AddTournamentStructure();
		}
		#endregion

		#region IParser interface implementation
		override public Options Options { get { return m_options; } }
		override public string FileExtension { get { return "xml"; } }

		/// <summary>
		/// Text is accepted only when LoadFile succeeds, which already requires the header line,
		/// and the root is the wrapper element that LoadFile writes.
		/// </summary>
		override public bool CanParse(Options options, string text)
		{
			if (!LoadFile(text))
				return false;
			try
			{
				XmlElement root = m_doc.DocumentElement;
				if (CARBON_ROOT_ELEMENT != root.Name)
					return false;
			}
			catch (Exception e)
			{
				log.Error(e.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Maps each tournament ID to a description built from the first game element carrying that
		/// ID; later games of the same tournament are skipped. The try wraps the whole loop, so an
		/// exception stops the scan but descriptions gathered before it are still returned.
		/// </summary>
		override public Hashtable ParseDescriptions(string text)
		{
			Hashtable result = new Hashtable();
			if (!LoadFile(text))
				return result;
			try
			{
				XmlElement root = m_doc.DocumentElement;
				IEnumerator i = root.GetEnumerator();
				while(i.MoveNext())
				{
					XmlElement game = (XmlElement)i.Current;
					if (game.Name == "game")
					{
						string tournamentID = ParseTournamentID(game);
						if (!result.ContainsKey(tournamentID))
						{
							string description = ParseDescription(game, tournamentID);
							if (string.Empty != description)
								result[tournamentID] = description;
						}
					}
				}
			}
			catch (Exception e)
			{
				log.Error(e.Message);
			}
			return result;
		}

		/// <summary>
		/// Here the try sits inside the loop, so a malformed game element is logged and skipped
		/// while later ones are still parsed. The tournamentID argument does not filter the result:
		/// each game element in the text yields a Game.
		/// </summary>
		public override ArrayList ParseGames(string tournamentID, Options options, string text)
		{
			ArrayList result = new ArrayList();
			if (!LoadFile(text))
				return result;
			XmlElement root = m_doc.DocumentElement;
			IEnumerator i = root.GetEnumerator();
			while(i.MoveNext())
			{
				try
				{
					XmlElement elemGame = (XmlElement)i.Current;
					if (elemGame.Name == "game")
					{
						Game game = ParseGameElement(elemGame, options);
						if (null != game)
							result.Add(game);
					}
				}
				catch (Exception e)
				{
					log.Error(e.Message);
				}
			}
			return result;
		}
		#endregion

		#region parsing
		/// <summary>
		/// Children are handled in document order, and the rounds look players up by seat among
		/// those added from the players element, so that element needs to come before the BLINDS
		/// and PREFLOP rounds. Round ids other than these two are ignored.
		/// </summary>
		Game ParseGameElement(XmlElement elemGame, Options options)
		{
			Game game = new Game(m_pokerSiteManager, options);
			game.SiteID = SITE_ID;
			game.TournamentID = ParseTournamentID(elemGame);
			game.Name = ParseGameID(elemGame);
			game.TournamentStructureID = FULL_TABLE_STRUCTURE_ID;

			IEnumerator children = elemGame.GetEnumerator();
			while(children.MoveNext())
			{
				// Every child is cast to XmlElement, so the game element is expected to contain
				// only element children.
				XmlElement child = (XmlElement)children.Current;
				switch(child.Name)
				{
					case "players":
						ParsePlayersElement(ref game, child);
						break;
					case "round":
						string id = child.GetAttribute("id");
						switch(id)
						{
							case "BLINDS":
								ParseBlindRoundElement(ref game, child);
								break;
							case "PREFLOP":
								ParsePreflopRoundElement(ref game, child);
								break;
						}
						break;
				}
			}
			return game;
		}

		void ParsePlayersElement(ref Game game, XmlElement elemPlayers)
		{
			IEnumerator e = elemPlayers.GetEnumerator();
			while(e.MoveNext())
			{
				XmlElement elemPlayer = (XmlElement)e.Current;
				switch (elemPlayer.Name)
				{
					case "player":
						int seat = int.Parse(elemPlayer.GetAttribute("seat"));
						string nickname = elemPlayer.GetAttribute("nickname");
						// The first character of the balance is dropped before parsing, so a
						// one-character prefix followed by 1500.5 parses under NumberStyles.Any
						// and is truncated to 1500.
						int balance = (int)double.Parse(elemPlayer.GetAttribute("balance").Substring(1), System.Globalization.NumberStyles.Any);
						Player player = new Player(game, nickname, seat, balance);
						game.Players.Add(player);
						break;
				}
			}

		}

		/// <summary>
		/// SMALL_BLIND and BIG_BLIND set both the amount and the poster's player ID by seat, ANTE
		/// sets only the amount, and other event types are ignored; amounts are truncated toward
		/// zero, so 12.9 becomes 12.
		/// </summary>
		void ParseBlindRoundElement(ref Game game, XmlElement elemRound)
		{
			IEnumerator e2 = elemRound.GetEnumerator();
			while(e2.MoveNext())
			{
				XmlElement elemEvent = (XmlElement)e2.Current;
				Player player = null;

				switch (elemEvent.Name)
				{
					case "event":
						string type = elemEvent.GetAttribute("type");
						switch(type)
						{
							case "SMALL_BLIND":
								player = game.FindPlayerBySeat(int.Parse(elemEvent.GetAttribute("player")));
								game.SmallBlind = (int)double.Parse(elemEvent.GetAttribute("amount"), System.Globalization.NumberStyles.Any);
								game.SmallBlindPlayerID = player.ID;
								break;
							case "BIG_BLIND":
								player = game.FindPlayerBySeat(int.Parse(elemEvent.GetAttribute("player")));
								game.BigBlind = (int)double.Parse(elemEvent.GetAttribute("amount"), System.Globalization.NumberStyles.Any);
								game.BigBlindPlayerID = player.ID;
								break;
							case "ANTE":
								game.Ante = (int)double.Parse(elemEvent.GetAttribute("amount"), System.Globalization.NumberStyles.Any);
								break;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Events are keyed by their sequence attribute instead of document position, then replayed
		/// from 0 up to maxSequence. Gaps in the numbering are skipped, and a repeated sequence
		/// number keeps only the last event read for it.
		/// </summary>
		void ParsePreflopRoundElement(ref Game game, XmlElement elemRound)
		{
			Dictionary<int, CarbonTempPlayerAction> oderedActions = new Dictionary<int, CarbonTempPlayerAction>();

			IEnumerator e2 = elemRound.GetEnumerator();
			int maxSequence = -1;
			while(e2.MoveNext())
			{
				XmlElement child2 = (XmlElement)e2.Current;
				switch (child2.Name)
				{
					case "event":
						string type = child2.GetAttribute("type");
						// Chat events are skipped before the sequence and player attributes are
						// read, so they need not carry them.
						if ("CHAT" == type) continue;
						int sequence = int.Parse(child2.GetAttribute("sequence"), System.Globalization.NumberStyles.Any);
						int seat = int.Parse(child2.GetAttribute("player"));
						Player player = game.FindPlayerBySeat(seat);
						int amount = child2.HasAttribute("amount")
							? (int)double.Parse(child2.GetAttribute("amount"), System.Globalization.NumberStyles.Any)
							: 0;
						oderedActions[sequence] = new CarbonTempPlayerAction(player.ID, type, amount);
						if (maxSequence < sequence)
							maxSequence = sequence;
						break;
					case "cards":
						// Only HOLE cards set the hero: that seat's player becomes game.Hero, and
						// splitting on commas turns a value such as Ah,Kd into a two-element
						// array.
						if ("HOLE" == child2.GetAttribute("type"))
						{
							int heroSeat = int.Parse(child2.GetAttribute("player"));
							game.Hero = game.FindPlayerBySeat(heroSeat);
							string cards = child2.GetAttribute("cards");
							game.HeroHoleCards = cards.Split(new char[] { ',' });
						}
						break;
				}
			}
			// If no non-chat event was collected, FirstToActPlayerID is set to the empty string.
			string firstToActPlayerID = string.Empty;
			for (int i = 0; i <= maxSequence; i++)
			{
				if (oderedActions.ContainsKey(i))
				{
					CarbonTempPlayerAction action = oderedActions[i];
					// The player of the lowest sequence number present becomes first to act.
					if (string.Empty == firstToActPlayerID)
						firstToActPlayerID = action.PlayerID;
					Player player = game.FindPlayerByID(action.PlayerID);
					// A player's action is filled only while its type is still None, so a later
					// call or raise by a player who already has a mapped action is ignored.
					if (Action.ActionType.None == player.Action.Type)
					{
						// BET and RAISE both become RaiseTo with the event amount, ALL_IN becomes
						// Push, and FOLD forces the amount to zero; any other type leaves the
						// action at None, so that player's next event can still be applied.
						switch (action.Type)
						{
							case "FOLD":
								player.Action.Type = Action.ActionType.Fold;
								player.Action.Amount = 0;
								break;
							case "CALL":
								player.Action.Type = Action.ActionType.Call;
								player.Action.Amount = action.Amount;
								break;
							case "BET":
								player.Action.Type = Action.ActionType.RaiseTo;
								player.Action.Amount = action.Amount;
								break;
							case "RAISE":
								player.Action.Type = Action.ActionType.RaiseTo;
								string dummy = player.Action.TypeString;
								player.Action.Amount = action.Amount;
								dummy = player.Action.TypeString;
								break;
							case "ALL_IN":
								player.Action.Type = Action.ActionType.Push;
								player.Action.Amount = action.Amount;
								break;
						}
						// This break leaves the for loop once the hero's event is applied: with
						// sequences 0 to 5 and the hero acting at 3, events 4 and 5 are never
						// applied to any player.
						if (player.ID == game.Hero.ID)
							break;
					}
				}
			}
			game.FirstToActPlayerID = firstToActPlayerID;
		}

		void ParsePreflopEventElement(ref Game game, XmlElement elemEvent)
		{
			string type = elemEvent.GetAttribute("type");
			if ("CHAT" == type)
				return;
			int seat = int.Parse(elemEvent.GetAttribute("player"));
			Player player = game.FindPlayerBySeat(seat);
			double amount = elemEvent.HasAttribute("amount")
				? double.Parse(elemEvent.GetAttribute("amount"), System.Globalization.NumberStyles.Any)
				: 0;

			switch (type)
			{
				case "FOLD":
					player.Action.Type = Action.ActionType.Fold;
					break;
				case "CALL":
					player.Action.Type = Action.ActionType.Call;
					break;
			}
		}

		/// <summary>
		/// The id attribute holds two parts joined by a hyphen; the part before the first hyphen is
		/// the tournament ID, so 12345-7 gives 12345. With no hyphen, IndexOf returns -1 and
		/// Substring throws.
		/// </summary>
		string ParseTournamentID(XmlElement elemGame)
		{
			string s = elemGame.GetAttribute("id");
			int index = s.IndexOf('-');
			return s.Substring(0, index);
		}

		/// <summary>
		/// Takes the part after the first hyphen and left-pads it with zeros to at least three
		/// characters: 12345-7 gives 007 and 12345-1234 stays 1234. With no hyphen, index+1 is 0
		/// and the whole id is padded.
		/// </summary>
		string ParseGameID(XmlElement elemGame)
		{
			string s = elemGame.GetAttribute("id");
			int index = s.IndexOf('-');
			string id = s.Substring(index+1);
			while (3 > id.Length)
				id = "0" + id;
			return id;
		}

		string ParseDescription(XmlElement elemGame, string tournamentID)
		{
			string description;
			// DateTime.ToString with no format uses the current culture, so the description text
			// varies with the machine's locale.
			DateTime dt = ParseDateTime(elemGame.GetAttribute("starttime"));
			string temp = dt.ToString();
			description = string.Format("{0} {1} {2}", SITE_ID, tournamentID, temp);
			return description;
		}

		/// <summary>
		/// Expects at least fourteen digits: four for the year, then two each for month, day, hour,
		/// minute and second. Shorter text throws from Substring, and out-of-range fields throw
		/// from the DateTime constructor.
		/// </summary>
		DateTime ParseDateTime(string text)
		{
			int y = int.Parse(text.Substring(0, 4));
			int m = int.Parse(text.Substring(4, 2));
			int d = int.Parse(text.Substring(6, 2));
			int h = int.Parse(text.Substring(8, 2));
			int minute = int.Parse(text.Substring(10, 2));
			int sec = int.Parse(text.Substring(12, 2));
			System.DateTime dt = new System.DateTime(y, m, d, h, minute, sec);
			return dt;
		}
		#endregion

		#region helper
		/// <summary>
		/// All three structures start at 1500 chips with nine blind levels, and an ante of 25
		/// appears only at the last level of 250/500. Payout fractions sum to 1, so a full table of
		/// 10 pays 0.5, 0.3 and 0.2 of the prize to three places.
		/// </summary>
		void AddTournamentStructure()
		{
			TournamentStructure structFullTable = new TournamentStructure();
			structFullTable.SiteID = SITE_ID;
			structFullTable.PlayerCount = 10;
			structFullTable.ChipCount = 1500;
			structFullTable.ID = FULL_TABLE_STRUCTURE_ID;

			structFullTable.Payouts = new double[3];
			structFullTable.Payouts[0] = 0.5;
			structFullTable.Payouts[1] = 0.3;
			structFullTable.Payouts[2] = 0.2;

			structFullTable.AddLevel(10, 20, 0);
			structFullTable.AddLevel(15, 30, 0);
			structFullTable.AddLevel(25, 50, 0);
			structFullTable.AddLevel(50, 100, 0);
			structFullTable.AddLevel(75, 150, 0);
			structFullTable.AddLevel(100, 200, 0);
			structFullTable.AddLevel(150, 300, 0);
			structFullTable.AddLevel(200, 400, 0);
			structFullTable.AddLevel(250, 500, 25);

			m_pokerSiteManager.AddTournamentStructure(structFullTable);


			TournamentStructure structSixMax = new TournamentStructure();
			structSixMax.SiteID = SITE_ID;
			structSixMax.PlayerCount = 6;
			structSixMax.ChipCount = 1500;
			structSixMax.ID = SIX_MAX_STRUCTURE_ID;

			structSixMax.Payouts = new double[2];
			structSixMax.Payouts[0] = 0.7;
			structSixMax.Payouts[1] = 0.3;

			structSixMax.AddLevel(10, 20, 0);
			structSixMax.AddLevel(15, 30, 0);
			structSixMax.AddLevel(25, 50, 0);
			structSixMax.AddLevel(50, 100, 0);
			structSixMax.AddLevel(75, 150, 0);
			structSixMax.AddLevel(100, 200, 0);
			structSixMax.AddLevel(150, 300, 0);
			structSixMax.AddLevel(200, 400, 0);
			structSixMax.AddLevel(250, 500, 25);

			m_pokerSiteManager.AddTournamentStructure(structSixMax);


			TournamentStructure structHeadsUp = new TournamentStructure();
			structHeadsUp.PlayerCount = 2;
			structHeadsUp.SiteID = SITE_ID;
			structHeadsUp.ChipCount = 1500;
			structHeadsUp.ID = HEADS_UP_STRUCTURE_ID;

			structHeadsUp.Payouts = new double[1];
			structHeadsUp.Payouts[0] = 1.0;

			// Heads-up opens at 10/15, unlike the 10/20 first level of the other two structures.
			structHeadsUp.AddLevel(10, 15, 0);
			structHeadsUp.AddLevel(15, 30, 0);
			structHeadsUp.AddLevel(25, 50, 0);
			structHeadsUp.AddLevel(50, 100, 0);
			structHeadsUp.AddLevel(75, 150, 0);
			structHeadsUp.AddLevel(100, 200, 0);
			structHeadsUp.AddLevel(150, 300, 0);
			structHeadsUp.AddLevel(200, 400, 0);
			structHeadsUp.AddLevel(250, 500, 25);

			m_pokerSiteManager.AddTournamentStructure(structHeadsUp);
		}


		/// <summary>
		/// Parses the text into m_doc, or reuses the previous document when the text equals the
		/// last text parsed. The first line must be the site's tournament header; it
		/// is dropped, and the remaining lines are wrapped in a CarbonRoot element, because the
		/// file holds several sibling game elements and XML allows only one root. Any failure
		/// leaves m_doc null and the length zero, so the next call parses again. Returns whether a
		/// document is loaded.
		/// </summary>
		bool LoadFile(string text)
		{
			// The cached document is reused only when the text is identical to the last one
			// parsed.
			if (null == m_doc || _textLength != text.Length || m_text != text)
			{
				try
				{
					using (StringReader stringReader = new StringReader(text))
					{
						// Empty text makes ReadLine return null, and the StartsWith call then
						// throws inside the try, which is handled as a failed load.
						string s = stringReader.ReadLine();
						if (!s.StartsWith("<description type=\"Holdem Tournament\" stakes=\"No Limit\"/>"))
							return false;

						// The wrapped text is written to a temp file and read back through the
						// site manager's OpenFile; closing the writer first flushes the whole file
						// before it is read.
						using (StreamWriter writer = new StreamWriter(TempFileName))
						{
							writer.WriteLine("<CarbonRoot>");
							while ((s = stringReader.ReadLine()) != null)
							{
								writer.WriteLine(s);
							}
							writer.WriteLine("</CarbonRoot>");
						}
					}

					using (StreamReader reader = m_pokerSiteManager.OpenFile(TempFileName))
					{
						// m_doc is assigned before Load, so if Load throws, the catch block resets
						// it to null.
						m_doc = new XmlDocument();
						m_doc.Load(reader);
					}
					// The cache key is recorded only after a successful load.
					_textLength = text.Length;
					m_text = text;
				}
				catch (Exception e)
				{
					// Failure is logged as a warning, and all three cache fields are cleared
					// together so the next call parses again.
					log.Warn(e.Message);
					m_doc = null;
					_textLength = 0;
					m_text = null;
				}
			}
			return (null != m_doc);
		}
		#endregion

		#region private members
		/// <summary>
		/// LoadFile reads this property once to write and once to read, so both reads need to
		/// resolve to the same path.
		/// </summary>
		static private string TempFileName
		{
			get { return Util.GetTempXmlFile("CarbonPokerTemp"); }
		}
		#endregion
	}
}
