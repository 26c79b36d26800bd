namespace FENNEVAN
{

    /// <summary>
    /// The enumeration defining how updates of mirroring occur
    /// </summary>
    public enum MirrorModes
    {
        /// <summary>Whole file is mirrored - once complete file is mirrored, no further updates occur</summary>
        WholeFile,
        /// <summary>Sub-blocks of file are updated on demand - required sub-blocks are mirrored as requested.</summary>
        OnDemand
    }
}
