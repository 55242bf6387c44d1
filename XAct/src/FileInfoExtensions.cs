namespace XAct
{
    using System;
    using System.IO;
    using XAct.Environment;
    using XAct.IO;

    /// <summary>
    /// Specialized Extension Methods on the <see cref="FileInfo"/> type.
    /// <para>
    /// Some of these methods complement those that exist in the Framework type, and some duplicate them,
    /// and some provide additional functionality.
    /// </para>
    /// </summary>
    public static partial class FileInfoExtensions
    {
        private static IDateTimeService DateTimeService { get { return DependencyResolver.Current.GetInstance<IDateTimeService>(true); } }
        private static IEnvironmentService EnvironmentService { get { return DependencyResolver.Current.GetInstance<IEnvironmentService>(true); } }

        /// <summary>
        /// Tries to find a file matching <paramref name="searchPattern"/>, starting from the file's directory.
        /// <para>
        /// The algorithm walks up the path looking for a file of a given pattern.
        /// </para>
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="searchPattern">The search pattern.</param>
        /// <param name="resultFileInfo">The file found, or null.</param>
        /// <returns></returns>
        public static bool TryFindParentFile(this FileInfo fileInfo, string searchPattern, out FileInfo resultFileInfo)
        {
            if (fileInfo == null) {
                resultFileInfo = null;
                return false;
            }

            return DirectoryInfoExtensions.TryFindParentFile(fileInfo.Directory, searchPattern, out resultFileInfo);
        }

        private static bool IsDirectorySeparatorChar(char sepChar, bool eitherDirection)
        {
            return (sepChar == '\\') || (eitherDirection && (sepChar == '/'));
        }

        /// <summary>
        /// Creates a FileInfo instance with the fullname ofthe <paramref name="directoryInfo"/>.
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="directoryInfo"></param>
        /// <param name="throwExceptionIfNotCorrelation">Throw an exception if the <paramref name="fileInfo"/> does not equate to the <paramref name="directoryInfo"/>.</param>
        /// <returns></returns>
        public static FileInfo RelativeTo(this FileInfo fileInfo, DirectoryInfo directoryInfo, bool throwExceptionIfNotCorrelation)
        {
            string filename = fileInfo.FullName;

            //Notice: if null do nothing.
            if (directoryInfo == null) { return fileInfo; }

            string directoryName = directoryInfo.FullName;

            if (directoryName.EndsWith(@"\"))
            {
                directoryName = directoryName.Substring(0, directoryName.Length - 1);
            }
            // The folder's name must end at a separator, so a sibling whose name starts with it is outside.
            if (filename.ToLower().StartsWith(directoryName.ToLower()) &&
                (IsDirectorySeparatorChar(directoryName[directoryName.Length - 1], true) ||
                 ((filename.Length > directoryName.Length) && IsDirectorySeparatorChar(filename[directoryName.Length], true))))
            {
                return new FileInfo(filename.Substring(directoryName.Length));
            }

            //It does not belong to the folder...

            //Do we want to throw an exception or...
            if (throwExceptionIfNotCorrelation)
            {
                throw new ArgumentOutOfRangeException("fileInfo");
            }

            //...just return?
            return new FileInfo(filename);
        }

        /// <summary>
        /// Sets the create time.
        /// <para>
        /// A file created on computers that use the New Technology File System (NTFS)
        /// is given a last-access time with a four-day precision.
        /// </para>
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="creationTimeUtc">The creation time UTC.</param>
        public static void SetCreateTime(this FileInfo fileInfo, DateTime creationTimeUtc)
        {
            File.SetCreationTimeUtc(fileInfo.FullName, creationTimeUtc);
        }


        /// <summary>
        /// Sets the last write time.
        /// <para>
        /// A file created on computers that use the New Technology File System (NTFS)
        /// is given a last-access time with a four-day precision.
        /// </para>
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="lastWriteTimeUtc">The last write time UTC.</param>
        public static void SetLastWriteTime(this FileInfo fileInfo, DateTime lastWriteTimeUtc)
        {
            File.SetLastWriteTimeUtc(fileInfo.FullName, lastWriteTimeUtc);
        }

        /// <summary>
        /// Sets the last access time.
        /// <para>
        /// A file created on computers that use the New Technology File System (NTFS)
        /// is given a last-access time with a four-day precision.
        /// </para>
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="lastAccessTimeUtc">The last access time UTC.</param>
        public static void SetLastAccessTime(this FileInfo fileInfo, DateTime lastAccessTimeUtc)
        {
            File.SetLastAccessTimeUtc(fileInfo.FullName, lastAccessTimeUtc);
        }



        /// <summary>
        /// Determines the age of the file.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="fileDateType">Type of the file date.</param>
        /// <param name="nowUtc"></param>
        /// <returns></returns>
        public static TimeSpan GetFileAge(this FileInfo fileInfo, DateTime? nowUtc = null, FileDateType fileDateType = FileDateType.LastWriteTime)
        {
            DateTime fileDate = fileInfo.GetDateFromFileInfo(fileDateType);

            if (!nowUtc.HasValue)
            {
                nowUtc = DateTimeService.NowUTC;
            }
            return nowUtc.Value - fileDate;
        }

        /// <summary>
        /// Gets the date from a file info using the given fileDateType.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="fileDateType">Type of the file date.</param>
        /// <param name="forceRefresh"> </param>
        /// <returns></returns>
        public static DateTime GetDateFromFileInfo(this FileInfo fileInfo, FileDateType fileDateType = FileDateType.LastWriteTime, bool forceRefresh = true)
        {
            if (forceRefresh)
            {
                fileInfo.Refresh();
            }

            DateTime date;
            switch (fileDateType)
            {
                case FileDateType.LastWriteTime:
                    date = fileInfo.LastWriteTimeUtc;
                    break;
                case FileDateType.LastAccessTime:
                    date = fileInfo.LastAccessTimeUtc;
                    break;
                default:
                    date = fileInfo.CreationTimeUtc;
                    break;
            }
            return date;
        }


        /// <summary>
        /// Suffixes the file name.
        /// <para>
        /// 'mypath/myfile.myext' becomes 'mypath/myfile_today.myext'
        /// </para>
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileNameSuffix">The suffix.</param>
        /// <returns></returns>
        public static string SuffixFileName(this FileInfo filePath, string fileNameSuffix)
        {
            string path = filePath.FullName;
            string logFile = "{0}{1}{2}".FormatStringInvariantCulture(
                Path.GetFileNameWithoutExtension(path), fileNameSuffix,
                Path.GetExtension(path));

            string dirname = Path.GetDirectoryName(path);

            if (!dirname.IsNullOrEmpty())
            {
                logFile = dirname + Path.DirectorySeparatorChar + logFile;
            }

            return logFile;
        }


        /// <summary>
        /// Prefixes the file name.
        /// <para>
        /// 'mypath/myfile.myext' becomes 'mypath/log_myfile.myext'
        /// </para>
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileNamePrefix">The prefix.</param>
        /// <returns></returns>
        public static string PrefixFileName(this FileInfo filePath, string fileNamePrefix)
        {
            string path = filePath.FullName;
            return ("{0}" + Path.DirectorySeparatorChar + "{1}{2}").FormatStringInvariantCulture(
                Path.GetDirectoryName(path), fileNamePrefix,
                Path.GetFileName(path));
        }



    }
}
