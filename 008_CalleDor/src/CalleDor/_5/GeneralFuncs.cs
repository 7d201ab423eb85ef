/*
 * Empty class in this namespace that declares no fields, properties or methods.
 */
using CalleDor._5;

namespace CalleDor._5
{
    class GeneralFuncs
    {
    }
}
