/*
 * Represents a file in isolated storage, paired with IsolatedStorageDirectoryInfo as its directory
 * type. Constructors chain toward the three-argument form, resolving omitted dependencies from
 * DependencyResolver.Current before FileInfoBase receives them.
 */
namespace XAct.IO
{
    using System.Runtime.InteropServices;
    using XAct.FF.IO.Entities;

    [ComVisible(false)]
    public class IsolatedStorageFileInfo : FileInfoBase<IIsolatedStorageIOService, IsolatedStorageDirectoryInfo>
    {
        public IsolatedStorageFileInfo(string fullName) : this(DependencyResolver.Current.GetInstance<IIsolatedStorageIOService>(true), fullName)
        { }
        /// <summary>
        /// Accepts any IIOService; only the path service is resolved here.
        /// </summary>
        public IsolatedStorageFileInfo(IIOService managingIOService, string fullName) : this(managingIOService,DependencyResolver.Current.GetInstance<IPathService>(true), fullName)
        {

        }
        public IsolatedStorageFileInfo(IIOService managingIOService, IPathService pathService, string fullName) : base(managingIOService,pathService,fullName)
        {
        }
    }
}
