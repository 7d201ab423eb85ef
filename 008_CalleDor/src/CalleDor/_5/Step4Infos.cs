/*
 * Record pairing a scenario string with a position string. Both start null.
 */
using CalleDor._5;

namespace CalleDor._5
{
    class Step4Infos
    {
        internal string Scenario;
        internal string Position;
    }
}
