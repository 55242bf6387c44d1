namespace XAct.Environment
{
    /// <summary>
    /// Contract for a service that describes the environment the application runs in.
    /// </summary>
    public interface IEnvironmentService
    {
    }
}
