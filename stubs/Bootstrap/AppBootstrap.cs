// Stand-in for the protector's start-up hook (Bootstrap.AppBootstrap) that 007's hand-history control
// calls before building itself; it prepared the protector's hidden strings, which stay hidden here
// (the string tables return placeholders), so there is nothing to prepare.
namespace Bootstrap
{
    public static class AppBootstrap
    {
        public static void Initialize() { }
    }
}
