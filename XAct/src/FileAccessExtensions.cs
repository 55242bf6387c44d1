/*
 * Converts the library's own IO.FileAccess values into System.IO.FileAccess so they can be passed
 * to framework file and stream APIs, matching by member name rather than by numeric value.
 */
using System;
using System.IO;

namespace XAct {
    //https://msdn.microsoft.com/en-us/library/system.io.fileaccess(v=vs.110).aspx
    public static class FileAccessExtensions {

        /// <summary>
        /// Map ExternalFileAccess values to <see cref="FileAccess"/>
        /// </summary>
        /// <param name="fileAccess"></param>
        /// <returns></returns>
        public static FileAccess MapTo(this IO.FileAccess fileAccess) {
            switch (fileAccess) {
                    case IO.FileAccess.Read:
                        return FileAccess.Read;
                    case IO.FileAccess.ReadWrite:
                        return FileAccess.ReadWrite;
                    case IO.FileAccess.Write:
                        return FileAccess.Write;
                // Only the three listed members map; any other value, such as an integer cast with
                // no matching member, throws.
                default:
                    throw new IndexOutOfRangeException();
            }
        }

    }
}
