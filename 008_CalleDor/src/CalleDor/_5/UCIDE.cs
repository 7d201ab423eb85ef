/*
 * Holds only a static IsDebug flag, which is false until set and shared process-wide.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
    class UCIDE
    {
        public static bool IsDebug;
    }
}
