namespace XAct.IO
{
    /// <summary>
    /// Which of a file's dates is meant.
    /// </summary>
    public enum FileDateType
    {
        /// <summary>
        /// The last write time.
        /// </summary>
        LastWriteTime,

        /// <summary>
        /// The last access time.
        /// </summary>
        LastAccessTime,

        /// <summary>
        /// The creation time.
        /// </summary>
        CreationTime
    }
}
