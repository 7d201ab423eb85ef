/*
 * Evaluates arithmetic expressions given as strings, using operator, bracket and function-symbol
 * characters that the constructor gets by decrypting a serial with the username. ParseAdvanced
 * rewrites function names and constants into single characters and evaluates each function call in
 * place, sending its argument through Bbas23, which recurses for nested calls. ParseSimple and
 * ParseSimple2 then resolve bracket groups and binary operations one at a time through
 * CalculateOperation, splicing each result back into the text. Negative numbers travel as 'm' so
 * the operator scans do not mistake their sign for subtraction, and ParseSimple turns them back
 * into '-'. The InternalErr field is shared across all these calls and their recursion: it is set
 * when a final error message is thrown, so each enclosing catch rethrows that message unchanged
 * instead of wrapping it again.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Acid_Library
{
    /// <summary>
    /// The AcidParser class containing the parsing code for the parser
    /// </summary>
    public sealed class AcidParser
    {
        /// <summary>
        /// Five slots whose roles come from CalculateOperation's switch: [0] power, [1] multiply,
        /// [2] divide, [3] add and [4] subtract. Slot [4] also serves as the leading-sign
        /// character.
        /// </summary>
        char[] operators;
        /// <summary>
        /// Slot [0] opens a group and slot [1] closes it, in both the function-argument search and
        /// ParseSimple2.
        /// </summary>
        char[] brackets;
        /// <summary>
        /// Index x of a matching symbol selects case x of the function switch, and only indices 0
        /// to 13 are read.
        /// </summary>
        char[] functionSymbols;
        /// <summary>
        /// Scratch character shared by every scanning loop, including recursive ones. Each loop
        /// reads it right after setting it, so an inner call overwriting it does no harm.
        /// </summary>
        char tempchar;
        /// <summary>
        /// Set just before a final, already numbered error is thrown. The nearest catch that sees
        /// it true clears it and rethrows unchanged; a catch that sees it false wraps the message
        /// as #9.
        /// </summary>
        bool InternalErr = false;
        /// <summary>
        /// Pn and Pe hold the current-culture text of π and e. They are assigned only when the
        /// serial decrypts correctly.
        /// </summary>
        string Pn;
        string Pe;

        /// <summary>
        /// Writes the ciphertext through a decrypting CryptoStream into memory. Close flushes the
        /// last block and strips the padding (Rijndael's default CBC mode with PKCS7), so a wrong
        /// key usually shows up there as a CryptographicException. The key must be 16, 24 or 32
        /// bytes, and the IV 16 bytes.
        /// </summary>
        private byte[] DecryptStringFromBytes_Aes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherText, 0, cipherText.Length);
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }

        /// <summary>
        /// Base64-decodes the text, derives the key and IV from the key string and a fixed salt,
        /// decrypts, and reads the plaintext as UTF-16 (Encoding.Unicode), two bytes per character.
        /// A malformed base64 string throws FormatException before any decryption.
        /// </summary>
        private string DecryptStringFromString(string text, string key, int keylength)
        {
            //Put text from base64 text to bytes
            byte[] textbytes = Convert.FromBase64String(text);

            //Derive key and IV from the input string and the salt value
            PasswordDeriveBytes keyentry = new PasswordDeriveBytes(key, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));

            // Successive GetBytes calls continue one derivation stream, so the 16 IV bytes follow
            // the key bytes rather than repeating them.
            if (keylength == 128)
            {
                //Decrypt with generated Key and Initialization Vector... 128 bit keylength
                byte[] decrypted = this.DecryptStringFromBytes_Aes(textbytes, keyentry.GetBytes(16), keyentry.GetBytes(16));
                //return Unicode encoding of bytes
                return Encoding.Unicode.GetString(decrypted);
            }
            else if (keylength == 192)
            {
                //Decrypt with generated Key and Initialization Vector... 192 bit keylength
                byte[] decrypted = this.DecryptStringFromBytes_Aes(textbytes, keyentry.GetBytes(24), keyentry.GetBytes(16));
                //return Unicode encoding of bytes
                return Encoding.Unicode.GetString(decrypted);
            }
            else if (keylength == 256)
            {
                //Decrypt with generated Key and Initialization Vector... 256 bit keylength
                byte[] decrypted = this.DecryptStringFromBytes_Aes(textbytes, keyentry.GetBytes(32), keyentry.GetBytes(16));
                //return Unicode encoding of bytes
                return Encoding.Unicode.GetString(decrypted);
            }
            else
            {
                // For any other length the number itself comes back as text, for example "100".
                // The constructor always passes 256, so it never takes this path.
                return keylength.ToString();
            }
        }

        /// <summary>
        /// Deletes three characters, at original positions 6, 13 and 20, because each later cut is
        /// counted in the already shortened string. A 21-character input becomes 18 characters.
        /// Anything shorter than 21 makes a Substring call throw ArgumentOutOfRangeException.
        /// </summary>
        public static string UNM(string text)
        {
            string output = text;
            // After this cut, original index 13 sits at index 12, and after the next cut original
            // index 20 sits at index 18.
            output = (output.Substring(0, 6)) + (output.Substring(7));
            output = (output.Substring(0, 12)) + (output.Substring(13));
            output = (output.Substring(0, 18)) + (output.Substring(19));
            return output;
        }

        /// <summary>
        /// Produces 14 characters: one start character plus one per step. That matches the x &lt;
        /// 14 loops and the 14 switch cases. The first character code is closingBracket + 56, and
        /// the steps add up to 18, so the last is closingBracket + 74.
        /// </summary>
        private string BuildFunctionSymbols(char closingBracket)
        {
            // Each function symbol follows the previous one by a fixed step
            int[] steps = { 1, 1, 1, 3, 1, 1, 1, 1, 1, 2, 3, 1, 1 };
            string symbols = ((char)(closingBracket + 56)).ToString();
            for (int s = 0; s < steps.Length; s++)
            {
                // symbols[s] is the character appended on the previous round, so each step is
                // added to its immediate predecessor.
                symbols += ((char)(symbols[s] + steps[s])).ToString();
            }

            return symbols;
        }

        /// <summary>
        /// Strips the serial with UNM, decrypts it with the username as a 256-bit key, and splits
        /// the plaintext into the parser's character sets. Base64 or padding failures throw
        /// straight out of the constructor.
        /// </summary>
        public AcidParser(string Username, string Serial)
        {
            string UNMast = UNM(Serial);
            string deserial = this.DecryptStringFromString(UNMast, Username, 256);
            // Seven characters are five operators followed by the two brackets. For example,
            // plaintext of length 7 fills operators with indices 0–4 and brackets with 5–6.
            if (deserial.Length == 7)
            {
                operators = deserial.ToCharArray(0, 5);
                brackets = deserial.ToCharArray(5, 2);
                // The function symbols are not stored in the serial. They are computed from the
                // closing bracket, so both depend on the same decryption.
                functionSymbols = BuildFunctionSymbols(brackets[1]).ToCharArray();

                Pn = Math.PI.ToString();
                Pe = Math.E.ToString();
            }
            else
            {
                /* SAFEGUARD
                 * DO NOT CHANGE THESE VALUES
                 * This forces unmatching serialnames to always fail in evaluating a certain type of syntax
                 */
                operators = "0421934934887845r457".ToCharArray();
                // These arrays are longer than the highest indices the parser reads, so lookups do
                // not go out of range. Pn and Pe stay null on this path, so ParseAdvanced's
                // Pn.Replace throws NullReferenceException, which its outer catch reports as #9.
                brackets = "+aofjeiere-".ToCharArray();
                functionSymbols = ("*-=-fU32+c5U8.sd'dwwewe").ToCharArray();

            }
        }

        /// <summary>
        /// ParseAdvanced(string inputstring) : The secondary parser following the ParseAdvanced rule(s).
        /// Evaluates functions such as sin, cos and log, and the constants pi and ee (Euler)
        /// </summary>
        public string ParseAdvanced(string inputstring)
        {
            // Public entry for expressions with functions and constants: normalizes signs and
            // names, evaluates each function call in place, then hands the remaining plain
            // arithmetic to ParseSimple.
            string outval;
            //Check if the inputstring has spaces in after whitespaces have been removed in parent param function.
            if (inputstring.Contains(" ") == true)
            {
                // This throw comes before the try, so it leaves the method as it is, without the
                // #9 wrapping and without touching InternalErr.
                throw new Exception("Error: Expression contains white spaces. (ErrorCode: #6)");
            }
            try
            {
                // Checks if first char is - and if it is it replaces it with m, which is only valid for math ops.
                if (inputstring[0] == operators[4])
                {
                    // A leading minus becomes 'm' so the operator search does not split the
                    // expression at index 0. CalculateOperation turns 'm' back into '-' just before numbers
                    // are parsed.
                    inputstring = ("m" + (inputstring.Substring(1)));
                }

                // Replaces double ops
                inputstring = inputstring.Replace("*+", "*");
                // Each Replace is a single left-to-right pass, so runs of signs are only partly
                // collapsed. "3---2" becomes "3+-2" here, and ParseSimple's repeat of these rules
                // then turns it into "3-2".
                inputstring = inputstring.Replace("/+", "/");
                inputstring = inputstring.Replace("++", "+");
                inputstring = inputstring.Replace("^+", "^");
                inputstring = inputstring.Replace("-+", "-");
                inputstring = inputstring.Replace("+-", "-");
                inputstring = inputstring.Replace("--", "+");

                // Replaces last two chars of calculation type if they are -
                inputstring = inputstring.Replace("*-", "*m");
                // The sign after an operator or opening bracket becomes 'm' and stays with the
                // right operand. For example, "2*-3" becomes "2*m3", and CalculateOperation yields
                // "m6".
                inputstring = inputstring.Replace("/-", "/m");
                inputstring = inputstring.Replace("^-", "^m");
                inputstring = inputstring.Replace("(-", "(m");

                // The constants become plain numbers before the function shorthand runs. "E-" then
                // becomes "Em" so the exponent sign of scientific notation such as "1E-05" is not
                // split off as subtraction.
                inputstring = inputstring.Replace("pi", Pn.Replace("-", "m"));
                inputstring = inputstring.Replace("ee", Pe.Replace("-", "m"));
                inputstring = inputstring.Replace("E-", "Em");
                // Advanced Syntax shorthand'ing: each function name is replaced by a single character
                inputstring = inputstring.Replace("abs", "a");
                // Longer names are replaced before the names they contain: acos, asin, atan and
                // cosh before cos, sinh before sin, tanh before tan, log10 before log. Doing cos
                // first would turn "cosh" into "gh" and "acos" into "ag".
                inputstring = inputstring.Replace("acos", "b");
                inputstring = inputstring.Replace("asin", "c");
                inputstring = inputstring.Replace("atan", "d");
                inputstring = inputstring.Replace("cosh", "h");
                inputstring = inputstring.Replace("cos", "g");
                inputstring = inputstring.Replace("log10", "j");
                inputstring = inputstring.Replace("log", "i");
                inputstring = inputstring.Replace("sinh", "l");
                inputstring = inputstring.Replace("sin", "k");
                inputstring = inputstring.Replace("tanh", "q");
                inputstring = inputstring.Replace("tan", "n");
                inputstring = inputstring.Replace("rad", "r");
                inputstring = inputstring.Replace("deg", "s");

                // Advanced Syntax Parser
                bool Advanced = true;
                // input holds the index of the match found at the current character. It is reset
                // after each character so the next one can match.
                int input;
                input = 0;
                // Each replacement changes the string, so the scan restarts from the beginning
                // until a full pass finds no function symbol.
                while (Advanced == true)
                {
                    Advanced = false;
                    input = 0;
                    for (int i = 0; i < inputstring.Length; i++)
                    {
                        tempchar = inputstring[i];
                        // Once a match sets input to i, the remaining x values are skipped for
                        // this character. At i = 0, input stays 0, but tempchar still holds the
                        // old character, so no further symbol matches it.
                        for (int x = 0; input == 0 && x < 14; x++)
                        {
                            if (tempchar == functionSymbols[x])
                            {
                                Advanced = true;
                                input = i;
                                // end is incremented before it is read, so the first character
                                // examined is i + 2. The character at i + 1 is taken to be the
                                // opening bracket and is never checked.
                                int end = i + 1;
                                int bracket = 0;
                                // Depth counts nested opening brackets. The first closing bracket
                                // met at depth zero ends the search with end on it. A symbol in
                                // one of the last two positions never enters the loop and reports
                                // #5.
                                while (Advanced == true && end < inputstring.Length - 1)
                                {
                                    end++;
                                    if (inputstring[end] == brackets[0])
                                    {
                                        bracket++;
                                    }
                                    else if (inputstring[end] == brackets[1])
                                    {
                                        if (bracket == 0)
                                        {
                                            Advanced = false;
                                        }

                                        bracket--;
                                    }
                                }

                                // Advanced still true means no closing bracket was found before
                                // the end of the string.
                                if (Advanced == true)
                                {
                                    this.InternalErr = true;
                                    throw new Exception("Error: Missing or illegal combination of brackets. (ErrorCode: #5)");
                                }

                                // Set back to true so the outer while makes another full pass over
                                // the changed string.
                                Advanced = true;

                                try
                                {
                                    // For a symbol at i = 3 whose brackets sit at 4 and 9, the
                                    // argument is Substring(5, 4), characters 5 to 8. Bbas23
                                    // evaluates it, so any nested calls inside resolve first.
                                    // Characters 3 to 9 are replaced by the result, with '-'
                                    // written as 'm'.
                                    switch (x)
                                    {
                                        case 0:
                                            inputstring = inputstring.Substring(0, i) + Math.Abs(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 1:
                                            inputstring = inputstring.Substring(0, i) + Math.Acos(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 2:
                                            inputstring = inputstring.Substring(0, i) + Math.Asin(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 3:
                                            inputstring = inputstring.Substring(0, i) + Math.Atan(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 4:
                                            inputstring = inputstring.Substring(0, i) + Math.Cos(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 5:
                                            inputstring = inputstring.Substring(0, i) + Math.Cosh(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 6:
                                            inputstring = inputstring.Substring(0, i) + Math.Log(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 7:
                                            inputstring = inputstring.Substring(0, i) + Math.Log10(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 8:
                                            inputstring = inputstring.Substring(0, i) + Math.Sin(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 9:
                                            inputstring = inputstring.Substring(0, i) + Math.Sinh(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 10:
                                            inputstring = inputstring.Substring(0, i) + Math.Tan(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 11:
                                            inputstring = inputstring.Substring(0, i) + Math.Tanh(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 12:
                                            // Case 12 converts degrees to radians and case 13
                                            // converts radians to degrees, through the two helpers
                                            // below.
                                            inputstring = inputstring.Substring(0, i) + this.DegToRad(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                        case 13:
                                            inputstring = inputstring.Substring(0, i) + this.RadToDeg(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                            break;
                                    }
                                }
                                catch (Exception e)
                                {
                                    //Generate error for Bad sytnax..
                                    string temp = this.Bbas23(inputstring.Substring(i + 2, (end - i - 2)));
                                    double tempdb;
                                    if (!Double.TryParse(temp, out tempdb))
                                    {
                                        this.InternalErr = true;
                                        throw new Exception("Error: Tried calculating a non-numeric value using an advanced function '" + temp + "'. (ErrorCode: #4)");
                                    }
                                    else
                                    {
                                        this.InternalErr = true;
                                        throw new Exception("Error: " + e.Message + ". (ErrorCode: #9)");
                                    }
                                }

                                if (inputstring[i] == operators[4])
                                {
                                    inputstring = inputstring.Substring(0, i) + "m" + inputstring.Substring(i + 2);
                                }
                            }
                        }
                        // Clears the match marker before moving on to the next character.
                        input = 0;
                    }
                }

                try
                {
                    // The text now holds only numbers, operators and brackets. ParseSimple
                    // evaluates it and turns 'm' back into '-'.
                    outval = this.ParseSimple(inputstring);
                }
                catch
                {
                    // ParseSimple only throws messages that are already final.
                    this.InternalErr = true;
                    throw;
                }
            }
            catch (Exception e)
            {
                if (InternalErr == true)
                {
                    this.InternalErr = false;
                    throw e;
                }
                else
                {
                    throw new Exception("Error: " + e.Message + ". (ErrorCode: #9)");
                }
            }

            return outval;
        }

        public string Bbas23(string inputstring)
        {
            // Checks if first char is - and if it is it replaces it with m, which is only valid for math ops.
            if (inputstring[0] == operators[4])
            {
                // Arguments reaching here from ParseAdvanced already start with 'm' rather than a
                // sign, because "(-" was rewritten. This covers direct calls.
                inputstring = ("m" + (inputstring.Substring(1)));
            }

            // Advanced Syntax Parser
            bool Advanced = true;
            int input;
            input = 0;
            // The loop and bracket search mirror ParseAdvanced exactly, so a change to one belongs
            // in both.
            while (Advanced == true)
            {
                Advanced = false;
                input = 0;
                for (int i = 0; i < inputstring.Length; i++)
                {
                    tempchar = inputstring[i];
                    for (int x = 0; input == 0 && x < 14; x++)
                    {
                        if (tempchar == functionSymbols[x])
                        {
                            Advanced = true;
                            input = i;
                            int end = i + 1;
                            int bracket = 0;
                            // Same depth counting as in ParseAdvanced: the first closing bracket
                            // at depth zero ends the argument.
                            while (Advanced == true && end < inputstring.Length - 1)
                            {
                                end++;
                                if (inputstring[end] == brackets[0])
                                {
                                    bracket++;
                                }
                                else if (inputstring[end] == brackets[1])
                                {
                                    if (bracket == 0)
                                    {
                                        Advanced = false;
                                    }

                                    bracket--;
                                }
                            }

                            if (Advanced == true)
                            {
                                this.InternalErr = true;
                                throw new Exception("Error: Missing or illegal combination of brackets. (ErrorCode: #5)");
                            }

                            Advanced = true;

                            try
                            {
                                // The case order must match the order of functionSymbols, because
                                // x is both the symbol index and the case label.
                                switch (x)
                                {
                                    case 0:
                                        inputstring = inputstring.Substring(0, i) + Math.Abs(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 1:
                                        inputstring = inputstring.Substring(0, i) + Math.Acos(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 2:
                                        inputstring = inputstring.Substring(0, i) + Math.Asin(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 3:
                                        inputstring = inputstring.Substring(0, i) + Math.Atan(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 4:
                                        inputstring = inputstring.Substring(0, i) + Math.Cos(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 5:
                                        inputstring = inputstring.Substring(0, i) + Math.Cosh(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 6:
                                        inputstring = inputstring.Substring(0, i) + Math.Log(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 7:
                                        inputstring = inputstring.Substring(0, i) + Math.Log10(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 8:
                                        inputstring = inputstring.Substring(0, i) + Math.Sin(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 9:
                                        inputstring = inputstring.Substring(0, i) + Math.Sinh(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 10:
                                        inputstring = inputstring.Substring(0, i) + Math.Tan(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 11:
                                        inputstring = inputstring.Substring(0, i) + Math.Tanh(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 12:
                                        inputstring = inputstring.Substring(0, i) + this.DegToRad(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                    case 13:
                                        inputstring = inputstring.Substring(0, i) + this.RadToDeg(Convert.ToDouble(this.Bbas23(inputstring.Substring(i + 2, (end - i - 2))))).ToString().Replace("-", "m") + inputstring.Substring(end + 1);
                                        break;
                                }
                            }
                            catch (Exception e)
                            {
                                //Generate error for Bad sytnax..
                                string temp = this.Bbas23(inputstring.Substring(i + 2, (end - i - 2)));
                                double tempdb;
                                if (!Double.TryParse(temp, out tempdb))
                                {
                                    this.InternalErr = true;
                                    throw new Exception("Error: Tried calculating a non-numeric value using an advanced function '" + temp + "'. (ErrorCode: #4)");
                                }
                                else
                                {
                                    this.InternalErr = true;
                                    throw new Exception("Error: " + e.Message + ". (ErrorCode: #9)");
                                }
                            }

                            if (inputstring[i] == operators[4])
                            {
                                inputstring = inputstring.Substring(0, i) + "m" + inputstring.Substring(i + 2);
                            }
                        }
                    }
                    input = 0;
                }
            }

            try
            {
                // ParseSimple's own catch clears the flag before rethrowing, so it is set again
                // here to stop enclosing catches from wrapping the message.
                return this.ParseSimple(inputstring);
            }
            catch
            {
                // ParseSimple only throws messages that are already final.
                this.InternalErr = true;
                throw;
            }
        }

        /// <summary>
        /// For example, 180 gives π (about 3.14159).
        /// </summary>
        public double DegToRad(double input)
        {
            return input * (Math.PI / 180);
        }

        /// <summary>
        /// For example, π gives 180.
        /// </summary>
        public double RadToDeg(double input)
        {
            return input * (180 / Math.PI);
        }

        /// <summary>
        /// (ParseSimple(string inputstring) : The parser. Evaluates simple expressions like ( *, /, + or - operators)
        /// </summary>
        public string ParseSimple(string inputstring)
        {
            // Evaluates bracket groups and binary operators. It normalizes signs and exponents,
            // delegates to ParseSimple2, then converts every 'm' back to '-' for the caller.
            GC.KeepAlive(this);
            //Check if the inputstring has spaces in after whitespaces have been removed in parent param function.
            if (inputstring.Contains(" ") == true)
            {
                // The flag is set, but this throw is outside the try below, so it leaves the
                // method directly.
                this.InternalErr = true;
                throw new Exception("Error: Expression contains white spaces. (ErrorCode: #6)");
            }

            try
            {
                // Checks if first char is - and if it is it replaces it with m, which is only valid for math ops.
                if (inputstring[0] == operators[4])
                {
                    // An empty input throws IndexOutOfRangeException here, which the catch below
                    // wraps as #9.
                    inputstring = ("m" + (inputstring.Substring(1)));
                }

                // Replaces double ops
                inputstring = inputstring.Replace("*+", "*");
                inputstring = inputstring.Replace("/+", "/");

                inputstring = inputstring.Replace("^+", "^");
                // These rules repeat ParseAdvanced's, so text coming straight to ParseSimple gets
                // the same sign collapsing.
                inputstring = inputstring.Replace("++", "+");
                inputstring = inputstring.Replace("-+", "-");
                inputstring = inputstring.Replace("+-", "-");
                inputstring = inputstring.Replace("--", "+");

                // Replaces last two chars of calculation type if they are -
                inputstring = inputstring.Replace("*-", "*m");
                inputstring = inputstring.Replace("/-", "/m");
                inputstring = inputstring.Replace("^-", "^m");
                inputstring = inputstring.Replace("(-", "(m");

                inputstring = inputstring.Replace("E-", "Em");
                // "1E+20" becomes "1E20", which still parses, and its '+' no longer looks like
                // addition to the operator scan.
                inputstring = inputstring.Replace("E+", "E");

                string outval = this.ParseSimple2(inputstring);
                // Results carry 'm' for negatives throughout the evaluation and become '-' only
                // here, at the outermost ParseSimple.
                outval = outval.Replace("m", "-");
                return outval;
            }
            catch (Exception e)
            {
                // Same flag protocol as ParseAdvanced: final messages pass through unchanged and
                // the flag is cleared, while others are wrapped as #9.
                if (this.InternalErr == true)
                {
                    this.InternalErr = false;
                    throw e;
                }
                else
                {
                    throw new Exception("Error: " + e.Message + "ErrorCode: #9");
                }
            }
        }

        /// <summary>
        /// Evaluates bracket-free arithmetic, or first reduces one bracket group by recursion. It
        /// scans from the right for the rightmost closing bracket and its matching opening bracket.
        /// If there are none, it repeatedly evaluates the highest-ranked binary operation until no
        /// operator remains.
        /// </summary>
        private string ParseSimple2(string inputstring)
        {
            GC.KeepAlive(this);

            //Parser settings
            int start = 0;
            int bra = 0;
            int end = inputstring.Length - 1;
            bool check = true;
            int bracket = 0;
            try
            {
                while (check == true)
                {
                    // Scanning runs right to left, so the first closing bracket met is the
                    // rightmost one in the string.
                    tempchar = inputstring[end];

                    // The check happens before the character is processed, so index 0 is still
                    // examined on the last round.
                    if (end < 1)
                    {
                        check = false;
                    }

                    // An opening bracket at depth zero matches the working closing bracket. start
                    // marks the first character inside the group.
                    if (tempchar == brackets[0])
                    {
                        if (bracket == 0)
                        {
                            start = end + 1;
                            check = false;
                        }
                        else
                        {
                            bracket--;
                        }
                    }
                    else if (tempchar == brackets[1])
                    {
                        // bra records only the first closing bracket met. Later closing brackets
                        // just deepen the nesting.
                        if (bra == 0)
                        {
                            bra = end;
                            //reset bracket level count... since a new bracket is now the working bracket...
                            bracket = 0;
                        }
                        else
                        {
                            bracket++;
                        }
                    }

                    end--;
                }
            }
            catch (Exception eex)
            {
                this.InternalErr = true;
                throw eex;
            }

            // Writing [ and ] for the brackets, take "[1+[2*3]]": bra = 8 and start = 1, so temp =
            // "1+[2*3]". Its recursion gives 7, and the splice leaves "7" to be parsed again.
            if (bra > 0)
            {
                try
                {
                    string temp = inputstring.Substring(start, (bra - start));
                    // The inner text is reduced first. The whole string is then parsed again so
                    // that any bracket groups further left are handled on later calls.
                    temp = ParseSimple2(inputstring.Substring(0, start - 1) + ParseSimple2(temp) + inputstring.Substring(bra + 1));
                    return temp;
                }
                catch (Exception ee)
                {
                    // A start below 1 covers the case with no matching opening bracket: start is
                    // 0, so Substring(0, -1) throws. That case is reported as a bracket error
                    // (#5).
                    if (start < 1)
                    {
                        this.InternalErr = true;
                        throw new Exception("Error: Missing or illegal combination of brackets. (ErrorCode: #5)");
                    }

                    throw ee;
                }
            }
            else
            {
                // Ranks: ^ first, then * and /, then + and -
                check = true;
                // Ranks in type: 1 for power, 2 for multiply and divide, 3 for add and subtract, 4
                // meaning none found.
                int start2 = -1;
                int end2 = 0;
                int range = 9;
                int type = 4;
                while (check == true)
                {
                    start2 = -1;
                    end2 = 0;
                    range = 0;
                    type = 4;
                    // Finds the first operator of the highest rank
                    for (int i = 0; i < inputstring.Length; i++)
                    {
                        tempchar = inputstring[i];
                        // The type > n tests keep the first operator of the best rank, so equal
                        // ranks evaluate left to right. "8/2*2" does 8/2 first, giving 8. "2^3^2"
                        // gives 8^2 = 64.
                        if (tempchar == operators[0])
                        {
                            if (type > 1)
                            {
                                range = i;
                                type = 1;
                            }
                        }
                        else if (tempchar == operators[1] || tempchar == operators[2])
                        {
                            if (type > 2)
                            {
                                range = i;
                                type = 2;
                            }
                        }
                        else if (tempchar == operators[3] || tempchar == operators[4])
                        {
                            if (type > 3)
                            {
                                range = i;
                                type = 3;
                            }
                        }
                    }

                    // Walks left from the chosen operator to the previous operator. Its index
                    // becomes start2, and -1 means the left operand starts the string.
                    for (int i = range; i > 0; i--)
                    {
                        tempchar = inputstring[i - 1];
                        if (tempchar == operators[0] || tempchar == operators[1] || tempchar == operators[2] || tempchar == operators[3] || tempchar == operators[4])
                        {
                            start2 = (i - 1);
                            i = 0;
                        }
                    }

                    // Walks right to the next operator, which ends the right operand.
                    for (int i = range + 1; i < inputstring.Length; i++)
                    {
                        tempchar = inputstring[i];
                        if (tempchar == operators[0] || tempchar == operators[1] || tempchar == operators[2] || tempchar == operators[3] || tempchar == operators[4])
                        {
                            end2 = i;
                            i = inputstring.Length;
                        }
                    }

                    // range 0 means no operator was found past index 0. A leading 'm' is not an
                    // operator, so text like "m5" is final.
                    if (range == 0)
                    {
                        check = false;
                    }
                    else
                    {
                        // No operator to the right means the right operand runs to the end of the
                        // string.
                        if (end2 == 0)
                        {
                            end2 = inputstring.Length;
                        }

                        try
                        {
                            // Example: "2+3*4" gives range = 3, start2 = 1 and end2 = 5. CalculateOperation
                            // turns "3*4" into "12", leaving "2+12". Results carry 'm' for
                            // negatives, so they are not taken for operators on the next pass.
                            inputstring = inputstring.Substring(0, (start2 + 1)) + this.CalculateOperation(inputstring.Substring((start2 + 1), (end2 - (start2 + 1)))).ToString().Replace("E+", "E") + inputstring.Substring(end2);
                        }
                        catch (Exception e)
                        {
                            // An unflagged failure with start2 = -1 means the operation begins at
                            // the start of the text. That case is reported as #8, and any other
                            // case is passed on.
                            if (this.InternalErr == false)
                            {
                                if (start2 == -1)
                                {
                                    this.InternalErr = true;
                                    throw new Exception("Error: Illegal use of mathematical operators or brackets(ErrorCode: #8)");
                                }
                                throw e;
                            }
                            else
                            {
                                throw e;
                            }
                        }
                    }
                }

                // Only a single number remains, possibly with 'm' for a minus sign.
                return inputstring;
            }
        }

        /// <summary>
        /// Computes one binary operation such as "3*4" or "m5-8". It locates the operator, converts
        /// the operands, applies the operation and returns the result as text with '-' written as
        /// 'm'. ParseSimple2 passes only substrings bounded by neighbouring operators, so one
        /// operator is expected. If there are several, the last one wins.
        /// </summary>
        private string CalculateOperation(string inputstring)
        {
            GC.KeepAlive(this);
            int index = 0;
            int eval = 0;
            for (int i = 0; i < inputstring.Length; i++)
            {
                tempchar = inputstring[i];
                if (tempchar == operators[0])
                {
                    index = i;
                    eval = 1;
                }

                if (tempchar == operators[1])
                {
                    index = i;
                    eval = 2;
                }

                if (tempchar == operators[2])
                {
                    index = i;
                    eval = 3;
                }

                if (tempchar == operators[3])
                {
                    index = i;
                    eval = 4;
                }

                if (tempchar == operators[4])
                {
                    index = i;
                    eval = 5;
                }
            }

            // index 0 means there is no operator, or the only one is at position 0, so there is no
            // left operand.
            if (index != 0)
            {
                // 'm' becomes '-' only after the operator index is fixed. "m5-8" is scanned with
                // index 2, then converts as "-5" and "8", giving m13.
                inputstring = inputstring.Replace("m", "-");
                double value1;
                double value2;
                try
                {
                    //generate error if conversions are impossible---Fail early
                    value1 = Convert.ToDouble(inputstring.Substring(0, index));
                    value2 = Convert.ToDouble(inputstring.Substring(index + 1));
                }
                catch
                {
                    //Generate error for Bad sytnax..
                    double tempdb;
                    string tempst = inputstring.Substring(0, index);
                    if (!Double.TryParse(inputstring.Substring(0, index), out tempdb))
                    {
                        string temp = tempst;

                        // For example, "2+*3" picks the last operator, leaving "2+" on the left.
                        // That side contains an operator, so the error is #8.
                        if (temp.Contains(operators[0].ToString()) || temp.Contains(operators[1].ToString()) || temp.Contains(operators[2].ToString()) || temp.Contains(operators[3].ToString()) || temp.Contains(operators[4].ToString()) || temp == "")
                        {
                            this.InternalErr = true;
                            throw new Exception("Error: Illegal use of mathematical operators or brackets. (ErrorCode: #8)");
                        }
                        else
                        {
                            this.InternalErr = true;
                            throw new Exception("Error: Tried calculating a non-numeric value '" + temp + "'. (ErrorCode: #3)");
                        }
                    }
                    else
                    {
                        // The right-hand operand gets the same classification, used only when the
                        // left side parsed.
                        string temp2 = (tempst = inputstring.Substring(index + 1));
                        if (!Double.TryParse(inputstring.Substring(index + 1), out tempdb))
                        {
                            if (temp2.Contains(operators[0].ToString()) || temp2.Contains(operators[1].ToString()) || temp2.Contains(operators[2].ToString()) || temp2.Contains(operators[3].ToString()) || temp2.Contains(operators[4].ToString()) || temp2 == "")
                            {
                                this.InternalErr = true;
                                throw new Exception("Error: Illegal use of mathematical operators or brackets. (ErrorCode: #8)");
                            }
                            else
                            {
                                this.InternalErr = true;
                                throw new Exception("Error: Tried calculating a non-numeric value '" + temp2 + "'. (ErrorCode: #3)");
                            }
                        }
                    }

                    return "0";
                }

                //End Error generation...

                //Start calculation...
                try
                {
                    switch (eval)
                    {
                        case 1:
                            // A negative base with an exponent below 1 is rejected. So -8^0.5 and
                            // -2^-1 fail, while -2^2 gives 4.
                            if (value1 < 0 && value2 < 1)
                            {
                                this.InternalErr = true;
                                throw new Exception("Error: Calculating the square of a negative number! Irrational numbers not supported. (ErrorCode: #1)");
                            }

                            return Math.Pow(value1, value2).ToString().Replace("-", "m");
                        case 2:
                            return (value1 * value2).ToString().Replace("-", "m");
                        case 3:
                            // An exact zero divisor is rejected with #2 before dividing.
                            if (value2 == 0)
                            {
                                this.InternalErr = true;
                                throw new Exception("Error: Division by zero is an illegal mathematical operation. (ErrorCode: #2)");
                            }
                            else
                            {
                                return (value1 / value2).ToString().Replace("-", "m");
                            }

                        case 4:
                            // Negative results such as 5-8 = -3 come back as "m3" so the next
                            // operator scan ignores their sign.
                            return (value1 + value2).ToString().Replace("-", "m");
                        case 5:
                            return (value1 - value2).ToString().Replace("-", "m");
                        default:
                            return "0";
                    }
                }
                catch (Exception ex)
                {
                    // Numbered errors from the cases above pass through. Anything else is flagged
                    // and wrapped as #9.
                    if (this.InternalErr == true)
                    {
                        throw ex;
                    }
                    else
                    {
                        this.InternalErr = true;
                        throw new Exception("Error: " + ex.Message + "ErrorCode: #9");
                    }
                }
            }
            else
            {
                /*
                 * THIS SHOULD NEVER HAPPEN!
                 */
                this.InternalErr = true;
                // Raised when index stays 0, meaning no operator follows the first character of
                // the operation text.
                throw new Exception("Error: Missing or illegal combination of mathematical operators. (ErrorCode: #7)");
            }
        }
    }
}
