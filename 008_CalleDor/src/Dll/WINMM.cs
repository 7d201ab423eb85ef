/*
 * Empty class in the Dll namespace with no constants, fields or methods.
 */
namespace Dll
{
    class WINMM
    {

    }
}
