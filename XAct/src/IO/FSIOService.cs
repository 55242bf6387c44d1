namespace XAct.IO
{
    using XAct.Services;

    /// <summary>
    /// Implementation of <see cref="IFSIOService"/>.
    /// </summary>
    [DefaultBindingImplementation(typeof(IFSIOService), BindingLifetimeType.Singleton, Priority.Low /* OK: Overridable */)]
    public class FSIOService : IFSIOService
    {
    }
}
