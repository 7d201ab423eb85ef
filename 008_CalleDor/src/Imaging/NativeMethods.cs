// The screen and GDI calls ScreenCapture uses (missing from the repository). On Windows they are the user32/gdi32
// functions; elsewhere (Mono on X11) the screen size comes from Screen and the capture from Graphics.CopyFromScreen.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Imaging
{
    internal static class NativeUser
    {
        internal static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")] private static extern int GetSystemMetricsW(int index);
        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow")] private static extern IntPtr GetDesktopWindowW();
        [DllImport("user32.dll")] internal static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32.dll")] internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>SM_CXSCREEN (0) or SM_CYSCREEN (1).</summary>
        internal static int GetSystemMetrics(int index)
        {
            if (IsWindows) return GetSystemMetricsW(index);
            Rectangle b = Screen.PrimaryScreen.Bounds;
            return index == 0 ? b.Width : b.Height;
        }

        internal static IntPtr GetDesktopWindow() { return IsWindows ? GetDesktopWindowW() : IntPtr.Zero; }

        /// <summary>Copies a rectangle of a window (the screen for the desktop) where there is no GDI.</summary>
        internal static Bitmap CopyFromScreen(IntPtr hWnd, int x, int y, int width, int height)
        {
            Control c = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            Point origin = c == null ? new Point(x, y) : c.PointToScreen(new Point(x, y));
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap)) g.CopyFromScreen(origin, Point.Empty, new Size(width, height));
            return bitmap;
        }
    }

    internal static class NativeGdi
    {
        [DllImport("gdi32.dll")] internal static extern IntPtr CreateCompatibleDC(IntPtr hdc);
        [DllImport("gdi32.dll")] internal static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int width, int height);
        [DllImport("gdi32.dll")] internal static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);
        [DllImport("gdi32.dll")] internal static extern bool BitBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int rop);
        [DllImport("gdi32.dll")] internal static extern bool DeleteDC(IntPtr hdc);
        [DllImport("gdi32.dll")] internal static extern bool DeleteObject(IntPtr obj);
    }
}
