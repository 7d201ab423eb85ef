/*
 * Reports design or runtime mode from one shared static flag; the component passed in is not
 * consulted.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace DesignTimeSupport
{
    class DesignModeHelper
    {
        /// <summary>
        /// Defaults to false, so every check reports runtime mode until set.
        /// </summary>
        public static bool DesignModeEnabled;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsDesignMode(IComponent e) { return DesignModeEnabled; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRuntimeMode(IComponent e) { return !DesignModeEnabled; }
    }
}
