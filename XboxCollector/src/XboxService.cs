/*
 * Implements IXboxServices with two kinds of helpers. One looks up error text through the native
 * XtfGetErrorText in two passes. The others build paths to per-platform engine executables beside
 * the app and to GDK folders taken from environment variables.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.PIX;

namespace Xbox.Collector;

public class XboxService : IXboxServices
{
    [DllImport("XtfApi.dll", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
    private static extern void XtfGetErrorText(uint hresult, StringBuilder errorMessage, ref int errorMessageLength, StringBuilder userAction, ref int userActionLength);

    public bool XtfGetErrorText(uint hresult, out string? errorMessage, out string? actionText)
    {
        int errorMessageLength = 0;
        int actionTextLength = 0;

        errorMessage = string.Empty;
        actionText = string.Empty;

        // Zero (S_OK) has no error text, so the outputs stay empty strings and false is returned.
        if (hresult == 0)
        {
            return false;
        }

        // The first call passes null buffers so that the native function fills in only the
        // required lengths.
        XtfGetErrorText(hresult, null, ref errorMessageLength, null, ref actionTextLength);

        if ((errorMessageLength > 0) || (actionTextLength > 0))
        {
            // Each capacity is the reported length plus one, leaving room for the terminating null
            // character.
            StringBuilder errorMessageBuilder = new StringBuilder(errorMessageLength + 1);
            StringBuilder actionTextBuilder = new StringBuilder(actionTextLength + 1);

            XtfGetErrorText(hresult, errorMessageBuilder, ref errorMessageLength, actionTextBuilder, ref actionTextLength);

            errorMessage = errorMessageBuilder.ToString();
            actionText = actionTextBuilder.ToString();
        }

        // If no text came back, a fallback shows the code as eight hex digits, e.g. 1 becomes
        // "(0x00000001)".
        if (string.IsNullOrWhiteSpace(errorMessage))
        {
            errorMessage = $"Could not find error text for (0x{hresult:X8})";
        }

        Program.Log("XtfGetErrorText: {0}", errorMessage);

        // The return value is a bit-mask test only, unrelated to whether text was found. For
        // example, 0x8C110005 & 0x0C110000 equals 0x0C110000, so the result is true.
        return (hresult & 0x0C110000) == 0x0C110000;
    }

    /// <summary>
    /// AppContext.BaseDirectory ends with a separator, so GetDirectoryName yields the base folder
    /// itself. Each engine path is that folder plus a platform subfolder and PixEngine.exe.
    /// </summary>
    public string XboxOneEngineExecutable => Path.Combine(Path.GetDirectoryName(AppContext.BaseDirectory) ?? string.Empty, "XboxOne", "PixEngine.exe");

    public string XboxOneOnScarlettEngineExecutable => Path.Combine(Path.GetDirectoryName(AppContext.BaseDirectory) ?? string.Empty, "XboxOneOnScarlett", "PixEngine.exe");

    public string ScarlettEngineExecutable => Path.Combine(Path.GetDirectoryName(AppContext.BaseDirectory) ?? string.Empty, "Scarlett", "PixEngine.exe");

    /// <summary>
    /// ExpandEnvironmentVariables leaves an undefined variable as written, so callers get the
    /// literal "%GameDK%" rather than an empty string.
    /// </summary>
    public string GdkBasePath => Environment.ExpandEnvironmentVariables("%GameDK%");

    public string GdkLatestPath => Environment.ExpandEnvironmentVariables("%GXDKLatest%");
}
