namespace XAct
{
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Extension methods to the <see cref="DirectoryInfo"/> type.
    /// </summary>
    public static class DirectoryInfoExtensions
    {
        /// <summary>
        /// Tries to find a file matching <paramref name="searchPattern"/>,
        /// in the directory, then in each of its parents.
        /// </summary>
        /// <param name="directoryInfo">The directory to start from.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="resultFileInfo">The file found, or null.</param>
        /// <returns></returns>
        public static bool TryFindParentFile(this DirectoryInfo directoryInfo, string searchPattern, out FileInfo resultFileInfo)
        {
            for (DirectoryInfo current = directoryInfo; current != null; current = current.Parent)
            {
                resultFileInfo = current.GetFiles(searchPattern).FirstOrDefault();
                if (resultFileInfo != null)
                {
                    return true;
                }
            }
            resultFileInfo = null;
            return false;
        }
    }
}
