namespace XAct.IO
{
    /// <summary>
    /// Contract for a service that works on paths.
    /// </summary>
    public interface IPathService
    {
        /// <summary>
        /// Combines two paths.
        /// </summary>
        string Combine(string path1, string path2);
    }
}
