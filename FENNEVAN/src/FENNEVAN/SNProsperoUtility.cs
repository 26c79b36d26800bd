namespace FENNEVAN
{

    /// <summary>
    /// The enumeration defining the verification levels for system libraries
    /// </summary>
    public enum SystemLibraryVerification
    {
        /// <summary>Warns when verification fails, but calls function anyway</summary>
        Warn,
        /// <summary>Throws exception when verification fails</summary>
        Abort
    }

    /// <summary>
    /// The enumeration defining how console output should react to pre-defined marker text in the debug output
    /// </summary>
    public enum ConsoleOutputMode
    {
        /// <summary>
        /// The console output of a process is discarded when the backtrace has been output
        /// </summary>
        Process,

        /// <summary>
        /// The console output of a process continues after the backtrace has been output. Until the debugger terminates.
        /// </summary>
        All,

        /// <summary>
        /// The console output of a process is discarded when the backtrace has been output.
        /// If the process that matches the pid in the pre-defined marker text contains the cmd line: --main, the 
        /// debugger exits.
        /// If the process is not a main process, its output is discarded, but the debugger continues to monitor the
        /// console output.
        /// </summary>
        MainProcess
    }
}
