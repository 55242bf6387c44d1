namespace XAct.IO
{
    /// <summary>
    /// Contract for a service that manages a store of files and directories.
    /// </summary>
    public interface IIOService
    {
    }
}
