/*
 * Holds only a static UpdateUrl string, which stays null until some code assigns it.
 */
using DotNetBarLM;

namespace CalleDor._5
{
    class UpdateFuncs
    {
        internal static string UpdateUrl;
    }
}
