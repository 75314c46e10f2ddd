// Stand-in for Xamarin.Essentials' Map, Location and MapLaunchOptions: the place to show goes to
// the host as "map <latitude>,<longitude> <name>".
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            Platform.Request(FormattableString.Invariant($"map {location.Latitude},{location.Longitude} {options.Name}"));
            return Task.CompletedTask;
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }
}
