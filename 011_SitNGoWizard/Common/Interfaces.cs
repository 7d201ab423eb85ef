// The game, player, tournament and action-tree views that the opponent models (012) read,
// implemented by 011's Game, Player, Tournament and PlayerActionTreeNode and by 012's EOM* classes.
using System.Collections.Generic;

namespace SitNGoWizard.General.Interfaces
{
    public interface IGame
    {
        string Name { get; }
        int ID { get; }
        int SmallBlind { get; }
        int BigBlind { get; }
        int Ante { get; }
        int HeroIndex { get; set; }
        int PlayerToKeepIndex { get; set; }
        bool IsValid { get; }
        List<IPlayer> IPlayers { get; }
        IActionNode GetActionNode(string path);
        IEnumerable<IActionNode> GetActionNodes();
    }

    public interface IPlayer
    {
        string Name { get; }
        int Stack { get; }
        int AmountPosted { get; }
        int FirstBet { get; set; }
        string HoleCardsString { get; }
        int EffectiveStack { get; }
    }

    public interface ITournament
    {
        int ID { get; }
        string SiteName { get; }
        string Name { get; }
        int EntryFeePrizePool { get; }
        int EntryFeeRake { get; }
        List<double> Payouts { get; }
        List<IGame> IGames { get; }
    }

    public interface IActionNode
    {
        IActionNode FirstChild { get; }
        IActionNode NextSibling { get; }
        IEnumerable<IActionNode> GetAll();
    }
}
