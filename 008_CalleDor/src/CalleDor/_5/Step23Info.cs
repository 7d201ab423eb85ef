/*
 * Result record with a total score, win rate, float confidence, leak and potential-leak counts, a
 * hand count, a date kept as unparsed text, and a completion flag.
 */
using ZedGraph;
using CalleDor._5;
using System.Windows.Forms;

namespace CalleDor._5
{
    class Step23Info
    {
        internal double TotalScore;
        internal double WinRate;
        internal float Confidence;
        internal int NbLeaks;
        internal int NbPotentialLeaks;
        internal int NbHands;
        internal string Date;
        internal bool IsComplete;
    }
}
