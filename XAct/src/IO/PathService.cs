namespace XAct.IO
{
    using XAct.Services;

    /// <summary>
    /// Implementation of <see cref="IPathService"/> on the file system's paths.
    /// </summary>
    [DefaultBindingImplementation(typeof(IPathService), BindingLifetimeType.Singleton, Priority.Low /* OK: Overridable */)]
    public class PathService : IPathService
    {
        /// <summary>
        /// Combines two paths.
        /// </summary>
        public string Combine(string path1, string path2)
        {
            return System.IO.Path.Combine(path1, path2);
        }
    }
}
