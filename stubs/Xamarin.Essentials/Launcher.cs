// Stand-in for Xamarin.Essentials' Launcher: an address or a file to open goes to the host as
// "open <target>"; TryOpenAsync tells whether a host took it.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task<bool> TryOpenAsync(string uri) => Task.FromResult(Platform.Request("open " + uri));

        public static Task OpenAsync(OpenFileRequest request)
        {
            Platform.Request("open " + request.File.FullPath);
            return Task.CompletedTask;
        }
    }

    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }

    public class ReadOnlyFile
    {
        public ReadOnlyFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }
}
