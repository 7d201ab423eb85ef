using System.Collections.Generic;
using System.Text;

namespace DorviNia
{
    /// <summary>
    /// A character-driven state machine with four inputs: quote, comma, other character, and end of
    /// input. It yields an empty list whenever the input is malformed.
    /// </summary>
    class CSVParser
    {
        /// <summary>
        /// Parses the given input string to get all elements in CSV string
        /// </summary>
        /// <param name="strInputString">Input string</param>
        /// <returns>List containing parsed elements in CSV</returns>
        public static List<string> Parser(string strInputString)
        {
            int intCharNo = 0;
            int intInputLen;            
            StringBuilder strElem = new StringBuilder();
            List<string> alParsedCsv = new List<string>();       

            intInputLen = strInputString.Length;
            strElem = strElem.Append ("");
            
            /***** Our state machine contains 9 states (0 - 8) and 4 action types            
            * State\Action  0   1   2   3
            *    0          2   0   1   5
            *    1          6   0   1   5
            *    2          4   3   3   6
            *    3          4   3   3   6
            *    4          2   8   6   7
            *    5          5   5   5   5
            *    6          6   6   6   6
            *    7          5   5   5   5
            *    8          0   0   0   0
            * ************************/

            int intCurrState = 0;
            // States: 0 is after a separator, 1 is inside an unquoted field, 2 is just after an
            // opening quote or a doubled quote, and 3 is inside a quoted field. State 4 means a
            // quote was seen inside quotes. States 5 and 7 are reached only at end of input. State
            // 6 is a sink that keeps the list cleared.
            int[][] stateMatrix = new int[9][];
            stateMatrix[0] = new int[] { 2, 0, 1, 5 };
            stateMatrix[1] = new int[] { 6, 0, 1, 5 };
            stateMatrix[2] = new int[] { 4, 3, 3, 6 };
            stateMatrix[3] = new int[] { 4, 3, 3, 6 };
            stateMatrix[4] = new int[] { 2, 8, 6, 7 };
            stateMatrix[5] = new int[] { 5, 5, 5, 5 };
            stateMatrix[6] = new int[] { 6, 6, 6, 6 };
            stateMatrix[7] = new int[] { 5, 5, 5, 5 };
            // Never used as a source row, because action 8 always moves the state on to 0.
            stateMatrix[8] = new int[4];
            
            intCharNo = 0;
            while (intCharNo < intInputLen) /***** Get each character in the input string and apply state transitions *****/
            {
                // A quote seen in state 4 goes back to 2, which appends nothing. The quote already
                // added in state 4 therefore stands for the doubled pair.
                intCurrState = stateMatrix[intCurrState][GetInputID(strInputString[intCharNo])];
                PerformAction(ref intCurrState, strInputString[intCharNo], ref strElem, ref alParsedCsv);
                intCharNo++; /***** Move to next character *****/            
            }

            /* Get next state by sending '\0' as input.
             * This is to copy last field to the list */
            intCurrState = stateMatrix[intCurrState][3];
            // The end marker is what adds the final field. Without it, the last field would never
            // reach the list.
            PerformAction(ref intCurrState, '\0', ref strElem, ref alParsedCsv);

            return alParsedCsv;
        }

        /// <summary>
        /// Determines the input type
        /// </summary>
        /// <param name="chrInput">Input character</param>
        /// <returns>
        /// Returns 0 if input character is '"'
        /// Returns 1 if input character is ','
        /// Returns 2 otherwise
        /// </returns>
        private static int GetInputID(char chrInput)
        {
            if (chrInput == '"')
            {
                return 0;
            }
            else
            {
                if (chrInput == ',')
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
        }

        /// <summary>
        /// Performs the action for the current state
        /// </summary>
        /// <param name="intCurrState">Current State</param>
        /// <param name="chrInputChar">Input Character</param>
        /// <param name="strElem">StringBuilder containing current parsed element sofar</param>
        /// <param name="alParsedCsv">List containing already parsed elements</param>
        private static void PerformAction(ref int intCurrState, char chrInputChar, ref StringBuilder strElem, ref List<string> alParsedCsv)
        {
            string strTmp = null;

            switch (intCurrState)
            {
                case 0: /***** End of reading an element *****/
                    strTmp = strElem.ToString();
                    alParsedCsv.Add(strTmp);
                    // Fields are added without trimming and with their inner quotes kept.
                    strElem = new StringBuilder(); // Clear the buffer for new string
                    break;
                case 1: /***** Start reading an element *****/
                case 3: /***** Process normal character *****/
                case 4: /***** Found Double Quote in delimited data *****/
                    strElem.Append(chrInputChar);
                    break;
                case 5: /***** Add last processed element to the list *****/
                    strTmp = strElem.ToString();
                    alParsedCsv.Add(strTmp);
                    break;
                case 6: /***** Empty the list and ignore processing current element *****/
                    // Runs for every remaining character, so once a malformed field is seen,
                    // fields added later are discarded as well.
                    alParsedCsv.Clear();
                    break;
                case 7: /***** Remove double quote in quoted strings and then add element to the list *****/
                    // Drops the closing quote, which was appended in state 4.
                    strElem.Remove ((strElem.Length - 1), 1);
                    strTmp = strElem.ToString();
                    alParsedCsv.Add(strTmp);
                    strElem = new StringBuilder();
                    intCurrState = 5; /***** This will cause this function with case 5 *******/
                    break;
                case 8: /***** Completed reading quoted string. Find ending ',''"' or '\0' *****/
                    strElem.Remove ((strElem.Length - 1), 1);
                    strTmp = strElem.ToString();
                    alParsedCsv.Add(strTmp);
                    strElem = new StringBuilder();
                    intCurrState = 0; /***** This will cause this function with case 0 *******/
                    break;
            }
        }
    }
}
