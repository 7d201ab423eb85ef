// Stand-in for the protector's start-up hook that prepared its string table; the strings stay
// hidden here (Localization returns placeholders), so there is nothing to prepare.
namespace Bootstrap
{
    public static class Bootstrap
    {
        public static void Initialize() { }
    }
}
