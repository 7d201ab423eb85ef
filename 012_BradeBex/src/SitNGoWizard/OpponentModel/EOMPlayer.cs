using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using SitNGoWizard.General.Interfaces;

namespace SitNGoWizard.OpponentModel
{
    /// <summary>
    /// Reduced player snapshot for empirical model lookups: stack, posted amount, first bet and
    /// hole cards.
    /// </summary>
    public class EOMPlayer : IPlayer
    {
        private string _name;
        private IGame _game;
        private int _stack;
        private int _amountPosted;
        private int _firstBet;
        private string _holeCards;

        /// <summary>
        /// Accessor for Name
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Accessor for the player's stack
        /// </summary>
        public int Stack
        {
            get { return _stack; }
        }

        /// <summary>
        /// Accessor for AmountPosted property
        /// </summary>
        public int AmountPosted
        {
            get { return _amountPosted; }
        }

        /// <summary>
        /// Accessor for the cards string
        /// </summary>
        public string HoleCardsString
        {
            get { return _holeCards; }
        }

        /// <summary>
        /// Construct a IPlayer from the individual values
        /// </summary>
        /// <param name="game">the game engine</param>
        /// <param name="name">player name</param>
        /// <param name="stack">starting stack</param>
        /// <param name="amountPosted">amount posted</param>
        /// <param name="firstBet">first bet amount</param>
        /// <param name="holeCards">string describing his hole cards</param>
        public EOMPlayer(IGame game, string name, int stack, int amountPosted, int firstBet, string holeCards)
        {
            _name = name;

            _game = game;
            _stack = stack;
            _amountPosted = amountPosted;
            _firstBet = firstBet;

            _holeCards = holeCards;
        }

        /// <summary>
        /// Construct a IPlayer as a copy of another
        /// </summary>
        /// <param name="src">IPlayer to copy</param>
        public EOMPlayer(IGame game, IPlayer src)
            : this(game, src.Name, src.Stack, src.AmountPosted, src.FirstBet, src.HoleCardsString)
        {
        }

        /// <summary>
        /// Creates an EOMPlayer from the XML element referring to a Player in an Empirical Opponent Model XML file
        /// </summary>
        /// <param name="elemPlayer">The Player element</param>
        public EOMPlayer(XmlElement elemPlayer)
        {
            _stack = 0;
            if (elemPlayer.HasAttribute("stack"))
            {
                // TryParse sets the value to 0 on failure, so an unparsable attribute reads the
                // same as a missing one.
                int.TryParse(elemPlayer.GetAttribute("stack"), out _stack);
            }

            _firstBet = 0;
            if (elemPlayer.HasAttribute("firstAction"))
            {
                int.TryParse(elemPlayer.GetAttribute("firstAction"), out _firstBet);
            }

            _holeCards = string.Empty;
            if (elemPlayer.HasAttribute("holeCards"))
            {
                _holeCards = elemPlayer.GetAttribute("holeCards");
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("EOMPlayer: ");

            sb.Append(Stack.ToString());

            sb.Append(",bet=");
            sb.Append(FirstBet.ToString());

            if (string.Empty != HoleCardsString)
            {
                sb.Append(",(");
                sb.Append(HoleCardsString);
                sb.Append(")");
            }

            return sb.ToString();
        }


        #region IPlayer Members

        /// <summary>
        /// Accessor for FirstBet property
        /// </summary>
        public int FirstBet
        {
            get { return _firstBet; }
            set { _firstBet = value; }
        }

        /// <summary>
        /// Largest opposing stack, capped at this player's own stack. Players after him always
        /// count; players before him count only if they have bet. Example: own 1200, an earlier
        /// bettor with 800 and a later player with 1500 give 1200.
        /// </summary>
        public int EffectiveStack
        {
            get
            {
                int effStack = 0;

                int i = Index;
                for (int j = 0; j < _game.IPlayers.Count; j++)
                {
                    IPlayer player = _game.IPlayers[j];

                    if (j < i)
                    {
                        // check going forward

                        if (0 < player.FirstBet && effStack < player.Stack)
                        {
                            effStack = player.Stack;
                        }
                    }
                    else if (j > i)
                    {
                        // check going backward

                        if (effStack < player.Stack)
                        {
                            effStack = player.Stack;
                        }
                    }
                }

                if (effStack > Stack)
                {
                    effStack = Stack;
                }

                return effStack;
            }
        }

        /// <summary>
        /// Matched by reference, so only the object stored in the game's IPlayers list is found.
        /// Returns -1 when this player is not in it.
        /// </summary>
        int Index
        {
            get
            {
                for (int i = 0; i < _game.IPlayers.Count; i++)
                {
                    if (this == _game.IPlayers[i])
                    {
                        return i;
                    }
                }

                return -1;
            }
        }
        #endregion
    }
}
