/*
 * Exposes two screen constants. Being const, their values are compiled into each caller, so a
 * change needs callers rebuilt.
 */
namespace Dll
{
    class USER32
    {
        public const int SM_CXSCREEN = 66051;
        public const int SM_CYSCREEN = 65794;
    }
}
