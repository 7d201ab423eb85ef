using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace IxreTro
{
    public partial class Hands
    {
        /// <summary>
        /// Cuts the contents in front of every split marker, parses each piece into a Hand and
        /// adds the good ones; the others are counted by what ParseHand said about them. An XML,
        /// session or summary header before the first hand is put in front of every piece.
        /// </summary>
        private void ProcessFileOrPart(string Filename, string HandSplitText, string FileContents, List<string> HandsToSkip)
        {
            if (FullFilename == "") FullFilename = Filename;
            string[] markers = HandSplitText.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            if (markers.Length == 0 || FileContents == null) return;
            string[] pieces = Regex.Split(FileContents, "(?=" + string.Join("|", markers.Select(Regex.Escape).ToArray()) + ")");
            string header = "";
            if (pieces.Length > 0 && !markers.Any(m => pieces[0].StartsWith(m)))
            {
                string head = pieces[0];
                if (head.Contains("version=\"1.0\" encoding=\"utf-8\"?>") || head.Contains("<session sessioncode")
                    || (head.Contains("<SESSION time=\"") && !head.Contains("UNKNOWN ACTION - GAME #"))
                    || head.Contains("<description type=\"") || head.TrimStart().StartsWith("TOURNEY_SUMMARY_START"))
                    header = head;
                pieces = pieces.Skip(1).ToArray();
            }
            foreach (string piece in pieces)
            {
                if (piece.Trim() == "" || markers.Contains(piece.Trim())) continue;
                Hand hand;
                try
                {
                    hand = new Hand(header + piece, Filename, HandsToSkip);
                }
                catch (Exception)
                {
                    handsThatImportedWithErrors++;
                    continue;
                }
                switch (hand.StandardizedHandString)
                {
                    case "SKIP_HAND":
                    case "":
                        handsThatWereIncomplete++;
                        continue;
                    case "INVALID_GAME":
                        handsFromInvalidGames++;
                        continue;
                }
                if (!hand.IsHandSuccessfullyImported)
                {
                    handsThatCouldNotBeParsed++;
                    continue;
                }
                AddHand(hand);
                importedHandedNumbers.Add(hand.GameNumber);
                long number;
                if (long.TryParse(hand.GameNumber, out number) && number > lastImportedHandNumber) lastImportedHandNumber = number;
            }
        }
    }
}
