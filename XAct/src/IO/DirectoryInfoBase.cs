namespace XAct.IO
{
    /// <summary>
    /// Base class of a directory in a store managed by an <see cref="IIOService"/>.
    /// </summary>
    /// <typeparam name="TIOService">The type of the managing service.</typeparam>
    /// <typeparam name="TFileInfo">The type of the directory's files.</typeparam>
    public abstract class DirectoryInfoBase<TIOService, TFileInfo> : IDirectoryInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryInfoBase{TIOService, TFileInfo}"/> class.
        /// </summary>
        /// <param name="managingIOService">The managing IO service.</param>
        /// <param name="pathService">The path service.</param>
        /// <param name="fullName">The full name.</param>
        protected DirectoryInfoBase(IIOService managingIOService, IPathService pathService, string fullName)
        {
            this.FullName = fullName;
        }

        /// <summary>
        /// Gets the full name of the directory.
        /// </summary>
        public string FullName { get; private set; }
    }
}
