namespace XAct
{
    using System;
    using System.IO.IsolatedStorage;

    /// <summary>
    /// Extension methods to the <see cref="IsolatedStorageFile"/> type.
    /// </summary>
    public static class IsolatedStorageExtensions
    {
        /// <summary>
        /// According to http://msdn.microsoft.com/en-us/library/ktf3fkd4(v=VS.80).aspx
        /// to get scope just right, IsolatedStorageFile.GetUserStoreForApplication() has to be used
        /// if app is sandboxed by the framework, otherwise one should use IsolatedStorageFile.GetUserStoreForDomain();
        /// <para>
        /// Uses IsolatedStorageFile.GetUserStoreForApplication() when an activation context exists,
        /// otherwise IsolatedStorageFile.GetUserStoreForDomain().
        /// </para>
        /// </summary>
        public static IsolatedStorageFile GetApplicationIsolatedStorageFile()
        {
            // ActivationContext is set when the domain was activated from an application manifest.
            // GetUserStoreForApplication needs that application identity, so without it the
            // domain-scoped store is used.
            return AppDomain.CurrentDomain.ActivationContext != null
                ? IsolatedStorageFile.GetUserStoreForApplication()
                : IsolatedStorageFile.GetUserStoreForDomain();
        }


        /// <summary>
        /// Only Windows forms are recognised: a drive-letter path or a UNC path. A rooted path with
        /// no drive, such as "\temp", returns false.
        /// </summary>
        private static bool IsPathAbsolute(string path)
        {
            //Source: http://www.codeproject.com/Articles/11154/Determining-If-a-Filename-Is-Valid-or-Not-Part-I

            if (path == string.Empty)
            {
                return false;
            }

            // Anything shorter than three characters, such as "c:", cannot hold a drive plus
            // separator or a UNC prefix.
            if (path.Length < 3)
            {
                return false;
            }

            // Check for a fully qualified path (z:\blah01\blah02).
            if (path[1] == ':' && IsDirectorySeparatorChar(path[2], true))
            {
                // In the drive form the third character may be either slash, so "c:/temp" counts.
                // The drive letter itself is not checked.
                return true;
            }

            // Check for a UNC path (\\blah01\blah02). 
            if (IsDirectorySeparatorChar(path[0], false) &&
                IsDirectorySeparatorChar(path[1], false))
            {
                // The UNC form needs two backslashes; a leading "//" does not count.
                return true;
            }

            return false;        
        }
        private static bool IsDirectorySeparatorChar(char sepChar, bool eitherDirection)
        {
            // eitherDirection decides whether '/' is accepted as well as '\'.
            return (sepChar == '\\') || (eitherDirection && (sepChar == '/'));
        }


    }
}
