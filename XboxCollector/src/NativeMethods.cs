using System.Runtime.InteropServices;

namespace Xbox.Collector;

internal static class NativeMethods
{
    /// <summary>Brings the window to the front; false when Windows refuses.</summary>
    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    internal static extern bool SetForegroundWindow(IntPtr hWnd);
}
