/*
 * Splits a chip count into at most four chip-image names, one per column, taking denominations
 * from largest to smallest. The class also holds fixed layout sizes for chips and cards.
 */
using System.Xml.Xsl;
using SitNGoWizard.Localization;
using SitNGoWizard.General;
using SitNGoWizard.Poker;
using SitNGoWizard.OpponentModel;

namespace SitNGoWizard
{
    class GameTableView
    {
        static int[] s_chipDenominations = new int[]{
            5000000, 1000000, 500000, 100000, 25000, 5000, 1000, 500, 100, 25, 5, 1
        };
        const int CHIP_WIDTH = 24;
        const int CHIP_HEIGHT = 19;
        const int STACKED_CHIP_HEIGHT = 4;
        const int MAX_CHIP_ROWS = 8;
        const int MAX_CHIP_COLUMNS = 4;

        const int CARD_WIDTH = 29;
        const int CARD_HEIGHT = 43;

        const int SMALL_CARD_WIDTH = 60;
        const int SMALL_CARD_HEIGHT = 20;

        const int MAX_CHIP_INCREMENT = 1000000;
        /// <summary>
        /// The increments step 1,000,000, 100,000, 10,000, 1,000, 100, 5, 1, and each step takes
        /// the largest multiple of that increment. For 1,234 this gives "chips1000", "chips200",
        /// "chips30", "chips4". Unused columns stay null, and any chips left after four columns are
        /// not drawn.
        /// </summary>
        public static string[] GetChipImages(int chipCount)
        {
            string[] chipImages = new string[MAX_CHIP_COLUMNS];
            int column = 0;

            int remainder = chipCount;
            for (int chipIncrement = MAX_CHIP_INCREMENT;
                0 < chipIncrement && column < MAX_CHIP_COLUMNS; )
            {
                if (remainder >= chipIncrement)
                {
                    int chipAboveCount = chipIncrement * (remainder / chipIncrement);
                    chipImages[column++] = "chips" + chipAboveCount;
                    remainder -= chipAboveCount;
                }
                if (100 == chipIncrement)
                {
                    chipIncrement = 5;
                }
                else if (5 == chipIncrement)
                {
                    chipIncrement = 1;
                }
                else
                {
                    chipIncrement /= 10;
                }
            }
            return chipImages;
        }

        public GameTableView()
        {
        }
    }
}
