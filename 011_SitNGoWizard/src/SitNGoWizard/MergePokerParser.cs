/*
 * Reads a poker site's XML hand-history text, which holds a run of hand elements without a single
 * root, and turns it into Game objects with players, blinds and preflop actions. LoadFile wraps
 * the text in a MergeRoot element, writes it to a temp file, loads it into a cached XmlDocument
 * and is called first by CanParse, ParseDescriptions and ParseGames; repeated calls with the same
 * text reuse that document. ParseGames walks the top-level elements in document order. A
 * description element sets the shared version field, and each game element goes through
 * ParseGameElement, which hands the players element and the BLINDS and PREFLOP rounds to their own
 * parsers. The constructor also registers a fixed set of tournament structures with the site
 * manager.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using log4net;

namespace SitNGoWizard
{
    /// <summary>
    /// This parser parses Merge poker hand histories.
    /// </summary>
    class MergePokerParser : IParser
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pokerSiteManager">The poker site manager that will call this parser.</param>
        /// <param name="options">Options for the parser to use when parsing this poker site.</param>
        public MergePokerParser(IPokerSiteManager pokerSiteManager, Options options)
        {
            // The document cache starts empty, so the first LoadFile call always parses its text.
            m_pokerSiteManager = pokerSiteManager;
            m_options = options;
            m_doc = null;
            _textLength = 0;
            version = 0;

            // Structures are registered once per parser instance through the manager passed in, so
            // that manager has to be non-null at this point.
            AddTournamentStructure();
        }

        /// <summary>
        /// Returns the options passed to the constructor.
        /// </summary>
        public override Options Options
        {
            get
            {
                return m_options;
            }
        }

        /// <summary>
        /// File extension that can be parsed by this class.
        /// </summary>
        public override string FileExtension
        {
            get
            {
                return "xml";
            }
        }

        /// <summary>
        /// Whether this parser understands the text containing game information.
        /// </summary>
        /// <param name="options">Options containing player name.</param>
        /// <param name="text">Text containing game information.</param>
        /// <returns>true if we can understand this text; otherwise false.</returns>
        public override bool CanParse(Options options, string text)
        {
            // LoadFile both checks the text and caches the document, so a later ParseDescriptions
            // or ParseGames call on the same text reuses it instead of parsing again.
            if (false == LoadFile(text))
                return false;

            try
            {
                XmlElement rootCarbonElement = m_doc.DocumentElement;
                // LoadFile always writes a MergeRoot element around the text, so this check passes
                // whenever the wrapped text loads as XML.
                if (CARBON_ROOT_ELEMENT != rootCarbonElement.Name)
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
        /// Parses the descriptions of each game in the text.
        /// </summary>
        /// <param name="text">Text file containing game information.</param>
        /// <returns>A hashtable containing one element per tournament.  Hashtable objects are of the
        /// type(key = tournamentID, value = description).</returns>
        public override Hashtable ParseDescriptions(string text)
        {
            Hashtable descriptionsHash = new Hashtable();

            if (false == LoadFile(text))
                return descriptionsHash;

            try
            {
                XmlElement rootCarbonElement = m_doc.DocumentElement;

                // The try surrounds the whole loop. A child that is not an element (a comment
                // fails the XmlElement cast), or a game whose id or starttime cannot be parsed,
                // ends the scan, and only the descriptions found before it are returned.
                IEnumerator ienum = rootCarbonElement.GetEnumerator();
                while (ienum.MoveNext())
                {
                    XmlElement elemGame = (XmlElement)ienum.Current;
                    if (elemGame.Name == "game")
                    {
                        string tournamentID = ParseTournamentID(elemGame);
                        // Only the first game element of each tournament supplies the description,
                        // so its start time stands for the whole tournament; a game id of
                        // "1246329-2" is grouped under the key "1246329".
                        if (!descriptionsHash.ContainsKey(tournamentID))
                        {
                            string description = ParseDescription(elemGame, tournamentID);
                            if (string.Empty != description)
                                descriptionsHash[tournamentID] = description;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
            }

            return descriptionsHash;
        }

        /// <summary>
        /// Parses the games of a tournament from the file.
        /// </summary>
        /// <param name="tournamentID">The ID of the tournament that contains the games.</param>
        /// <param name="options">Options containing player name.</param>
        /// <param name="text">Text of the file containing the game.</param>
        /// <returns>An arraylist of games.</returns>
        public override ArrayList ParseGames(string tournamentID, Options options, string text)
        {
            ArrayList games = new ArrayList();
            if (false == LoadFile(text))
                return games;

            // Unlike in ParseDescriptions, the try sits inside the loop, so a bad child only skips
            // that element and the remaining games are still parsed.
            XmlElement rootCarbonElement = m_doc.DocumentElement;
            IEnumerator ienum = rootCarbonElement.GetEnumerator();
            while (ienum.MoveNext())
            {
                try
                {
                    XmlElement elemGameInstance = (XmlElement)ienum.Current;
                    if (elemGameInstance.Name == "description")
                    {
                        // The blind parser reads version, so the description element has to come
                        // before the game elements in the file to affect them; if TryParse fails,
                        // version is set to 0.
                        if (elemGameInstance.HasAttribute("version"))
                            int.TryParse(elemGameInstance.GetAttribute("version"), out version);
                    }
                    else if (elemGameInstance.Name == "game")
                    {
                        // A game element that throws part way, for example on a bad seat, balance
                        // or id, is logged and left out of the list.
                        Game game = ParseGameElement(elemGameInstance, options);
                        if (null != game)
                            games.Add(game);
                    }
                }
                catch (Exception e)
                {
                    log.Error(e.Message);
                }
            }

            return games;
        }

        /// <summary>
        /// Builds one Game from a game element. Children are handled in document order, so the
        /// players element has to come before the rounds, because the round parsers look players up
        /// by seat among those already added.
        /// </summary>
        Game ParseGameElement(XmlElement elemGame, Options options)
        {
            Game game = new Game(m_pokerSiteManager, options);
            game.SiteID = SITE_ID;
            game.TournamentID = ParseTournamentID(elemGame);
            game.Name = ParseGameID(elemGame);

            // this is a multi-table tournament so there is no way to know what the tournament structure was. 
            // so, just assume it's full table. 
            game.TournamentStructureID = FULL_TABLE_STRUCTURE_ID;

            // this isn't set anywhere in the file format
            // so, just assume it's irrelevant, which seems to be true
            game.ButtonSeat = -1;

            // Children other than players and the BLINDS and PREFLOP rounds, including later
            // betting rounds, are ignored.
            IEnumerator ienum = elemGame.GetEnumerator();
            while (ienum.MoveNext())
            {
                XmlElement elemGameOperation = (XmlElement)ienum.Current;
                switch (elemGameOperation.Name)
                {
                    case "players": { ParsePlayersElement(ref game, elemGameOperation); break; }
                    case "round":
                    {
                        string roundName = elemGameOperation.GetAttribute("id");
                        switch (roundName)
                        {
                            case "BLINDS": { ParseBlindRoundElement(ref game, elemGameOperation); break; }
                            case "PREFLOP": { ParsePreflopRoundElement(ref game, elemGameOperation); break; }
                        }
                        break;
                    }
                }
            }

            return game;
        }

        void ParsePlayersElement(ref Game game, XmlElement elemPlayers)
        {
            IEnumerator ienum = elemPlayers.GetEnumerator();
            while (ienum.MoveNext())
            {
                XmlElement elemEvent = (XmlElement)ienum.Current;
                switch (elemEvent.Name)
                {
                    case "player":
                    {
                        // Seat and balance are required: a missing or non-numeric attribute makes
                        // Parse throw, and ParseGames then drops the whole game.
                        int playerSeat = int.Parse(elemEvent.GetAttribute("seat"));
                        string nickname = elemEvent.GetAttribute("nickname");
                        // The first character of balance is skipped. The rest is parsed with
                        // NumberStyles.Any under the current culture and then truncated toward
                        // zero, so a remainder of "1480.75" gives a stack of 1480.
                        int argStack = (int)double.Parse(elemEvent.GetAttribute("balance").Substring(1),
                                                                                       System.Globalization.NumberStyles.Any);

                        Player player = new Player(game,
                                                   nickname,
                                                   playerSeat,
                                                   argStack);

                        game.Players.Add(player);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Records the blind and ante sizes and who posted them, looking each poster up by the seat
        /// in the player attribute.
        /// </summary>
        void ParseBlindRoundElement(ref Game game, XmlElement elemRound)
        {
            IEnumerator ienum = elemRound.GetEnumerator();
            while (ienum.MoveNext())
            {
                XmlElement elemEvent = (XmlElement)ienum.Current;
                Player player = null;
                switch (elemEvent.Name)
                {
                    case "event":
                    {
                        string eventType = elemEvent.GetAttribute("type");
                        switch (eventType)
                        {
                            case "SMALL_BLIND":
                            {
                                player = game.FindPlayerBySeat(int.Parse(elemEvent.GetAttribute("player")));
                                game.SmallBlind = (int)double.Parse(elemEvent.GetAttribute("amount"),
                                                                        System.Globalization.NumberStyles.Any);
                                game.SmallBlindPlayerID = player.ID;
                                // For files whose version is below 1, including those with no
                                // version attribute because LoadFile resets it to 0, the posted
                                // amount is added back to the player's stack. For example, a
                                // balance of 1480 with a big blind of 20 becomes 1500.
                                if (1 > version)
                                    player.Stack += game.SmallBlind;
                                break;
                            }
                            case "BIG_BLIND":
                            {
                                player = game.FindPlayerBySeat(int.Parse(elemEvent.GetAttribute("player")));
                                game.BigBlind = (int)double.Parse(elemEvent.GetAttribute("amount"),
                                                                      System.Globalization.NumberStyles.Any);
                                game.BigBlindPlayerID = player.ID;
                                if (1 > version)
                                    player.Stack += game.BigBlind;
                                break;
                            }
                            // Each ANTE event overwrites game.Ante with its amount, so the last
                            // one wins. Under the same version rule, the amount is added back to
                            // that poster's stack.
                            case "ANTE":
                                player = game.FindPlayerBySeat(int.Parse(elemEvent.GetAttribute("player")));
                                game.Ante = (int)double.Parse(elemEvent.GetAttribute("amount"),
                                                                  System.Globalization.NumberStyles.Any);
                                if (1 > version)
                                    player.Stack += game.Ante;
                                break;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects preflop events by their sequence number first and applies them only afterwards,
        /// so the result follows the sequence attribute rather than the order of the elements.
        /// </summary>
        void ParsePreflopRoundElement(ref Game game, XmlElement elemRound)
        {
            // Merge hand histories store actions in the order they occurred,
            // so I do as well
            Dictionary<int, MergeTempPlayerAction> actions = new Dictionary<int, MergeTempPlayerAction>();

            IEnumerator ienum = elemRound.GetEnumerator();
            int maxSequence = -1;
            while (ienum.MoveNext())
            {
                XmlElement elemEvent = (XmlElement)ienum.Current;
                switch (elemEvent.Name)
                {
                    case "event":
                    {
                        string eventType = elemEvent.GetAttribute("type");
                        // This continue skips to the next child of the while loop, so chat lines
                        // never take a sequence slot.
                        if ("CHAT" == eventType)
                            continue;

                        // A repeated sequence number replaces the action stored earlier under it.
                        int sequence = int.Parse(elemEvent.GetAttribute("sequence"), System.Globalization.NumberStyles.Any);
                        int playerSeat = int.Parse(elemEvent.GetAttribute("player"));
                        Player player = game.FindPlayerBySeat(playerSeat);
                        int amount = elemEvent.HasAttribute("amount") ?
                                           (int)double.Parse(elemEvent.GetAttribute("amount"),
                                                                System.Globalization.NumberStyles.Any) : 0;
                        actions[sequence] = new MergeTempPlayerAction(player.ID,
                                                                     eventType,
                                                                     amount);
                        if (maxSequence < sequence)
                            maxSequence = sequence;
                        break;
                    }
                    case "cards":
                    {
                        // The HOLE cards element names the hero. Its seat becomes game.Hero, and
                        // its cards attribute is split on commas into the hole cards.
                        if ("HOLE" == elemEvent.GetAttribute("type"))
                        {
                            int playerSeat = int.Parse(elemEvent.GetAttribute("player"));
                            game.Hero = game.FindPlayerBySeat(playerSeat);

                            string[] cards = elemEvent.GetAttribute("cards").Split(',');
                            game.HeroHoleCards = cards;
                        }
                        break;
                    }
                }
            }

            // Sequences are walked from 0 up to the highest one seen, skipping gaps, so negative
            // sequence numbers are never applied. The player of the first action found becomes the
            // first to act.
            string firstToActPlayerID = string.Empty;
            for (int sequence = 0; sequence <= maxSequence; ++sequence)
            {
                if (actions.ContainsKey(sequence))
                {
                    MergeTempPlayerAction tempAction = actions[sequence];
                    if (string.Empty == firstToActPlayerID)
                        firstToActPlayerID = tempAction.PlayerID;
                    Player player = game.FindPlayerByID(tempAction.PlayerID);
                    // Only each player's first action is kept, because a player whose Action.Type
                    // is already set is skipped; a raise after a call, for example, leaves Call
                    // recorded.
                    if (Action.ActionType.None == player.Action.Type)
                    {
                        switch (tempAction.Type)
                        {
                            case "FOLD":
                                player.Action.Type = Action.ActionType.Fold;
                                player.Action.Amount = 0;
                                break;
                            case "CALL":
                                player.Action.Type = Action.ActionType.Call;
                                player.Action.Amount = tempAction.Amount;
                                break;
                            // BET and RAISE both become RaiseTo with the event amount, and ALL_IN
                            // becomes Push; other event types leave the player's action unset.
                            case "BET":
                                player.Action.Type = Action.ActionType.RaiseTo;
                                player.Action.Amount = tempAction.Amount;
                                break;
                            case "RAISE":
                                player.Action.Type = Action.ActionType.RaiseTo;
                                string actionStr = player.Action.TypeString;
                                player.Action.Amount = tempAction.Amount;
                                actionStr = player.Action.TypeString;
                                break;
                            case "ALL_IN":
                                player.Action.Type = Action.ActionType.Push;
                                player.Action.Amount = tempAction.Amount;
                                break;
                        }
                        // This break leaves the for loop, not the switch, so nothing after the
                        // hero's first action is recorded. For example, with 0 a fold, 1 the
                        // hero's call and 2 a raise, the raise at 2 is never applied.
                        if (player.ID == game.Hero.ID)
                            break;
                    }
                }
            }
            // Stays empty when the round had no non-chat events.
            game.FirstToActPlayerID = firstToActPlayerID;
        }

        /// <summary>
        /// Sets Fold or Call on the player found by seat for one event; CHAT and any other type
        /// leave the player unchanged.
        /// </summary>
        void ParsePreflopEventElement(ref Game game, XmlElement elemEvent)
        {
            String eventType = elemEvent.GetAttribute("type");
            if ("CHAT" == eventType)
                return;

            int playerSeat = int.Parse(elemEvent.GetAttribute("player"));
            Player player = game.FindPlayerBySeat(playerSeat);                    
            int amount = elemEvent.HasAttribute("amount") ?
                               (int)double.Parse(elemEvent.GetAttribute("amount"),
                                                     System.Globalization.NumberStyles.Any) : 0;
            switch (eventType)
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
        /// An id with no '-' makes IndexOf return -1, and Substring then throws.
        /// </summary>
        string ParseTournamentID(XmlElement elemGame)
        {
            string id = elemGame.GetAttribute("id");
            int index = id.IndexOf('-');

            // the tournamentID is the prefix
            return id.Substring(0, index);
        }

        /// <summary>
        /// The game name is the part after the first '-', left-padded with zeros to at least three
        /// characters: "1246329-2" gives "002", and "1246329-1234" keeps "1234". With no '-', the
        /// whole id is used.
        /// </summary>
        string ParseGameID(XmlElement elemGame)
        {
            string id = elemGame.GetAttribute("id");
            int index = id.IndexOf('-');

            // the gameID is the suffix
            string postfix = id.Substring(index + 1);

            // pad
            while (3 > postfix.Length)
                postfix = "0" + postfix;
            return postfix;
        }

        /// <summary>
        /// Joins SITE_ID, the tournament ID and the start time, formatted by DateTime.ToString in
        /// the current culture, with single spaces.
        /// </summary>
        string ParseDescription(XmlElement elemGame, string tournamentID)
        {
            // e.g.
            // <game id="1246329-2" starttime="2012/07/01 00:27:09">
            string dateTime = elemGame.GetAttribute("starttime");
            DateTime dt = ParseDateTime(dateTime);
            string text = dt.ToString();

            return String.Format("{0} {1} {2}", SITE_ID, tournamentID, text);
        }

        /// <summary>
        /// Reads fixed character positions. With a '/', "2012/07/01 00:27:09" gives the year from
        /// 0-3, the month from 5-6, the day from 8-9 and the time from 11, 14 and 17. Without one,
        /// a compact form such as "20120701002709" is read from 0, 4, 6, 8, 10 and 12. Shorter text
        /// makes Substring throw.
        /// </summary>
        DateTime ParseDateTime(string text)
        {
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            int day = DateTime.Now.Day;
            int hour = DateTime.Now.Hour;
            int minutes = DateTime.Now.Minute;
            int seconds = DateTime.Now.Second;

            if (text.Contains("/"))
            {
                year = int.Parse(text.Substring(0, 4));
                month = int.Parse(text.Substring(5, 2));
                day = int.Parse(text.Substring(8, 2));
                hour = int.Parse(text.Substring(11, 2));
                minutes = int.Parse(text.Substring(14, 2));
                seconds = int.Parse(text.Substring(17, 2));
            }
            else
            {
                year = int.Parse(text.Substring(0, 4));
                month = int.Parse(text.Substring(4, 2));
                day = int.Parse(text.Substring(6, 2));
                hour = int.Parse(text.Substring(8, 2));
                minutes = int.Parse(text.Substring(10, 2));
                seconds = int.Parse(text.Substring(12, 2));
            }

            // Out-of-range parts, such as month 13, make the DateTime constructor throw.
            return new DateTime(year,
                                month,
                                day,
                                hour,
                                minutes,
                                seconds);
        }

        /// <summary>
        /// Registers the site's tournament structures. Each has a player count, starting chips,
        /// payout fractions and an ordered list of levels given as three values each. Game elements
        /// are only ever assigned FULL_TABLE_STRUCTURE_ID, so the other structures are reached
        /// through the site manager by their IDs.
        /// </summary>
        void AddTournamentStructure()
        {
            TournamentStructure tournamentStructure = new TournamentStructure();
            tournamentStructure.SiteID = SITE_ID;
            tournamentStructure.PlayerCount = 10;
            tournamentStructure.ChipCount = 1500;
            tournamentStructure.ID = FULL_TABLE_STRUCTURE_ID;

            // Three shares that add to exactly 1: 0.5 + 0.3 + 0.2.
            tournamentStructure.Payouts = new double[3];
            tournamentStructure.Payouts[0] = 0.500;
            tournamentStructure.Payouts[1] = 0.300;
            tournamentStructure.Payouts[2] = 0.200;

            tournamentStructure.AddLevel(10, 20, 0);
            tournamentStructure.AddLevel(15, 30, 0);
            tournamentStructure.AddLevel(25, 50, 0);
            tournamentStructure.AddLevel(50, 100, 0);
            tournamentStructure.AddLevel(75, 150, 0);
            tournamentStructure.AddLevel(100, 200, 0);
            tournamentStructure.AddLevel(150, 300, 0);
            tournamentStructure.AddLevel(200, 400, 0);
            tournamentStructure.AddLevel(250, 500, 25);

            m_pokerSiteManager.AddTournamentStructure(tournamentStructure);


            tournamentStructure = new TournamentStructure();
            tournamentStructure.SiteID = SITE_ID;
            tournamentStructure.PlayerCount = 9;
            tournamentStructure.ChipCount = 1500;
            tournamentStructure.ID = NINE_MAX_STRUCTURE_ID;

            tournamentStructure.Payouts = new double[3];
            tournamentStructure.Payouts[0] = 0.500;
            tournamentStructure.Payouts[1] = 0.300;
            tournamentStructure.Payouts[2] = 0.200;

            tournamentStructure.AddLevel(10, 20, 0);
            tournamentStructure.AddLevel(15, 30, 0);
            tournamentStructure.AddLevel(25, 50, 0);
            tournamentStructure.AddLevel(50, 100, 0);
            tournamentStructure.AddLevel(75, 150, 0);
            tournamentStructure.AddLevel(100, 200, 0);
            tournamentStructure.AddLevel(150, 300, 0);
            tournamentStructure.AddLevel(200, 400, 0);
            tournamentStructure.AddLevel(250, 500, 25);

            m_pokerSiteManager.AddTournamentStructure(tournamentStructure);


            tournamentStructure = new TournamentStructure();
            tournamentStructure.SiteID = SITE_ID;
            tournamentStructure.PlayerCount = 6;
            tournamentStructure.ChipCount = 1500;
            tournamentStructure.ID = SIX_MAX_STRUCTURE_ID;

            // Two shares, 0.7 + 0.3 = 1.
            tournamentStructure.Payouts = new double[2];
            tournamentStructure.Payouts[0] = 0.700;
            tournamentStructure.Payouts[1] = 0.300;

            tournamentStructure.AddLevel(10, 20, 0);
            tournamentStructure.AddLevel(15, 30, 0);
            tournamentStructure.AddLevel(25, 50, 0);
            tournamentStructure.AddLevel(50, 100, 0);
            tournamentStructure.AddLevel(75, 150, 0);
            tournamentStructure.AddLevel(100, 200, 0);
            tournamentStructure.AddLevel(150, 300, 0);
            tournamentStructure.AddLevel(200, 400, 0);
            tournamentStructure.AddLevel(250, 500, 25);

            m_pokerSiteManager.AddTournamentStructure(tournamentStructure);

            tournamentStructure = new TournamentStructure();
            tournamentStructure.SiteID = SITE_ID;
            tournamentStructure.PlayerCount = 6;
            tournamentStructure.ChipCount = 1000;
            tournamentStructure.ID = SIX_MAX_SUPER_TURBO_1000_STRUCTURE_ID;

            tournamentStructure.Payouts = new double[2];
            tournamentStructure.Payouts[0] = 0.700;
            tournamentStructure.Payouts[1] = 0.300;

            tournamentStructure.AddLevel(50, 100, 0);
            tournamentStructure.AddLevel(100, 200, 0);
            tournamentStructure.AddLevel(150, 300, 0);
            tournamentStructure.AddLevel(200, 400, 0);
            tournamentStructure.AddLevel(300, 600, 0);
            tournamentStructure.AddLevel(500, 1000, 0);
            tournamentStructure.AddLevel(750, 1500, 0);

            m_pokerSiteManager.AddTournamentStructure(tournamentStructure);

            tournamentStructure = new TournamentStructure();
            tournamentStructure.SiteID = SITE_ID;
            tournamentStructure.PlayerCount = 6;
            tournamentStructure.ChipCount = 300;
            tournamentStructure.ID = SIX_MAX_SUPER_TURBO_300_STRUCTURE_ID;

            tournamentStructure.Payouts = new double[2];
            tournamentStructure.Payouts[0] = 0.650;
            tournamentStructure.Payouts[1] = 0.350;

            tournamentStructure.AddLevel(15, 30, 0);
            tournamentStructure.AddLevel(20, 40, 0);
            tournamentStructure.AddLevel(25, 50, 0);
            tournamentStructure.AddLevel(30, 60, 0);
            tournamentStructure.AddLevel(50, 100, 0);
            tournamentStructure.AddLevel(60, 120, 0);
            tournamentStructure.AddLevel(80, 160, 0);
            tournamentStructure.AddLevel(100, 200, 0);
            tournamentStructure.AddLevel(150, 300, 0);
            tournamentStructure.AddLevel(200, 400, 0);
            tournamentStructure.AddLevel(500, 1000, 0);
            tournamentStructure.AddLevel(750, 1500, 0);

            m_pokerSiteManager.AddTournamentStructure(tournamentStructure);

            tournamentStructure = new TournamentStructure();
            tournamentStructure.SiteID = SITE_ID;
            tournamentStructure.PlayerCount = 6;
            tournamentStructure.ChipCount = 1500;
            tournamentStructure.ID = DON_SIX_MAX_STRUCTURE_ID;

            tournamentStructure.Payouts = new double[3];
            // Three equal shares of 0.333, which add to 0.999 rather than exactly 1.
            tournamentStructure.Payouts[0] = 0.333;
            tournamentStructure.Payouts[1] = 0.333;
            tournamentStructure.Payouts[2] = 0.333;

            tournamentStructure.AddLevel(10, 20, 0);
            tournamentStructure.AddLevel(25, 50, 0);
            tournamentStructure.AddLevel(50, 100, 5);
            tournamentStructure.AddLevel(75, 150, 10);
            tournamentStructure.AddLevel(100, 200, 10);
            tournamentStructure.AddLevel(150, 300, 15);
            tournamentStructure.AddLevel(200, 400, 15);
            tournamentStructure.AddLevel(250, 500, 20);
            tournamentStructure.AddLevel(300, 600, 20);
            tournamentStructure.AddLevel(400, 800, 25);
            tournamentStructure.AddLevel(500, 1000, 25);
            tournamentStructure.AddLevel(750, 1500, 50);
            tournamentStructure.AddLevel(1000, 2000, 50);

            m_pokerSiteManager.AddTournamentStructure(tournamentStructure);

            tournamentStructure = new TournamentStructure();
            // Heads-up has a single payout of 1, the same as the super turbo heads-up structure.
            tournamentStructure.PlayerCount = 2;
            tournamentStructure.SiteID = SITE_ID;
            tournamentStructure.ChipCount = 1500;
            tournamentStructure.ID = HEADS_UP_STRUCTURE_ID;

            tournamentStructure.Payouts = new double[1];
            tournamentStructure.Payouts[0] = 1d;

            tournamentStructure.AddLevel(10, 15, 0);
            tournamentStructure.AddLevel(15, 30, 0);
            tournamentStructure.AddLevel(25, 50, 0);
            tournamentStructure.AddLevel(50, 100, 0);
            tournamentStructure.AddLevel(75, 150, 0);
            tournamentStructure.AddLevel(100, 200, 0);
            tournamentStructure.AddLevel(150, 300, 0);
            tournamentStructure.AddLevel(200, 400, 0);
            tournamentStructure.AddLevel(250, 500, 25);

            m_pokerSiteManager.AddTournamentStructure(tournamentStructure);

            tournamentStructure = new TournamentStructure();
            tournamentStructure.SiteID = SITE_ID;
            tournamentStructure.PlayerCount = 2;
            tournamentStructure.ChipCount = 1000;
            tournamentStructure.ID = HEADS_UP_SUPER_TURBO_STRUCTURE_ID;

            tournamentStructure.Payouts = new double[1];
            tournamentStructure.Payouts[0] = 1d;

            tournamentStructure.AddLevel(25, 50, 0);
            tournamentStructure.AddLevel(50, 100, 0);
            tournamentStructure.AddLevel(75, 170, 0);
            tournamentStructure.AddLevel(100, 200, 0);
            tournamentStructure.AddLevel(150, 300, 0);
            tournamentStructure.AddLevel(200, 400, 0);
            tournamentStructure.AddLevel(500, 1000, 0);
            tournamentStructure.AddLevel(750, 1500, 0);

            m_pokerSiteManager.AddTournamentStructure(tournamentStructure);


            tournamentStructure = new TournamentStructure();
            tournamentStructure.SiteID = SITE_ID;
            tournamentStructure.PlayerCount = 10;
            tournamentStructure.ChipCount = 1500;
            tournamentStructure.ID = DON_STRUCTURE_ID;

            // Five equal shares of 0.2, adding to 1.
            tournamentStructure.Payouts = new double[5];
            tournamentStructure.Payouts[0] = 0.200;
            tournamentStructure.Payouts[1] = 0.200;
            tournamentStructure.Payouts[2] = 0.200;
            tournamentStructure.Payouts[3] = 0.200;
            tournamentStructure.Payouts[4] = 0.200;

            tournamentStructure.AddLevel(10, 20, 0);
            tournamentStructure.AddLevel(15, 30, 0);
            tournamentStructure.AddLevel(25, 50, 0);
            tournamentStructure.AddLevel(50, 100, 0);
            tournamentStructure.AddLevel(75, 150, 0);
            tournamentStructure.AddLevel(100, 200, 0);
            tournamentStructure.AddLevel(150, 300, 0);
            tournamentStructure.AddLevel(200, 400, 0);
            tournamentStructure.AddLevel(250, 500, 25);

            m_pokerSiteManager.AddTournamentStructure(tournamentStructure);

            tournamentStructure = new TournamentStructure();
            tournamentStructure.SiteID = SITE_ID;
            tournamentStructure.PlayerCount = 9;
            tournamentStructure.ChipCount = 1500;
            tournamentStructure.ID = DON_45_MAN_STRUCTURE_ID;

            tournamentStructure.Payouts = new double[7];
            // Seven shares that add to 1.0: 0.31 + 0.215 + 0.165 + 0.125 + 0.09 + 0.06 + 0.035.
            tournamentStructure.Payouts[0] = 0.31;
            tournamentStructure.Payouts[1] = 0.215;
            tournamentStructure.Payouts[2] = 0.165;
            tournamentStructure.Payouts[3] = 0.125;
            tournamentStructure.Payouts[4] = 0.090;
            tournamentStructure.Payouts[5] = 0.060;
            tournamentStructure.Payouts[6] = 0.035;

            // This structure has 20 levels, and the third value is non-zero from the eighth level
            // on.
            tournamentStructure.AddLevel(5, 10, 0);
            tournamentStructure.AddLevel(10, 20, 0);
            tournamentStructure.AddLevel(15, 30, 0);
            tournamentStructure.AddLevel(25, 50, 0);
            tournamentStructure.AddLevel(50, 100, 0);
            tournamentStructure.AddLevel(75, 150, 0);
            tournamentStructure.AddLevel(100, 200, 0);
            tournamentStructure.AddLevel(150, 300, 25);
            tournamentStructure.AddLevel(200, 400, 25);
            tournamentStructure.AddLevel(250, 500, 25);
            tournamentStructure.AddLevel(300, 600, 50);
            tournamentStructure.AddLevel(400, 800, 75);
            tournamentStructure.AddLevel(600, 1200, 100);
            tournamentStructure.AddLevel(800, 1600, 125);
            tournamentStructure.AddLevel(1000, 2000, 150);
            tournamentStructure.AddLevel(1500, 3000, 200);
            tournamentStructure.AddLevel(2000, 4000, 250);
            tournamentStructure.AddLevel(3000, 6000, 300);
            tournamentStructure.AddLevel(4000, 8000, 400);
            tournamentStructure.AddLevel(6000, 12000, 600);

            m_pokerSiteManager.AddTournamentStructure(tournamentStructure);
        }

        /// <summary>
        /// Returns whether a document is loaded for this text. It parses only when the text differs
        /// from the cached text, checking the length first as a cheap test before the full string
        /// comparison.
        /// </summary>
        bool LoadFile(string text)
        {
            // The document is cached and is parsed again only when the text changes.
            if (null == m_doc || _textLength != text.Length || m_text != text)
            {
                try
                {
                    // version belongs to the previous document, so it is reset here; ParseGames
                    // sets it again from the new description element.
                    version = 0;

                    // the Merge hand history contains a bunch of hands and no root node, so we need
                    // to add one
                    using (StringReader textReader = new StringReader(text))
                    {
                        string line;
                        // The writer's using block ends, flushing and closing the file, before
                        // OpenFile reads the same path back.
                        using (StreamWriter writer = new StreamWriter(TempFileName))
                        {
                            writer.WriteLine("<MergeRoot>");
                            while (null != (line = textReader.ReadLine()))
                            {
                                writer.WriteLine(line);
                            }
                            writer.WriteLine("</MergeRoot>");
                        }
                    }
                    using (StreamReader reader = m_pokerSiteManager.OpenFile(TempFileName))
                    {
                        m_doc = new XmlDocument();
                        // With XmlResolver set to null, loading does not fetch external DTDs or
                        // entities that the text refers to.
                        m_doc.XmlResolver = null;
                        m_doc.Load(reader);
                    }
                    // The cache key is stored only after a successful load, so the comparison at
                    // the top never matches a document that failed to load.
                    _textLength = text.Length;
                    m_text = text;
                }
                catch (Exception e)
                {
                    log.Warn(e.Message);
                    // After a failed load the fields are cleared, so the next call tries again
                    // instead of keeping a half-loaded document.
                    m_doc = null;
                    _textLength = 0;
                    m_text = null;
                }
            }

            return (null != m_doc);
        }

        #region constants

        static readonly ILog log = LogManager.GetLogger(typeof(MergePokerParser));

        /// <summary>
        /// Has to match the element name LoadFile writes around the text, or CanParse rejects every
        /// file.
        /// </summary>
        const string CARBON_ROOT_ELEMENT = "MergeRoot";
        const string SITE_ID = "Merge";
        /// <summary>
        /// Assigned to every parsed game, whatever its actual table size.
        /// </summary>
        const string FULL_TABLE_STRUCTURE_ID = "NLHE Full Table";
        const string NINE_MAX_STRUCTURE_ID = "NLHE (9-max)";
        const string SIX_MAX_STRUCTURE_ID = "NLHE (6-max)";
        const string SIX_MAX_SUPER_TURBO_1000_STRUCTURE_ID = "NLHE Super Turbo (6-max, 1000 chips)";
        const string SIX_MAX_SUPER_TURBO_300_STRUCTURE_ID = "NLHE Super Turbo (6-max, 300 chips)";
        const string TWELVE_PERSON_SIX_MAX_SUPER_TURBO_STRUCTURE_ID = "12 Person Super Turbo (6-max)";
        const string HEADS_UP_STRUCTURE_ID = "NLHE (Heads Up)";
        const string HEADS_UP_SUPER_TURBO_STRUCTURE_ID = "NLHE Super Turbo (Heads Up)";
        const string DON_STRUCTURE_ID = "Double or Nothing Full Table";
        const string DON_SIX_MAX_STRUCTURE_ID = "Double or Nothing (6-max)";
        const string DON_45_MAN_STRUCTURE_ID = "45-man";

        #endregion

        #region members

        IPokerSiteManager m_pokerSiteManager;
        Options m_options;
        /// <summary>
        /// m_doc, _textLength and m_text make up the LoadFile cache and are always set or cleared
        /// together.
        /// </summary>
        XmlDocument m_doc;
        int _textLength;
        string m_text;
        /// <summary>
        /// Read from the description element; while it is below 1, blind parsing adds the posted
        /// amounts back to the players' stacks.
        /// </summary>
        int version;

        /// <summary>
        /// The path is fetched again on each access. LoadFile reads it twice, once to write the
        /// file and once to read it back, so both accesses have to give the same path.
        /// </summary>
        static string TempFileName
        {
            get { return Util.GetTempXmlFile("MergePokerTemp"); }
        }

        #endregion
    }
}
