namespace XAct.IO
{
    /// <summary>
    /// How a file is opened (mapped to System.IO's by <see cref="FileModeExtensions"/>).
    /// </summary>
    public enum FileMode
    {
        /// <summary>
        /// Opens or creates the file, and seeks to its end.
        /// </summary>
        Append,

        /// <summary>
        /// Creates the file, overwriting an existing one.
        /// </summary>
        Create,

        /// <summary>
        /// Creates the file; it must not exist.
        /// </summary>
        CreateNew,

        /// <summary>
        /// Opens the file; it must exist.
        /// </summary>
        Open,

        /// <summary>
        /// Opens the file, or creates it.
        /// </summary>
        OpenOrCreate,

        /// <summary>
        /// Opens the file and empties it.
        /// </summary>
        Truncate
    }
}
