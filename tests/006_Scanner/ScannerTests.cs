using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using OnGame;
using Scanner;
using Xunit;

namespace Tests.Scanner
{
    // One class: the scans share the lobby stand-ins' and Global's static state.
    public class ScanTests
    {
        static List<Table> Scan(string worker)
        {
            var form = new Form1();
            var bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            typeof(Form1).GetMethod(worker, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { bw, new DoWorkEventArgs(null) });
            return form.m_Tables.ToList();
        }

        static void Setup(PokerRoom room)
        {
            Global.g_AllowSSS = false;
            Global.m_stProfile = new StProfile { m_MinPlayers = 2, m_MaxWaitlist = 2 };
            Global.m_ScanProfiles.Clear();
            Global.m_ScanProfiles.Add(new ScanProfile { Room = room, Holdem = true, NL = true, Stakes = "0.5/1-1/2", Shorthanded = true, USD = true });
            IPokerLobby.Tables.Clear();
            global::OnGame.OnGame.Tables.Clear();
        }

        [Fact]
        public void IPoker_scan_keeps_only_tables_the_profile_player_count_and_waitlist_allow()
        {
            Setup(PokerRoom.iPoker);
            IPokerLobby.Version = 3;
            // name;id;stakes;players;game;waitlist;avg pot;hands/h;currency
            foreach (var t in new[] { "Match;1;1/2;5/6;Holdem NL;0;10;80;$", "Stakes;2;2/4;5/6;Holdem NL;0;10;80;$",
                "Game;3;1/2;5/6;Omaha PL;0;10;80;$", "Empty;4;1/2;0/6;Holdem NL;0;0;0;$", "Full;5;1/2;8/9;Holdem NL;0;10;80;$",
                "Few;6;1/2;1/6;Holdem NL;0;10;80;$", "Queue;7;1/2;6/6;Holdem NL;5;10;80;$", "Euro;8;1/2;5/6;Holdem NL;0;10;80;€",
                "Also;9;0.5/1;3/6;Holdem NL;2;10;80;$" })
                IPokerLobby.Tables.Add(new[] { t, "ann;bob;" + t.Split(';')[0] });

            var found = Scan("bwScanIP_DoWork");

            Assert.Equal(new[] { "Match", "Also" }, found.Select(t => t.Name));
            Assert.Equal("ann, bob, Match", found[0].PlayerNames);
            Assert.Equal(TStruc.NL, found[0].Structure);
            Assert.Equal("1/2", found[0].Stakes);
        }

        [Fact]
        public void IPoker_legacy_lobby_reads_the_structure_from_its_own_field()
        {
            Setup(PokerRoom.iPoker);
            IPokerLobby.Version = 2;
            // name;id;stakes;players;waitlist;avg pot;hands/h;structure;currency
            IPokerLobby.Tables.Add(new[] { "Limit;1;1/2;5/6;0;10;80;Holdem Limit;$", "ann;bob" });
            IPokerLobby.Tables.Add(new[] { "NoLimit;2;1/2;5/6;0;10;80;Holdem NL;$", "cid;dan" });

            Assert.Equal(new[] { "NoLimit" }, Scan("bwScanIP_DoWork").Select(t => t.Name));
        }

        [Fact]
        public void Server_side_scan_that_finds_nothing_switches_to_client_side()
        {
            Setup(PokerRoom.iPoker);
            Global.g_AllowSSS = true;
            Global.m_stProfile.m_IPNServerSide = true;
            Global.m_stProfile.m_ISSwitch = 1;

            Assert.Empty(Scan("bwScanIP_DoWork"));
            Assert.False(Global.m_stProfile.m_IPNServerSide);
        }

        [Fact]
        public void Ongame_scan_filters_by_the_party_profiles()
        {
            // The Ongame scan reads the profiles saved for PokerRoom.Party.
            Setup(PokerRoom.Party);
            // id;name;structure;stakes;players;avg pot;hands/h
            global::OnGame.OnGame.Tables.Add(new[] { "1;Pot;PL;$1-$2;5/6;10;80", "ann;bob" });
            global::OnGame.OnGame.Tables.Add(new[] { "2;Match;NL;$1-$2;5/6;10;80", "cid;dan" });

            var found = Scan("bwScanOG_DoWork");

            Assert.Equal(new[] { "Match" }, found.Select(t => t.Name));
            Assert.Equal("$", found[0].Currency);
            Assert.Equal("cid, dan", found[0].PlayerNames);
        }
    }
}
