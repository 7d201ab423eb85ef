using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OnGame;
using Scanner;
using Xunit;

namespace Tests.Scanner
{
    // One class: the scans share the lobby stand-ins' and Global's static state. Each test makes the
    // settings file and the lobby file the program reads.
    public class ScanTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "scanner-" + Guid.NewGuid().ToString("N"));

        public ScanTests()
        {
            Directory.CreateDirectory(dir);
            Global.AppPath = dir;
            global::OnGame.OnGame.LobbyFile = Path.Combine(dir, "lobby.txt");
            Global.g_AllowSSS = false;
            IPokerLobby.Version = 3;
        }

        public void Dispose() { Directory.Delete(dir, true); }

        // The limits, and one profile: Hold'em NL, 0.5/1 or 1/2, short-handed, in dollars.
        void Settings(string room, string limits)
        {
            File.WriteAllText(Global.SettingsFile, "<?xml version=\"1.0\"?>\n<Settings><Limits>" + limits + "</Limits><ScanProfile><Room>" + room +
                "</Room><Stakes>0.5/1-1/2</Stakes><Holdem>true</Holdem><NL>true</NL><Shorthanded>true</Shorthanded><USD>true</USD></ScanProfile></Settings>");
        }

        void Lobby(params string[] lines) { File.WriteAllLines(global::OnGame.OnGame.LobbyFile, lines); }

        // Starts the main window, clicks the scan button and waits for its scan.
        static List<Table> Click(string button, string worker)
        {
            using (var form = new Form1())
            {
                form.Show();
                typeof(Form1).GetMethod("pbScan_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { form.Controls[button], EventArgs.Empty });
                var bw = (BackgroundWorker)typeof(Form1).GetField(worker, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                var clock = Stopwatch.StartNew();
                while (bw.IsBusy && clock.Elapsed.TotalSeconds < 60)
                    Application.DoEvents();
                Assert.False(bw.IsBusy);
                return form.m_Tables.ToList();
            }
        }

        [Fact]
        public void IPoker_scan_keeps_only_tables_the_profile_player_count_and_waitlist_allow()
        {
            Settings("iPoker", "<ST_MINPLAYERS>2</ST_MINPLAYERS><ST_MAXWAITLIST>2</ST_MAXWAITLIST>");
            // name;id;stakes;players;game;waitlist;avg pot;hands/h;currency
            Lobby(new[] { "Match;1;1/2;5/6;Holdem NL;0;10;80;$", "Stakes;2;2/4;5/6;Holdem NL;0;10;80;$",
                "Game;3;1/2;5/6;Omaha PL;0;10;80;$", "Empty;4;1/2;0/6;Holdem NL;0;0;0;$", "Full;5;1/2;8/9;Holdem NL;0;10;80;$",
                "Few;6;1/2;1/6;Holdem NL;0;10;80;$", "Queue;7;1/2;6/6;Holdem NL;5;10;80;$", "Euro;8;1/2;5/6;Holdem NL;0;10;80;€",
                "Also;9;0.5/1;3/6;Holdem NL;2;10;80;$" }.Select(t => "iPoker|" + t + "|ann;bob;" + t.Split(';')[0]).ToArray());

            var found = Click("pbScanIPoker", "bwScanIP");

            Assert.Equal(new[] { "Match", "Also" }, found.Select(t => t.Name));
            Assert.Equal("ann, bob, Match", found[0].PlayerNames);
            Assert.Equal(TStruc.NL, found[0].Structure);
            Assert.Equal("1/2", found[0].Stakes);
        }

        [Fact]
        public void IPoker_legacy_lobby_reads_the_structure_from_its_own_field()
        {
            Settings("iPoker", "");
            IPokerLobby.Version = 2;
            // name;id;stakes;players;waitlist;avg pot;hands/h;structure;currency
            Lobby("iPoker|Limit;1;1/2;5/6;0;10;80;Holdem Limit;$|ann;bob", "iPoker|NoLimit;2;1/2;5/6;0;10;80;Holdem NL;$|cid;dan");

            Assert.Equal(new[] { "NoLimit" }, Click("pbScanIPoker", "bwScanIP").Select(t => t.Name));
        }

        [Fact]
        public void Server_side_scan_that_finds_nothing_switches_to_client_side_and_saves_it()
        {
            Settings("iPoker", "<ST_IPNSERVER>true</ST_IPNSERVER><ST_ISSWITCH>1</ST_ISSWITCH>");
            Global.g_AllowSSS = true;

            Assert.Empty(Click("pbScanIPoker", "bwScanIP"));
            Global.ReadSettings();
            Assert.False(Global.m_stProfile.m_IPNServerSide);
            Assert.Equal(1, Global.m_stProfile.m_ISSwitch);
        }

        [Fact]
        public void Ongame_scan_filters_the_games_list_by_the_party_profiles()
        {
            // The Ongame scan reads the profiles saved for PokerRoom.Party, and the list of the game chosen (Hold'em).
            Settings("Party", "<ST_MAXPLAYERS>5</ST_MAXPLAYERS>");
            // id;name;structure;stakes;players;avg pot;hands/h
            Lobby("Ongame Holdem|1;Pot;PL;$1-$2;5/6;10;80|ann;bob", "Ongame Holdem|2;Match;NL;$1-$2;5/6;10;80|cid;dan",
                "Ongame Holdem|3;Crowded;NL;$1-$2;6/6;10;80|eve;fay", "Ongame Omaha|4;Omaha;NL;$1-$2;5/6;10;80|gus;hal");

            var found = Click("pbScanOngame", "bwScanOG");

            Assert.Equal(new[] { "Match" }, found.Select(t => t.Name));
            Assert.Equal("$", found[0].Currency);
            Assert.Equal("cid, dan", found[0].PlayerNames);
        }
    }
}
