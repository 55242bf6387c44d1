namespace XAct.IO
{
    /// <summary>
    /// The access wanted to a file (mapped to System.IO's by <see cref="FileAccessExtensions"/>).
    /// </summary>
    public enum FileAccess
    {
        /// <summary>
        /// Read access.
        /// </summary>
        Read,

        /// <summary>
        /// Write access.
        /// </summary>
        Write,

        /// <summary>
        /// Read and write access.
        /// </summary>
        ReadWrite
    }
}
