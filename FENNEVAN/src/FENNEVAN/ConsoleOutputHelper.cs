using System;
using System.Text;
using System.Runtime.InteropServices;

namespace FENNEVAN
{
    static class ConsoleOutputHelper
    {
        const int STD_OUTPUT_HANDLE = -11; // per http://msdn.microsoft.com/en-us/library/windows/desktop/ms683231_VS.85_.aspx
        const uint ENABLE_VIRTUAL_TERMINAL_PROCESSING = 0x0004; // per http://msdn.microsoft.com/en-us/library/windows/desktop/ms686033_VS.85_.aspx
        const uint ENABLE_PROCESSED_OUTPUT = 0x0001; // per http://msdn.microsoft.com/en-us/library/windows/desktop/ms686033_VS.85_.aspx

        [DllImport("kernel32.dll", EntryPoint = "GetConsoleMode")]
        static extern bool GetConsoleMode(IntPtr hConsoleHandle, out uint lpMode);

        [DllImport("kernel32.dll", EntryPoint = "SetConsoleMode")]
        static extern bool SetConsoleMode(IntPtr hConsoleHandle, uint dwMode);

        [DllImport("kernel32.dll", SetLastError = true, EntryPoint = "GetStdHandle")]
        static extern IntPtr GetStdHandle(int nStdHandle); //returns Handle

        /// <summary>
        /// Falls back to 80 columns when no console window is available, such as with redirected
        /// output.
        /// </summary>
        public static int WindowWidth
        {
            get
            {
                try
                {
                    return Console.WindowWidth;
                }
                catch
                {
                    return 80;
                }
            }
        }

        /// <summary>
        /// Returns how many characters go on the next line. Example: "hello world foo" at width 8
        /// gives 6, breaking before "world"; a single word longer than the width is cut at the
        /// width.
        /// </summary>
        public static int WrapPoint(string text, int width)
        {
            int searchCur = 0;

            while (true)
            {
                int nextBreak = text.IndexOfAny(new[] { ' ', '\n' }, searchCur);
                if (nextBreak == -1)
                {
                    //did not find break in the rest of the text
                    if (text.Length > width)
                    {
                        //trim text to fit window
                        return (searchCur == 0) ? width : searchCur;
                    }
                    //short enough for a single line. we're done.
                    return text.Length;
                }

                if (nextBreak > width)
                {
                    //printing up to the end of a word forces us over our chosen width, so break before this word
                    return (searchCur == 0) ? width : searchCur;
                }

                //found yet another break. set searchCur for searching next time around the loop
                searchCur = nextBreak + 1;

                //if this was a newline, consume it and exit loop
                if (text[nextBreak] == '\n')
                    return searchCur;
            }
        }

        //returns array of lines that satisfies screen rectangle
        public static string Wrap(string text, int inset)
        {
            // With less room than the inset, wrapping is skipped and the text returned as is.
            if (WindowWidth < inset)
            {
                //we don't have the room to wrap this. just give back the raw text.
                return text;
            }
            string insetText = new string(' ', inset);
            // Example: an 80-column window with inset 4 leaves 75 characters per line.
            int windowWidth = WindowWidth - inset - 1; //pad on screen sides a little

            StringBuilder finalTextBuilder = new StringBuilder();
            while (true)
            {
                int numToPrint = WrapPoint(text, windowWidth);
                finalTextBuilder.Append(insetText);
                finalTextBuilder.Append(text.Substring(0, numToPrint).TrimEnd(new[] { ' ', '\n' }));
                finalTextBuilder.Append("\n");
                text = text.Substring(numToPrint);
                if (string.IsNullOrEmpty(text))
                {
                    break;
                }
            }
            // Trims the first line's inset so the caller can print it right after a label, and
            // drops the final newline.
            return finalTextBuilder.ToString().TrimStart(new[] { ' ' }).TrimEnd(new[] { '\n' });
        }

        public static void TryConfigureANSIColorSupport()
        {
            try {
                IntPtr consoleHandle = GetStdHandle(STD_OUTPUT_HANDLE);

                uint consoleMode;
                // Fails when output is not a real console; the mode is then left unchanged.
                if (!GetConsoleMode(consoleHandle, out consoleMode))
                    return;

                // OR keeps the existing mode flags and only adds ANSI processing.
                consoleMode = consoleMode | ENABLE_VIRTUAL_TERMINAL_PROCESSING | ENABLE_PROCESSED_OUTPUT;
                if (!SetConsoleMode(consoleHandle, consoleMode))
                    return;
            } catch {}
        }
    }
}
