using System.IO;
using System.Runtime.InteropServices;
using XAct.IO;

// ReSharper disable once CheckNamespace
namespace XAct.FF.IO.Entities {
    /// <summary>
    /// An instance of a file system directory 
    /// (more or less a wrapper around <see cref="System.IO.DirectoryInfo"/>)
    /// </summary>
    [ComVisible(false)]
    public class FileSystemDirectoryInfo : DirectoryInfoBase<IFSIOService, FileSystemFileInfo> {

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemDirectoryInfo"/> class.
        /// </summary>
        /// <param name="fullName">The full name.</param>
        public FileSystemDirectoryInfo(string fullName) : this(DependencyResolver.Current.GetInstance<IFSIOService>(true),DependencyResolver.Current.GetInstance<IPathService>(true), fullName) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemDirectoryInfo" /> class.
        /// </summary>
        /// <param name="pathService">The path service.</param>
        /// <param name="fullName">The full name.</param>
        public FileSystemDirectoryInfo(IPathService pathService,string fullName) : this (DependencyResolver.Current.GetInstance<IFSIOService>(true), pathService, fullName) {}


        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemDirectoryInfo"/> class.
        /// </summary>
        /// <param name="ifsIOService">The IFSIO service.</param>
        /// <param name="pathService">The path service.</param>
        /// <param name="fullName">The full name.</param>
        public FileSystemDirectoryInfo(IFSIOService ifsIOService, IPathService pathService, string fullName) : base(ifsIOService, pathService, fullName) {}
    }

    /// <summary>
    /// An instance of a file system fileinfo 
    /// (more or less a wrapper around <see cref="System.IO.FileInfo"/>)
    /// </summary>
    [ComVisible(false)]
    public class FileSystemFileInfo : FileInfoBase<IFSIOService, FileSystemDirectoryInfo> {

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemFileInfo"/> class.
        /// </summary>
        /// <param name="fullName">The full name.</param>
        public FileSystemFileInfo(string fullName) : this(DependencyResolver.Current.GetInstance<IFSIOService>(true), DependencyResolver.Current.GetInstance<IPathService>(true), fullName) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemFileInfo" /> class.
        /// </summary>
        /// <param name="pathService">The path service.</param>
        /// <param name="fullName">The full name.</param>
        public FileSystemFileInfo(IPathService pathService, string fullName) : this (DependencyResolver.Current.GetInstance<IFSIOService>(true),pathService,fullName) {}
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemFileInfo" /> class.
        /// </summary>
        /// <param name="ifsIOService">The IFSIO service.</param>
        /// <param name="pathService">The path service.</param>
        /// <param name="fullName">The full name.</param>
        public FileSystemFileInfo(IFSIOService ifsIOService, IPathService pathService, string fullName) : base(ifsIOService,pathService,fullName) {}
    }
}
