namespace XAct.IO
{
    /// <summary>
    /// Contract for a directory in a store managed by an <see cref="IIOService"/>.
    /// </summary>
    public interface IDirectoryInfo
    {
        /// <summary>
        /// Gets the full name of the directory.
        /// </summary>
        string FullName { get; }
    }
}
