// Stand-in for the protector's start-up hook that prepared its string table; the strings stay
// hidden here (Localization returns placeholders), so there is nothing to prepare.
namespace Bootstrap
{
    internal static class Bootstrap
    {
        internal static void Initialize() { }
    }
}
