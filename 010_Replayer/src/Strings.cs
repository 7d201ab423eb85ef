// Stand-ins for the string-hiding helpers the obfuscated code calls: the accessor gives a placeholder
// built from the id (the hidden text is not restored), the start-up call does nothing.
namespace OmsjhG1tXKeicI0GF1
{
    internal static class EI2Ov2jUywF7JerLaS
    {
        internal static string Rhgay2wmdX(int id) { return "[str:" + id + "]"; }
    }
}

namespace VBp2yXD6gP1cFX3l94
{
    internal static class g19dfq5961s9KQeuq5
    {
        internal static void EWbahVqzK6Ndl() { }
    }
}
