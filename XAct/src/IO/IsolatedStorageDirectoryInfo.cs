/*
 * Represents a directory in isolated storage, paired with IsolatedStorageFileInfo as its file
 * type. Each constructor chains to the three-argument one, resolving any dependency not passed in
 * from DependencyResolver.Current before handing off to DirectoryInfoBase.
 */
namespace XAct.IO
{
    using System.Runtime.InteropServices;
    using XAct.FF.IO.Entities;

    [ComVisible(false)]
    public class IsolatedStorageDirectoryInfo : DirectoryInfoBase<IIsolatedStorageIOService, IsolatedStorageFileInfo>
    {
        /// <summary>
        /// Resolves the isolated-storage IO service, then the next constructor resolves the path
        /// service.
        /// </summary>
        public IsolatedStorageDirectoryInfo(string fullName) : this(DependencyResolver.Current.GetInstance<IIsolatedStorageIOService>(true), fullName)
        { }
        public IsolatedStorageDirectoryInfo(IIOService managingIOService, string fullName) : this(managingIOService, DependencyResolver.Current.GetInstance<IPathService>(true), fullName)
        {

        }
        public IsolatedStorageDirectoryInfo(IIOService managingIOService, IPathService pathService, string fullName) : base(managingIOService, pathService, fullName)
        {
        }
    }
}
