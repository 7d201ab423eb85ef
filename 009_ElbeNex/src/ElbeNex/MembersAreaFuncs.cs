/*
 * Builds a lowercase MD5 hex string from a caller-supplied value and text read from a web stream,
 * by reversing, joining with a separator character, reversing again, then hashing.
 */
namespace ElbeNex
{
    class MembersAreaFuncs
    {
        static internal string GetServerMACFromKeyServer(string s)
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            System.IO.Stream stream = wc.OpenRead("");
            System.IO.StreamReader sr = new System.IO.StreamReader(stream);
            string content = sr.ReadToEnd();
            string reverseKey = ReverseString(content);
            reverseKey = s + "\uE122" + reverseKey;
            // The two reversals give content + separator + reversed s; for s "ab" and content "xy"
            // the hashed text is "xy", the separator, then "ba".
            reverseKey = ReverseString(reverseKey);
            reverseKey = ComputeMD5(reverseKey).Replace("퐯", "").ToLower();
            return reverseKey;
        }

        static private string ComputeMD5(string str)
        {
            byte[] buffer, buffer2;
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // Encoding.Default follows the machine's code page, so non-ASCII input can hash
            // differently across systems.
            buffer = System.Text.Encoding.Default.GetBytes(str);
            buffer2 = md5.ComputeHash(buffer);
            // BitConverter.ToString yields uppercase hex pairs joined by hyphens, such as "0A-1B".
            return System.BitConverter.ToString(buffer2);
        }

        static private string ReverseString(string s)
        {
            char[] arr = s.ToCharArray();
            System.Array.Reverse(arr);
            return new string(arr);
        }
    }
}
