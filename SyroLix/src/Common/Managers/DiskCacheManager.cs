/*
 * Saves the service indicators response as a JSON file in the app data directory, and stores
 * arbitrary byte content as files in the cache directory. Indicator reads and writes both use
 * App.JsonSettings, so a saved object reads back with the same settings. The cache-file helpers
 * all resolve names against the same cache directory.
 */
using System.IO;
using System.Text.Json;
using SyroLix.Models.RestResponse.ServiceIndicatorModels;
using Xamarin.Essentials;

namespace SyroLix.Common.Managers
{
    public static class DiskCacheManager
    {
        private const string INDICATORS_CACHE_FILENAME = "indicators.json";
        
        public static bool IsServiceIndicatorsExist()
        {
            return File.Exists(Path.Combine(FileSystem.AppDataDirectory, INDICATORS_CACHE_FILENAME));
        }
        
        public static ServiceIndicatorsResponse GetServiceIndicators()
        {
            if (!IsServiceIndicatorsExist())
                return null;

            var indicatorsJson = File.ReadAllText(Path.Combine(FileSystem.AppDataDirectory, INDICATORS_CACHE_FILENAME));
            if (string.IsNullOrEmpty(indicatorsJson))
                return null;

            // Returns null when the file is missing or empty. The empty case is exactly what
            // SetServiceIndicators(null) leaves behind.
            return JsonSerializer.Deserialize<ServiceIndicatorsResponse>(indicatorsJson, App.JsonSettings);
        }

        public static void SetServiceIndicators(ServiceIndicatorsResponse obj)
        {
            // A null object writes an empty file rather than deleting it, so
            // IsServiceIndicatorsExist still returns true afterwards.
            string indicatorsJson = "";
            if (obj != null)
                indicatorsJson = JsonSerializer.Serialize(obj, App.JsonSettings);
            
            File.WriteAllText(Path.Combine(FileSystem.AppDataDirectory, INDICATORS_CACHE_FILENAME), indicatorsJson);
        }

        public static string CacheFileSave(byte[] content, string fileName)
        {
            // Null or zero-length content writes nothing and returns an empty string instead of a
            // path.
            if (content == null || content.Length == 0)
                return "";

            var fullPath = Path.Combine(FileSystem.CacheDirectory, fileName);
            File.WriteAllBytes(fullPath, content);

            return fullPath;
        }

        public static bool IsCacheFileExist(string fileName)
        {
            return File.Exists(Path.Combine(FileSystem.CacheDirectory, fileName));
        }

        public static string GetCacheFileFullPath(string fileName)
        {
            return Path.Combine(FileSystem.CacheDirectory, fileName);
        }
    }
}
