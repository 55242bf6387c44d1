namespace XAct.IO
{
    /// <summary>
    /// The access that others keep to an open file (mapped to System.IO's by <see cref="FileShareExtensions"/>).
    /// </summary>
    public enum FileShare
    {
        /// <summary>
        /// No sharing.
        /// </summary>
        None,

        /// <summary>
        /// Others may read.
        /// </summary>
        Read,

        /// <summary>
        /// Others may write.
        /// </summary>
        Write,

        /// <summary>
        /// Others may read and write.
        /// </summary>
        ReadWrite,

        /// <summary>
        /// Others may delete.
        /// </summary>
        Delete,

        /// <summary>
        /// The handle is inherited by child processes.
        /// </summary>
        Inheritable
    }
}
