/*
 * Converts the library's IO.FileShare values to System.IO.FileShare through one extension method,
 * switching on each named member so callers can hand sharing modes to framework file-opening
 * calls.
 */
using System;
using System.IO;

namespace XAct {
    public static class FileShareExtensions {

        /// <summary>
        /// Map ExternalFileShare values to <see cref="FileShare"/>
        /// </summary>
        /// <param name="fileShare"></param>
        /// <returns></returns>
        public static FileShare MapTo(this IO.FileShare fileShare) {
            switch (fileShare) {
                case IO.FileShare.Delete:
                    return FileShare.Delete;
                case IO.FileShare.Inheritable:
                    return FileShare.Inheritable;
                case IO.FileShare.None:
                    return FileShare.None;
                case IO.FileShare.Read:
                    return FileShare.Read;
                case IO.FileShare.ReadWrite:
                    return FileShare.ReadWrite;
                case IO.FileShare.Write:
                    return FileShare.Write;
                // Cases match exact single values, so a bitwise combination of members that does
                // not itself equal a listed member lands here and throws instead of being mapped.
                default:
                    throw new IndexOutOfRangeException();
            }
        }


    }
}
