using SitNGoWizard.General;
using SitNGoWizard.General.Interfaces;

namespace SitNGoWizard.OpponentModel
{
    /// <summary>
    /// A model maps a game and a player's index within it to a single estimated hand range value.
    /// </summary>
    public interface IOpponentModel
    {
        /// <summary>
        /// Get the name of the opponent model
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Estimate the hand range of the player at the specified index in the specified game
        /// </summary>
        /// <param name="game">the current game</param>
        /// <param name="playerIndex">the index of the player</param>
        /// <returns>an estimated hand range</returns>
        double EstimateIncludeHandRange(IGame game, int playerIndex);
    }
}
