/*
 * Declares P/Invoke signatures for Win32 functions in user32.dll, so managed code can call them as
 * static methods. They cover hot-key registration, window lookup and enumeration, window text,
 * device contexts and bringing a window to the foreground.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SitNGoWizard
{
    internal class User32
    {
        // Registers a HotKey
        [DllImport("user32.dll")]  
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vlc);

        // Unregister a Hotkey
        [DllImport("user32.dll")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]  
        private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns the handle of the matching top-level window as an int, or 0 when no window
        /// matches.
        /// </summary>
        [DllImport("user32.dll")]public static extern int FindWindow(string strclassName,string strWindowName);

        /// <summary>
        /// EnumWindows calls this once per top-level window with its handle and the caller's
        /// lParam; returning false stops the enumeration.
        /// </summary>
        public delegate bool EnumCallBack(int hwnd, IntPtr lParam);  
        [DllImport("user32.Dll")] public static extern int EnumWindows(EnumCallBack x, IntPtr y);
        [DllImport("user32.dll")]public static extern int GetWindowText(int hwnd,StringBuilder buf,int nMaxCount);
        [DllImport("User32.dll")]  public static extern int GetDesktopWindow();
        /// <summary>
        /// Each device context returned here has to be released with ReleaseDC, passing the same
        /// window handle.
        /// </summary>
        [DllImport("User32.dll")] public static extern IntPtr GetWindowDC(int  hWnd);
        [DllImport("User32.dll")] public static extern int ReleaseDC(int  hWnd, IntPtr hDC);
        [DllImport("User32.dll")]  public static extern int OpenIcon(int hwnd);
        [DllImport("User32.dll")]  public static extern int GetWindow(int hwnd,int wCmd);
        [DllImport("User32.dll")] public static extern int SetForegroundWindow(int hwnd);
        // <summary> 
        // Locks the specified window and its child windows for drawing. 
        // </summary> 
        // <param name="hwnd">Handle to the window</param> 
        // <returns>true on success, false on failure</returns> 
        [DllImport("user32")]
        public static extern int LockWindowUpdate(IntPtr hwnd);
    }
}
