/*
 * Translates the library's IO.FileMode values into System.IO.FileMode by name, so the mapping
 * still holds if the two enums assign different numbers to a member.
 */
using System;
using System.IO;

namespace XAct {
    //https://msdn.microsoft.com/en-us/library/system.io.filemode(v=vs.110).aspx
    public static class FileModeExtensions {

        public static FileMode MapTo(this IO.FileMode fileMode) {
            switch (fileMode) {
                case IO.FileMode.Append:
                    return FileMode.Append;
                case IO.FileMode.Create:
                    return FileMode.Create;
                case IO.FileMode.CreateNew:
                    return FileMode.CreateNew;
                case IO.FileMode.Open:
                    return FileMode.Open;
                case IO.FileMode.OpenOrCreate:
                    return FileMode.OpenOrCreate;
                case IO.FileMode.Truncate:
                    return FileMode.Truncate;
                // Six members are mapped; any other value, such as an integer cast to IO.FileMode
                // with no matching member, throws IndexOutOfRangeException rather than passing
                // through.
                default:
                    throw new IndexOutOfRangeException();
            }
        }
    }
}
