// ReSharper disable once CheckNamespace
namespace XAct {
    using XAct.Diagnostics;

    /// <summary>
    /// Extensions to the FileInfo class (for the platform that has one).
    /// </summary>
    public static partial class FileInfoExtensions {
        static ITracingService TracingService { get { return DependencyResolver.Current.GetInstance<ITracingService>(true); } }
    }
}
