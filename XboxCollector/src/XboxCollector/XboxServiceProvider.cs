/*
 * Supplies the PIX engine with host paths and error text. Engine executables are resolved under
 * per-console folders beside the running application, and install roots come from environment
 * variables. Error codes are turned into readable text through a native call, with a hex fallback
 * when no text is found.
 */
using Microsoft.PIX;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace XboxCollector
{
    public class XboxServiceProvider : IXboxServices
    {
        [DllImport("XtfApi.dll", EntryPoint = "XtfGetErrorText", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern void NativeXtfGetErrorText(uint errorCode, StringBuilder errorText, ref int errorTextLength, StringBuilder detailText, ref int detailTextLength);
        
        public string XboxOneEngineExecutable
        {
            get
            {
                // GetDirectoryName on a base directory ending in a separator gives that directory
                // itself; for example, C:\app\ gives C:\app, so the result is
                // C:\app\XboxOne\PixEngine.exe.
                return Path.Combine(Path.GetDirectoryName(AppContext.BaseDirectory) ?? string.Empty, "XboxOne", "PixEngine.exe");
            }
        }

        public string XboxOneOnScarlettEngineExecutable
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(AppContext.BaseDirectory) ?? string.Empty, "XboxOneOnScarlett", "PixEngine.exe");
            }
        }

        public string ScarlettEngineExecutable
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(AppContext.BaseDirectory) ?? string.Empty, "Scarlett", "PixEngine.exe");
            }
        }

        public string GdkBasePath
        {
            get
            {
                // ExpandEnvironmentVariables leaves the text unchanged when the variable is not
                // defined, so in that case this returns the literal "%GameDK%" rather than null or
                // empty.
                return Environment.ExpandEnvironmentVariables("%GameDK%");
            }
        }

        public string GdkLatestPath
        {
            get
            {
                return Environment.ExpandEnvironmentVariables("%GXDKLatest%");
            }
        }

        /// <summary>
        /// The first native call passes null buffers and reads back the lengths; the second passes
        /// buffers one character longer than each length, to leave room for the terminator.
        /// </summary>
        public bool XtfGetErrorText(uint errorCode, out string errorText, out string detailText)
        {
            int errorTextLength = 0;
            int detailTextLength = 0;
            errorText = string.Empty;
            detailText = string.Empty;
            // Code zero counts as no error: both texts stay empty and false is returned without
            // calling native code.
            if (errorCode == 0U)
                return false;
            NativeXtfGetErrorText(errorCode, null, ref errorTextLength, null, ref detailTextLength);
            if (errorTextLength > 0 || detailTextLength > 0)
            {
                StringBuilder errorBuilder = new StringBuilder(errorTextLength + 1);
                StringBuilder detailBuilder = new StringBuilder(detailTextLength + 1);
                NativeXtfGetErrorText(errorCode, errorBuilder, ref errorTextLength, detailBuilder, ref detailTextLength);
                errorText = errorBuilder.ToString();
                detailText = detailBuilder.ToString();
            }
            if (string.IsNullOrWhiteSpace(errorText))
                errorText = string.Format("Could not find error text for (0x{0:X8})", errorCode);
            CollectorHost.Log("XtfGetErrorText: {0}", errorText);
            // Returns true only when every bit of this mask is also set in the code.
            return (errorCode & 202440704U) == 202440704U;
        }
    }
}
