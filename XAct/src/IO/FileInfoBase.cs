namespace XAct.IO
{
    /// <summary>
    /// Base class of a file in a store managed by an <see cref="IIOService"/>.
    /// </summary>
    /// <typeparam name="TIOService">The type of the managing service.</typeparam>
    /// <typeparam name="TDirectoryInfo">The type of the file's directory.</typeparam>
    public abstract class FileInfoBase<TIOService, TDirectoryInfo>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileInfoBase{TIOService, TDirectoryInfo}"/> class.
        /// </summary>
        /// <param name="managingIOService">The managing IO service.</param>
        /// <param name="pathService">The path service.</param>
        /// <param name="fullName">The full name.</param>
        protected FileInfoBase(IIOService managingIOService, IPathService pathService, string fullName)
        {
            this.FullName = fullName;
        }

        /// <summary>
        /// Gets the full name of the file.
        /// </summary>
        public string FullName { get; private set; }
    }
}
