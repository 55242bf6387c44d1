namespace XAct.IO
{
    /// <summary>
    /// Contract for the <see cref="IUserFileSystemService"/> of the file system.
    /// </summary>
    public interface IFileSystemUserFileSystemService : IUserFileSystemService
    {
    }
}
