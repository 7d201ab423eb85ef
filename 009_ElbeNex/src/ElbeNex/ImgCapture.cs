/*
 * Copies screen pixels into Bitmaps, whether the whole desktop, the working area of a control's
 * screen, or a single control. Each capture ends in CaptureWindow, which copies a rectangle from a
 * window's device context into a memory bitmap and wraps it as a Bitmap. The shared captureDelay
 * is clamped by CaptureDelay and used by CaptureControl as the pause between hiding a control and
 * copying the desktop, so the pixels beneath it can show.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ElbeNex
{
    class ImgCapture
	{
		internal static int CaptureDelay
		{
			get
			{
				return ImgCapture.captureDelay;
			}
			// Out-of-range values are clamped rather than rejected: -5 stores 0, 1500 stores 1000,
			// and 200 is stored as given.
			set
			{
				bool flag = value < 0;
				if (flag)
				{
					ImgCapture.captureDelay = 0;
					return;
				}
				flag = value > 1000;
				if (flag)
				{
					ImgCapture.captureDelay = 1000;
					return;
				}
				ImgCapture.captureDelay = value;
			}
		}
		internal static System.Drawing.Size GetScreenSize()
		{
			int width = Dll.USER32.GetSystemMetrics(0);
			int height = Dll.USER32.GetSystemMetrics(1);
			return new System.Drawing.Size(width, height);
		}
		internal static System.Drawing.Bitmap CaptureDesktop()
		{
			int width = Dll.USER32.GetSystemMetrics(0);
			int height = Dll.USER32.GetSystemMetrics(1);
			nint windowHandle = Dll.USER32.GetDesktopWindow();
			return ImgCapture.CaptureWindow(windowHandle, 0, 0, width, height);
		}
		/// <summary>
		/// Copies from the desktop window at the working area's screen coordinates, on the screen
		/// that holds the control.
		/// </summary>
		internal static System.Drawing.Bitmap CaptureWorkingArea(Control control)
		{
			System.Drawing.Rectangle workingArea = System.Windows.Forms.Screen.GetWorkingArea(control);
			nint windowHandle = Dll.USER32.GetDesktopWindow();
			return ImgCapture.CaptureWindow(windowHandle, workingArea.X, workingArea.Y, workingArea.Width, workingArea.Height);
		}
		internal static System.Drawing.Bitmap CaptureControl(System.Windows.Forms.Control control)
		{
			return ImgCapture.CaptureControl(control, false, false);
		}
		/// <summary>
		/// clientAreaOnly chooses the client area over the full Bounds; fromDesktop copies from the
		/// desktop at screen coordinates, otherwise from the control's own handle at client
		/// coordinates.
		/// </summary>
		internal static System.Drawing.Bitmap CaptureControl(System.Windows.Forms.Control control, bool clientAreaOnly, bool fromDesktop)
		{
			bool flag;
            System.Drawing.Rectangle clientRectangle;
            System.Drawing.Rectangle rectangle;
			if (clientAreaOnly)
			{
				clientRectangle = control.ClientRectangle;
				rectangle = control.RectangleToScreen(clientRectangle);
			}
			else
			{
				// Bounds are relative to the parent, so they are mapped to screen coordinates
				// through it when a parent exists.
				rectangle = control.Bounds;
				flag = control.Parent != null;
				if (flag)
				{
					rectangle = control.Parent.RectangleToScreen(rectangle);
				}
				clientRectangle = control.RectangleToClient(rectangle);
			}
			System.Drawing.Bitmap result;
			if (fromDesktop)
			{
				// flag now holds the original visibility so it can be restored after the copy.
				flag = control.Visible;
				if (flag)
				{
					control.Visible = false;
					Thread.Sleep(ImgCapture.captureDelay);
				}
				nint windowHandle = Dll.USER32.GetDesktopWindow();
				result = ImgCapture.CaptureWindow(windowHandle, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
				if (control.Visible != flag)
				{
					control.Visible = flag;
				}
			}
			else
			{
				result = ImgCapture.CaptureWindow(control.Handle, clientRectangle.X, clientRectangle.Y, clientRectangle.Width, clientRectangle.Height);
			}
			return result;
		}
		public static System.Drawing.Bitmap CaptureWindow(nint windowHandle, System.Drawing.Rectangle rectangle)
		{
			return ImgCapture.CaptureWindow(windowHandle, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		}
		/// <summary>
		/// Returns null, after releasing both device contexts, when the memory bitmap cannot be
		/// created.
		/// </summary>
		public static System.Drawing.Bitmap CaptureWindow(nint windowHandle, int x, int y, int width, int height)
		{
			nint dc = Dll.USER32.GetDC(windowHandle);
			nint memoryDc = Dll.GDI32.CreateCompatibleDC(dc);
			nint bitmapHandle = Dll.GDI32.CreateCompatibleBitmap(dc, width, height);
			if (bitmapHandle == System.IntPtr.Zero)
			{
				Dll.USER32.ReleaseDC(windowHandle, dc);
				Dll.GDI32.DeleteDC(memoryDc);
				return null;
			}
			nint oldObject = Dll.GDI32.SelectObject(memoryDc, bitmapHandle);
			Dll.GDI32.BitBlt(memoryDc, 0, 0, width, height, dc, x, y, 13369376);
			// The original object is selected back so the bitmap is free to copy into a Bitmap and
			// then delete.
			Dll.GDI32.SelectObject(memoryDc, oldObject);
			Bitmap result = System.Drawing.Image.FromHbitmap(bitmapHandle);
			Dll.USER32.ReleaseDC(windowHandle, dc);
			Dll.GDI32.DeleteDC(memoryDc);
			Dll.GDI32.DeleteObject(bitmapHandle);
			return result;
		}
		private static int captureDelay = 5;
    }

}
