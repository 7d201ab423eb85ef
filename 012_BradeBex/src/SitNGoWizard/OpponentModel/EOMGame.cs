using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SitNGoWizard.General.Interfaces;

namespace SitNGoWizard.OpponentModel
{
    /// <summary>
    /// Game snapshot reduced to what the empirical model keys on: blinds, ante, hero, and each
    /// player's stack and first bet. It has no action tree.
    /// </summary>
    public class EOMGame : IGame
    {
        /// <summary>
        /// The Game UID
        /// </summary>
        private int _id;
        /// <summary>
        /// The blind level
        /// </summary>
        private int _smallBlind;
        private int _bigBlind;
        private int _ante;
        private int _heroIndex;
        private List<IPlayer> _players;
        private List<IPlayer> _IPlayers;
        /// <summary>
        /// -1 means no player besides the hero is protected from reduction.
        /// </summary>
        private int _playerToKeepIndex = -1;

        /// <summary>
        /// The name of the game
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// random number generator
        /// </summary>
        private Random rand = new Random();

        /// <summary>
        /// Get the name of the game
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Get the Game UID
        /// </summary>
        public int ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Get the minimum bet
        /// </summary>
        /// <returns>the min opening bet for this big blind</returns>
        public int IdealBigBlind
        {
            get
            {
                // Twice the small blind when the big blind is below that; for example, blinds
                // 30/50 give 60.
                if (2 * SmallBlind > BigBlind)
                {
                    return 2 * SmallBlind;
                }

                return BigBlind;
            }
        }

        /// <summary>
        /// Get the blind level
        /// </summary>
        public int SmallBlind
        {
            get { return _smallBlind; }
        }
        /// <summary>
        /// Get the blind level
        /// </summary>
        public int BigBlind
        {
            get { return _bigBlind; }
        }
        /// <summary>
        /// Get the ante
        /// </summary>
        public int Ante
        {
            get { return _ante; }
        }
        /// <summary>
        /// Get or set the index of the hero
        /// </summary>
        public int HeroIndex
        {
            get { return _heroIndex; }
            set { _heroIndex = value; }
        }

        /// <summary>
        /// Get or set the index of the player to keep
        /// </summary>
        public int PlayerToKeepIndex
        {
            get { return _playerToKeepIndex; }
            set { _playerToKeepIndex = value; }
        }

        /// <summary>
        /// Returns true if the game does not violate any data constraints
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (EmpiricalOpponentModel.MAX_PLAYER_COUNT < IPlayers.Count)
                {
                    return false;
                }

                // The last player is the big blind and the one before is the small blind. Stacks
                // must strictly exceed the forced amount: with ante 10 and big blind 100, the big
                // blind needs at least 111.
                for (int i = 0; i < Players.Count; i++)
                {
                    IPlayer player = Players[i];

                    if (i == Players.Count - 1)
                    {
                        // if we are the BB, we need to have enough to call the bb + ante
                        if (player.Stack <= Ante + BigBlind)
                        {
                            return false;
                        }
                    }
                    else if (i == Players.Count - 2)
                    {
                        // if we are the SB, we need to have enough to call the sb + ante
                        if (player.Stack <= Ante + SmallBlind)
                        {
                            return false;
                        }
                    }
                    else if (player.Stack <= Ante)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Create a game from the individual parameters
        /// </summary>
        public EOMGame(int id, int smallBlind, int bigBlind, int ante, int heroIndex)
        {
            _id = id;

            _smallBlind = smallBlind;
            _bigBlind = bigBlind;
            _ante = ante;

            _heroIndex = heroIndex;

            _players = new List<IPlayer>();

            _playerToKeepIndex = -1;
        }

        /// <summary>
        /// Creates an EOMGame from the given XML element referring to a Game in an Empirical Opponent Model
        /// </summary>
        /// <param name="elemGame">The &lt;Game&gt; element from an Empirical Opponent Model</param>
        public EOMGame(XmlElement elemGame)
        {
            _name = string.Empty;
            if (elemGame.HasAttribute("id"))
            {
                _name = elemGame.GetAttribute("id");
            }

            _smallBlind = 0;
            if (elemGame.HasAttribute("smallBlind"))
            {
                int.TryParse(elemGame.GetAttribute("smallBlind"), out _smallBlind);
            }

            _bigBlind = 0;
            if (elemGame.HasAttribute("bigBlind"))
            {
                int.TryParse(elemGame.GetAttribute("bigBlind"), out _bigBlind);
            }

            _ante = 0;
            if (elemGame.HasAttribute("ante"))
            {
                int.TryParse(elemGame.GetAttribute("ante"), out _ante);
            }

            _heroIndex = -1;
            if (elemGame.HasAttribute("heroIndex"))
            {
                // TryParse sets 0 on failure, so an unparsable heroIndex becomes 0, while a
                // missing one stays -1.
                int.TryParse(elemGame.GetAttribute("heroIndex"), out _heroIndex);
            }

            _players = new List<IPlayer>();
            // GetElementsByTagName searches all descendants, and only the first Players element is
            // read.
            XmlNodeList playersNodes = elemGame.GetElementsByTagName("Players");
            if (0 < playersNodes.Count)
            {
                XmlElement elemPlayers = (XmlElement)playersNodes[0];

                XmlNodeList playerNodes = elemPlayers.GetElementsByTagName("Player");
                for (int i = 0; i < playerNodes.Count; i++)
                {
                    _players.Add(new EOMPlayer((XmlElement)playerNodes[i]));
                }
            }
        }

        private EOMGame(IGame src)
            : this(src.ID, src.SmallBlind, src.BigBlind, src.Ante, src.HeroIndex)
        {
            _playerToKeepIndex = src.PlayerToKeepIndex;

            // Number of players to drop to fit MAX_PLAYER_COUNT; zero or less drops none.
            int n = src.IPlayers.Count - EmpiricalOpponentModel.MAX_PLAYER_COUNT;
            int count = 0;
            for (int i = 0; i < src.IPlayers.Count; i++)
            {
                // A player is dropped only if he is neither the hero nor the kept player and has
                // not bet, earliest first. count is the index he would take in the reduced list,
                // so both indices shift down once per dropped player before them. Example: hero at
                // 4 with seats 1 and 2 dropped ends at 2.
                if (0 < n
                    && count != _playerToKeepIndex
                    && count != _heroIndex
                    && 0 >= src.IPlayers[i].FirstBet)
                {
                    if (count < _heroIndex)
                    {
                        _heroIndex--;
                    }

                    if (count < _playerToKeepIndex)
                    {
                        _playerToKeepIndex--;
                    }

                    n--;
                }
                else
                {
                    // Copies point at this game, so their EffectiveStack sees only the reduced
                    // list.
                    _players.Add(new EOMPlayer(this, src.IPlayers[i]));
                    count++;
                }
            }
        }

        /// <summary>
        /// Creates a copy of the game reduced to the maximum player count
        /// </summary>
        /// <param name="src">the game to reduce</param>
        /// <returns>the reduced game, or null if it could not be reduced enough</returns>
        public static IGame CreateReducedPlayerEOMGame(IGame src)
        {
            // Null when too few players could be dropped, for example when every extra player has
            // bet.
            IGame game = new EOMGame(src);
            if (EmpiricalOpponentModel.MAX_PLAYER_COUNT >= game.IPlayers.Count)
            {
                // this is ok
                return game;
            }
            else
            {
                // invalid game
                return null;
            }
        }

        #region IGame Members

        /// <summary>
        /// Get the list of Players in the game
        /// </summary>
        public List<IPlayer> Players
        {
            get { return _players; }
        }

        /// <summary>
        /// Get the list of Players in the game as IPlayers
        /// </summary>
        public List<IPlayer> IPlayers
        {
            get
            {
                // Built once from Players and cached, so players added later are not reflected.
                // Every entry must be an EOMPlayer or the loop's cast throws.
                if (null == _IPlayers)
                {
                    _IPlayers = new List<IPlayer>();
                    foreach (EOMPlayer player in Players)
                    {
                        _IPlayers.Add(player);
                    }
                }

                return _IPlayers;
            }
        }

        /// <summary>
        /// Returns the action node for the specified path
        /// </summary>
        /// <param name="path">path in action tree</param>
        /// <returns>null</returns>
        public IActionNode GetActionNode(string path)
        {
            return null;
        }

        /// <summary>
        /// Returns an ienumerable for the game's action tree, or null if there isn't one.
        /// </summary>
        /// <returns>null</returns>
        public IEnumerable<IActionNode> GetActionNodes()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Return a concise string description of the game
        /// </summary>
        public override string ToString()
        {
            String s = "EOMGame {0}: hero={1}, blinds={2}/{3}/{4}";
            return string.Format(s, ID, HeroIndex, BigBlind, SmallBlind, Ante);
        }

        public void Dump(StreamWriter sw)
        {
            sw.WriteLine(ToString());

            // Writes the stack ID for the game and an action ID for each seat, each followed by
            // its string form.
            uint id = EmpiricalOpponentModel.ToStackID(this);
            string sid = EmpiricalOpponentModel.IDToString(id);
            sw.WriteLine(@"  ID={0}({1})", id, sid);

            for (int i = 0; i < Players.Count; i++)
            {
                IPlayer player = Players[i];

                sw.WriteLine(@"    {0}", player.ToString());

                uint aid = EmpiricalOpponentModel.ToActionID(this, i);
                string said = EmpiricalOpponentModel.IDToString(aid);
                sw.WriteLine(@"      ID={0}({1})", aid, said);
            }
        }
    }
}
