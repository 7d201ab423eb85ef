using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JkFZritol5ew5hunBL;
using No2MMDHRSNuZLlHfJo;
using Replayer;
using Replayer.Controls;
using Xunit;

namespace Tests.Replayer
{
    public class UCNewRemoteTests
    {
        const BindingFlags F = BindingFlags.Instance | BindingFlags.NonPublic;

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, F).GetValue(o);

        // Raises the control's Click event, as a mouse click would.
        static void Click(UCNewRemote r, string control) =>
            typeof(Control).GetMethod("OnClick", F).Invoke(Field<Control>(r, control), new object[] { EventArgs.Empty });

        static void Tick(UCNewRemote r) => typeof(UCNewRemote).GetMethod("timer_Tick", F).Invoke(r, new object[] { null, null });

        static (UCNewRemote, List<object>) Remote()
        {
            var r = new UCNewRemote();
            var senders = new List<object>();
            r.ButtonPressed += (s, e) => senders.Add(s);
            return (r, senders);
        }

        [Fact]
        public void Buttons_step_between_min_and_max_and_grey_out_at_the_ends()
        {
            var (r, senders) = Remote();
            Click(r, "pbNext");
            Click(r, "pbNext");
            Assert.Equal(4, r.CurrentValue);
            Click(r, "pbPrevious");
            Assert.Equal(3, r.CurrentValue);
            Click(r, "pbFastForward");
            Assert.Equal(5, r.CurrentValue);
            Assert.False(Field<PictureBox>(r, "pbNext").Enabled);
            Assert.False(Field<PictureBox>(r, "pbPlay").Enabled);
            Assert.True(Field<PictureBox>(r, "pbPrevious").Enabled);
            Click(r, "pbFastRewind");
            Assert.Equal(2, r.CurrentValue);
            Assert.False(Field<PictureBox>(r, "pbFastRewind").Enabled);
            Assert.False(Field<PictureBox>(r, "pbPrevious").Enabled);
            Assert.True(Field<PictureBox>(r, "pbNext").Enabled);
            Assert.Equal(5, senders.Count);
            Assert.All(senders, Assert.Null);
        }

        [Fact]
        public void Play_steps_at_once_then_per_tick_and_stops_at_the_end()
        {
            var (r, senders) = Remote();
            var timer = Field<Timer>(r, "timer");
            Click(r, "pbPlay");
            Assert.Equal(3, r.CurrentValue);
            Assert.True(timer.Enabled);
            Tick(r);
            Tick(r);
            Assert.Equal(5, r.CurrentValue);
            Assert.True(timer.Enabled);
            Tick(r);
            Assert.False(timer.Enabled);
            Assert.Equal(5, r.CurrentValue);
            // The press raises the step's event and its own; each later step raises one.
            Assert.Equal(4, senders.Count);
        }

        [Fact]
        public void Pressing_play_while_playing_pauses()
        {
            var (r, _) = Remote();
            Click(r, "pbPlay");
            Click(r, "pbPlay");
            Assert.False(Field<Timer>(r, "timer").Enabled);
            Assert.Equal(3, r.CurrentValue);
        }

        static Operation Op(int kind, Operation.OperationType type = Operation.OperationType.Action) =>
            new Operation { Kind = kind, Type = type };

        [Fact]
        public void Panels_jump_to_the_first_operation_of_their_kind()
        {
            var (r, senders) = Remote();
            r.MaxValue = 10;
            // The Date entry has kind 2 too but never matches; the index still counts it.
            r.Operations = new List<Operation> { Op(0), Op(2, Operation.OperationType.Date), Op(0), Op(1), Op(2), Op(2) };
            Assert.True(Field<Control>(r, "panelEx1").Enabled);
            Assert.True(Field<Control>(r, "panelEx4").Enabled);
            Assert.True(Field<Control>(r, "panelEx3").Enabled);
            Assert.False(Field<Control>(r, "panelEx2").Enabled);
            Click(r, "panelEx3");
            Assert.Equal(4, r.CurrentValue);
            Click(r, "panelEx4");
            Assert.Equal(3, r.CurrentValue);
            Assert.Equal(new object[] { r, r }, senders);
            Click(r, "panelEx2");
            Assert.Equal(3, r.CurrentValue);
            Assert.Equal(2, senders.Count);
        }
    }

    public class PlayerSummaryControlTests
    {
        [Fact]
        public void ShowPlayers_lays_out_three_per_column()
        {
            var game = new Game();
            for (int i = 0; i < 4; i++)
                game.Players.Add(new Player { Name = "player" + i, IvyRuSXH8K = i == 1, Amount = 1.5m * i });
            var c = new PlayerSummaryControl();
            c.ShowPlayers(game);

            var labels = c.Controls.Cast<Label>().ToList();
            Assert.Equal(8, labels.Count);
            Assert.Equal("1.5", labels[2].Text);
            Assert.Equal("player1[str:876]", labels[3].Text);
            Assert.Equal("player0[str:910]", labels[1].Text);
            Assert.Equal(new[] { 3, 43 }, new[] { labels[0].Left, labels[1].Left });
            Assert.Equal(labels[0].Top + labels[0].Height + 2, labels[2].Top);
            int firstColumnRight = labels.Take(6).Where((l, i) => i % 2 == 1).Max(l => l.Right) + 5;
            Assert.Equal(firstColumnRight + 30, labels[6].Left);
            Assert.Equal(9, labels[6].Top);
            Assert.Equal(labels[4].Bottom + 10, c.Height);
            Assert.Equal(labels[7].Right + 5, c.Width);
        }

        [Fact]
        public void ShowPlayers_with_no_players_leaves_an_empty_3_by_50_panel()
        {
            var c = new PlayerSummaryControl();
            c.ShowPlayers(new Game());
            Assert.Empty(c.Controls);
            Assert.Equal(new System.Drawing.Size(3, 50), c.Size);
        }
    }
}
