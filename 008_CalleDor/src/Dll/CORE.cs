/*
 * Empty class in the Dll namespace that declares no constants or methods.
 */
namespace Dll
{
    class CORE
    {

    }
}
