// Hidden-string accessors the code calls (their table is not part of the sources): each returns a
// placeholder built from the id; no decoder and no plain text.
namespace Localization
{
    internal static class Strings
    {
        internal static string Get(int id) { return "[str:" + id + "]"; }
    }

    internal static class StringTable
    {
        internal static string Get(int id) { return "[str:" + id + "]"; }
    }

    internal static class UmnBl9NowZL9VDBifPl
    {
        internal static string AkAcWh3SMH(int id) { return "[str:" + id + "]"; }
    }
}

namespace oKwgTnZpnV4gTY5ejDd
{
    // The obfuscated message helper the stats panel calls; its text is not in the sources, so it shows a
    // placeholder built from its name.
    internal static class n3R3uUZkYCePTmoKMrV
    {
        internal static void X4dkQ8j3WJ() { System.Windows.Forms.MessageBox.Show("[msg:X4dkQ8j3WJ]"); }
    }
}
