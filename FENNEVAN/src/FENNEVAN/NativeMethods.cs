/*
 * Declares Windows API functions to split a command line into arguments, format byte counts as
 * readable sizes, and read or change the console mode of standard output. The console calls go in
 * order: GetStdHandle with STD_OUTPUT_HANDLE, then GetConsoleMode, then SetConsoleMode with the
 * mode just read OR-ed with the flag constants below.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace FENNEVAN
{
    internal static class NativeMethods
    {
        /// <summary>
        /// The returned argument array is a single block that must be released with LocalFree once
        /// its strings are copied out; pNumArgs receives the argument count.
        /// </summary>
        [DllImportAttribute("shell32.dll", SetLastError = true)]
        public static extern IntPtr CommandLineToArgvW( [MarshalAs(UnmanagedType.LPWStr)] String lpCmdLine, out int pNumArgs);

        [DllImport("kernel32.dll")]
        public static extern IntPtr LocalFree(IntPtr hMem);
    
        [DllImport( "Shlwapi.dll", CharSet = CharSet.Auto )]
        public static extern long StrFormatByteSize (long fileSize, [MarshalAs(UnmanagedType.LPTStr)]System.Text.StringBuilder buffer, int bufferSize);

        [DllImport("kernel32.dll")]
        public static extern bool GetConsoleMode(IntPtr hConsoleHandle, out uint lpMode);

        [DllImport("kernel32.dll")]
        public static extern bool SetConsoleMode(IntPtr hConsoleHandle, uint dwMode);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetStdHandle(int nStdHandle);

        public static int STD_OUTPUT_HANDLE = -11;

        public static uint ENABLE_PROCESSED_OUTPUT            = 0x0001;
        public static uint ENABLE_VIRTUAL_TERMINAL_PROCESSING = 0x0004;
        public static uint DISABLE_NEWLINE_AUTO_RETURN        = 0x0008;

    }
}
