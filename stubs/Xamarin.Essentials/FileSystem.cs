// Stand-in for Xamarin.Essentials' FileSystem: the app's data and cache folders, under the folder
// named by SYROLIX_DATA or else a SyroLix folder in the user's local application data, and the
// app's package files, which ship beside the program.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory => Folder("AppData");

        public static string CacheDirectory => Folder("Cache");

        public static Task<Stream> OpenAppPackageFileAsync(string filename) =>
            Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

        static string Folder(string name) => Directory.CreateDirectory(Path.Combine(
            Environment.GetEnvironmentVariable("SYROLIX_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SyroLix"),
            name)).FullName;
    }
}
