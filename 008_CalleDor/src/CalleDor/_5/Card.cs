/*
 * Holds one card's rank and suit strings plus numeric X, Value, Index and Rating fields. The
 * static Ranks array is shared by every instance.
 */
using System;

namespace CalleDor._5
{
    class Card
    {
        public static string[] Ranks;

        public string Rank;
        public string Suit;
        public Double X;
        public Double Value;
        public int Index;
        public Double Rating;
    }
}
