namespace XAct.Environment
{
    using XAct.Services;

    /// <summary>
    /// Implementation of <see cref="IEnvironmentService"/>.
    /// </summary>
    [DefaultBindingImplementation(typeof(IEnvironmentService), BindingLifetimeType.Singleton, Priority.Low /* OK: Overridable */)]
    public class EnvironmentService : IEnvironmentService
    {
    }
}
