/*
 * Exposes only a static ConfigPath string, shared across the whole process and null until some
 * code assigns it.
 */
using System.Windows.Forms;
using CalleDor._5;

namespace CalleDor._5
{
    class ConfigReader
    {
        public static string ConfigPath;
    }
}
