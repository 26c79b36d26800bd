namespace FENNEVAN
{
    /// <summary>Process exit codes, as Program.Main returns them and the help text lists them</summary>
    enum Errors : byte
    {
        ElfLoadFailure = 240,
        AppLoadFatal = 241,
        ExitedText = 242,
        Timeout = 243,
        ProcessKilled = 244,
        ProcessStopped = 245,
        TargetInUse = 246,
        Internal = 255
    }
}
