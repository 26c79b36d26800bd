/*
 * Declares internal process exit codes in the 240–255 range and the reasons a process run ended.
 */
namespace FENNEVAN
{
    internal enum ExitCode
    {
        LOAD_FAILED_RETRY = 240,
        /// <summary>
        /// Counts on from 240, so LOAD_FAILED is 241 and CONNECTION_LOST is 247.
        /// </summary>
        LOAD_FAILED,
        EXIT_TEXT,
        TIMEOUT,
        PROCESS_KILLED,
        PROCESS_STOP,
        TARGET_IN_USE,
        CONNECTION_LOST,
        FATAL = 255
    }

    internal enum ExitReason
    {
        ProcessExit,
        ProcessKilled,
        StopNotification,
        AbortString,
        Timeout
    }
}
