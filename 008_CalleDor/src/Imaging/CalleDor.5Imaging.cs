/*
 * Copies screen pixels into Bitmap objects from the whole primary screen, from a screen's working
 * area, or from the area of a given control. Every path ends in CaptureWindowRect, which on
 * Windows blits from a window's device context into a new GDI bitmap and otherwise hands off to
 * NativeUser.CopyFromScreen. The shared capture delay, clamped to 0 through 1000, is the pause in
 * milliseconds taken after hiding a control so that whatever lies behind it can repaint before the
 * copy is made.
 */
using System;
using System.Windows;
using System.Drawing;
using System.Threading;

namespace Imaging
{
    class ScreenCapture
    {
        #region sizes
        
        static private int _delayBeforeStarting = 5;

        static internal int GetCaptureDelay()
        {
            return _delayBeforeStarting;
        }

        static internal void SetCaptureDelay(int value)
        {
            // Clamps to 0..1000: -3 stores 0, 1500 stores 1000, 250 stores 250.
            if (value < 0) _delayBeforeStarting = 0; else if (value > 1000) _delayBeforeStarting = 1000; else _delayBeforeStarting = value;
        }//ms
        
        static internal Size GetScreenSize()
        {
            int width;
            int height;

            // Metrics 0 and 1 are the primary screen's width and height in pixels.
            width = NativeUser.GetSystemMetrics(0/*SM_CXSCREEN*/);
            height = NativeUser.GetSystemMetrics(1/*SM_CYSCREEN*/);
            return new Size(width, height);
        }


        static internal Bitmap CaptureScreen()
        {
            int width;
            int height;
            IntPtr hWnd;

            width = NativeUser.GetSystemMetrics(0/*SM_CXSCREEN*/);
            height = NativeUser.GetSystemMetrics(1/*SM_CYSCREEN*/);
            hWnd = NativeUser.GetDesktopWindow();
            // The desktop window's device context starts at the screen origin, so (0,0) with the
            // screen size copies the whole primary screen.
            return CaptureWindowRect(hWnd, 0, 0, width, height);
        }

        static internal Bitmap CaptureWorkingArea(System.Windows.Forms.Control ctl)
        {
            // The working area is the screen holding the control minus taskbars and docked
            // toolbars, already in screen coordinates, so it can be used directly against the
            // desktop context.
            System.Drawing.Rectangle wa = System.Windows.Forms.Screen.GetWorkingArea(ctl);
            IntPtr hWnd= NativeUser.GetDesktopWindow();
            return CaptureWindowRect(hWnd, wa.X, wa.Y, wa.Width, wa.Height);
        }

        static internal Bitmap CaptureControl(System.Windows.Forms.Control ctl)
        {
           return CaptureRegion(ctl,false,false);
        }

        /// <summary>
        /// capture a control 
        /// Show: hide the control and capture the screen area behind it
        /// </summary>
        static internal Bitmap CaptureRegion(System.Windows.Forms.Control ctl,Boolean screenshotClientAreaOnly, Boolean Show)
        {
            // Capture window
            System.Drawing.Rectangle r;
            System.Drawing.Rectangle outRect;

            // For a client-only capture, r stays in client coordinates for use with the control's
            // own device context, while outRect holds the same area in screen coordinates for use
            // with the desktop.
            if(screenshotClientAreaOnly)
            {
                r = ctl.ClientRectangle;
                outRect=ctl.RectangleToScreen(r);
            }
            else
            {
                // Bounds are in parent coordinates, so they are converted to screen space through
                // the parent; the whole control, borders included, is then copied from the desktop.
                outRect = ctl.Bounds;
                // for child control
                if (ctl.Parent != null)
                {
                    outRect = ctl.Parent.RectangleToScreen(outRect);
                }
                r = ctl.RectangleToClient(outRect);
            }

            Bitmap bitmap;
            if (Show)
            {
                Boolean visible = ctl.Visible;
                if (visible)
                {
                    // Hiding the control, forcing the parent to repaint, then waiting the capture
                    // delay lets the desktop copy show what is beneath the control instead of the
                    // control itself.
                    ctl.Visible = false;
                    if (ctl.Parent != null) ctl.Parent.Update();
                    Thread.Sleep(_delayBeforeStarting);
                }
                IntPtr hWnd = NativeUser.GetDesktopWindow();
                bitmap = CaptureHandleArea(hWnd, outRect);
                // Restores the visibility recorded before the capture.
                if (ctl.Visible!=visible) ctl.Visible = visible;
            }
            else
            {
                if (screenshotClientAreaOnly)
                    bitmap = CaptureHandleArea(ctl.Handle, r);
                else
                    bitmap = CaptureHandleArea(NativeUser.GetDesktopWindow(), outRect);
            }
            return bitmap;

        }

        static public Bitmap CaptureHandleArea(IntPtr hWnd, Rectangle r)
        {
            return CaptureWindowRect(hWnd, r.X, r.Y, r.Width, r.Height);
        }

        static public Bitmap CaptureWindowRect(IntPtr hWnd, int x,int y, int width,int height)
        {
            if (!NativeUser.IsWindows) return NativeUser.CopyFromScreen(hWnd, x, y, width, height);
            IntPtr src = NativeUser.GetDC(hWnd);

            // Create device context        
            IntPtr hdcDest = NativeGdi.CreateCompatibleDC(src);
            // Create a bitmap compatible with the source
            IntPtr hBitmap = NativeGdi.CreateCompatibleBitmap(src, width, height);

            // If the bitmap cannot be created, both device contexts are released and the method
            // returns null instead of throwing, so callers must handle a null result.
            if (hBitmap == IntPtr.Zero)
            {
                NativeUser.ReleaseDC(hWnd, src);
                NativeGdi.DeleteDC(hdcDest);
                return null;
            }

            // The bitmap must be selected into the memory context for BitBlt to draw into it; the
            // previous object is kept so it can be put back before the bitmap is converted and
            // deleted.
            IntPtr hOldBitmap = NativeGdi.SelectObject(hdcDest, hBitmap);

            // Copy the screen into the bitmap
            NativeGdi.BitBlt(hdcDest, 0, 0, width, height, src, x, y, 0x00CC0020/*SRCCOPY*/);

            // put it back together
            NativeGdi.SelectObject(hdcDest, hOldBitmap);

            // System.Drawing.Image another way to make the bitmap.
            Bitmap ret = System.Drawing.Image.FromHbitmap(hBitmap);

            // clean up the mess
            NativeUser.ReleaseDC(hWnd, src);
            NativeGdi.DeleteDC(hdcDest);
            // Image.FromHbitmap makes its own copy, so the GDI bitmap can be deleted here while
            // the returned Bitmap stays usable; the caller owns that Bitmap and disposes it.
            NativeGdi.DeleteObject(hBitmap);

            return ret;
        }


        #endregion
    }

}
