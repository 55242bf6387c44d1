namespace XAct.IO
{
    using XAct.Services;

    /// <summary>
    /// Implementation of <see cref="IIsolatedStorageIOService"/>.
    /// </summary>
    [DefaultBindingImplementation(typeof(IIsolatedStorageIOService), BindingLifetimeType.Singleton, Priority.Low /* OK: Overridable */)]
    public class IsolatedStorageIOService : IIsolatedStorageIOService
    {
    }
}
