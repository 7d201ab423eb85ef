using System;
using IxreTro;

namespace IxreTroImport
{
    /// <summary>Imports the hand-history file named on the command line and prints each hand.</summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: IxreTroImport.exe <hand history file>");
                return 1;
            }
            Hands hands = new Hands(args[0], false);
            for (int i = 0; i < hands.HandCount; i++)
            {
                Hand hand = hands[i];
                Console.WriteLine("#" + hand.GameNumber + "  " + hand.SiteName + "  " + hand.GameType.GameTypeDescription + " "
                    + hand.SmallBlindAmount + "/" + hand.BigBlindAmount + "  " + hand.TableName);
                foreach (PlayerHand player in hand.Players.Player)
                    Console.WriteLine("  seat " + player.SeatNumber + " " + player.PlayerName + " stack " + player.StackSize + " net " + player.NetAmountWon);
                Console.WriteLine(hand.StandardizedHandString);
            }
            Console.WriteLine(hands.HandCount + " hands imported, " + hands.HandsThatWereIncomplete + " incomplete, "
                + hands.HandsThatCouldNotBeParsed + " not parsed, " + hands.HandsFromInvalidGames + " from invalid games");
            return 0;
        }
    }
}
