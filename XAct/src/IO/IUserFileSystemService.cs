namespace XAct.IO
{
    /// <summary>
    /// Contract for a service that maps out the directories of interest in the user's file system.
    /// </summary>
    public interface IUserFileSystemService
    {
        /// <summary>
        /// Gets the directory of the application's settings kept on the local machine.
        /// </summary>
        IDirectoryInfo UserLocal { get; }

        /// <summary>
        /// Gets the directory of the application's settings that roam with the user.
        /// </summary>
        IDirectoryInfo UserRoaming { get; }

        /// <summary>
        /// Gets the application's directory in the user's temp folder.
        /// </summary>
        IDirectoryInfo UserTemp { get; }

        /// <summary>
        /// Gets the directory of the application's settings shared by all users.
        /// </summary>
        IDirectoryInfo CommonLocal { get; }
    }
}
