namespace XAct.IO
{
    /// <summary>
    /// Contract for the <see cref="IIOService"/> of the file system.
    /// </summary>
    public interface IFSIOService : IIOService
    {
    }
}
