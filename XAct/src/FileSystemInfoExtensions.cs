namespace XAct
{
    using System;
    using System.IO;

    /// <summary>
    /// Extension Methods to the <see cref="FileSystemInfo"/>.
    /// <para>
    /// Beacuse the <see cref="FileSystemInfo"/> is not sealed nor static, these appear as 
    /// an extension method to every descendant type, including <see cref="DirectoryInfo"/>
    /// and <see cref="FileInfo"/> giving them additional methods for useful purposes.
    /// </para>
    /// </summary>
    public static class FileSystemInfoExtensions
    {
        /// <summary>
        /// A simple check to see if the <paramref name="fileSystemInfo"/> is a
        /// directory path.
        /// </summary>
        /// <param name="fileSystemInfo">The file system info.</param>
        /// <returns></returns>
        public static bool IsADirectory(this FileSystemInfo fileSystemInfo)
        {
            FileAttributes attributes = fileSystemInfo.Attributes;
            // Attributes is a flags value, and a directory often carries other bits too (Hidden,
            // ReadOnly), so only the Directory bit is tested. The value is the state cached by
            // FileSystemInfo, and it can be stale until Refresh is called.
            return (attributes & FileAttributes.Directory) == FileAttributes.Directory;
        }

        /// <summary>
        /// Sets the create time.
        /// <para>
        /// A file created on computers that use the New Technology File System (NTFS)
        /// is given a last-access time with a four-day precision.
        /// </para>
        /// </summary>
        /// <param name="fileSystemInfo">The file system info.</param>
        /// <param name="creationTimeUtc">The creation time UTC.</param>
        public static void SetCreateTime(this FileSystemInfo fileSystemInfo, DateTime creationTimeUtc)
        {
            // The File and Directory setters are separate APIs, so the entry kind picks which one
            // runs. The time is applied as UTC, so callers pass a UTC value. The call works on
            // FullName, so this instance's cached times are not updated.
            if (fileSystemInfo.IsADirectory())
            {
                Directory.SetCreationTimeUtc(fileSystemInfo.FullName, creationTimeUtc);
            }
            else
            {
                File.SetCreationTimeUtc(fileSystemInfo.FullName, creationTimeUtc);
            }
        }


        /// <summary>
        /// Sets the last write time.
        /// <para>
        /// A file created on computers that use the New Technology File System (NTFS)
        /// is given a last-access time with a four-day precision.
        /// </para>
        /// </summary>
        /// <param name="fileSystemInfo">The file system info.</param>
        /// <param name="lastWriteTimeUtc">The last write time UTC.</param>
        public static void SetLastWriteTime(this FileSystemInfo fileSystemInfo, DateTime lastWriteTimeUtc)
        {
            // Uses the same directory or file dispatch as SetCreateTime, and also takes a UTC
            // value.
            if (fileSystemInfo.IsADirectory())
            {
                Directory.SetLastWriteTimeUtc(fileSystemInfo.FullName, lastWriteTimeUtc);
            }
            else
            {
                File.SetLastWriteTimeUtc(fileSystemInfo.FullName, lastWriteTimeUtc);
            }
        }

        /// <summary>
        /// Sets the last access time.
        /// <para>
        /// A file created on computers that use the New Technology File System (NTFS)
        /// is given a last-access time with a four-day precision.
        /// </para>
        /// </summary>
        /// <param name="fileSystemInfo">The file system info.</param>
        /// <param name="lastAccessTimeUtc">The last access time UTC.</param>
        public static void SetLastAccessTime(this FileSystemInfo fileSystemInfo, DateTime lastAccessTimeUtc)
        {
            // Uses the same directory or file dispatch as SetCreateTime. A later read of the entry
            // can change the last-access time again.
            if (fileSystemInfo.IsADirectory())
            {
                Directory.SetLastAccessTimeUtc(fileSystemInfo.FullName, lastAccessTimeUtc);
            }
            else
            {
                File.SetLastAccessTimeUtc(fileSystemInfo.FullName, lastAccessTimeUtc);
            }
        }
    }
}
