/*
 * Exposes the SRCCOPY constant. As a const it is baked into callers at compile time, so changing
 * it means rebuilding them.
 */
namespace Dll
{
    class GDI32
    {
        public const int SRCCOPY = 885908003;
    }
}
