/*
 * Tests the user-folder service, the FileInfo and FileSystemInfo extensions, the enum mappings to
 * System.IO and isolated storage. xUnit makes a new instance for each test, so each test gets its
 * own temp folder named with a GUID. Dispose then deletes that folder recursively, keeping file
 * tests from seeing each other's files.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using Xunit;
using XAct.FF.IO.Entities;
using XAct.IO;

namespace XAct.Tests
{
    public class IOTests : IDisposable
    {
        private readonly DirectoryInfo _root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "xact-tests-" + Guid.NewGuid()));

        public void Dispose()
        {
            this._root.Delete(true);
        }

        [Fact]
        public void UserFileSystemService_GivesTheApplicationsFolders()
        {
            var service = DependencyResolver.Current.GetInstance<IFileSystemUserFileSystemService>();
            // The expected folder names end with the product name in its semantic-version form.
            string productName = DependencyResolver.Current.GetInstance<XAct.Environment.IProductInformationService>()
                .ProductName(XAct.Environment.ProductInformationType.SemanticVersion);

            // Both contracts give back one instance.
            Assert.Same(service, DependencyResolver.Current.GetInstance<IUserFileSystemService>());
            Assert.Equal(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), productName), service.UserLocal.FullName);
            Assert.Equal(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), productName), service.CommonLocal.FullName);
            Assert.EndsWith(productName, service.UserRoaming.FullName);
            Assert.EndsWith(productName, service.UserTemp.FullName);
            // The temp folder is expected under TMP, else TEMP, else the system temp path.
            Assert.StartsWith(System.Environment.GetEnvironmentVariable("TMP") ?? System.Environment.GetEnvironmentVariable("TEMP") ?? Path.GetTempPath(), service.UserTemp.FullName);
            Assert.IsType<FileSystemDirectoryInfo>(service.UserTemp);

            // FullName gives back the path passed in.
            Assert.Equal("/a/b.txt", new FileSystemFileInfo("/a/b.txt").FullName);
            Assert.Equal("/a", new IsolatedStorageDirectoryInfo("/a").FullName);
            Assert.Equal("/a/b.txt", new IsolatedStorageFileInfo("/a/b.txt").FullName);
        }

        [Fact]
        public void FileInfoExtensions_FindRelateAndRename()
        {
            DirectoryInfo sub = this._root.CreateSubdirectory("sub");
            File.WriteAllText(Path.Combine(this._root.FullName, "marker.cfg"), "x");
            var file = new FileInfo(Path.Combine(sub.FullName, "a.txt"));
            File.WriteAllText(file.FullName, "a");

            FileInfo found;
            // The search starts in the file's folder and moves up: "sub" holds no .cfg file, and
            // the root holds marker.cfg. A miss returns false with the out value set to null.
            Assert.True(file.TryFindParentFile("*.cfg", out found));
            Assert.Equal(Path.Combine(this._root.FullName, "marker.cfg"), found.FullName);
            Assert.False(file.TryFindParentFile("*.none-such", out found));
            Assert.Null(found);

            // With true, a path under the folder is rewritten as if the folder were the drive
            // root, so root/sub/a.txt becomes <path root>/sub/a.txt. A null folder returns the
            // same FileInfo.
            Assert.Equal(Path.Combine(Path.GetPathRoot(file.FullName), "sub", "a.txt"), file.RelativeTo(this._root, true).FullName);
            Assert.Same(file, file.RelativeTo(null, true));
            var outside = new FileInfo(Path.Combine(Path.GetTempPath(), "elsewhere.txt"));
            // A file outside the folder comes back unchanged when the flag is false and throws
            // ArgumentOutOfRangeException when it is true.
            Assert.Equal(outside.FullName, outside.RelativeTo(this._root, false).FullName);
            Assert.Throws<ArgumentOutOfRangeException>(() => outside.RelativeTo(this._root, true));
            // A sibling folder whose name starts with the folder's name is outside it.
            var sibling = new FileInfo(Path.Combine(this._root.FullName + "-sibling", "b.txt"));
            Assert.Equal(sibling.FullName, sibling.RelativeTo(this._root, false).FullName);

            // The suffix goes before the extension and the prefix before the name. Both return
            // full path strings in the same folder.
            Assert.Equal(Path.Combine(sub.FullName, "a_today.txt"), file.SuffixFileName("_today"));
            Assert.Equal(Path.Combine(sub.FullName, "log_a.txt"), file.PrefixFileName("log_"));
        }

        [Fact]
        public void FileInfoExtensions_SetAndReadDates()
        {
            var file = new FileInfo(Path.Combine(this._root.FullName, "dated.txt"));
            File.WriteAllText(file.FullName, "a");
            var written = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            var accessed = new DateTime(2021, 1, 2, 3, 4, 5, DateTimeKind.Utc);

            // Creation time first: on Unix, setting it rewrites the other two.
            file.SetCreateTime(written);
            file.SetLastWriteTime(written);
            file.SetLastAccessTime(accessed);

            // With no date type given, the date read is the last write time.
            Assert.Equal(written, file.GetDateFromFileInfo());
            Assert.Equal(accessed, file.GetDateFromFileInfo(FileDateType.LastAccessTime));
            // Age is the given moment minus the chosen date, so written plus one day gives one
            // day. With no moment given, the current time is used, so a 2020 date is over a year
            // old.
            Assert.Equal(TimeSpan.FromDays(1), file.GetFileAge(written.AddDays(1)));
            Assert.Equal(TimeSpan.FromDays(1), file.GetFileAge(accessed.AddDays(1), FileDateType.LastAccessTime));
            Assert.True(file.GetFileAge() > TimeSpan.FromDays(365));
        }

        [Fact]
        public void FileSystemInfoExtensions_TellDirectoriesAndSetTheirDates()
        {
            var file = new FileInfo(Path.Combine(this._root.FullName, "f.txt"));
            File.WriteAllText(file.FullName, "f");
            var written = new DateTime(2019, 5, 6, 7, 8, 9, DateTimeKind.Utc);

            // Called through the base type, IsADirectory tells a folder from a file.
            Assert.True(((FileSystemInfo)this._root).IsADirectory());
            Assert.False(((FileSystemInfo)file).IsADirectory());

            foreach (FileSystemInfo info in new FileSystemInfo[] { this._root, file })
            {
                info.SetCreateTime(written);
                info.SetLastWriteTime(written);
                info.SetLastAccessTime(written.AddDays(1));
                // Refresh is needed because FileSystemInfo caches the times it read before the
                // setters ran.
                info.Refresh();

                Assert.Equal(written, info.LastWriteTimeUtc);
                Assert.Equal(written.AddDays(1), info.LastAccessTimeUtc);
            }
        }

        [Fact]
        public void EnumMappings_MapEveryValue_AndRejectOthers()
        {
            // Each value must map to the System.IO value with the same name, compared by name.
            foreach (XAct.IO.FileAccess value in Enum.GetValues(typeof(XAct.IO.FileAccess)))
            {
                Assert.Equal(value.ToString(), value.MapTo().ToString());
            }
            foreach (XAct.IO.FileMode value in Enum.GetValues(typeof(XAct.IO.FileMode)))
            {
                Assert.Equal(value.ToString(), value.MapTo().ToString());
            }
            foreach (XAct.IO.FileShare value in Enum.GetValues(typeof(XAct.IO.FileShare)))
            {
                Assert.Equal(value.ToString(), value.MapTo().ToString());
            }
            Assert.Equal(SearchOption.TopDirectoryOnly, HierarchicalOperationOption.TopDirectoryOnly.MapTo());
            // DeepTraversal maps to AllDirectories.
            Assert.Equal(SearchOption.AllDirectories, HierarchicalOperationOption.DeepTraversal.MapTo());

            // An undefined value such as 99 throws: IndexOutOfRangeException for the three file
            // enums, ArgumentOutOfRangeException for HierarchicalOperationOption.
            Assert.Throws<IndexOutOfRangeException>(() => ((XAct.IO.FileAccess)99).MapTo());
            Assert.Throws<IndexOutOfRangeException>(() => ((XAct.IO.FileMode)99).MapTo());
            Assert.Throws<IndexOutOfRangeException>(() => ((XAct.IO.FileShare)99).MapTo());
            Assert.Throws<ArgumentOutOfRangeException>(() => ((HierarchicalOperationOption)99).MapTo());
        }

        [Fact]
        public void IsolatedStorage_GivesAUsableStore()
        {
            // The store is disposed at the end. The file name is unique, and the file is deleted
            // once its existence is confirmed.
            using (IsolatedStorageFile store = IsolatedStorageExtensions.GetApplicationIsolatedStorageFile())
            {
                string name = Guid.NewGuid() + ".txt";
                using (var stream = new IsolatedStorageFileStream(name, System.IO.FileMode.Create, store))
                using (var writer = new StreamWriter(stream))
                {
                    writer.Write("stored");
                }
                Assert.True(store.FileExists(name));
                store.DeleteFile(name);
            }
        }
    }
}
