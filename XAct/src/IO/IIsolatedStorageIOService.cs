namespace XAct.IO
{
    /// <summary>
    /// Contract for the <see cref="IIOService"/> of isolated storage.
    /// </summary>
    public interface IIsolatedStorageIOService : IIOService
    {
    }
}
