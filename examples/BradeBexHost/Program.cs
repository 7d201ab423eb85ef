using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SitNGoWizard;

namespace BradeBexHost
{
    /// <summary>
    /// Stands where the host tracker would: a window with the control, initialised and then handed a
    /// list of one hand in the host's hand details format (the control reads it as the tracker exports it).
    /// </summary>
    static class Program
    {
        const string Hand =
@"<Hands>
  <HandDetails SiteName=""PokerStars"" PokerGame=""TexasHoldem"" PokerGameType=""NLHoldem"" IsTourney=""True"" TourneyNumber=""400000001"" GameNumber=""50000000001"" SmallBlindAmount=""50"" BigBlindAmount=""100"" Ante=""0"">
    <DetailLine Action=""Seat"" PlayerName=""Alice"" SeatNumber=""1"" StackSize=""3000"" />
    <DetailLine Action=""Seat"" PlayerName=""Hero"" SeatNumber=""2"" StackSize=""1200"" />
    <DetailLine Action=""Seat"" PlayerName=""Bob"" SeatNumber=""3"" StackSize=""4500"" />
    <DetailLine Action=""PostedSB"" PlayerName=""Hero"" />
    <DetailLine Action=""PostedBB"" PlayerName=""Bob"" />
    <DetailLine Action=""HeroCards"" PlayerName=""Hero"" Cards=""Ah 9d"" />
    <DetailLine Action=""Folds"" PlayerName=""Alice"" />
  </HandDetails>
</Hands>";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form host = new Form { Text = "BradeBex host", Width = 1000, Height = 750 };
            BradeBexControl control = new BradeBexControl { Dock = DockStyle.Fill };
            host.Controls.Add(control);
            // As the tracker does: the control initialises (options, sites, licence) before it is handed hands.
            host.Load += delegate
            {
                control.Initialize();
                control.SetHandHistories(new List<string> { Hand });
            };
            Application.Run(host);
        }
    }
}
