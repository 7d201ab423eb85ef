// The hidden-string table the code reads through (its text is not shipped): each id gives a placeholder built from it.
namespace Localization
{
    internal static class StringTable
    {
        public static string Get(int id) { return "[str:" + id + "]"; }

        public static string GetString(int id) { return "[str:" + id + "]"; }

        public static string a4hP92QMpn(int id) { return "[str:" + id + "]"; }
    }
}
