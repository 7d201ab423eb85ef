using System;
using System.Runtime.InteropServices;

namespace SitNGoWizard
{
    /// <summary>The GDI calls BradeBexControl uses to copy its window to the clipboard.</summary>
    internal static class GDI32
    {
        [DllImport("gdi32.dll")] public static extern IntPtr CreateCompatibleDC(IntPtr hdc);
        [DllImport("gdi32.dll")] public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int width, int height);
        [DllImport("gdi32.dll")] public static extern bool DeleteDC(IntPtr hdc);
        [DllImport("gdi32.dll")] public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);
        [DllImport("gdi32.dll")] public static extern bool DeleteObject(IntPtr obj);
        [DllImport("gdi32.dll")] public static extern bool BitBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int rop);
    }
}

namespace SitNGoWizard.Properties
{
    internal partial class Resources
    {
        /// <summary>BradeBexControl's log4net configuration: the program's, logging to its own file.</summary>
        internal static string BradeBex_exe { get { return SitNGoWizard_exe.Replace("SitNGoWizard.exe.log.txt", "BradeBex.exe.log.txt"); } }
    }
}
