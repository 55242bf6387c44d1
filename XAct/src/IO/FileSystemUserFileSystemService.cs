namespace XAct.IO
{
    using System;
    using System.IO;
    using XAct.FF.IO.Entities;
    using XAct.Services;

    /// <summary>
    /// Implementation of the 
    /// <see cref="IUserFileSystemService" />
    /// service, along with its child interfaces,
    /// that maps out all the concrete Directories of interest
    /// in the user's file system.
    /// </summary>
    [DefaultBindingImplementation(typeof(IFileSystemUserFileSystemService), BindingLifetimeType.SingletonPerDomain, XAct.Priority.Normal)]
    [DefaultBindingImplementation(typeof(IUserFileSystemService), BindingLifetimeType.SingletonPerDomain, XAct.Priority.Low)]
    public class FileSystemUserFileSystemService : IFileSystemUserFileSystemService
    {
        private readonly IPathService _pathService;
        private readonly IFSIOService _fsIOService;
        private readonly XAct.Environment.IProductInformationService _productInformationService;



        /// <summary>
        /// Boiler Plate Service getting injected with its dependencies.
        /// </summary>
        /// <param name="pathService">The path service.</param>
        /// <param name="fsIOService">The fs io service.</param>
        /// <param name="productInformationService">The product information service.</param>
        public FileSystemUserFileSystemService(IPathService pathService, IFSIOService fsIOService, XAct.Environment.IProductInformationService productInformationService)
        {
            _pathService = pathService;
            _fsIOService = fsIOService;
            _productInformationService = productInformationService;
        }

        /// <summary>
        /// Gets a <see cref="IDirectoryInfo" /> object
        /// for directory representing the location of user
        /// settings of a specific application, kept on the local machine.
        /// <para>
        /// Same as SHGetFolderPathW CSIDL_LOCAL_APPDATA or SHGetSpecialFolderLocation CSIDL_LOCAL_APPDATA. 
        /// </para>
        /// </summary>
        /// <value>The user local.</value>
        public IDirectoryInfo UserLocal
        {
            get
            {
    
                
                string result = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);


                result = _pathService.Combine(result, _productInformationService.ProductName(XAct.Environment.ProductInformationType.SemanticVersion));

                return new FileSystemDirectoryInfo(result);

            }
        }


        /// <summary>
        /// Gets a <see cref="IDirectoryInfo" /> object
        /// for directory representing the location of user 
        /// settings unique to the specific user.
        /// <para>
        /// Same as: SHGetFolderPathW CSIDL_APPDATA or SHGetSpecialFolderLocation CSIDL_APPDATA.
        /// </para>
        /// </summary>
        /// <value>The user roaming.</value>
        public IDirectoryInfo UserRoaming
        {
            get
            {
                string result =
                    System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                AddCompanyAndProductNameToBasePath(ref result);
                return new FileSystemDirectoryInfo(result);
            }
        }

        /// <summary>
        /// Adds the company and product name to base path.
        /// </summary>
        /// <param name="result">The result.</param>
        private void AddCompanyAndProductNameToBasePath(ref string result)
        {
            //Add the Company and AppName to the Path:
            result = _pathService.Combine(result, _productInformationService.CompanyName(XAct.Environment.ProductInformationType.SemanticVersion));
            result = _pathService.Combine(result, _productInformationService.ProductName(XAct.Environment.ProductInformationType.SemanticVersion));
        }



        /// <summary>
        /// Gets a <see cref="IDirectoryInfo" /> object
        /// for directory representing the current user's temp folder.
        /// <para>
        /// Same as SHGetFolderPathW TMP, TEMP or USERPROFILE, SHGetSpecialFolderLocation CSIDL_LOCAL_APPDATA. 
        /// </para>
        /// </summary>
        /// <value>The directory info.</value>
        public IDirectoryInfo UserTemp
        {
            get
            {
                string temp;

#if (!WinRT) //Not found in WinRT
                // Temporary folder
                temp = System.Environment.GetEnvironmentVariable("TMP");

                if (XAct.StringExtensions.IsNullOrEmpty(temp))
                {
                    // For Windows XP
                    temp = System.Environment.GetEnvironmentVariable("TEMP");
                }
                if (XAct.StringExtensions.IsNullOrEmpty(temp))
                {
                    // For Windows NT and 2000

                    string userInfoPath = System.Environment.GetEnvironmentVariable("USERPROFILE");
                    if (userInfoPath != null)
                    {
                        //Note: %USERPROFILE% is not "my documents" but "users\me"
                        temp = System.IO.Path.Combine(userInfoPath, "TEMP");
                    }

                }
                if (XAct.StringExtensions.IsNullOrEmpty(temp))
                {
                    // For Windows95
                    string tempFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Windows);

                    // Off Windows (Mono) the Windows folder is empty: the system's temp folder is used.
                    temp = XAct.StringExtensions.IsNullOrEmpty(tempFolder) ? System.IO.Path.GetTempPath() : System.IO.Path.Combine(tempFolder, "TEMP");
                }
#endif

                AddCompanyAndProductNameToBasePath(ref temp);

                return new FileSystemDirectoryInfo(temp);
            }
        }




        /// <summary>
        /// Gets a <see cref="IDirectoryInfo" /> object
        /// for directory representing the location of user
        /// settings, that are shared between all users.
        /// <para>
        /// Same as SHGetFolderPathW CSIDL_COMMON_APPDATA, SHGetSpecialFolderLocation CSIDL_COMMON_APPDATA.
        /// </para>
        /// </summary>
        /// <value>The user local.</value>
        public IDirectoryInfo CommonLocal
        {
            get
            {
                string result = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                result = _pathService.Combine(result, _productInformationService.ProductName(XAct.Environment.ProductInformationType.SemanticVersion));


                return new FileSystemDirectoryInfo(result);
                

            }
        }

    }
}
