/*
 * Estimates what fraction of hands a sit-and-go player plays by looking up empirical hand-range
 * indices keyed on a bucketed description of the table. Games with more than six players are first
 * reduced through EOMGame. Each player's stack and first bet are then converted to big blinds,
 * snapped to the nearest value in STACKS or BETS, and packed four bits per player into a stack ID
 * and an action ID. The stack ID selects a set of action-to-range entries that is queried from the
 * database and cached, and the action ID picks one entry. A failed reduction, an invalid game, an
 * incompatible database or a missing entry falls back to the manager's default model.
 */
#region

using System.Collections.Generic;
using System;
using System.Text;
using System.IO;
using SitNGoWizard.Localization;
using SitNGoWizard.General;
using SitNGoWizard.General.Interfaces;

#endregion

namespace SitNGoWizard.OpponentModel
{

    /// <summary>
    /// The database, cache and thresholds are static, so the instance and every static helper share
    /// the same lookups.
    /// </summary>
    public class EmpiricalOpponentModel : IOpponentModel
    {
        /// <summary>
        /// Created on first read and reused afterwards; the constructor is private, so this
        /// property is the only way to get an instance.
        /// </summary>
        public static EmpiricalOpponentModel Instance
        {
            get
            {

                if (_instance == null)
                {
                    _instance = new EmpiricalOpponentModel();
                }

                return _instance;
            }
        }

        private EmpiricalOpponentModel()
        {
        }

        public string Name
        {
            get
            {
                return Resources.GetString("OpponentModel_Empirical");
            }
        }
        /// <summary>
        /// Builds BITS_PER_PLAYER low one bits on first use, 0xF for four bits; a zero in
        /// _playerBitMask means it is not built yet.
        /// </summary>
        private static uint PLAYER_BIT_MASK
        {
            get
            {
                if (_playerBitMask == 0)
                {
                    _playerBitMask = 0;
                    for (int i = 0; i < BITS_PER_PLAYER; i++)
                    {
                        _playerBitMask = _playerBitMask << 1;
                        _playerBitMask = _playerBitMask + 1;
                    }
                }

                return _playerBitMask;
            }
        }

        /// <summary>
        /// Opened on first access from OpponentModel.db in the opponent-modeling folder, then
        /// shared by all lookups.
        /// </summary>
        internal static OpponentModelDatabase Database
        {
            get
            {
                if (_database == null)
                {
                    _database = new OpponentModelDatabase(Path.Combine(FileUtil.OpponentModelingFolder, "OpponentModel.db"));

                }

                return _database;
            }
        }

        /// <summary>
        /// Joins STACKS with commas, giving "0,1,3,6,11,16,26"; EstimateIncludeHandRange passes it
        /// to the database and only does lookups when the database accepts it.
        /// </summary>
        public static String StackString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < EmpiricalOpponentModel.STACKS.Length; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(EmpiricalOpponentModel.STACKS[i].ToString());
                }
                return sb.ToString();
            }
        }

        /* 
         * ----------------------- Methods -----------------------------------------
         */
        public double EstimateIncludeHandRange(IGame game, int playerIndex)
        {
            // Packed IDs hold at most MAX_PLAYER_COUNT players, so larger tables are reduced while
            // keeping the asked player. The index is read back afterwards because the reduction
            // can move that player.
            if (EmpiricalOpponentModel.MAX_PLAYER_COUNT < game.IPlayers.Count)
            {
                // make eom game out of igame
                game.PlayerToKeepIndex = playerIndex;
                IGame reducedGame = EOMGame.CreateReducedPlayerEOMGame(game);
                if (reducedGame == null || !reducedGame.IsValid)
                {
                    return OpponentModelManager.Instance.DefaultOpponentModel.EstimateIncludeHandRange(game, playerIndex);
                }

                game = reducedGame;
                playerIndex = game.PlayerToKeepIndex;
            }

            if (!game.IsValid || !Database.IsDatabaseCompatible(StackString))
            {
                return OpponentModelManager.Instance.DefaultOpponentModel.EstimateIncludeHandRange(game, playerIndex);
            }

            if (_handRangeCache == null)
            {
                _handRangeCache = new Dictionary<uint, Dictionary<uint, int>>();
            }

            Dictionary<uint, int> actionIDToExpRangeIndex = null;
            uint stackID = ToStackID(game);
            // A stack ID already in the cache is not queried again, even when the database
            // returned null for it.
            if (!_handRangeCache.TryGetValue(stackID, out actionIDToExpRangeIndex))
            {
                actionIDToExpRangeIndex = Database.QueryHandRanges(stackID);

                _handRangeCache[stackID] = actionIDToExpRangeIndex;
            }

            int rangeIndex = -1;
            uint actionID = ToActionID(game, playerIndex);

            if (actionIDToExpRangeIndex == null || !actionIDToExpRangeIndex.TryGetValue(actionID, out rangeIndex))
            {
                return OpponentModelManager.Instance.DefaultOpponentModel.EstimateIncludeHandRange(game, playerIndex);
            }
            
            // Stored indices are scaled by 255, so an index of 51 gives 0.2 and 255 gives 1.0.
            double range = rangeIndex / 255.0;
            return range;
        }

        /// <summary>
        /// Rounds up: 250 chips at a 100 big blind give 3. Division truncates toward zero, so -1 at
        /// a 100 big blind gives 0. A zero big blind throws DivideByZeroException.
        /// </summary>
        public static int ChipsToBigBlinds(int chips, int bigBlind)
        {
            int bigBlinds = (chips + bigBlind - 1) / bigBlind;

            return bigBlinds;
        }
        /// <summary>
        /// Bets of 1 chip or less are returned unchanged. A larger bet is capped at the largest
        /// stack among later players and earlier players with a positive first bet. For example, a
        /// 500 bet against such stacks of 300 and 200 becomes 300, and with no such player the
        /// result is 0.
        /// </summary>
        public static int GetEffectiveBet(IGame game, int playerIndex)
        {
            List<IPlayer> iplayers = game.IPlayers;
            if (1 >= iplayers[playerIndex].FirstBet)
            {
                return iplayers[playerIndex].FirstBet;
            }

            int secondBiggestCommitment = 0;
            for (int i = 0; i < game.IPlayers.Count; i++)
            {
                if (i > playerIndex || (i < playerIndex && 0 < iplayers[i].FirstBet))
                {
                    if (iplayers[i].Stack > secondBiggestCommitment)
                    {
                        secondBiggestCommitment = iplayers[i].Stack;
                    }
                }
            }

            if (iplayers[playerIndex].FirstBet >= secondBiggestCommitment)
            {
                return secondBiggestCommitment;
            }

            return iplayers[playerIndex].FirstBet;
        }

        /// <summary>
        /// One stack per player, in IPlayers order.
        /// </summary>
        public static List<int> ToStacks(IGame game)
        {
            List<int> lstStacks = new List<int>();

            foreach (IPlayer player in game.IPlayers)
            {
                lstStacks.Add(player.Stack);
            }

            return lstStacks;
        }

        /// <summary>
        /// One FirstBet per player, in the same order as ToStacks.
        /// </summary>
        public static List<int> ToBets(IGame game)
        {
            List<int> lstBets = new List<int>();

            foreach (IPlayer player in game.IPlayers)
            {
                lstBets.Add(player.FirstBet);
            }

            return lstBets;
        }

        /*
         * ------------------------- Encoding of stack size and actions -----------
         */

        public static uint ToStackID(IGame game)
        {
            // Reduces using whatever PlayerToKeepIndex the game already holds, and returns 0 when
            // the reduction fails or still leaves too many players. Stacks of 10 and 20 big blinds
            // snap to indices 4 and 5 and pack to 0x45.
            IGame reducedPlayerGame = EOMGame.CreateReducedPlayerEOMGame(game);
            if (reducedPlayerGame == null || EmpiricalOpponentModel.MAX_PLAYER_COUNT < reducedPlayerGame.IPlayers.Count)
            {
                return 0;
            }

            List<IPlayer> iplayers = reducedPlayerGame.IPlayers;

            int[] values = new int[iplayers.Count];
            for (int i = 0; i < iplayers.Count; i++)
            {
                int bigBlinds = ChipsToBigBlinds(iplayers[i].Stack, reducedPlayerGame.BigBlind);

                values[i] = ToStackIndex(bigBlinds);
            }

            uint id = GetID(values);
            return id;
        }

        public static uint ToActionID(IGame game)
        {
            // Encodes the actions of every player up to the last one.
            return EmpiricalOpponentModel.ToActionID(game, game.IPlayers.Count - 1);
        }

        public static uint ToActionID(IGame game, int playerIndex)
        {
            // Overwrites PlayerToKeepIndex on the caller's game so that the reduction keeps this
            // player; the player's new position is then read back from the EOMGame.
            game.PlayerToKeepIndex = playerIndex;
            IGame reducedPlayerGame = EOMGame.CreateReducedPlayerEOMGame(game);
            if (reducedPlayerGame == null || EmpiricalOpponentModel.MAX_PLAYER_COUNT < reducedPlayerGame.IPlayers.Count)
            {
                return 0;
            }
            playerIndex = ((EOMGame)reducedPlayerGame).PlayerToKeepIndex;

            if (_maxBets == null)
            {
                InitializeMaxBets();
            }
            List<IPlayer> iplayers = reducedPlayerGame.IPlayers;

            // Only players up to and including playerIndex are encoded, so actions after the asked
            // player don't change the ID.
            int[] values = new int[playerIndex + 1];

            uint stackID = ToStackID(reducedPlayerGame);
            for (int i = 0; i <= playerIndex; i++)
            {
                int bets = GetEffectiveBet(reducedPlayerGame, i);
                int bigBlinds = ChipsToBigBlinds(bets, reducedPlayerGame.BigBlind);
                // Caps the bet at the player's bucketed stack from the stack ID. A 14 bb bet
                // against an 11 bb bucket becomes 11 and encodes as index 6.
                int maxBigBlinds = ToStackBB(stackID, i);

                if (bigBlinds > maxBigBlinds)
                {
                    bigBlinds = maxBigBlinds; // ALLIN
                }

                values[i] = ToBetIndex(bigBlinds);
            }

            uint id = GetID(values);
            return id;
        }

        /// <summary>
        /// Dropping the low four bits removes the last encoded player, so 0x453 becomes 0x45.
        /// </summary>
        public static uint RemoveLastAction(uint actionID)
        {
            return actionID >> BITS_PER_PLAYER;
        }

        /// <summary>
        /// Shifts in an empty four-bit slot for another player, so 0x45 becomes 0x450.
        /// </summary>
        public static uint AddAction(uint actionID)
        {
            return actionID << BITS_PER_PLAYER;
        }

        /// <summary>
        /// Puts the first value in the highest group, so {4,5,3} gives 0x453. Each value must fit
        /// in BITS_PER_PLAYER bits or it spills into its neighbour; six groups use 24 bits.
        /// </summary>
        private static uint GetID(int[] values)
        {
            uint id = 0;
            for (int i = 0; i < values.Length; i++)
            {
                id = (id << BITS_PER_PLAYER) + (uint)values[i];
            }

            return id;
        }

        /// <summary>
        /// Left-pads to MAX_PLAYER_COUNT digits and writes each value as one hex digit, so 0x45
        /// becomes "000045".
        /// </summary>
        public static string IDToString(uint id)
        {
            StringBuilder sb = new StringBuilder();
            int valueCount = EmpiricalOpponentModel.GetValueCount(id);

            for (int i = 0; i < EmpiricalOpponentModel.MAX_PLAYER_COUNT - valueCount; i++)
            {
                sb.Append("0");
            }
            for (int i = 0; i < valueCount; i++)
            {
                sb.Append(string.Format("{0:x}", EmpiricalOpponentModel.GetValueIndex(id, i)));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Sets playerCount low groups to ones, so 3 gives 0xFFF.
        /// </summary>
        public static uint GetPlayerBitMask(int playerCount)
        {
            uint bitmask = 0;
            int bitshift = 0;
            for (int i = 0; i < playerCount; i++)
            {
                bitmask = bitmask + (EmpiricalOpponentModel.PLAYER_BIT_MASK << bitshift);
                bitshift += BITS_PER_PLAYER;
            }

            return bitmask;
        }

        /// <summary>
        /// Finds the highest non-zero four-bit group, treats it as player 0 and counts down from
        /// there. For 0x45 and playerIndex 1, the scan stops at shift 4, steps to shift 0 and
        /// returns 5. It returns 0 for an index at or beyond MAX_PLAYER_COUNT and for a player
        /// below the lowest group.
        /// </summary>
        public static int GetValueIndex(uint id, int playerIndex)
        {
            if (EmpiricalOpponentModel.MAX_PLAYER_COUNT <= playerIndex)
            {
                return 0;
            }

            int bitShift = (EmpiricalOpponentModel.MAX_PLAYER_COUNT - 1) * BITS_PER_PLAYER;
            while (0 <= bitShift && (id & (EmpiricalOpponentModel.PLAYER_BIT_MASK << bitShift)) == 0)
            {
                bitShift -= EmpiricalOpponentModel.BITS_PER_PLAYER;
            }

            if (0 > bitShift)
            {
                return 0;
            }

            bitShift = bitShift - playerIndex * BITS_PER_PLAYER;
            if (bitShift < 0)
            {
                return 0;
            }

            uint bits = EmpiricalOpponentModel.PLAYER_BIT_MASK << bitShift;

            int index = (int)((bits & id) >> bitShift);
            return index;
        }

        /// <summary>
        /// Counts groups from the highest non-zero one down to the lowest, so 0x45 gives 2.
        /// </summary>
        public static int GetValueCount(uint id)
        {
            int playerIndex = EmpiricalOpponentModel.MAX_PLAYER_COUNT;
            uint bits = EmpiricalOpponentModel.PLAYER_BIT_MASK << (playerIndex - 1) * EmpiricalOpponentModel.BITS_PER_PLAYER;
            Convert.ToString(id, 2);
            Convert.ToString(bits, 2);
            while (0 <= playerIndex && (id & bits) == 0)
            {
                playerIndex--;
                bits >>= EmpiricalOpponentModel.BITS_PER_PLAYER;
                Convert.ToString(bits, 2);
            }

            return playerIndex;
        }


        /* 
         * ----------------------- Action and stack  encodings -----------------------
         */


        public static int ToStackBB(uint stackID, int playerIndex)
        {
            // Maps a player's index in a stack ID back to its value in STACKS, so index 4 gives
            // 11.
            return EmpiricalOpponentModel.STACKS[GetValueIndex(stackID, playerIndex)];
        }

        /// <summary>
        /// Returns the first bucket whose threshold is at least the stack. This snaps to the
        /// nearest STACKS value and sends ties to the lower one: 10 bb gives index 4 (11) and 14
        /// gives index 5 (16).
        /// </summary>
        private static int ToStackIndex(int stackBB)
        {
            if (_maxStacks == null)
            {
                InitializeMaxStacks();
            }

            for (int i = 0; i < _maxStacks.Length; i++)
            {
                if (stackBB <= _maxStacks[i])
                {
                    return i;
                }
            }

            return EmpiricalOpponentModel.STACKS.Length - 1;
        }

        private static void InitializeMaxStacks()
        {
            // Thresholds are integer midpoints of neighbouring STACKS values, giving 0, 2, 4, 8,
            // 13 and 21. The last is Int32.MaxValue, so every stack matches a bucket.
            _maxStacks = new int[EmpiricalOpponentModel.STACKS.Length];
            for (int i = 0; i < EmpiricalOpponentModel.STACKS.Length - 1; i++)
            {
                _maxStacks[i] = (EmpiricalOpponentModel.STACKS[i] + EmpiricalOpponentModel.STACKS[i + 1]) / 2;
            }
            _maxStacks[EmpiricalOpponentModel.STACKS.Length - 1] = Int32.MaxValue;
        }

        public static int ToBetBB(uint actionID, int playerIndex)
        {
            // Maps a player's index in an action ID back to its value in BETS, so index 5 gives 6.
            return EmpiricalOpponentModel.BETS[GetValueIndex(actionID, playerIndex)];
        }

        /// <summary>
        /// Uses the same nearest-value snapping over BETS: -1 gives index 0, 0 gives 1, 7 bb gives
        /// 5 (6) and anything above 21 gives 8 (26).
        /// </summary>
        private static int ToBetIndex(int betBB)
        {
            if (_maxBets == null)
            {
                InitializeMaxBets();
            }

            for (int i = 0; i < _maxBets.Length; i++)
            {
                if (betBB <= _maxBets[i])
                {
                    return i;
                }
            }

            return EmpiricalOpponentModel.BETS.Length - 1;
        }

        private static void InitializeMaxBets()
        {
            _maxBets = new int[EmpiricalOpponentModel.BETS.Length];
            // Slot 0 is fixed at -1, so only values of -1 and below land there. The other
            // thresholds are midpoints 0, 1, 2, 4, 8, 13 and 21, then Int32.MaxValue.
            _maxBets[0] = -1;

            for (int i = 1; i < EmpiricalOpponentModel.BETS.Length - 1; i++)
            {
                _maxBets[i] = (EmpiricalOpponentModel.BETS[i] + EmpiricalOpponentModel.BETS[i + 1]) / 2;
            }
            _maxBets[EmpiricalOpponentModel.BETS.Length - 1] = Int32.MaxValue;
        }

        

        /* ------------------ private members ---------------------------
         */
        public static int[] STACKS = new int[] { 0, 1, 3, 6, 11, 16, 26 };
        /// <summary>
        /// BETS and STACKS hold bucket values in big blinds, and IDs store indices into them.
        /// Changing either array changes what every stored ID means, and changing STACKS also
        /// changes StackString. Thresholds already built in _maxStacks or _maxBets are not rebuilt.
        /// </summary>
        public static int[] BETS = new int[] { -1, 0, 1, 2, 3, 6, 11, 16, 26 };
        /// <summary>
        /// With four bits per player, six players use 24 bits of the uint.
        /// </summary>
        public static int MAX_PLAYER_COUNT = 6;
        /// <summary>
        /// Four bits allow indices 0 to 15, enough for the nine BETS and seven STACKS values.
        /// </summary>
        private static int BITS_PER_PLAYER = 4;
        private static uint _playerBitMask = 0;

        private static OpponentModelDatabase _database = null;
        /// <summary>
        /// The outer key is a stack ID, and the inner key is an action ID mapping to a range index
        /// that is later divided by 255.
        /// </summary>
        private static Dictionary<uint, Dictionary<uint, int>> _handRangeCache = null;
        private static string _databaseStackString = String.Empty;


        /// <summary>
        /// These hold midpoint thresholds and are filled on first use.
        /// </summary>
        private static int[] _maxStacks = null;
        private static int[] _maxBets = null;

        private static EmpiricalOpponentModel _instance = null;
    }
}
